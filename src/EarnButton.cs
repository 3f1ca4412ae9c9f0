/*
 * Drives a rewarded-ad button: a click asks GMHZ_Show to show an incentivized ad and locks the
 * button, and each completed ad grants 60 gold, refreshes the gold labels and saves. Every frame
 * Update checks the reward spin UI; while it is active the reward handler is unsubscribed and the
 * button hidden, otherwise the handler is resubscribed and the button follows ad availability. The
 * subscribe flag stops GiveReward being added twice, and OnDisable removes it.
 */
using GM.Advertisment;
using VALRABEX.Plugins.RewardSpin;
using UnityEngine;
using UnityEngine.UI;

public class EarnButton : MonoBehaviour
{
    private Button earnButton;
    private Image earnImage;
    private Text earnText;
    private bool block;
    public bool SpinIsActive;
    public bool subscribe;


    // Use this for initialization
    void Start()
    {
        // block is cleared only here, so after one click the button stays non-interactable for as
        // long as this component lives.
        block = false;
    }

    void ChangeMoneyText()
    {
    }


    [ContextMenu("Give Reward")]
    public void GiveReward()
    {
        Debug.Log("Give Reward");
        MenuManager.instance.playerData.gold += 60;
        MenuManager.instance.UpdateGoldLabels();
        DataContainer.instance.SaveData.Save();
    }

    void OnEnable()
    {
        earnButton = gameObject.GetComponent<Button>();
        earnImage = gameObject.GetComponent<Image>();
        earnText = gameObject.GetComponentInChildren<Text>();
        // Removing listeners first keeps repeated enables from stacking duplicate click handlers.
        earnButton.onClick.RemoveAllListeners();
        earnButton.onClick.AddListener(EarnButtonHandler);
        Debug.Log("ENABLE");
        ChangeMoneyText();
    }

    private void Subscribe()
    {
        if (!subscribe)
        {
            Debug.Log("SUBSCRIBE");
            GMHZ_Show.IncentivizedComplited += GiveReward;
            subscribe = true;
        }
    }

    void OnDisable()
    {
        Debug.Log("DISABLE");
        Unsubscribe();
    }

    public void Unsubscribe()
    {
        Debug.Log("UNSCRIBE");
        GMHZ_Show.IncentivizedComplited -= GiveReward;
        subscribe = false;
    }

    public void EarnButtonHandler()
    {
        if (block == false)
        {
            GMHZ_Show.Instance.ShowIncentivized();
            block = true;
            earnButton.interactable = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        var spin_is_active = FindObjectOfType<RewardSpinScript>().rewardSpinUIHandler.gameObject.activeSelf;
        if (spin_is_active)
        {
            Unsubscribe();
            earnButton.interactable = false;
            earnImage.enabled = false;
            return;
        }


        Subscribe();
        if (block == false)
        {
            var available = GMHZ_Show.IncentivizedAvailable;
            earnButton.interactable = available;
            earnImage.enabled = available;
        }
        else
        {
            earnImage.enabled = false;
        }
    }
}
