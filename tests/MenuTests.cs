// The menu, pressed as a player would through the scene the host builds.
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>The garage block that shows this ship's name, as its path prefix.</summary>
    static string Block(string ship) => Host.Named<Text>().Single(p => p.Value.text == ship && p.Key.EndsWith("tankName")).Key.Replace("tankName", "");

    [Fact]
    public void ASideIsChosenAndEveryScreenLeadsBackToMain()
    {
        Game.Start();
        Assert.True(Game.Shown("allyTeamButton"));
        Game.Click("germanyTeamButton");
        // The Germany button sets the enemy side as the player's ally type.
        Assert.Equal(ShipProps.AllyType.EnemyTeam, Game.Data.currentPlayerAlly);
        // Each main-menu screen hides the main buttons (garageButton is gone) and shows a control
        // whose path ends with its marker. Its back button then restores the main menu.
        foreach (var (open, shows) in new[] { ("missonsButton", "LevelButton[0]"), ("battlefieldButton", "one"), ("garageButton", "tankName") })
        {
            Game.Click(open);
            Assert.False(Game.Shown("garageButton"));
            Assert.Contains(Host.Named<Text>().Select(p => p.Key).Concat(Host.Named<Button>().Select(p => p.Key)), k => k.EndsWith(shows));
            Game.Click("backButton");
            Assert.True(Game.Shown("garageButton"));
        }
        Game.Click("garageButton", "upgradeButton");
        // The upgrade screen replaces the garage list, and its own back button leaves neither
        // screen up.
        Assert.True(Game.Shown("armorUpgrade/buyButton") && !Game.Shown("tankName"));
        Game.Click("upgrade/backButton");
        Assert.False(Game.Shown("tankName") || Game.Shown("armorUpgrade/buyButton"));
        Game.Click("battlefieldButton", "one");
        Assert.True(Game.Shown("battleButton"));
        Game.Click("backButton");
        Assert.True(Game.Shown("garageButton") && !Game.Shown("battleButton"));
    }

    [Fact]
    public void AnUnlockedMissionOpensThePrepareScreenAndALockedOneCannotBeClicked()
    {
        Game.Start();
        Game.Click("allyTeamButton", "missonsButton");
        Assert.Equal("Against the clock", Game.Text("LevelButton[2]/label"));
        // Mission 2 is locked at start: its button is faded to alpha 0.5 and a click is refused.
        // Once it is unlocked, the list is reopened (back, then missions) before the button takes
        // clicks.
        Assert.Equal(0.5f, Object.FindObjectsOfType<LevelButton>()[2].GetComponent<CanvasGroup>().alpha);
        Assert.EndsWith("not interactable", Host.Click("LevelButton[2]"));
        Game.Data.missionData.missions[2].Unlock = true;
        Game.Click("backButton", "missonsButton", "LevelButton[2]");
        // Choosing a mission sets the mode and mission index and opens the prepare screen with its
        // battle button.
        Assert.Equal(GameMode.Missions, Game.Data.currentGameMode);
        Assert.Equal(2, Game.Data.currentMission);
        Assert.True(Game.Shown("battleButton"));
    }

    [Fact]
    public void ABattlefieldButtonSetsTheModeAndItsType()
    {
        Game.Start();
        Game.Click("allyTeamButton", "battlefieldButton", "three");
        Assert.Equal(GameMode.Battlefield, Game.Data.currentGameMode);
        Assert.Equal(BattleFieldType.Three, Game.Data.currentBattlefieldType);
        Assert.True(Game.Shown("battleButton"));
    }

    [Fact]
    public void TheGarageBuysAShipTheGoldCoversAndSelectsAnOwnedOne()
    {
        Game.Start();
        Game.Click("allyTeamButton", "garageButton");
        Engine.RunFrame();
        // After a frame the garage holds one block per ship, three in all.
        Assert.Equal(3, Object.FindObjectsOfType<ShopBlock>().Length);
        // Novik's armour bar shows 550 on a scale of 650, about 0.846.
        Assert.Equal(550f / 650, Host.Find<Image>(Block("Novik") + "armorInd").Single().fillAmount, 3);
        Assert.Equal("700", Game.Text(Block("Bogatyr") + "price/priceText"));

        // Bogatyr costs 700 against 500 gold, so the purchase does nothing.
        Game.Click(Block("Bogatyr") + "buyButton");
        Assert.Equal(500, Game.Data.gold);
        Assert.False(Game.Data.shipData.ships[2].unlock);

        Game.Click(Block("Novik") + "buyButton");
        // Novik costs 300: 500 − 300 = 200, shown in the gold label. The bought ship becomes the
        // current one.
        Assert.Equal(200, Game.Data.gold);
        Assert.Equal("200", Game.Text("gold"));
        Assert.True(Game.Data.shipData.ships[1].unlock);
        Assert.Equal("Novik", Game.Data.currentPlayerShip.shipName);

        Game.Click(Block("Kamchatka") + "selectButton");
        Assert.Equal("Kamchatka", Game.Data.currentPlayerShip.shipName);
        Game.Click(Block("Novik") + "upgradeButton");
        // Opening a ship's upgrades makes it the current ship again, after Kamchatka was selected.
        Assert.Equal("Novik", Game.Data.currentPlayerShip.shipName);
        Assert.True(Game.Shown("armorUpgrade/buyButton"));
    }

    [Fact]
    public void AnUpgradeLevelCosts20MoreEachTimeAndTooLittleGoldChangesNothing()
    {
        Game.Start();
        Game.Click("allyTeamButton", "garageButton", "upgradeButton");
        // The first level costs 40 and leaves 460; the next costs 60, 20 more. The armour slider
        // now reads 505 of 650.
        Assert.Equal("40", Game.Text("armorUpgrade/price_label"));
        Game.Click("armorUpgrade/buyButton");
        Assert.Equal(460, Game.Data.gold);
        Assert.Equal("460", Game.Text("gold"));
        Assert.Equal("60", Game.Text("armorUpgrade/price_label"));
        Assert.Equal(505f / 650, Host.Find<Image>("armorUpgrade/slider").Single().fillAmount, 3);

        Game.Data.gold = 50;
        Game.Click("armorUpgrade/buyButton");
        // At 50 gold the price of 60 is too high, so gold and the level count of 1 stay as they
        // were.
        Assert.Equal(50, Game.Data.gold);
        Assert.Equal(1, Game.Data.shipData.ships[0].upgradeProgress[0].upgradeProgress);

        // The last of the 20 levels hides the button; a ship below it shows the button again.
        Game.Data.gold = 5000;
        // Level 19 plus one purchase reaches the 20th, which hides the buy button. Buying Novik,
        // whose levels are untouched, shows the button again.
        Game.Data.shipData.ships[0].upgradeProgress[0].upgradeProgress = 19;
        Game.Click("upgrade/backButton", "garageButton", "upgradeButton", "armorUpgrade/buyButton");
        Assert.False(Game.Shown("armorUpgrade/buyButton"));
        Game.Click("upgrade/backButton", "garageButton");
        Game.Click(Block("Novik") + "buyButton");
        Game.Click(Block("Novik") + "upgradeButton");
        Assert.True(Game.Shown("armorUpgrade/buyButton"));
    }

    [Fact]
    public void TheHirePopupBuysASetupAndTheSlotShowsItsNameAndIcons()
    {
        Game.Start();
        Game.Click("allyTeamButton", "garageButton", "upgradeButton");
        Engine.RunFrame();
        // An empty crew slot shows a single plus icon.
        Assert.True(Game.Shown("Captain") && Host.Find<Image>("Captain/plus").Count == 1);
        Game.Click("Captain");
        // The popup opens on the first captain, and rightButton moves to the next one.
        Assert.Equal("CAPTAIN IVANOV", Game.Text("nameMember"));
        Game.Click("rightButton");
        Assert.Equal("CAPTAIN PETROV", Game.Text("nameMember"));
        Game.Data.gold = 150;
        Game.Click("crewMemberPopup/buyButton");
        // At 150 gold Petrov is not bought. Ivanov costs 100, leaving 150 − 100 = 50, and his
        // setup becomes the current one.
        Assert.Equal(150, Game.Data.gold);
        Game.Click("leftButton", "crewMemberPopup/buyButton");
        Assert.Equal(50, Game.Data.gold);
        Assert.True(Game.Data.shipCrewData.shipCrewMembers[0].setup[0].current);

        Game.Click("crewMemberPopup/selectButton");
        Assert.False(Game.Shown("nameMember"));
        // Once selected, the slot shows the name over two lines and the bonus "+1", with bonus
        // icons 0 and 1 from the menu's list.
        Assert.Equal("CAPTAIN \nIVANOV", Game.Text("Captain/memberName"));
        Assert.Equal("+1", Game.Text("Captain/valueBonus2"));
        var icons = Object.FindObjectsOfType<CrewMemberInfo>()[0];
        Assert.Equal(MenuManager.instance.bonusIcons[0], icons.iconBonus1.overrideSprite);
        Assert.Equal(MenuManager.instance.bonusIcons[1], icons.iconBonus2.overrideSprite);
    }

    [Fact]
    public void ThePrepareScreenBuysTorpedoesAndKitsByTheCounter()
    {
        Game.Start();
        Game.Click("allyTeamButton", "missonsButton", "LevelButton[0]");
        // The prepare screen shows the current ship's armour, 500 of 650.
        Assert.Equal(500f / 650, Host.Find<Image>("armorSlider").Single().fillAmount, 3);
        Assert.Equal("0", Game.Text("currentAmmoAmount"));
        Game.Click("buyAmmo");
        Game.Click("ammoPopup/arrowLeft");
        // After the left arrow the counter reads 1. Two right arrows make 3, priced 60, which is
        // 20 each.
        Assert.Equal("1", Game.Text("ammoPopup/counterLabel"));
        Game.Click("ammoPopup/arrowRight", "ammoPopup/arrowRight");
        Assert.Equal("60", Game.Text("ammoPopup/priceLabel"));
        Game.Click("ammoPopup/buyButotn");
        Assert.Equal(3, Game.Data.shopItems.torpedo.Amount);
        Assert.Equal("3", Game.Text("currentAmmoAmount"));
        // 500 − 60 = 440.
        Assert.Equal("440", Game.Text("gold"));

        Game.Data.gold = 20;
        // With 20 gold the repair-kit purchase is refused, and neither stock nor gold changes.
        Game.Click("ammoPopup/cancelButton", "buyRepairKits", "repairKitPopup/buyButotn");
        Assert.Equal(0, Game.Data.shopItems.repairKit.Amount);
        Assert.Equal(20, Game.Data.gold);
    }

    [Fact]
    public void TheBattleButtonLoadsTheGameTheTutorialButtonTheTutorAndMultiplayerHidesTheBattle()
    {
        Game.Start();
        Game.Click("allyTeamButton", "multiplayerButton");
        // The multiplayer screen shows the stock buttons but no battle button.
        Assert.True(Game.Shown("buyAmmo") && !Game.Shown("battleButton"));
        Game.Click("backButton", "tutorialButton");
        Assert.Equal("tutor", Engine.ActiveScene);
        Assert.NotNull(TutorialManager.instance);

        Game.Start();
        Game.StartMission(1);
        Assert.Equal("Game", Engine.ActiveScene);
        Assert.Equal(Game.Data.missionData.missions[1], MissionManager.instance.currentMission);
    }

    [Fact]
    public void TheEarnButtonPays60ForAVideoOnce()
    {
        Game.Start();
        Game.Click("earnMoneyButton");
        Assert.Equal(560, Game.Data.gold);
        Assert.Equal("560", Game.Text("gold"));
        // The earn button pays 60 once: 500 + 60 = 560. After that it takes no more clicks.
        Assert.EndsWith("not interactable", Host.Click("earnMoneyButton"));
        Assert.Equal(560, Game.Data.gold);
    }

    [Fact]
    public void EachStartOfTheMenuSchedulesTheReminderADayAhead()
    {
        Game.Start();
        // The menu schedules one reminder, with an empty title and "To Battle!", 86400 seconds
        // (one day) ahead.
        Assert.Equal((string.Empty, "To Battle!", 86400), GM_Notifications.instance.scheduled.Single());
    }
}
