using UnityEngine;

namespace VALRABEX.Plugins.RewardSpin
{
    /// <summary>
    /// Holds the wheel's setup and panel, and the prize the last spin stopped on.
    /// </summary>
    public class RewardSpinScript : MonoBehaviour
    {
        public static RewardSpinScript instance;

        public SpinWheelSetup spinWheelSetup;
        public RewardSpinUIHandler rewardSpinUIHandler;
        public int itemNumber;

        public int rewardCount
        {
            get { return spinWheelSetup.GetReward(itemNumber); }
        }

        void Awake()
        {
            instance = this;
        }
    }
}
