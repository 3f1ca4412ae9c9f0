using UnityEngine;

/// <summary>
/// Groups the waypoints and three spawn point sets of one map area, tagged by areatype.
/// </summary>
public class Area : MonoBehaviour
{
    public AreaType areatype;

    public enum AreaType
    {
        Area_1,
        Area_2,
        Area_3
    };

    [Space]
	public Transform[] waypoints;
	public Transform[] spawnPoints1;
	public Transform[] spawnPoints2;
	public Transform[] spawnPoints3;

    [Space]
    public Transform[] spawnPointsAdditional;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
