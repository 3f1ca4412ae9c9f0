/*
 * Manages the crew upgrade screen. Start initialises each crew slot and makes a click on it open
 * the buy popup for that slot's type. OnEnable shows the current ship's sprite, and
 * UpdateMembersInfo refreshes all slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMaster : MonoBehaviour
{

    public BuyCrewMemberPopup crewMemberPopup;

    public CrewMemberInfo[] crewMembers;

    public CrewData.ShipCrewMember.ShipCrewMemberType currentCrewMember;

    public Image tankAvatar;


    void Start()
    {
        foreach (var member in crewMembers)
        {
            member.Init();

            // Each crew slot needs a Button; the foreach variable is new on each iteration, so
            // each listener opens its own slot's type.
            member.GetComponent<Button>().onClick.AddListener(() => {

                OpenBuyMemberPopup(member.shipMemberType);

            });
        }
    }

    void OnEnable()
    {
        tankAvatar.overrideSprite = MenuManager.instance.playerData.currentPlayerShip.tankSprite;
    }

    public void UpdateMembersInfo()
    {
        foreach (var member in crewMembers)
        {
            member.Init();
        }
    }





    public void OpenBuyMemberPopup(CrewData.ShipCrewMember.ShipCrewMemberType currentCrewMember)
    {
        // The type is set before activation, so it is already in place when activating the popup
        // runs its enable callbacks.
        crewMemberPopup.currentCrewMemberType = currentCrewMember;

        crewMemberPopup.gameObject.SetActive(true);
       

    }



    void Update()
    {

    }
}
