/*
 * Ground unit that acts as a mission checkpoint: when a collider belonging to the player's ship
 * enters its trigger, it reports itself to the mission manager. With debug on, it draws a 50-unit
 * sphere gizmo, green for our team and red for any other.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameGroundUnit : GameUnit
{
    public SphereCollider sphereCollider;
    public List<GameGroundBuilding> portBuildings;
    public bool debug;

    // Use this for initialization
    void Awake()
    {
        sphereCollider = GetComponent<SphereCollider>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnDrawGizmos()
    {
        if (debug == false)
        {
            return;
        }

        Gizmos.color = (team == ShipProps.AllyType.OurTeam) ? Color.green : Color.red;

        Gizmos.DrawSphere(transform.position, 50);
    }

    private void OnTriggerEnter(Collider other)
    {
        // GetComponentInParent checks the collider's own object and its parents, so any child
        // collider of the player ship counts.
        if(other.GetComponentInParent<GameShip>() != null && other.GetComponentInParent<GameShip>() == GameManager.instance.playerShip)
        {
            MissionManager.instance.CheckPoint(GetComponent<GameGroundUnit>());
            
        }
    }
}
