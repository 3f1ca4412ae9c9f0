/*
 * Asset holding the shop's repair kit and torpedo ammo entries.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ShopItems", menuName = "Data/ShopItems")]
public class ShopItems: ScriptableObject
{
    public RepairKit repairKit;
    public TorpedoAmmo torpedo;
          
}
