/*
 * Asset holding the ship catalogue that GameShipStats searches by name.
 */
using UnityEngine;

[CreateAssetMenu( fileName = "ShipData", menuName = "Data/ShipData")]
public class ShipData : ScriptableObject
{
    public ShipProps[] ships;
}
