/*
 * Fills a grid with one shop block per ship in the player's ship data each time the menu is
 * enabled. Those blocks are destroyed when the menu is disabled, so the list is rebuilt on every
 * opening.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SelectShipMenu : MonoBehaviour
{
    [Header("For instantiate")]
    public ShopBlock shopBlock;
    public Transform grid;

    int selected_train;

    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        CreateBlocks();
    }

    void OnDisable()
    {
        ClearBlocks();
    }

    void CreateBlocks()
    {


        List<ShipProps> ships = DataContainer.instance.playerData.shipData.ships.ToList();
        

        for (int i = 0; i < ships.Count; i++)
        {
            var bl = Instantiate(shopBlock);
            bl.transform.SetParent(grid);

            bl.Init(ships[i].shipName);
        }
    }

    void ClearBlocks()
    {


        foreach (Transform item in grid)
        {
            // Destroy is deferred to the end of the frame, so iterating over the grid's children
            // while destroying them is not disturbed.
            Destroy(item.gameObject);
        }
    }

    ShipProps GetTankByName(string name)
    {
        return DataContainer.instance.playerData.shipData.ships.First(x => x.shipName.Trim() == name.Trim());
    }
}
