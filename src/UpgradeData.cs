/*
 * Asset holding price and effect settings for each upgrade type; the constructor fills one entry
 * per enum value in enum order, so index 0 is armor and index 3 torpedo damage.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "UpgradeData", menuName = "Data/UpgradeData")]
public class UpgradeData : ScriptableObject
{
    
    [Serializable]
    public class UpgradeSettings
    {
        public enum UpgradeType
        {
            armor,
            speed,
            damageMachingun,
            damageTorpedo
        }

        public UpgradeType upgradeType;
        public int upgradeStartPrice;
        public int upgradePriceStep;
        public int upgradeMaxSteps;
        /// <summary>
        /// Stat gain per upgrade level for armor and damage in GameShipStats; speed there uses a
        /// fixed 8% per level instead.
        /// </summary>
        public float nextValueStep;

        public UpgradeSettings(UpgradeType upgradeType,
            int upgradeStartPrice,
            int upgradePriceStep,
            int upgradeMaxSteps,
            float nextValueStep)
        {
            this.upgradeType = upgradeType;
            this.upgradeStartPrice = upgradeStartPrice;
            this.upgradePriceStep = upgradePriceStep;
            this.upgradeMaxSteps = upgradeMaxSteps;
            this.nextValueStep = nextValueStep;
        }
    }

    [SerializeField] public UpgradeSettings[] upgradeSettings;

    private UpgradeData()
    {
        // Sized from the count of UpgradeType names, four here, one slot per assignment below.
        upgradeSettings = new UpgradeSettings[Enum.GetNames(typeof(UpgradeSettings.UpgradeType)).Length];
        //лимит на 20 для апгрейдов

        upgradeSettings[0] = new UpgradeSettings(UpgradeSettings.UpgradeType.armor, 40, 20, 20, 5.0f);
        // Arguments are type, start price, price step, max steps and per-level value step.
        upgradeSettings[1] = new UpgradeSettings(UpgradeSettings.UpgradeType.speed, 30, 20, 20, 0.5f);
        upgradeSettings[2] = new UpgradeSettings(UpgradeSettings.UpgradeType.damageMachingun, 60, 20, 20, 3.0f);
        upgradeSettings[3] = new UpgradeSettings(UpgradeSettings.UpgradeType.damageTorpedo, 80, 20, 20, 8.0f);
    }
}
