/*
 * Wires the in-battle repair, machine gun and torpedo buttons to the player's ship. Init must run
 * after GameManager has its playerShip, because the fire handlers use the ship cached at that
 * moment while repair rereads it on each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDashboardButton : MonoBehaviour
{
    public static UIDashboardButton instance;

    public Button repairButton;
    public Button machinGunButton;
    public Button torpedoButton;
    private GameShip playerShip;
    private void Awake()
    {
        instance = this;
    }

    public void Init()
    {
        playerShip = GameManager.instance.playerShip;

        

        repairButton.onClick.AddListener(() => { OnRepairButtonClick(); });
        machinGunButton.onClick.AddListener(() => { OnMachingunButtonClick(); });
        torpedoButton.onClick.AddListener(() => { OnTorpedoButtonClick(); });
    }

    private void OnRepairButtonClick()
    {
        GameManager.instance.playerShip.Heal();
    }

    private void OnMachingunButtonClick()
    {
        playerShip.Fire();
    }

    private void OnTorpedoButtonClick()
    {
        playerShip.TorpedoLaunch();
    }




}
