/*
 * Port that, on Start, rebuilds its portBuildings list from its direct children that carry a
 * GameGroundBuilding and initialises each one's armor indicator. Deeper descendants are not
 * scanned.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamePort : GameGroundUnit
{
    // Use this for initialization
    void Start()
    {
        Init();
    }

    public void Init()
    {
        portBuildings = new List<GameGroundBuilding>();
        foreach (Transform t in transform)
        {
            GameGroundBuilding gameBuilding = t.GetComponent<GameGroundBuilding>();

            if (gameBuilding != null)
            {
                portBuildings.Add(gameBuilding);
                gameBuilding.Init();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
