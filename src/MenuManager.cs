/*
 * Drives the main menu. It publishes itself as the static instance that other menu scripts use,
 * wires every menu button in Awake, and shows one screen at a time through OpenScreen. Buttons
 * store the chosen side, game mode, battlefield type or mission into playerData, then either open
 * the next screen or load a game scene through ToGame. Start refreshes the gold labels, selects
 * the starting ship and schedules a notification.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so other scripts can rely on it in their own Start or OnEnable only after this
    /// Awake has run.
    /// </summary>
    public static MenuManager instance;

    [Header("Menus")]

    public GameObject chooseSide;

    public GameObject mainScreen;

    public GameObject missions;

    public GameObject battleField;

    public GameObject selectTrain;

    public GameObject upgrade;

    public GameObject prepare;

    public GameObject multiPlayerScreen;



    [Header("Choose side buttons")]

    public Button allyTeamButton;

    public Button germanyTeamButton;




    [Header("Main screen buttons")]

    public Button tutorialButton;

    public Button missonsButton;

    public Button battlefieldButton;

    public Button garageButton;

    public Button multiplayerButton;

    [Header("BattleField screen buttons")]

    public Button one;

    public Button two;

    public Button three;

    public Button four;



    [Space]
    public PlayerData playerData;

    [Header("Bonus icons")]
    public Sprite[] bonusIcons;

    [Header("Earn buttons")]

    public Button earnMoneyButton;

    public Button spinButton;


    [Space]


    public Text[] gold;


    public GameObject loading;

    /// <summary>
    /// Every label gets the same gold value, and a save runs once per label; with no labels,
    /// nothing is saved.
    /// </summary>
    public void UpdateGoldLabels()
    {
        Debug.Log("Update Gold");

        foreach (var item in gold)
        {

            item.text = instance.playerData.gold.ToString();
            DataContainer.instance.SaveData.Save();
        }

    }





    void Awake()
    {
        // Time.timeScale persists across scene loads, so it is set back to 1 to keep scaled time
        // running in the menu.
        Time.timeScale = 1;


        instance = this;




        allyTeamButton.onClick.AddListener(() => {

            instance.playerData.currentPlayerAlly = ShipProps.AllyType.OurTeam;


            OpenScreen(mainScreen);



        });

        germanyTeamButton.onClick.AddListener(() => {


            instance.playerData.currentPlayerAlly = ShipProps.AllyType.EnemyTeam;

            OpenScreen(mainScreen);

        });




        tutorialButton.onClick.AddListener(() => {

            instance.playerData.currentGameMode = GameMode.Tutorial;

            ToGame();

        });



        missonsButton.onClick.AddListener(() => {

            OpenScreen(missions);


        });

        battlefieldButton.onClick.AddListener(() => {

            OpenScreen(battleField);

        });

        garageButton.onClick.AddListener(() => {

            OpenScreen(selectTrain);

        });

        multiplayerButton.onClick.AddListener(() => {

            instance.playerData.currentGameMode = GameMode.Multiplayer;

            OpenScreen(prepare);
        });




        one.onClick.AddListener(() => {

            SetBfMode(BattleFieldType.One);

        });

        two.onClick.AddListener(() => {

            SetBfMode(BattleFieldType.Two);
        });

        three.onClick.AddListener(() => {

            SetBfMode(BattleFieldType.Three);
        });

        four.onClick.AddListener(() => {

            SetBfMode(BattleFieldType.Four);
        });





    }

    /// <summary>
    /// Every screen is closed first, so only the given screen stays active; activating it runs its
    /// OnEnable at once.
    /// </summary>
    public void OpenScreen(GameObject screen)
    {
        CloseAll();

        screen.SetActive(true);

    }

    void CloseAll()
    {
        chooseSide.SetActive(false);

        mainScreen.SetActive(false);

        missions.SetActive(false);

        battleField.SetActive(false);
        
        upgrade.SetActive(false);

        prepare.SetActive(false);

        selectTrain.SetActive(false);

        multiPlayerScreen.SetActive(false);
    }

    public void SetBfMode(BattleFieldType mode)
    {
        // Random.Range with int bounds excludes the maximum, so with five missions the index is 0
        // to 4.
        DataContainer.instance.playerData.currentMission = UnityEngine.Random.Range(0, DataContainer.instance.playerData.missionData.missions.Length);

        // The prepare screen's OnEnable runs inside this call, before the mode and battlefield
        // type below are stored, so it sees the game mode that was set before this call.
        OpenScreen(prepare);

        playerData.currentGameMode = GameMode.Battlefield;

        playerData.currentBattlefieldType = mode;
    }

    public void ToGame()
    {
        // Shown before the scene load; modes without a case, such as Multiplayer, only show the
        // loading object and load no scene.
        loading.SetActive(true);



        switch (playerData.currentGameMode)
        {




            case GameMode.Tutorial:


                SceneManager.LoadScene("tutor");
                break;
            case GameMode.Missions:


                SceneManager.LoadScene("Game");
                break;
            case GameMode.Battlefield:
                SceneManager.LoadScene("Game");
                break;
            default:
                break;
        }
    }

   

    public void ToTutor()
    {


    }





    // Use this for initialization
    void Start()
    {
        UpdateGoldLabels();

        // Names are compared after trimming; First throws if no ship is named Kamchatka.
        DataContainer.instance.playerData.currentPlayerShip = DataContainer.instance.playerData.shipData.ships.First(x => x.shipName.Trim() == "Kamchatka");

    
        GM_Notifications.instance.SendNotification(string.Empty, "To Battle!", 86400);

    }

    // Update is called once per frame
    void Update()
    {


    }




}
