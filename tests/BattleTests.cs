// The battles, started from the menu through the scenes the host builds.
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Shortcut to the mission object of the battle now running. It is read afresh on each use, so
    /// it follows a reloaded scene.
    /// </summary>
    static GameMission Mission => MissionManager.instance.currentGameMission;

    /// <summary>Fires the player's gun, as often as it reloads, until the battle ends.</summary>
    static void FireUntilTheEnd()
    {
        // Fires at most 60 shots half a second apart, about 30 s of play. The loop also stops as
        // soon as Time.timeScale is 0, which it takes as the end of the battle.
        for (int i = 0; i < 60 && Time.timeScale > 0; i++)
        {
            Game.Click("machinGunButton");
            Game.Wait(0.5f);
        }
    }

    [Fact]
    public void TheTutorialIsPlayedToItsWin()
    {
        Game.Start();
        Game.Click("allyTeamButton", "tutorialButton");
        Game.Wait(1.5f);
        // After 1.5 s the tutorial's first hint is up and repair can't be pressed yet. Host.Click
        // answers a disabled button with a reply ending in "not interactable" rather than failing.
        Assert.Equal("Lock on the tagret and attack", Game.Text("popupInfo/label"));
        Assert.EndsWith("not interactable", Host.Click("repairButton"));
        Game.Click("machinGunButton");
        Game.Wait(6);
        // Six seconds after the first shot the player's armour stands at 400. The repair then
        // brings the armour bar back to a full fill of 1.
        Assert.Equal(400, Game.Player.UnitStats.CurrentArmor);
        Game.Click("repairButton");
        Assert.Equal(1, Game.Player.ingameTankInfo.indicator.fillAmount);
        Game.Wait(2);
        Game.Click("torpedoButton");
        Game.Wait(6);
        // The torpedo sinks the tutorial's enemy. The win popup then offers only the way back to
        // the menu, with no next mission and no reward label.
        Assert.True(TutorialManager.instance.enemyShip.IsDestroy);
        Assert.True(Game.Shown("winPopup/menuButton"));
        Assert.False(Game.Shown("nextButton") || Game.Shown("reward"));
    }

    [Fact]
    public void CheckpointsReachedInOrderWinTheMissionPayItsRewardAndUnlockTheNext()
    {
        Game.Start();
        Game.StartMission(0);
        // Copies the checkpoint list before driving, since reaching a checkpoint removes it from
        // Mission.targets.
        var points = Mission.targets.ToList();
        // A straight upward drag sets the ship sailing forward toward the first checkpoint.
        Host.Drag(0, 50);
        Game.Wait(6);
        Assert.Equal(1, MissionManager.instance.TaskActionQuantity);
        // With one checkpoint reached, the second now heads the list. The arrow's local x of 0 (to
        // 2 places) means it points straight at it.
        Assert.Equal(points[1], Mission.targets[0]);
        Assert.Equal(0, MissionManager.instance.arrow.InverseTransformPoint(points[1].transform.position).x, 2);
        Game.Wait(12);
        Assert.True(Game.Shown("nextButton"));
        Assert.Equal("100", Game.Text("reward"));
        // The starting 500 gold plus the reward of 100 gives 600.
        Assert.Equal(600, Game.Data.gold);
        Game.Click("winPopup/menuButton");
        Engine.RunFrame();
        // Game.Click fails on anything but a plain click, so getting through to LevelButton[1]
        // shows the win unlocked the next mission.
        Game.Click("allyTeamButton", "missonsButton", "LevelButton[1]");
    }

    [Fact]
    public void SinkingEveryEnemyShipWinsTheMission()
    {
        Game.Start();
        Game.StartMission(1);
        FireUntilTheEnd();
        Assert.True(Mission.enemyTEamContainer.GetComponentsInChildren<GameShip>().All(s => s.IsDestroy));
        // Mission 1 pays 120 and unlocks mission 2.
        Assert.Equal("120", Game.Text("reward"));
        Assert.True(Game.Data.missionData.missions[2].Unlock);
    }

    [Fact]
    public void DestroyingEveryTargetBuildingWinsTheMission()
    {
        Game.Start();
        Game.StartMission(Scenes.BuildingMission);
        // Gathers the buildings before firing, so the check after the battle still holds them.
        var buildings = Object.FindObjectsOfType<GameGroundBuilding>();
        Assert.Equal(3, buildings.Length);
        FireUntilTheEnd();
        Assert.All(buildings, b => Assert.True(b.IsDestroy && b.destroydEffect.activeSelf));
        Assert.True(Game.Shown("nextButton"));
    }

    [Fact]
    public void AWaveMissionRevealsTheNextWaveAfterTheFirstIsSunk()
    {
        Game.Start();
        Game.StartMission(10);
        var ships = Mission.targets.Cast<GameShip>().ToList();
        // Only a first wave of four ships is active at the start. Take(4) relies on them coming
        // first in the list.
        Assert.Equal(4, ships.Count(s => s.gameObject.activeSelf));
        foreach (var ship in ships.Take(4)) ship.TakeDamage(10000);
        // Sinking the first wave activates the rest, each with its info bar, and the mission is
        // not yet won.
        Assert.All(ships.Skip(4), s => Assert.True(s.gameObject.activeSelf && s.ingameTankInfo.gameObject.activeSelf));
        Assert.False(Game.Shown("nextButton"));
        foreach (var ship in ships.Skip(4)) ship.TakeDamage(10000);
        Engine.RunFrame();
        // The last mission has no next one.
        Assert.True(Game.Shown("winPopup/menuButton") && !Game.Shown("nextButton"));
        // Gold goes from the starting 500 to 900.
        Assert.Equal(900, Game.Data.gold);
    }

    [Fact]
    public void ATimedMissionShowsItsTimerAndIsLostWhenItRunsOutButAnUntimedOneIsNot()
    {
        Game.Start();
        Game.StartMission(1);
        // Passive bots keep the player afloat while time passes. Mission 1 is not lost after 301
        // s, because it has no timer.
        foreach (var bot in Object.FindObjectsOfType<StatePatternEnemy>()) bot.passive = true;
        Game.Wait(301);
        Assert.False(Game.Shown("tryAgainButton"));

        Game.Start();
        Game.StartMission(2);
        foreach (var bot in Object.FindObjectsOfType<StatePatternEnemy>()) bot.passive = true;
        Game.Wait(1);
        // After a second of play mission 2's timer reads "04:58". By the time 300 s have passed
        // the mission is lost, with no next button and mission 3 still locked.
        Assert.Equal("04:58", Game.Text("timerLabel"));
        Game.Wait(299);
        Assert.True(Game.Shown("tryAgainButton") && !Game.Shown("nextButton"));
        Assert.False(Game.Data.missionData.missions[3].Unlock);
    }

    [Fact]
    public void OnTheBattlefieldSinkingEveryEnemyPays60AndBeingSunkLoses()
    {
        Game.Start();
        // Battlefield type "two" puts two ships on each side.
        Game.Click("allyTeamButton", "battlefieldButton", "two", "battleButton");
        Engine.RunFrame();
        var ships = GameManager.instance.allGameShips;
        Assert.Equal(new[] { 2, 2 }, new[] { ShipProps.AllyType.OurTeam, ShipProps.AllyType.EnemyTeam }.Select(t => ships.Count(s => s.team == t)));
        Assert.Equal("FIGHT!", Game.Text("popupInfo/label"));
        Game.Wait(5);
        Assert.False(Game.Shown("popupInfo/label"));
        foreach (var enemy in ships.Where(s => s.team == ShipProps.AllyType.EnemyTeam)) enemy.TakeDamage(10000);
        Engine.RunFrame();
        // Sinking every enemy pays 60, so 500 + 60 = 560. The double reward adds another 60 for
        // 620.
        Assert.Equal(560, Game.Data.gold);
        Assert.True(Game.Shown("winPopup/menuButton") && !Game.Shown("nextButton"));

        Game.Click("doubleRewardButton");
        Assert.Equal(620, Game.Data.gold);
        Game.Click("winPopup/menuButton");
        Engine.RunFrame();
        Game.Click("allyTeamButton", "battlefieldButton", "one", "battleButton");
        Engine.RunFrame();
        Game.Player.TakeDamage(10000);
        // Being sunk on the battlefield offers only the way to the menu, with no retry.
        Assert.True(Game.Shown("menuButtonLose") && !Game.Shown("tryAgainButton"));
    }

    [Fact]
    public void PauseResumeRestartNextAndMenuDoWhatTheySay()
    {
        Game.Start();
        Game.StartMission(1);
        Game.Click("pauseButton");
        // Pause stops play by setting the time scale to 0. Resume sets it back to 1 and hides the
        // pause menu.
        Assert.Equal(0, Time.timeScale);
        Game.Click("resumeButtonPause");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Shown("resumeButtonPause"));

        Game.Player.TakeDamage(10000);
        Assert.True(Game.Shown("tryAgainButton"));
        // Retry reloads the same mission, index 1, with a fresh player ship.
        Game.Click("tryAgainButton");
        Engine.RunFrame();
        Assert.Equal(1, Game.Data.currentMission);
        Assert.False(Game.Player.IsDestroy);

        foreach (var ship in Mission.targets.Cast<GameShip>().ToList()) ship.TakeDamage(10000);
        Game.Click("nextButton");
        Engine.RunFrame();
        // The next button moves on to mission 2, the timed one, so its timer label shows.
        Assert.Equal(Game.Data.missionData.missions[2], MissionManager.instance.currentMission);
        Assert.True(Game.Shown("timerLabel"));

        Game.Click("pauseButton", "menuButtonPause");
        Assert.Equal("Menu", Engine.ActiveScene);
    }

    [Fact]
    public void TheDoubleRewardPaysTheWonMissionsRewardOnceMore()
    {
        Game.Start();
        Game.StartMission(1);
        foreach (var ship in Mission.targets.Cast<GameShip>().ToList()) ship.TakeDamage(10000);
        // 500 + 120 reward = 620. The double reward pays 120 again for 740 and hides its button.
        Assert.Equal(620, Game.Data.gold);
        Game.Click("doubleRewardButton");
        Assert.Equal(740, Game.Data.gold);
        Assert.False(Game.Shown("doubleRewardButton"));
        Game.Wait(1.1f);
        // Just over a second later the reward label shows the doubled 240, and a further rewarded
        // video pays nothing more.
        Assert.Equal("240", Game.Text("reward"));
        MIBEVO_Show.Instance.ShowIncentivized();
        Assert.Equal(740, Game.Data.gold);
    }

    [Fact]
    public void ARateUsButtonOpensTheRatingPrompt()
    {
        Game.Start();
        Game.StartMission(1);
        Game.Click("pauseButton", "rateUsButtonPause");
        // Opening the rating prompt from the pause menu counts one showing.
        Assert.Equal(1, AppAdvisory.VSRATE.RateUsManager.self.timesShown);
    }

    [Fact]
    public void AMissionShowsItsDescriptionThenFadesItOut()
    {
        Game.Start();
        Game.StartMission(3);
        Assert.Equal("Destroy the port buildings and the base defences", Game.Text("popupInfo/label"));
        Game.Wait(3.7f);
        // At 3.7 s the label is mid-fade, with alpha strictly between 0.01 and 0.99. Half a second
        // later it is gone.
        Assert.InRange(Object.FindObjectOfType<PopupInfo>().label.color.a, 0.01f, 0.99f);
        Game.Wait(0.5f);
        Assert.False(Game.Shown("popupInfo/label"));
    }
}
