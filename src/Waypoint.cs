using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no logic and only tags an object in the scene.
/// </summary>
public class Waypoint : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
