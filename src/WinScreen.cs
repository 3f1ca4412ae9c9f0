/*
 * Win screen that offers a doubled reward through an incentivized ad. Each enable resets state,
 * shows the button only if an ad is available, and subscribes GiveReward to the ad-completed
 * event; disabling unsubscribes it. GiveReward adds the extra gold once for the current mode and
 * saves, then counts the shown reward up over one second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WinScreen : MonoBehaviour
{
    public Button doubleRewardButton;
    bool rewardClicked;

    int reward;

    float money_anim_time = 1.0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnEnable()
    {
        rewardClicked = false;
        reward = 0;
        doubleRewardButton.gameObject.SetActive(true);

        // Clearing listeners first keeps repeated enables from stacking click handlers.
        doubleRewardButton.onClick.RemoveAllListeners();
        doubleRewardButton.gameObject.SetActive(MIBEVO_Show.IncentivizedAvailable);
        MIBEVO_Show.IncentivizedComplited += GiveReward;

        doubleRewardButton.onClick.AddListener(() =>
        {
            rewardClicked = true;

            MIBEVO_Show.Instance.ShowIncentivized();

            doubleRewardButton.gameObject.SetActive(false);
        });
    }

    public void OnDisable()
    {
        MIBEVO_Show.IncentivizedComplited -= GiveReward;
    }

    [ContextMenu("Double reward")]
    void GiveReward()
    {
        // Only an ad started by the double button pays.
        if (!rewardClicked) return;
        // Unsubscribing here means one enable pays at most once, even if the event fires again.
        MIBEVO_Show.IncentivizedComplited -= GiveReward;

        switch (DataContainer.instance.playerData.currentGameMode)
        {
            case GameMode.Tutorial:
                break;
            case GameMode.Missions:
                // currentMission is 1-based; the mission reward is added once more and the display
                // shows twice that, so a reward of 50 adds 50 gold and shows 100.
                DataContainer.instance.playerData.gold += DataContainer.instance.playerData.missionData.missions[DataContainer.instance.playerData.currentMission - 1].reward;
                reward = (int)DataContainer.instance.playerData.missionData.missions[DataContainer.instance.playerData.currentMission - 1].reward * 2;
                break;
            case GameMode.Battlefield:
                // Battlefield adds 60 gold and shows 120.
                DataContainer.instance.playerData.gold += 60f;
                reward = 120;
                break;
            case GameMode.Multiplayer:
                break;
            default:
                break;
        }

        // Tutorial, Multiplayer and any other mode leave reward at 0, so nothing is animated,
        // though the save still runs.
        if (reward != 0)
        {
            StartCoroutine(cr_MoneyTick());
        }

        DataContainer.instance.SaveData.Save();

    }

    private IEnumerator cr_MoneyTick()
    {
        float t = 0;
        int val_at_tick = 0;

        while (t < money_anim_time)
        {
            float percent = t / money_anim_time;

            val_at_tick = (int)(reward * percent);
            GuiManager.instance.reward.text = val_at_tick.ToString();

            // Unscaled time keeps the count running while the game's time scale is zero; at t =
            // 0.5 a reward of 120 shows 60.
            t += Time.unscaledDeltaTime;
            yield return null;
        }

        // The loop stops just short of the full value, so the exact total is written at the end.
        GuiManager.instance.reward.text = reward.ToString();
    }
}
