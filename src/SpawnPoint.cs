using UnityEngine;

/// <summary>
/// Holds no logic. Its transform marks where the tutorial player spawns.
/// </summary>
public class SpawnPoint : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
