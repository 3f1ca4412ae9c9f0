// Stand-in for the ad service (MIBEVO_Show, and GM.Advertisment.GMHZ_Show, the same service under
// the name EarnButton uses): a rewarded video plays to its end at once and raises the completion
// event; an interstitial only says it was shown. No ads are served.
using System;
using UnityEngine;

public class MIBEVO_Show
{
    public static MIBEVO_Show Instance = new MIBEVO_Show();
    public static bool IncentivizedAvailable = true;
    public static event Action IncentivizedComplited;

    public void ShowIncentivized()
    {
        if (!IncentivizedAvailable) return;
        Debug.Log("Ad stand-in: rewarded video played to the end");
        IncentivizedComplited?.Invoke();
    }

    public void ShowNow() => Debug.Log("Ad stand-in: interstitial shown");

    internal static void Reset()
    {
        IncentivizedComplited = null;
        IncentivizedAvailable = true;
    }
}

namespace GM.Advertisment
{
    public class GMHZ_Show : MIBEVO_Show { }
}
