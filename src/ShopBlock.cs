/*
 * Shop card for one ship, tied to it by the name passed to Init, which must happen before Start
 * because Start draws the HUD from that name. Its buttons buy the ship, select it, or select it
 * and open the upgrade screen. Stat bars show the base stat plus upgrade level times step, divided
 * by a fixed maximum. Buying spends gold, unlocks and selects the ship, then saves. Selecting
 * clears the frame on every sibling card and sets the current player ship.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ShopBlock : MonoBehaviour
{
    [HeaderAttribute("Sliders")]
    public Image armorInd;
    public Image speedInd;
    public Image damageMachingunInd;
    public Image damageToredoInd;

    [Header("Tank images")]
    public Image shipImage;
    public Image selectFrame;
    public Text tankName;

    [HeaderAttribute("Buttons")]
    public Button buyButton;
    public Button upgradeButton;
    public Button selectButton;

    [Header("Labels")]
    public Text priceText;
    public Text goldText;
    public int id;
    public bool selected;

    string _nameKey;
    Vector3 defaultScale;

    // Use this for initialization
    void Start ()
    {
        defaultScale = transform.localScale;
        // This is the position among siblings at Start; it is not refreshed when unlocked cards
        // are later moved to the front.
        id = transform.GetSiblingIndex();

        buyButton.onClick.AddListener(() =>
        {
            Buy();
        });

        upgradeButton.onClick.AddListener(() =>
        {
            SelectShip();
            MenuManager.instance.OpenScreen(MenuManager.instance.upgrade);
        });

        selectButton.onClick.AddListener(() =>
        {
            SelectShip();
        });
        UpdateHUDs();

        // The scale is read into defaultScale first and then forced to one.
        transform.localScale = Vector3.one;
    }
	
   public void Init(string nameKey)
    {
        _nameKey = nameKey;
    }

	// Update is called once per frame
	void Update ()
    {
		
	}

    void OnEnable()
    {
    }

    void UpdateHUDs()
    {
        // First throws if no ship has exactly this name; GetTankByName trims both names before
        // comparing.
        ShipProps tank = DataContainer.instance.playerData.shipData.ships.First(x => x.shipName == _nameKey);

        float maxArmor = 650f;
        float maxDamageMachingun = 115f;
        float maxDamageTorpedo = 450f;
        float maxSpeed = 18f;

        // Example: base armor 500 with armor upgrade level 3 and a step of 20 gives (500 + 60) /
        // 650, about 0.86 fill.
        armorInd.fillAmount = (tank.baseShipStats.baseArmor + GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.armor, tank)) / maxArmor;
        speedInd.fillAmount = (tank.baseShipStats.baseSpeed + GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.speed, tank)) / maxSpeed;
        damageMachingunInd.fillAmount = (tank.baseShipStats.baseDamageMachingun + GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.damageMachingun, tank)) / maxDamageMachingun;
        damageToredoInd.fillAmount = (tank.baseShipStats.baseDamageTorpedo+ GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType.damageTorpedo, tank)) / maxDamageTorpedo;

        // Locked ships show the buy button and price; unlocked ones show upgrade and allow
        // selection.
        selectButton.enabled = tank.unlock;
        upgradeButton.gameObject.SetActive(tank.unlock);
        buyButton.gameObject.SetActive(!tank.unlock);
        priceText.text = tank.price.ToString();
        tankName.text = tank.shipName;
        shipImage.overrideSprite = tank.tankSprite;

        priceText.transform.parent.gameObject.SetActive(!tank.unlock);

        if (tank.unlock)
        {
            // Each unlocked card moves itself to the front when drawn, so the one drawn last ends
            // up first.
            this.gameObject.transform.SetSiblingIndex(0);
        }
    }

    public void Buy()
    {
        ShipProps tank = GetTankByName(_nameKey);
        // Too little gold ends the purchase silently, with no change to any state.
        if (MenuManager.instance.playerData.gold < tank.price)
        {
            return;
        }
        MenuManager.instance.playerData.gold -= tank.price;
        MenuManager.instance.UpdateGoldLabels();
        tank.unlock = true;

        SelectShip();
        UpdateHUDs();
        // Saving comes after unlock and selection, so both are stored together.
        DataContainer.instance.SaveData.Save();

    }

    public void SelectShip()
    {
        // Clearing every sibling's frame, this card's included, before showing its own leaves
        // exactly one card highlighted.
        foreach (Transform t in this.transform.parent)
        {
            ShopBlock block = t.GetComponent<ShopBlock>();

            if (block != null)
            {
                block.selectFrame.gameObject.SetActive(false);
            }

        }

        selectFrame.gameObject.SetActive(true);
        MenuManager.instance.playerData.currentPlayerShip = GetTankByName(_nameKey);
        UpdateHUDs();
    }

    float GetUpgradeValue(UpgradeData.UpgradeSettings.UpgradeType upgradeType, ShipProps tank)
    {
        // Upgrade bonus is the level times that type's nextValueStep; level 0 adds nothing.
        return GetUpgradeLevel(upgradeType, tank) * DataContainer.instance.playerData.upgradeData.upgradeSettings.First(x => x.upgradeType == upgradeType).nextValueStep;
    }

    int GetUpgradeLevel(UpgradeData.UpgradeSettings.UpgradeType upgradeType, ShipProps tank)
    {
        // First throws if the ship has no progress entry for this upgrade type.
        return tank.upgradeProgress.First(x => x.upgradeType == upgradeType).upgradeProgress;
    }

    ShipProps GetTankByName(string name)
    {
        return DataContainer.instance.playerData.shipData.ships.First(x => x.shipName.Trim() == name.Trim());
    }
}
