/*
 * Serializable description of one mission: name, objective type, reward, text, required action
 * count and an unlock flag.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Mission
{
    public string missionName;
    public MissionType missionType;
    public float reward;
    public string description;
    public int quantityActionRequired;
    bool _unlock;

    public enum MissionType
    {
        CheckAllPoint,
        KillThemAll,
        KillThemAllInTime,
        Waves
    }

    public bool Unlock
    {
        get{return _unlock; }
        set { _unlock = value; }
    }
}
