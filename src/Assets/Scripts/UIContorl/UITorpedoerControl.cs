using UnityEngine;

/// <summary>
/// The torpedo bomber's attack control: SetAng turns the torpedo indicator, the range and the followed plane icon; dragging the handle moves HitRange and turns the indicator while isChangeAngle.
/// </summary>
public class UITorpedoerControl : MonoBehaviour
{
	public Transform handle;
	public Transform HitRange;
	public Transform BomberRange;
	public Transform torpedoIndicator;
	public ECComponentPlane plane;
	public ECComponentPlayer Target;
	public FollowTarget ft;
	public bool IsPressed;
	public bool isChangeAngle;

	public void SetAng(float ang)
	{
		if (torpedoIndicator != null)
		{
			torpedoIndicator.localRotation = Quaternion.Euler(0, 0, ang);
		}
		if (BomberRange != null)
		{
			BomberRange.localRotation = Quaternion.Euler(0, 0, ang);
		}
		if (ft != null)
		{
			ft.SetAng(ang);
		}
	}

	void OnPress(bool pressed)
	{
		IsPressed = pressed;
		if (!pressed)
		{
			ResetHandle();
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (handle == null)
		{
			return;
		}
		handle.localPosition += new Vector3(delta.x, delta.y, 0);
		if (HitRange != null)
		{
			HitRange.localPosition = handle.localPosition;
		}
		if (isChangeAngle && handle.localPosition != Vector3.zero)
		{
			SetAng(Mathf.Atan2(handle.localPosition.y, handle.localPosition.x) * Mathf.Rad2Deg - 90f);
		}
	}

	void ResetHandle()
	{
		IsPressed = false;
		if (handle != null)
		{
			handle.localPosition = Vector3.zero;
		}
		if (HitRange != null)
		{
			HitRange.localPosition = Vector3.zero;
		}
	}

	public void Disable()
	{
		gameObject.SetActive(false);
	}

	public void OnDisable()
	{
		ResetHandle();
	}
}
