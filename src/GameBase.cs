/*
 * Switches off its own SphereCollider on wake, so this unit's checkpoint trigger cannot fire.
 */
using UnityEngine;

public class GameBase : GameGroundUnit
{

    // Use this for initialization
    private void Awake()
    {
        sphereCollider = GetComponent<SphereCollider>();
        if (sphereCollider != null)
        {
            sphereCollider.enabled = false;
        }
    }
}
