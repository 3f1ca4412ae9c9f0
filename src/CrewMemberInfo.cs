/*
 * Fills one crew slot widget from the player's saved crew data for the slot's crew-member type.
 * Init finds the crew member whose type matches shipMemberType, then takes that member's setup
 * flagged current. With no such setup the slot shows as empty. Otherwise both bonus values are
 * shown, and SetName and SetIcons fill the name label and the two bonus icons from that setup.
 * Init can be called again at any time to refresh the slot after the crew data changes.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CrewMemberInfo : MonoBehaviour
{
    public CrewData.ShipCrewMember.ShipCrewMemberType shipMemberType;

    public Image iconBonus1;
    public Image iconBonus2;
    public Text valueBonus1;
    public Text valueBonus2;

    public Image plus;

    public Text memberName;


    void Start()
    {

    }

    public void Init()
    {
        // First throws when the crew data has no member of this slot's type, so every type used by
        // a slot must exist in the saved data.
        var shipMember = DataContainer.instance.playerData.shipCrewData.shipCrewMembers.First(x => x.shipMemberType == shipMemberType);

        // A null result means no setup of this member is flagged current, and the slot is then
        // shown as unhired.
        var setup = shipMember.setup.FirstOrDefault(x => x.current);



        Debug.Log(shipMemberType);

        if (setup == null)
        {
            // A slot without a plus image needs a CanvasGroup instead, which is dimmed to half
            // alpha to mark the slot as empty.
            if (plus != null)
            {
                plus.gameObject.SetActive(true);
            }
            else
            {
                GetComponent<CanvasGroup>().alpha = 0.5f;

            }

            iconBonus1.gameObject.SetActive(false);

            iconBonus2.gameObject.SetActive(false);

            valueBonus1.gameObject.SetActive(false);

            valueBonus2.gameObject.SetActive(false);


        }
        else
        {
            if (plus != null)
            {
                plus.gameObject.SetActive(false);
            }
            else
            {
                GetComponent<CanvasGroup>().alpha = 1f;
            }

            iconBonus1.gameObject.SetActive(true);

            iconBonus2.gameObject.SetActive(true);

            valueBonus1.gameObject.SetActive(true);

            valueBonus2.gameObject.SetActive(true);

            // This assumes the current setup has at least two bonuses; with fewer, the index here
            // throws.
            valueBonus1.text = "+" + setup.bonus[0].bonusValue;
            valueBonus2.text = "+" + setup.bonus[1].bonusValue;

            SetName(setup);

            SetIcons(setup);

        }
    }

    void SetName(CrewData.ShipCrewMember.SetUp setup)
    {


        string label = string.Empty;
        // Each role prefix ends in a newline, so the upper-cased member name goes on the second
        // line; a type outside the three cases gets no prefix.
        switch (shipMemberType)
        {
            case CrewData.ShipCrewMember.ShipCrewMemberType.Captain:
                label = "CAPTAIN \n";
                break;
            case CrewData.ShipCrewMember.ShipCrewMemberType.FirstOfficer:
                label = "FIRST OFFICER \n";
                break;
            case CrewData.ShipCrewMember.ShipCrewMemberType.SecondOfficer:
                label = "SECOND OFFICER \n";
                break;
            default:
                break;
        }

        memberName.text = label + setup.memberName.ToUpper();
    }

    void SetIcons(CrewData.ShipCrewMember.SetUp setup)
    {
        int i = 0;

        Sprite currentSp = null;
        // Only the first two bonuses reach an icon; later ones are walked but ignored. currentSp
        // is not reset per bonus, so a bonus type outside the four cases keeps the previous
        // sprite, or null for the first bonus.
        foreach (var item in setup.bonus)
        {
            switch (item.bonusType)
            {
                // bonusIcons is indexed as armor 0, speed 1, machine gun 2, torpedo 3, so
                // MenuManager needs at least four sprites in that order.
                case CrewData.Bonus.BonusType.armor:

                    currentSp = MenuManager.instance.bonusIcons[0];

                    break;
                case CrewData.Bonus.BonusType.damageMachingun:
                    currentSp = MenuManager.instance.bonusIcons[2];
                    break;
                case CrewData.Bonus.BonusType.damageTorpedo:
                    currentSp = MenuManager.instance.bonusIcons[3];
                    break;
                case CrewData.Bonus.BonusType.speed:

                    currentSp = MenuManager.instance.bonusIcons[1];

                    break;
                default:
                    break;
            }

            if (i == 0)
            {
                iconBonus1.overrideSprite = currentSp;
            }
            else if (i == 1)
            {
                iconBonus2.overrideSprite = currentSp;
            }




            i++;

        }
    }

    void Update()
    {

    }
}
