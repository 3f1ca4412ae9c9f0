/*
 * Shows and sells one upgrade type for the player's current ship. On enable it draws the stat bar
 * and step value and sets up the buy button. A click checks gold, deducts the price and raises the
 * ship's level for the type. It then refreshes the gold labels, the button and the bar, and saves.
 * The price and the max-level check come from the per-type upgrade settings, and the level from
 * the ship's own progress entries.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeItem : MonoBehaviour
{



    /// <summary>
    /// Selects which stat this item shows and upgrades; a type outside the four cases leaves the
    /// bar and step text unchanged.
    /// </summary>
    public UpgradeData.UpgradeSettings.UpgradeType type;

    public Text stepValue;
    public Text price_label;

    public Image slider;



    public Button buyButton;

    public Text money;

    void Awake()
    {
        // Wired in Awake, so the listener is added once per object rather than on each enable.
        buyButton.onClick.AddListener(() =>
        {
            BuyClick();
        });
    }

    //We get upgrade value
    //Level * valueStep
    float GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType upgradeType, ShipProps ship)
    {
        // Example: level 3 with a step of 25 adds 75 to the base stat.
        return GetUpgradeLevel(upgradeType, ship) * GetUpgradeStep(upgradeType);

    }

    //We get upgrade level
    int GetUpgradeLevel(UpgradeData.UpgradeSettings.UpgradeType upgradeType, ShipProps ship)
    {
        // Throws when the ship has no progress entry of the type.
        return ship.upgradeProgress.First(x => x.upgradeType == upgradeType).upgradeProgress;


    }

    //We Get upgrade settings 

    //Value by one step
    float GetUpgradeStep(UpgradeData.UpgradeSettings.UpgradeType upgradeType)
    {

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

    int GetUpgradePriceStep(UpgradeData.UpgradeSettings.UpgradeType upgradeType)
    {
        return DataContainer.instance.playerData.upgradeData.upgradeSettings.First(x => x.upgradeType == upgradeType).upgradePriceStep;
    }



    ShipProps GetShipByName(string name)
    {
        return DataContainer.instance.playerData.shipData.ships.First(x => x.shipName.Trim() == name.Trim());
    }

    void OnEnable()
    {
        UpdateUpgradeInfo();

        UpdateButton();

    }

    public void UpdateUpgradeInfo()
    {
        // Looks up the ship in shipData by the current ship's exact name, while BuyClick and
        // UpdateButton read currentPlayerShip directly.
        ShipProps ship = DataContainer.instance.playerData.shipData.ships.First(x => x.shipName == DataContainer.instance.playerData.currentPlayerShip.shipName);

        float maxArmor = 650f;
        float maxDamageMachingun = 115f;
        float maxDamageTorpedo = 450f;
        float maxSpeed = 18f;

        switch (type)
        {
            case UpgradeData.UpgradeSettings.UpgradeType.armor:
                // Example for armor: base 500 plus level 2 times step 50 gives 600 / 650, about
                // 0.92 of the bar.
                slider.fillAmount = (ship.baseShipStats.baseArmor + GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.armor, ship)) / (maxArmor);

                // Shows the gain from one more level, not the total bonus so far.
                stepValue.text = "+" + GetUpgradeStep(type);
                break;
            case UpgradeData.UpgradeSettings.UpgradeType.damageMachingun:
                slider.fillAmount = (ship.baseShipStats.baseDamageMachingun + GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.damageMachingun, ship)) / (maxDamageMachingun);
                stepValue.text = "+" + GetUpgradeStep(type);
                break;
            case UpgradeData.UpgradeSettings.UpgradeType.damageTorpedo:
                slider.fillAmount = (ship.baseShipStats.baseDamageTorpedo + GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.damageTorpedo, ship)) / (maxDamageTorpedo);
                stepValue.text = "+" + GetUpgradeStep(type);
                break;
            case UpgradeData.UpgradeSettings.UpgradeType.speed:
                slider.fillAmount = (ship.baseShipStats.baseSpeed + GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.speed, ship)) / (maxSpeed);
                stepValue.text = "+" + GetUpgradeStep(type);
                break;
            default:
                break;


        }





    }

    public void BuyClick()
    {

        // The price checked and charged is the one for the current level, read before the level is
        // raised below.
        if (MenuManager.instance.playerData.gold < GetPrice())
        {
            return;
        }



        DataContainer.instance.playerData.gold = DataContainer.instance.playerData.gold - GetPrice();

        MenuManager.instance.UpdateGoldLabels();

               
        // The level rises only after gold is taken, so the following GetPrice and UpdateButton
        // calls already use the new level.
        DataContainer.instance.playerData.currentPlayerShip.upgradeProgress.First(x => x.upgradeType == type).upgradeProgress++;

        UpdateButton();


        MenuManager.instance.UpdateGoldLabels();


        UpdateUpgradeInfo();


        // The save runs after the level is raised, so the new level is stored even when there are
        // no gold labels to trigger saves of their own.
        DataContainer.instance.SaveData.Save();
    }

    /// <summary>
    /// Price grows by the price step per bought level; start price 100 and step 20 at level 3 cost 160.
    /// </summary>
    private int GetPrice()
    {
        return GetUpgradeStartPrice(type) + GetUpgradePriceStep(type) * (GetUpgradeLevel(type, DataContainer.instance.playerData.currentPlayerShip));

    }

    void UpdateButton()
    {
        Debug.Log(type);
        Debug.Log(DataContainer.instance.playerData.currentPlayerShip);

        // The button hides once the level reaches the max step count. Otherwise it shows and the
        // label shows the next price.
        if(GetUpgradeLevel(type,DataContainer.instance.playerData.currentPlayerShip) >= GetUpgradeMaxSteps(type))
        {
            buyButton.gameObject.SetActive(false);
        }else
        {
            buyButton.gameObject.SetActive(true);
       
            // Example: with max steps 5, level 4 keeps the button visible and shows the price for
            // reaching level 5.
            price_label.text = GetPrice().ToString();

        }
    }
}
