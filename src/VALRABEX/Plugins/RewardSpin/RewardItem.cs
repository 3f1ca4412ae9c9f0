using System;

namespace VALRABEX.Plugins.RewardSpin
{
    /// <summary>
    /// One prize on the wheel: how much gold it gives and its chance of being picked.
    /// </summary>
    [Serializable]
    public class RewardItem
    {
        public int count;
        public int chance;
    }
}
