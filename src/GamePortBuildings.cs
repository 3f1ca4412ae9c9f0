using UnityEngine;


public class GamePortBuildings : GameGroundBuilding
{
    // Use this for initialization
    void Start()
    {
        // Makes the starting armor the bar's maximum.
        Init();
    }

}
