// The ship's controls, the bots, damage and the camera, in missions and battles started from the menu.
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class ShipTests
{
    /// <summary>
    /// First ship among the current mission's targets, read afresh on each use.
    /// </summary>
    static GameShip Enemy => MissionManager.instance.currentGameMission.targets.OfType<GameShip>().First();

    static void QuietBots()
    {
        foreach (var bot in Object.FindObjectsOfType<StatePatternEnemy>()) bot.passive = true;
    }

    [Fact]
    public void TheGunTorpedoRepairAndDragWorkFromTheDashboard()
    {
        Game.Start();
        Game.StartMission(1);
        QuietBots();
        var enemy = Enemy;
        // The half-second wait lets the gun reload before the shot.
        Game.Wait(0.5f);
        Game.Click("machinGunButton");
        // A hit takes 60 from 500 armour, leaving 440, shown as 88 percent. Moved to z 400, the
        // enemy is out of range and a shot does nothing.
        Assert.Equal(440, enemy.UnitStats.CurrentArmor);
        Assert.Equal("88", enemy.ingameTankInfo.valueLabel.text);
        enemy.transform.position = new Vector3(0, 0, 400);
        Game.Wait(0.5f);
        Game.Click("machinGunButton");
        Assert.Equal(440, enemy.UnitStats.CurrentArmor);

        enemy.transform.position = new Vector3(0, 0, 70);
        Game.Click("torpedoButton");
        // With no torpedoes the button launches nothing. With one it launches a torpedo and the
        // counter shows 0; within 3 s it hits for 300 (440 → 140) and is gone.
        Assert.Null(Object.FindObjectOfType<Torpedo>());
        Game.Data.shopItems.torpedo.Amount = 1;
        Game.Click("torpedoButton");
        Assert.Equal("0", Game.Text("torpedoAmount"));
        Assert.NotNull(Object.FindObjectOfType<Torpedo>());
        Game.Wait(3);
        Assert.Equal(140, enemy.UnitStats.CurrentArmor);
        Assert.Null(Object.FindObjectOfType<Torpedo>());

        Game.Player.TakeDamage(200);
        // Without a kit, repair leaves the armour at 300. With one it restores the full 500,
        // labelled "100".
        Game.Click("repairButton");
        Assert.Equal(300, Game.Player.UnitStats.CurrentArmor);
        Game.Data.shopItems.repairKit.Amount = 1;
        Game.Click("repairButton");
        Assert.Equal(500, Game.Player.UnitStats.CurrentArmor);
        Assert.Equal("100", Game.Player.ingameTankInfo.valueLabel.text);
        Assert.Equal("0", Game.Text("repairKitAmount"));

        // A drag right and up moves the ship forward while turning it right. After 2 s it is over
        // 5 units ahead and to the right, with a heading between 10 and 90 degrees.
        Host.Drag(25, 50);
        Game.Wait(2);
        Assert.True(Game.Player.transform.position.z > 5 && Game.Player.transform.position.x > 0.5f);
        Assert.InRange(Game.Player.transform.eulerAngles.y, 10, 90);
    }

    [Fact]
    public void ABotPatrolsChasesAndFiresAtAnEnemyItSeesAndFallsBackWhenItIsGone()
    {
        Game.Start();
        Game.Click("allyTeamButton", "battlefieldButton", "one", "battleButton");
        Engine.RunFrame();
        var bot = GameManager.instance.allGameShips.Single(s => s.team == ShipProps.AllyType.EnemyTeam);
        var state = bot.GetComponent<StatePatternEnemy>();
        // The player is placed far away, so the bot only patrols and moves more than 5 units in 3
        // s.
        Game.Player.transform.position = new Vector3(0, 0, -1000);
        Vector3 start = bot.transform.position;
        Game.Wait(3);
        Assert.Equal("patrolState", state.curState);
        Assert.True(Vector3.Distance(bot.transform.position, start) > 5);

        // With the player 100 units ahead, the bot chases within half a second and attacks within
        // 2 s more, with hits landing.
        Game.Player.transform.position = bot.transform.position + bot.transform.forward * 100;
        Game.Wait(0.5f);
        Assert.Equal("chaseState", state.curState);
        Game.Wait(2);
        Assert.Equal("attackState", state.curState);
        Assert.True(Game.Player.UnitStats.CurrentArmor < 500);

        // A target seen beyond the attack distance is chased until it is in range.
        Game.Player.transform.position = bot.transform.position + bot.transform.forward * 250;
        // At 250 units ahead the bot chases again and within 7 s closes to under 220.
        Game.Wait(0.5f);
        Assert.Equal("chaseState", state.curState);
        Game.Wait(7);
        Assert.True(Vector3.Distance(bot.transform.position, Game.Player.transform.position) < 220);

        // A sunk ship is marked destroyed; the bot's states drop it.
        Game.Player.IsDestroy = true;
        // Marking the player destroyed sends the bot back to patrol within 1.5 s.
        Game.Wait(1.5f);
        Assert.Equal("patrolState", state.curState);
    }

    [Fact]
    public void ShipsAndBuildingsLoseArmourShowItAndAreDestroyedAndReportedOnce()
    {
        Game.Start();
        Game.StartMission(6);
        QuietBots();
        var enemy = Enemy;
        enemy.TakeDamage(100);
        // 100 off 500 leaves a fill of 0.8 and a label of "80". Two hits of 400 then sink the
        // ship: the dead avatar shows, the explosion plays, one task is counted and the ship
        // leaves the targets.
        Assert.Equal(0.8f, enemy.ArmorIndicator.indicator.fillAmount, 3);
        Assert.Equal("80", enemy.ingameTankInfo.valueLabel.text);
        enemy.TakeDamage(400);
        enemy.TakeDamage(400);
        Assert.True(enemy.IsDestroy && enemy.ingameTankInfo.avatarDead.gameObject.activeSelf);
        Assert.True(GameManager.instance.exlosionSnd.isPlaying);
        Assert.Equal(1, MissionManager.instance.TaskActionQuantity);
        Assert.DoesNotContain(enemy, MissionManager.instance.currentGameMission.targets);

        Game.Start();
        Game.StartMission(Scenes.BuildingMission);
        Engine.RunFrame();
        var building = Object.FindObjectsOfType<GameBaseDefences>().Single();
        building.TakeDamage(10);
        // The defence building has 50 armour, so 10 damage leaves a fill of 0.8. 40 more destroy
        // it, show its effect and count one task.
        Assert.Equal(0.8f, building.armorIndicator.indicator.fillAmount, 3);
        building.TakeDamage(40);
        Assert.True(building.IsDestroy && building.destroydEffect.activeSelf);
        Assert.Equal(1, MissionManager.instance.TaskActionQuantity);
    }

    [Fact]
    public void TheCameraFollowsTheShipByItsSpeedTheBarsFaceItAndTheMarkerFollowsTheTarget()
    {
        Game.Start();
        Game.StartMission(1);
        QuietBots();
        var camera = Object.FindObjectOfType<Camera>().transform;
        var rig = Game.Player.GetComponentInChildren<Warships.GameCam>().transform;
        // At rest the rig sits 30 units out. At speed 12 it sits 30 + 15 × 12 / 18 = 40 units out,
        // and the camera stays on the rig.
        Assert.Equal(30, rig.localPosition.magnitude, 2);
        Host.Drag(0, 50);
        Game.Wait(3);
        Assert.Equal(12, Game.Player.ShipController.Speed);
        Assert.Equal(30 + 15 * 12 / 18f, rig.localPosition.magnitude, 2);
        Assert.Equal(0, Vector3.Distance(camera.position, rig.position), 2);
        var bar = Enemy.ArmorIndicator.transform;
        // The enemy's armour bar faces the camera, with a dot product above 0.99.
        Assert.True(Vector3.Dot(bar.forward, (camera.position - bar.position).normalized) > 0.99f);

        Game.Click("machinGunButton");
        Game.Wait(0.1f);
        var marker = GameManager.instance.targetImage.transform.position;
        // A shot sets the marker's target to the enemy, and the marker sits on the enemy's screen
        // point.
        Assert.Equal(Enemy.transform, GameManager.instance.targetImage.GetComponent<TargetPointer>().target);
        Assert.Equal(0, Vector3.Distance(marker, camera.GetComponent<Camera>().WorldToScreenPoint(Enemy.transform.position)), 2);
    }
}
