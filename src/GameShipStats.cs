/*
 * Computes a ship's armor, weapon damage and speed from the player's ship catalogue and upgrade
 * settings when SetStats is called. Player ships add their upgrade level times the configured
 * per-level step to base armor and damage, and raise speed by 8% per speed level; AI ships take
 * the base values unchanged. Speed is kept on the attached GameShip rather than in this component.
 */
using System.Linq;
using UnityEngine;

public class GameShipStats : MonoBehaviour
{
    private GameShip _gameShip;

    private float _currentArmor;
    private float _currentSpeed;
    private float _currentMachineGunDamage;
    private float _currentTorpedoDamage;

    public float CurrentArmor
    {
        get { return _currentArmor; }
        set { _currentArmor = value; }
    }

    public float CurrentSpeed
    {
        // Reads and writes GameShip.maxMovementSpeed, so _gameShip must be set by SetStats before
        // use.
        get { return _gameShip.maxMovementSpeed; }
        set { _gameShip.maxMovementSpeed = value; }
    }

    public float MachineGunDamage
    {
        get { return _currentMachineGunDamage; }
        set { _currentMachineGunDamage = value; }
    }

    public float TorpedoDamage
    {
        get { return _currentTorpedoDamage; }
        set { _currentTorpedoDamage = value; }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetStats(string shipName, bool isAi)
    {
        // Caches GameShip first because CalculateShipStats reads and writes speed through it.
        _gameShip = this.GetComponent<GameShip>();
        CalculateShipStats(shipName, isAi);
    }

    private void CalculateShipStats(string shipName, bool isAi)
    {
        // Exact name match; First throws InvalidOperationException when no ship has this name.
        var ship = DataContainer.instance.playerData.shipData.ships.First(x => x.shipName == shipName);
        if (!isAi)
        {
            CurrentArmor =
                ship.baseShipStats.baseArmor +
                GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.armor, ship);
            MachineGunDamage =
                ship.baseShipStats.baseDamageMachingun +
                GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.damageMachingun, ship);

            TorpedoDamage =
                ship.baseShipStats.baseDamageTorpedo +
                GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.damageTorpedo, ship);
            // Grows the GameShip's existing speed, not baseSpeed: 10 at speed level 5 becomes 10 +
            // 10*0.01*8*5 = 14.
            CurrentSpeed = CurrentSpeed + CurrentSpeed * .01f * 8 *
                GetUpgradeLevel(UpgradeData.UpgradeSettings.UpgradeType.speed,ship);
        }
        else
        {
            CurrentArmor =
                ship.baseShipStats.baseArmor;
            MachineGunDamage =
                ship.baseShipStats.baseDamageMachingun ;

            TorpedoDamage =
                ship.baseShipStats.baseDamageTorpedo ;
              
            CurrentSpeed = ship.baseShipStats.baseSpeed;
        }
    }

    private float GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType upgradeType, ShipProps ship)
    {
        // E.g. armor level 3 with step 5.0 adds 15 to base armor.
        return GetUpgradeLevel(upgradeType, ship) * GetUpgradeStep(upgradeType);
    }

    private int GetUpgradeLevel(UpgradeData.UpgradeSettings.UpgradeType upgradeType, ShipProps ship)
    {
        // Throws if the ship has no progress entry for this type.
        return ship.upgradeProgress.First(x => x.upgradeType == upgradeType).upgradeProgress;
    }

    private float GetUpgradeStep(UpgradeData.UpgradeSettings.UpgradeType upgradeType)
    {
        return DataContainer.instance.playerData.upgradeData.upgradeSettings.First(x => x.upgradeType == upgradeType)
            .nextValueStep;
    }

    private ShipProps GetShipByName(string name)
    {
        return DataContainer.instance.playerData.shipData.ships.First(x => x.shipName.Trim() == name.Trim());
    }
}
