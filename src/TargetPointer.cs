using UnityEngine;

public class TargetPointer : MonoBehaviour
{
    public Transform target;
    Camera cam;
    // Use this for initialization
    void Start ()
    {
        cam = FindObjectOfType<Camera>();
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(target != null)
        {
            // Pins this object to the target's screen position using the camera found at Start.
            transform.position = cam.WorldToScreenPoint(target.position);
        }
	}


}
