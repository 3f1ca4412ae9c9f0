/*
 * Serializable save record storing only whether a mission is unlocked.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MissionSave
{
    public bool unlock;
}
