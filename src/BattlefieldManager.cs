using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Battlefield mode: the player's team and the enemy team spawn on an area and fight. Sinking
/// every enemy wins.
/// </summary>
public class BattlefieldManager : MonoBehaviour
{
    public static BattlefieldManager instance;

    public Area area;

    private List<GameShip> _enemies = new List<GameShip>();
    private bool _won;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// BattleFieldType One to Four puts one to four enemies against the player and as many allies
    /// less one.
    /// </summary>
    public void Init()
    {
        PlayerData playerData = DataContainer.instance.playerData;
        if (playerData.currentPlayerShip == null || playerData.currentPlayerShip.shipName == string.Empty)
        {
            playerData.currentPlayerShip = playerData.shipData.ships.First(x => x.shipName == "Kamchatka");
        }

        GameManager.instance.playerShip = Spawn(playerData.currentPlayerShip.shipName, area.spawnPoints1[0], ShipProps.AllyType.OurTeam, false);
        GameManager.instance.SetCamera(GameManager.instance.playerShip.gameObject);

        int count = (int)playerData.currentBattlefieldType + 1;
        for (int i = 0; i < count; i++)
        {
            _enemies.Add(Spawn(ShipName(i), area.spawnPoints2[i], ShipProps.AllyType.EnemyTeam, true));
        }
        for (int i = 1; i < count; i++)
        {
            Spawn(ShipName(i), area.spawnPoints1[i], ShipProps.AllyType.OurTeam, true);
        }
    }

    private string ShipName(int i)
    {
        return GameManager.instance.shipsPrefabs[i % GameManager.instance.shipsPrefabs.Count].GetComponent<GameShip>().shipName;
    }

    /// <summary>
    /// The same setup MissionManager gives the player and its bots: team, stats, armour bar and
    /// team panel.
    /// </summary>
    private GameShip Spawn(string shipName, Transform point, ShipProps.AllyType team, bool isAi)
    {
        GameObject prefab = GameManager.instance.shipsPrefabs.First(x => x.GetComponent<GameShip>().shipName == shipName);
        GameShip ship = Instantiate(prefab, point.position, point.rotation).GetComponent<GameShip>();
        ship.team = team;
        ship.isAi = isAi;
        if (isAi)
        {
            StatePatternEnemy bot = ship.gameObject.AddComponent<StatePatternEnemy>();
            bot.wayPoints.AddRange(area.waypoints);
            ship.ShipController.controlledByInput = false;
        }

        bool ourTeam = team == ShipProps.AllyType.OurTeam;
        GameManager.instance.allGameShips.Add(ship);
        ship.UnitStats.SetStats(shipName, isAi);
        ship.ArmorIndicator.Init(ship.UnitStats.CurrentArmor, ourTeam ? Color.green : Color.red);
        ship.ingameTankInfo = Instantiate(ourTeam ? GuiManager.instance.ingameTankInfoLeft : GuiManager.instance.ingameTankInfoRight,
            ourTeam ? GuiManager.instance.leftTeamContainer : GuiManager.instance.rightTeamContainer);
        ship.ingameTankInfo.Init(ship.UnitStats.CurrentArmor);
        return ship;
    }

    private void Update()
    {
        if (!_won && _enemies.Count > 0 && _enemies.All(x => x.IsDestroy))
        {
            _won = true;
            GameManager.instance.Win();
        }
    }
}
