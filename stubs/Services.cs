// Stand-ins for the outside services the game calls: the local notification service
// (GM_Notifications), the rating prompt (AppAdvisory.VSRATE.RateUsManager), the follow camera
// (RTC_MainCamera), the object pool (MarchingBytes.EasyObjectPool, a type only) and the namespace
// GM.Utilities that PlayerData names. They record and say what they were asked; nothing leaves the
// machine.
using System.Collections.Generic;
using UnityEngine;

public class GM_Notifications
{
    public static GM_Notifications instance = new GM_Notifications();
    public readonly List<(string title, string text, int seconds)> scheduled = new List<(string, string, int)>();

    public void SendNotification(string title, string text, int seconds)
    {
        scheduled.Add((title, text, seconds));
        Debug.Log("Notification stand-in: \"" + text + "\" scheduled in " + seconds + " s");
    }
}

/// <summary>Follows its target from the target's camera rig (its GameCam child) when it has one.</summary>
public class RTC_MainCamera : MonoBehaviour
{
    public GameObject target;

    public void SetTarget(GameObject target) => this.target = target;

    void Update()
    {
        if (target == null) return;
        var rig = target.GetComponentInChildren<Warships.GameCam>();
        Transform from = rig != null ? rig.transform : target.transform;
        transform.position = from.position;
        transform.rotation = from.rotation;
    }
}

namespace AppAdvisory.VSRATE
{
    public class RateUsManager
    {
        public static RateUsManager self = new RateUsManager();
        public int timesShown;

        public void ShowForcedRateUsMessage(bool forced)
        {
            timesShown++;
            Debug.Log("Rating stand-in: rate-us prompt shown");
        }
    }
}

namespace MarchingBytes
{
    public class EasyObjectPool : MonoBehaviour { }
}

namespace GM.Utilities
{
    /// <summary>Only here so the namespace exists; nothing in it is used.</summary>
    internal static class NamespaceMarker { }
}
