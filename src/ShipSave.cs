/*
 * Serializable save record of a ship, its upgrade levels and unlock state.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ShipSave
{
    public ShipProps ship;
    public UpgradeProgress[] upgradeProgress;
    public bool unlock;
}
