/*
 * A press stores the pointer position, and a release or disabling recentres the handle, levels the
 * wheel and moves follow back onto the handle. While pressed, each drag ignores its delta and puts
 * the handle under the pointer, read through the UI camera. The handle is then clamped to radius
 * in local space, and the wheel turns to the handle's signed angle from up.
 */
using UnityEngine;

/// <summary>
/// A steering wheel control: the handle is dragged within radius around the centre and the wheel turns to the handle's angle.
/// </summary>
public class UIWheel : MonoBehaviour
{
	public Transform handle;			//handle of the wheel
	public Transform SteeringWheel;		//the wheel that turns
	public Transform follow;			//follows the handle
	public float radius = 50;
	public Vector3 userInitTouchPos;
	public BoxCollider boxCollider;
	public bool IsPressed;

	void Awake()
	{
		boxCollider = gameObject.GetComponent<BoxCollider>();
	}

	public void OnPress(bool pressed)
	{
		IsPressed = pressed;
		if (pressed)
		{
			userInitTouchPos = PointerPos();
		}
		else
		{
			ResetWheel();
		}
	}

	public void OnClick()
	{
	}

	void OnDrag(Vector2 delta)
	{
		if (handle == null || !IsPressed)
		{
			return;
		}
		Vector3 p = PointerPos();
		// Keeping the handle's own z stops it from jumping to the depth of the ray origin.
		handle.position = new Vector3(p.x, p.y, handle.position.z);
		Vector3 local = handle.localPosition;
		local.z = 0;
		if (local.magnitude > radius)
		{
			handle.localPosition = Vector3.ClampMagnitude(local, radius);
		}
		// Angle is unsigned, so handles right of centre get a negative angle: a handle at (10, 10)
		// gives −45.
		float a = Vector3.Angle(Vector3.up, handle.localPosition);
		if (handle.localPosition.x > 0)
		{
			a = -a;
		}
		if (SteeringWheel != null)
		{
			SteeringWheel.localRotation = Quaternion.Euler(0, 0, a);
		}
		if (follow != null)
		{
			follow.position = handle.position;
		}
	}

	Vector3 PointerPos()
	{
		Camera cam = UICamera.currentCamera;
		if (cam == null)
		{
			return userInitTouchPos;
		}
		return cam.ScreenPointToRay(UICamera.lastTouchPosition).GetPoint(0f);
	}

	void ResetWheel()
	{
		IsPressed = false;
		if (handle != null)
		{
			handle.localPosition = Vector3.zero;
		}
		if (SteeringWheel != null)
		{
			SteeringWheel.localRotation = Quaternion.identity;
		}
		if (follow != null && handle != null)
		{
			follow.position = handle.position;
		}
	}

	public void Disable()
	{
		gameObject.SetActive(false);
	}

	public void OnDisable()
	{
		ResetWheel();
	}
}
