/*
 * Moves the player's progress between the PlayerData assets reached through DataContainer.instance
 * and one JSON file. Save copies gold, mission and ship unlocks, upgrade levels, crew setups and
 * shop stock into the serialized fields and writes them all at once. Init reads the file into
 * those same fields and copies them back onto the assets. Both need
 * DataContainer.instance.playerData to be set.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the player's progress in one file under the persistent data path: gold, unlocked
/// missions, bought ships and their upgrade levels, crew setups and the torpedo and repair kit
/// stock.
/// </summary>
[Serializable]
public class SaveDataContainer
{
    [SerializeField] private float gold;
    [SerializeField] private MissionSave[] missions;
    [SerializeField] private ShipSave[] ships;
    [SerializeField] private ShipCrewSave crew;
    [SerializeField] private int torpedoes;
    [SerializeField] private int repairKits;

    private string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "save.json"); }
    }

    /// <summary>
    /// Reads the saved progress back into the assets. On a first start only mission 0 is unlocked.
    /// </summary>
    public void Init()
    {
        PlayerData data = DataContainer.instance.playerData;
        // With no file yet, nothing else changes: gold, ships, crew and stock keep the values the
        // assets already hold.
        if (!File.Exists(FilePath))
        {
            data.missionData.missions[0].Unlock = true;
            return;
        }

        // JsonUtility fills only the fields present in the file, so this object's fields now hold
        // the saved values.
        JsonUtility.FromJsonOverwrite(File.ReadAllText(FilePath), this);

        data.gold = gold;
        // Missions are paired by index and the loop stops at the shorter list: 3 saved against 5
        // defined sets the first 3 and leaves missions 3 and 4 as they are.
        for (int i = 0; i < missions.Length && i < data.missionData.missions.Length; i++)
        {
            data.missionData.missions[i].Unlock = missions[i].unlock;
        }

        foreach (var save in ships)
        {
            // Ships are matched by name, so a saved ship that is missing from the list is skipped.
            ShipProps ship = data.shipData.ships.FirstOrDefault(x => x.shipName == save.ship.shipName);
            if (ship == null)
            {
                continue;
            }
            ship.unlock = save.unlock;
            foreach (var progress in save.upgradeProgress)
            {
                // Levels are matched by upgrade type, and First throws if the ship has no entry of
                // a saved type.
                ship.upgradeProgress.First(x => x.upgradeType == progress.upgradeType).upgradeProgress = progress.upgradeProgress;
            }
        }

        foreach (var memberSave in crew.tankCrewMembers)
        {
            // Crew members are matched by type, and First throws the same way when a saved type
            // has no member.
            var member = data.shipCrewData.shipCrewMembers.First(x => x.shipMemberType == memberSave.tankMemberType);
            for (int i = 0; i < memberSave.setup.Length && i < member.setup.Length; i++)
            {
                member.setup[i].unlock = memberSave.setup[i].unlock;
                member.setup[i].current = memberSave.setup[i].current;
            }
        }

        data.shopItems.torpedo.Amount = torpedoes;
        data.shopItems.repairKit.Amount = repairKits;
    }

    public void Save()
    {
        PlayerData data = DataContainer.instance.playerData;
        gold = data.gold;
        // Missions are saved in list order, which is the order Init pairs them back by.
        missions = data.missionData.missions.Select(x => new MissionSave { unlock = x.Unlock }).ToArray();
        ships = data.shipData.ships.Select(x => new ShipSave { ship = x, upgradeProgress = x.upgradeProgress, unlock = x.unlock }).ToArray();
        crew = new ShipCrewSave
        {
            tankCrewMembers = data.shipCrewData.shipCrewMembers.Select(x => new ShipCrewSave.ShipCrewMemberSave
            {
                tankMemberType = x.shipMemberType,
                setup = x.setup
            }).ToArray()
        };
        torpedoes = data.shopItems.torpedo.Amount;
        repairKits = data.shopItems.repairKit.Amount;

        // The whole file is rewritten on each call, replacing the previous save.
        File.WriteAllText(FilePath, JsonUtility.ToJson(this));
    }
}
