/*
 * Asset bundling the player's gold, references to upgrade, crew, ship, mission and shop data, and
 * the current mission, ally, ship, game mode and battlefield selections.
 */
using System;
using GM.Utilities;
using UnityEngine;
using Random = UnityEngine.Random;

[CreateAssetMenu(fileName = "PlayerData", menuName = "Data/PlayerData")]
public class PlayerData : ScriptableObject
{
    public float gold;
    [Header("Data")] public UpgradeData upgradeData;
    public CrewData shipCrewData;
    public ShipData shipData;
    public MissionData missionData;
    public ShopItems shopItems;
    public int currentMission;
    public ShipProps.AllyType currentPlayerAlly;
    public ShipProps currentPlayerShip;
    public GameMode currentGameMode;
    public BattleFieldType currentBattlefieldType;
}
