/*
 * Asset created from the Data menu that holds the mission array.
 */
using UnityEngine;

[CreateAssetMenu( fileName = "MissionData", menuName = "Data/MissionData")]
public class MissionData : ScriptableObject
{
    [SerializeField]
    public Mission[] missions;

    void Start()
    {
        
    }

    void Update()
    {

    }

}
