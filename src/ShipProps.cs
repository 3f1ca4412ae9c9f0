using System;
using UnityEngine;

/// <summary>
/// One ship of the ship data: its name, price, whether it is bought, base stats and upgrade levels.
/// </summary>
[Serializable]
public class ShipProps
{
    public enum AllyType
    {
        OurTeam,
        EnemyTeam
    }

    public string shipName;
    public int price;
    public bool unlock;
    public Sprite tankSprite;
    public BaseShipStats baseShipStats;
    public UpgradeProgress[] upgradeProgress;

    [Serializable]
    public class BaseShipStats
    {
        public float baseArmor;
        public float baseSpeed;
        public float baseDamageMachingun;
        public float baseDamageTorpedo;
    }
}
