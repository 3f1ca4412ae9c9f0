using UnityEngine;

public class GameBaseDefences : GameGroundBuilding
{
    // Use this for initialization
    void Start()
    {
        // Makes the starting armor the bar's maximum.
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
