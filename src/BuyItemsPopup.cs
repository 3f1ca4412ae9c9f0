/*
 * Lets the player choose a quantity of one shop item, torpedoes or repair kits, and pay for it in
 * gold. Enabling the popup reads the unit price again and resets the quantity to 1. The arrows
 * change Counter, whose setter refreshes both labels. Buy subtracts the total, adds Counter to the
 * stock, and updates the preparation screen's count and the gold labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyItemsPopup : MonoBehaviour {
	public ItemType itemType;
	public enum ItemType
	{
		Torpedo,
		RepairKit
	}
	public Button arrowLeft;
	public Button arrowRight;
	public Button buyButotn;
	public Button cancelButton;
	public Text priceLabel;
	public Text counterLabel;

	/// <summary>
	/// Quantities are clamped to at least 1, with no upper limit, so pressing left at 1 stays at 1.
	/// </summary>
	public int Counter
	{
		get
		{
			return _counter;
		}
		set
		{
			_counter = value;

			if(_counter < 1)
			{
				_counter = 1;
			}

			counterLabel.text = _counter.ToString();
			priceLabel.text = Price.ToString();
		}
	}

	/// <summary>
	/// Reads as the total cost: a unit price of 25 with Counter 3 gives 75. Setting it stores the
	/// unit price.
	/// </summary>
	public float Price
	{
		get
		{
			return _price * Counter;
		}
		set
		{
			_price = value;
		}
	}

	private int _counter;
	private float _price;

	private void Init()
	{
		switch(itemType)
		{
		case ItemType.RepairKit:
			Price = DataContainer.instance.playerData.shopItems.repairKit.price;
			break;
		case ItemType.Torpedo:
			Price = DataContainer.instance.playerData.shopItems.torpedo.price;
			break;
		default:
			break;
		}
		
		// Set after Price so the label refresh in the setter shows the new total.
		Counter = 1;
	}

	private void OnEnable()
	{
		Init();
	}

	/// <summary>
	/// Listeners are added once in Start, while the price and quantity reset on every enable.
	/// </summary>
	private void Start () 
	{
		arrowLeft.onClick.AddListener(()=>
			{
				Counter--;
			});

		arrowRight.onClick.AddListener(()=>
			{
				Counter++;
			});

		buyButotn.onClick.AddListener(()=>
			{
				Buy();
			});

		cancelButton.onClick.AddListener(()=>
			{
				this.gameObject.SetActive(false);
			});
	}

	private void Buy()
	{
		// Nothing happens when gold is short. Gold equal to the total is enough.
		if(MenuManager.instance.playerData.gold < Price)
		{
			return;
		}

		MenuManager.instance.playerData.gold -= Price;

		switch(itemType)
		{
		case ItemType.Torpedo:
			MenuManager.instance.playerData.shopItems.torpedo.Amount += Counter;
			FindObjectOfType<PrepairScreen>().currentAmmoAmount.text 
			= MenuManager.instance.playerData.shopItems.torpedo.Amount.ToString();
			break;
		case ItemType.RepairKit:
			MenuManager.instance.playerData.shopItems.repairKit.Amount += Counter;
			FindObjectOfType<PrepairScreen>().currentKitAmount.text 
			= MenuManager.instance.playerData.shopItems.repairKit.Amount.ToString();
			break;
		default:
			break;
		}
		MenuManager.instance.UpdateGoldLabels();
	}
}
