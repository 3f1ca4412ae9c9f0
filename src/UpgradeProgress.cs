/*
 * Serializable pair of an upgrade type and its purchased level, which GameShipStats looks up per
 * type to scale stats.
 */
using UnityEngine;

[System.Serializable]
public class UpgradeProgress
{
    public UpgradeData.UpgradeSettings.UpgradeType upgradeType;
    public int upgradeProgress;

    public UpgradeProgress(UpgradeData.UpgradeSettings.UpgradeType upgradeType, int upgradeProgress)
    {
        this.upgradeType = upgradeType;
        this.upgradeProgress = upgradeProgress;
    }
}
