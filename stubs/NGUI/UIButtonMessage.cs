// Stand-in for NGUI's UIButtonMessage: sends a named message to a target (and optionally its children) on the chosen trigger.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	/// <summary>
	/// Only direct hover events reach here; NGUI's UIButtonMessage also routes controller selection
	/// through OnHover and repeats hover state on re-enable.
	/// </summary>
	void OnHover(bool isOver)
	{
		if (enabled && trigger == (isOver ? Trigger.OnMouseOver : Trigger.OnMouseOut))
			Send();
	}

	void OnPress(bool isPressed)
	{
		if (enabled && trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease))
			Send();
	}

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
			Send();
	}

	void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick)
			Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName))
			return;
		if (target == null)
			target = gameObject;
		if (includeChildren)
		{
			foreach (Transform t in target.GetComponentsInChildren<Transform>())
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
