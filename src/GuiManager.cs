/*
 * Gathers the in-game popups, buttons, counters and loading overlay so other scripts can reach
 * them through the static instance. Awake sets that instance. Start fills the repair kit and
 * torpedo counters from saved shop data and gives every rate-us button a listener that shows a
 * forced rate prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GuiManager : MonoBehaviour
{
    public static GuiManager instance;

    [Header("Ingame poppups")]
    public PopupPanel pausePopup;
    public PopupPanel winPopup;
    public PopupPanel losePopup;

    [Header("Win screen")]
    public Text reward;
    public Button menuButton;
    public Button nextButton;
    public Button rateUButton;
    public Button doubleRewardButton;
    bool rewardClicked;

    [Header("Lose screen")]
    public Button menuButtonLose;
    public Button rateUsButtonLose;
    public Button tryAgainButton;

    [Header("Pause popup")]
    public Button menuButtonPause;
    public Button rateUsButtonPause;
    public Button resumeButtonPause;
    public Button pauseButton;

    [Header("Ingame tank infos")]
    public Transform leftTeamContainer;
    public Transform rightTeamContainer;
    public IngameTankInfo ingameTankInfoLeft;
    public IngameTankInfo ingameTankInfoRight;
    public IngameTankInfo ingameTankInfoPlayer;

    [Space]
    public GameObject loading;

    [Space]
    public Button[] rateUsButton;

    public Text repairKitAmount;
    public Text torpedoAmount;


    void Start()
    {
        // This works because Unity runs Awake, which sets instance, before Start. The counters are
        // written once here and nothing in this class updates them later.
        instance.repairKitAmount.text = DataContainer.instance.playerData.shopItems.repairKit.Amount.ToString();
        instance.torpedoAmount.text = DataContainer.instance.playerData.shopItems.torpedo.Amount.ToString();

        foreach(Button rateButton in rateUsButton)
        {
            // Every button gets an identical listener, so each one opens the same prompt.
            rateButton.onClick.AddListener(() => { AppAdvisory.VSRATE.RateUsManager.self.ShowForcedRateUsMessage(true);});
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
    }
}
