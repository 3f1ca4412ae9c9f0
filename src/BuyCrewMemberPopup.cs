/*
 * Shows the variants (setups) of one crew-member type so the player can buy one or pick which one
 * is used. Each time the popup is enabled, it finds the player's crew member of
 * currentCrewMemberType, goes back to the first setup, rewires the buttons and draws that setup.
 * The arrows move an index through setUps and redraw through SetCurrentInfo. Buying takes gold,
 * unlocks the setup, selects it and saves. setUps refers to the same array as crewMember.setup, so
 * flag changes on its elements go into the player data that is saved.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class BuyCrewMemberPopup : MonoBehaviour 
{
	[Header("Crew popup")]
	public Button leftButton;
	public Button rightButton;
	/// <summary>
	/// Decides which crew member OnEnable looks up, so it must be set before the popup is enabled.
	/// </summary>
	public CrewData.ShipCrewMember.ShipCrewMemberType currentCrewMemberType;
	public Button cancelButton;
	public Button buyButton;
	public Button selectButton;
	public Text price;
	public Text nameMember;
	public Image bonusIcon1;
	public Image bonusIcon2;
	public Text bonusValue1;
	public Text bonusValue2;

	public Sprite[] avatarSprites;
	public Image avatar;

	/// <summary>
	/// Index into setUps of the setup on screen. MoveLeft and MoveRight keep it between 0 and
	/// Length - 1.
	/// </summary>
	private int currentMemberInfo;
	private CrewData.ShipCrewMember crewMember;
	private CrewData.ShipCrewMember.SetUp[] setUps;

	private void Start()
	{

	}

	private void OnEnable()
	{
		currentMemberInfo = 0;
		// LINQ First throws if no crew member has the requested type.
		crewMember = DataContainer.instance.playerData.shipCrewData.shipCrewMembers.First( x => x.shipMemberType == currentCrewMemberType);
		setUps = crewMember.setup;

		// Listeners are cleared on every enable before new ones are added, so one click runs one
		// handler rather than one per past opening.
		buyButton.onClick.RemoveAllListeners();
		cancelButton.onClick.RemoveAllListeners();
		selectButton.onClick.RemoveAllListeners();
		rightButton.onClick.RemoveAllListeners();
		leftButton.onClick.RemoveAllListeners();

		rightButton.onClick.AddListener(()=>
			{
				MoveRight();
			});

		leftButton.onClick.AddListener(()=>
			{
				MoveLeft();
			});

		cancelButton.onClick.AddListener(()=>
			{
				ClosePopup();
			});

		buyButton.onClick.AddListener(()=>
			{
				BuyMember();
			});
		
		// Select also closes the popup. Buy leaves it open and redraws it.
		selectButton.onClick.AddListener(()=>
			{
				SelectMember();
				ClosePopup();
			});

		SetCurrentInfo(currentMemberInfo);
		Debug.Log ("!!!!!!!!!!!!!!!!");
		avatar.overrideSprite = crewMember.avatar;
	}

	private void BuyMember()
	{
		// A price equal to the gold is enough. For example, price 100 with 100 gold buys the setup
		// and leaves 0.
		if(setUps[currentMemberInfo].price <= MenuManager.instance.playerData.gold)
		{
			MenuManager.instance.playerData.gold -= setUps[currentMemberInfo].price;
			MenuManager.instance.UpdateGoldLabels();

			// The setup is unlocked before SelectMember and the redraw, so the redraw shows the
			// select button in place of buy, cancel and price. Save runs last so it stores both
			// changes.
			setUps[currentMemberInfo].unlock = true;

			SelectMember();
			SetCurrentInfo(currentMemberInfo);
			DataContainer.instance.SaveData.Save();
		}
	}

	private void SelectMember()
	{
		// Clearing every flag and then setting one keeps exactly one setup current.
		foreach(var setup in setUps)
		{
			setup.current = false;
		}
		setUps[currentMemberInfo].current = true;
		FindObjectOfType<UpgradeMaster>().UpdateMembersInfo();
	}

	private void ClosePopup()
	{
		Debug.Log("CLOSE POPUP");
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// The parameter hides the field of the same name. Every caller passes the field.
	/// </summary>
	private void SetCurrentInfo(int currentMemberInfo)
	{
		// Any other member type leaves the name label as it was.
		switch(crewMember.shipMemberType)
		{
		case CrewData.ShipCrewMember.ShipCrewMemberType.Captain:
			nameMember.text = "CAPTAIN " + setUps[currentMemberInfo].memberName.ToUpper();
			break;
		case CrewData.ShipCrewMember.ShipCrewMemberType.FirstOfficer:
			nameMember.text = "FIRST OFFICER " + setUps[currentMemberInfo].memberName.ToUpper();
			break;
		case CrewData.ShipCrewMember.ShipCrewMemberType.SecondOfficer:
			nameMember.text = "SECOND OFFICER " + setUps[currentMemberInfo].memberName.ToUpper();
			break;
		default:
			break;
		}

		// Each setup needs at least two bonus entries, or this indexing throws.
		bonusValue1.text = "+" + setUps[currentMemberInfo].bonus[0].bonusValue;
		bonusValue2.text = "+" + setUps[currentMemberInfo].bonus[1].bonusValue;

		// An unlocked setup shows only the select button. A locked one shows buy, cancel and the
		// price.
		selectButton.gameObject.SetActive(setUps[currentMemberInfo].unlock);
		buyButton.gameObject.SetActive(!setUps[currentMemberInfo].unlock);
		cancelButton.gameObject.SetActive(!setUps[currentMemberInfo].unlock);
		price.gameObject.SetActive(!setUps[currentMemberInfo].unlock);

		// The arrows hide at the ends. With 3 setups, index 0 hides left and index 2 hides right.
		leftButton.gameObject.SetActive(currentMemberInfo > 0);
		rightButton.gameObject.SetActive(currentMemberInfo < setUps.Length - 1);

		SetIcons(crewMember);

		price.text = setUps[currentMemberInfo].price.ToString();
	}

	private void MoveLeft()
	{
		if(currentMemberInfo > 0)
		{
			currentMemberInfo--;
		}
		SetCurrentInfo(currentMemberInfo);
	}

	private void MoveRight()
	{
		if(currentMemberInfo < setUps.Length - 1)
		{
			currentMemberInfo++;
		}
		SetCurrentInfo(currentMemberInfo);
	}

	/// <summary>
	/// Maps each bonus type to a slot in MenuManager's bonusIcons: armor 0, speed 1, machine gun 2,
	/// torpedo 3. Only the first two bonuses reach an Image. icon is not reset between bonuses, so
	/// an unmatched type reuses the previous icon, or null for the first bonus.
	/// </summary>
	private void SetIcons(CrewData.ShipCrewMember crewMember)
	{
		int counter = 0;

		Sprite icon = null;

		foreach(var bonus in crewMember.setup[currentMemberInfo].bonus)
		{
			switch(bonus.bonusType)
			{
			case CrewData.Bonus.BonusType.armor:
				icon = MenuManager.instance.bonusIcons[0];
				break;
			case CrewData.Bonus.BonusType.damageMachingun:
				icon = MenuManager.instance.bonusIcons[2];
				break;
			case CrewData.Bonus.BonusType.damageTorpedo:
				icon = MenuManager.instance.bonusIcons[3];
				break;
			case CrewData.Bonus.BonusType.speed:
				icon = MenuManager.instance.bonusIcons[1];
				break;
			default:
				break;
			}

			if(counter == 0)
			{
				bonusIcon1.overrideSprite = icon;
			}
			else if(counter == 1)
			{
				bonusIcon2.overrideSprite = icon;
			}

			counter++;
		}
	}
}
