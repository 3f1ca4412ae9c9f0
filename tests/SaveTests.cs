// Progress survives a restart of the program.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void GoldMissionsShipsLevelsCrewAndStockSurviveARestart()
    {
        Game.Start();
        // Keeps the save folder so Game.Restart can start again on it.
        string folder = UnityEngine.Application.persistentDataPath;
        Game.Data.gold = 2000;
        Game.Click("allyTeamButton", "garageButton");
        Engine.RunFrame();
        var novik = Example.Host.Find<UnityEngine.UI.Text>("tankName").Single(t => t.text == "Novik").transform.parent;
        // A block's path is its object name with its sibling index in brackets.
        Game.Click(novik.name + "[" + novik.GetSiblingIndex() + "]/buyButton");
        // Two speed upgrades put level 2 in upgrade slot 1. rightButton picks the second officer's
        // setup at index 1.
        Game.Click(novik.name + "[" + novik.GetSiblingIndex() + "]/upgradeButton", "speedUpgrade/buyButton", "speedUpgrade/buyButton", "SecondOfficer", "rightButton", "crewMemberPopup/buyButton");
        // Three right arrows raise the torpedo counter to 4, and one raises the kits to 2.
        Game.Click("upgrade/backButton", "missonsButton", "LevelButton[0]", "buyAmmo", "arrowRight", "arrowRight", "arrowRight", "ammoPopup/buyButotn",
            "ammoPopup/cancelButton", "buyRepairKits", "arrowRight", "repairKitPopup/buyButotn", "battleButton");
        Engine.RunFrame();
        // Winning mission 0 unlocks mission 1 only.
        GameManager.instance.Win();
        float gold = Game.Data.gold;

        // Restart resets the engine on the same folder, so everything read back comes from the
        // save.
        Game.Restart(folder);
        Assert.Equal(gold, Game.Data.gold);
        Assert.Equal(new[] { true, true, false }, Game.Data.missionData.missions.Take(3).Select(m => m.Unlock));
        Assert.True(Game.Data.shipData.ships[1].unlock);
        Assert.False(Game.Data.shipData.ships[2].unlock);
        Assert.Equal(2, Game.Data.shipData.ships[1].upgradeProgress[1].upgradeProgress);
        var orlov = Game.Data.shipCrewData.shipCrewMembers[2].setup[1];
        Assert.True(orlov.unlock && orlov.current);
        Assert.False(Game.Data.shipCrewData.shipCrewMembers[2].setup[0].unlock);
        Assert.Equal(4, Game.Data.shopItems.torpedo.Amount);
        Assert.Equal(2, Game.Data.shopItems.repairKit.Amount);
    }

    [Fact]
    public void AFirstStartUnlocksMissionZeroAndNoOther()
    {
        Game.Start();
        // The mapping yields one entry per unlocked mission, true only for mission 0, so a lone
        // true means mission 0 alone is unlocked.
        Assert.Equal(new[] { true }, Game.Data.missionData.missions.Where(m => m.Unlock).Select(m => m == Game.Data.missionData.missions[0]));
    }
}
