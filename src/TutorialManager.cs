/*
 * Scripted tutorial. Init activates the enemy with 170 armor, spawns the player's chosen ship,
 * wires three buttons and starts StartTutor. That coroutine waits on flags set by the button
 * handlers or hit checks. The steps run in order: a machine-gun hit, an enemy torpedo, a repair,
 * then a player torpedo, after which the game is won. Hits are detected by comparing enemy armor
 * with enemyStartHealth. The arrows array needs at least three entries: 0 for the gun, 1 for heal
 * and 2 for torpedo.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;
    public GameObject[] arrows;
    public Button machinGun;
    public Button torpedo;
    public Button heal;
    public Text healAmountLabel;
    public Text torpedoAmountLabel;

    public GameShip enemyShip;
    public SpawnPoint playerSpawnPoint;
    float enemyStartHealth;

    bool machinGunFire;
    bool torpedoHit;
    bool healSuccess;

    void Awake()
    {
        instance = this;
    }

    public void Init()
    {
        // The enemy is set up before the player spawns, and SetButtons then keeps heal and torpedo
        // disabled until the coroutine enables them.
        InitEnemyShip();
        PlayerSpawn();

        StartCoroutine(StartTutor());

        SetButtons();

        machinGun.onClick.AddListener(() =>
        {
            // The check runs one frame after the click; if enemy armor has not dropped by then,
            // the click does not count.
            StartCoroutine(CheckHit());
        });

        heal.onClick.AddListener(() =>
        {
            // The repair refills both indicators to their maximum but does not change
            // UnitStats.CurrentArmor.
            GameManager.instance.playerShip.ArmorIndicator.Value = GameManager.instance.playerShip.ArmorIndicator.MaxValue;
            GameManager.instance.playerShip.ingameTankInfo.Value = GameManager.instance.playerShip.ingameTankInfo.MaxValue;

            healSuccess = true;
            heal.interactable = false;
            healAmountLabel.text = "0";
            arrows[1].SetActive(false);
        });

        torpedo.onClick.AddListener(() =>
        {
            StartCoroutine(CheckTorpedoHit());
            // This fires a fixed 400-damage torpedo through the ammo-free overload.
            GameManager.instance.playerShip.torpedoLauncher.Fire(false, GameManager.instance.playerShip, true, 400f);
            arrows[2].SetActive(false);
            torpedoAmountLabel.text = "0";
        });
    }

    void InitEnemyShip()
    {
        enemyShip.gameObject.SetActive(true);
        enemyShip.ingameTankInfo = Instantiate(GuiManager.instance.ingameTankInfoRight, GuiManager.instance.rightTeamContainer);
        enemyShip.UnitStats.CurrentArmor = 170f;
        enemyShip.ingameTankInfo.Init(170f);
        enemyShip.ArmorIndicator.Init(170f, Color.red);
        // This baseline is what both hit checks compare against.
        enemyStartHealth = enemyShip.UnitStats.CurrentArmor;
        enemyShip.canControl = false;
        enemyShip.team = ShipProps.AllyType.EnemyTeam;
    }

    void PlayerSpawn()
    {
        // With no chosen ship, or one with an empty name, the ship named in the code is used as
        // the default.
        if (DataContainer.instance.playerData.currentPlayerShip == null || DataContainer.instance.playerData.currentPlayerShip.shipName == string.Empty)
        {
            DataContainer.instance.playerData.currentPlayerShip = DataContainer.instance.playerData.shipData.ships.First(x => x.shipName == "Kamchatka");
        }

        // First throws if no prefab's GameShip has the chosen ship name.
        GameObject player = Instantiate(GameManager.instance.shipsPrefabs.First(x => x.GetComponent<GameShip>().shipName == DataContainer.instance.playerData.currentPlayerShip.shipName));
        player.transform.position = playerSpawnPoint.transform.position;
        player.transform.rotation = playerSpawnPoint.transform.rotation;
        GameManager.instance.playerShip = player.GetComponent<GameShip>();
        GameManager.instance.playerShip.team = ShipProps.AllyType.OurTeam;
        GameManager.instance.playerShip.ArmorIndicator.indicator.color = Color.green;
        GameManager.instance.allGameShips.Add(GameManager.instance.playerShip);
        GameManager.instance.playerShip.UnitStats.SetStats(GameManager.instance.playerShip.shipName, false);
        GameManager.instance.playerShip.ingameTankInfo = Instantiate(GuiManager.instance.ingameTankInfoLeft, GuiManager.instance.leftTeamContainer);
        GameManager.instance.playerShip.ingameTankInfo.Init(GameManager.instance.playerShip.UnitStats.CurrentArmor);
        GameManager.instance.playerShip.ArmorIndicator.Init(GameManager.instance.playerShip.UnitStats.CurrentArmor, Color.green);
        GameManager.instance.SetCamera(player);
    }

    void SetButtons()
    {
        healAmountLabel.text = "0";
        heal.interactable = false;
        torpedo.interactable = false;
    }

    IEnumerator CheckHit()
    {
        yield return 0;
        if (enemyShip.UnitStats.CurrentArmor < enemyStartHealth)
        {
            machinGunFire = true;
            machinGun.interactable = false;
            arrows[0].SetActive(false);
        }
    }

    IEnumerator CheckTorpedoHit()
    {
        // The torpedo only becomes collidable after 1.5 s, so the check waits 3 s; without a hit,
        // the button stays usable for another try.
        yield return new WaitForSeconds(3);
        if (enemyShip.UnitStats.CurrentArmor < enemyStartHealth)
        {
            torpedoHit = true;
            torpedo.interactable = false;
            // On a confirmed hit the enemy takes a further 400 damage on top of the torpedo's own.
            enemyShip.TakeDamage(400f);
        }
    }

    void EnemyShoot()
    {
        // The enemy's torpedo uses the ammo-free overload with 100 damage.
        enemyShip.torpedoLauncher.Fire(false, enemyShip, true, 100f);
    }

    void Start()
    {

    }

    void Update()
    {

    }

    IEnumerator StartTutor()
    {
        yield return new WaitForSeconds(1f);


        GameManager.instance.ShowPopupInfo("Lock on the tagret and attack", Color.white, false);


        arrows[0].SetActive(true);
        yield return new WaitUntil(() => machinGunFire == true);
        yield return new WaitForSeconds(1f);
        EnemyShoot();
        yield return new WaitForSeconds(3f);
        GameManager.instance.ShowPopupInfo("Use repair kit", Color.white, false);
        arrows[1].SetActive(true);
        heal.interactable = true;
        healAmountLabel.text = "1";
        yield return new WaitUntil(() => healSuccess == true);

        // The baseline is reset after the gun stage: for example, 170 dropped to 160 becomes the
        // new 160 baseline, so the earlier gunfire alone cannot pass the torpedo check.
        enemyStartHealth = enemyShip.UnitStats.CurrentArmor;

        yield return new WaitForSeconds(1.5f);

        GameManager.instance.ShowPopupInfo("Attack this enemy with a torpedo", Color.white, false);
        torpedo.interactable = true;
        arrows[2].SetActive(true);
        torpedoAmountLabel.text = "1";
        yield return new WaitUntil(() => torpedoHit == true);

        yield return new WaitForSeconds(2f);
        GameManager.instance.Win();
    }
}
