/*
 * Turns UI drag gestures into joystick-like horizontal and vertical axes, inverted against pointer
 * movement and clamped each frame to -1..1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIDragController : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
	#region Properties
	internal float verticalInput;
	internal float horizontal;
	public float sensitivity; 
	public float gravity;
	public bool pressing;

	#endregion

	void Update()
	{

		if (!pressing)
		{
			// Without an active drag, both axes ease back to zero by gravity units per second.
			verticalInput = Mathf.MoveTowards(verticalInput, 0, Time.deltaTime * gravity);
			horizontal = Mathf.MoveTowards(horizontal,  0, Time.deltaTime * gravity);
		}

		if (verticalInput < -1)
		{
			verticalInput = -1;
		}
		if (verticalInput > 1)
		{
			verticalInput = 1;
		}
		if (horizontal < -1)
		{
			horizontal = -1;
		}
		if (horizontal > 1)
		{
			horizontal = 1;
		}
	}

	#region Methods

	public void OnDrag(PointerEventData data)
	{
		// Each drag event overwrites the axes from that event's pointer delta; delta.y 10 with
		// sensitivity 2 gives -0.4.
		verticalInput = -data.delta.y * sensitivity * 0.02f;
			horizontal = -data.delta.x * sensitivity * 0.02f;
	}

	public void OnBeginDrag(PointerEventData data)
	{
		pressing = true;

	}
	
	public void OnEndDrag(PointerEventData data)
	{
		pressing = false;
	}

	#endregion
}
