using UnityEngine;

namespace VALRABEX.Plugins.RewardSpin
{
    /// <summary>
    /// The wheel's panel: pays the prize into the player's gold and closes when the spin ends.
    /// </summary>
    public class RewardSpinUIHandler : MonoBehaviour
    {
        public static RewardSpinUIHandler instance;

        void Awake()
        {
            instance = this;
        }

        public void AddMoney(int count)
        {
            MenuManager.instance.playerData.gold += count;
            MenuManager.instance.UpdateGoldLabels();
            DataContainer.instance.SaveData.Save();
        }

        public void SpinCompleted()
        {
            gameObject.SetActive(false);
        }
    }
}
