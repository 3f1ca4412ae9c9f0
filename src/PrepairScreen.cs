/*
 * Refreshes the pre-battle screen each time it is enabled. It hides the battle button in
 * multiplayer, re-initialises every crew slot, shows the current ship's sprite, fills four stat
 * bars and shows the torpedo and repair-kit counts. Each stat bar combines the ship's base stat
 * with its upgrade level, using per-type step values from the upgrade settings. Start only wires
 * the two buy buttons to open their popups.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PrepairScreen : MonoBehaviour
{

    public Button battleButton;

    [Header("Sliders")]
    public Image armorSlider;
    public Image speed;
    public Image damageMachingunSlider;
    public Image damageTorpedoSlider;

    [Header("Buy buttons")]

    public Button buyAmmo;
    public Button buyRepairKits;


    [Header("Items in set")]

    public Text currentAmmoAmount;
    public Text currentKitAmount;

    [Header("Popups")]

    public GameObject repairKitPopup;

    public GameObject ammoPopup;

    public Image tankAvatar;

    public CrewMemberInfo[] crewMembers;


    // Use this for initialization
    void Start()
    {
        buyAmmo.onClick.AddListener(() =>
            {

                ammoPopup.SetActive(true);
            });



        buyRepairKits.onClick.AddListener(() =>
            {
                repairKitPopup.SetActive(true);
            });

        // Start runs after the first OnEnable, so this repeats the check OnEnable has already
        // made.
        if (MenuManager.instance.playerData.currentGameMode == GameMode.Multiplayer)
        {
            battleButton.gameObject.SetActive(false);
        }



    }

    void OnEnable()
    {
        // This reads MenuManager's playerData, so the mode must be stored before the screen is
        // activated for it to take effect here.
        if (MenuManager.instance.playerData.currentGameMode == GameMode.Multiplayer)
        {
            battleButton.gameObject.SetActive(false);
        }
        else
        {
            battleButton.gameObject.SetActive(true);
        }


        Debug.Log("222");
        foreach (var member in crewMembers)
        {
            Debug.Log("!!!");
            member.Init();
        }



        // The ship is found in shipData by the current ship's name; First throws if no name
        // matches exactly, since there is no trimming here.
        tankAvatar.overrideSprite = DataContainer.instance.playerData.shipData.ships.First(x => x.shipName == DataContainer.instance.playerData.currentPlayerShip.shipName).tankSprite;

        SetSliders();

        currentAmmoAmount.text = DataContainer.instance.playerData.shopItems.torpedo.Amount.ToString();

        currentKitAmount.text = DataContainer.instance.playerData.shopItems.repairKit.Amount.ToString();

    }

    void SetSliders()
    {
        ShipProps ship = DataContainer.instance.playerData.shipData.ships.First(x => x.shipName == DataContainer.instance.playerData.currentPlayerShip.shipName);

        // Fixed maxima that each bar is scaled against; a stat above its maximum gives a fill
        // above 1, which Image clamps to a full bar.
        float maxArmor = 650f;
        float maxDamageMachingun = 115f;
        float maxDamageTorpedo = 450f;
        float maxSpeed = 18f;


        // Example: base armor 400, armor level 5 and step 30 give (400 + 150) / 650, about 0.85 of
        // the bar.
        armorSlider.fillAmount = (ship.baseShipStats.baseArmor + GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.armor, ship)) / (maxArmor);

        speed.fillAmount = (ship.baseShipStats.baseSpeed + GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.speed, ship)) / (maxSpeed);

        damageMachingunSlider.fillAmount = (ship.baseShipStats.baseDamageMachingun + GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.damageMachingun, ship)) / (maxDamageMachingun);

        damageTorpedoSlider.fillAmount = (ship.baseShipStats.baseDamageTorpedo + GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.damageTorpedo, ship)) / (maxDamageTorpedo);





    }

    // Update is called once per frame
    void Update()
    {

    }

    //We get upgrade value
    //Level * valueStep
    float GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType upgradeType, ShipProps ship)
    {
        return GetUpgradeLevel(upgradeType, ship) * GetUpgradeStep(upgradeType);

    }

    //We get upgrade level
    int GetUpgradeLevel(UpgradeData.UpgradeSettings.UpgradeType upgradeType, ShipProps ship)
    {
        // Throws when the ship has no progress entry for the type, so each ship needs one entry
        // per upgrade type.
        return ship.upgradeProgress.First(x => x.upgradeType == upgradeType).upgradeProgress;


    }

    //We Get upgrade settings 

    //Value by one step

    float GetUpgradeStep(UpgradeData.UpgradeSettings.UpgradeType upgradeType)
    {

        // Throws when the upgrade settings have no entry for the type.
        return DataContainer.instance.playerData.upgradeData.upgradeSettings.First(x => x.upgradeType == upgradeType).nextValueStep;
    }

    //Max steps 
    float GetUpgradeMaxSteps(UpgradeData.UpgradeSettings.UpgradeType upgradeType)
    {
        return DataContainer.instance.playerData.upgradeData.upgradeSettings.First(x => x.upgradeType == upgradeType).upgradeMaxSteps;
    }

    int GetUpgradeStartPrice(UpgradeData.UpgradeSettings.UpgradeType upgradeType)
    {
        return DataContainer.instance.playerData.upgradeData.upgradeSettings.First(x => x.upgradeType == upgradeType).upgradeStartPrice;
    }
    ShipProps GetTankByName(string name)
    {
        return DataContainer.instance.playerData.shipData.ships.First(x => x.shipName.Trim() == name.Trim());
    }

}
