// Stand-in for NGUI's UIKeyBinding: turns a key (with modifier) into press/click messages on its object or selects it.
using UnityEngine;

public class UIKeyBinding : MonoBehaviour
{
	public enum Action
	{
		PressAndClick,
		Select,
		All,
	}

	public enum Modifier
	{
		Any,
		Shift,
		Control,
		Alt,
		None,
	}

	public KeyCode keyCode = KeyCode.None;
	public Modifier modifier = Modifier.Any;
	public Action action = Action.PressAndClick;

	bool mPress = false;

	bool IsModifierActive()
	{
		bool shift = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
		bool ctrl = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
		bool alt = Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt);
		switch (modifier)
		{
			case Modifier.Shift: return shift;
			case Modifier.Control: return ctrl;
			case Modifier.Alt: return alt;
			case Modifier.None: return !shift && !ctrl && !alt;
		}
		return true;
	}

	void Update()
	{
		if (keyCode == KeyCode.None || UICamera.inputHasFocus || !IsModifierActive())
			return;
		if (action == Action.PressAndClick || action == Action.All)
		{
			if (Input.GetKeyDown(keyCode))
			{
				mPress = true;
				SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			}
			if (Input.GetKeyUp(keyCode) && mPress)
			{
				mPress = false;
				SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
		if ((action == Action.Select || action == Action.All) && Input.GetKeyUp(keyCode))
			UICamera.selectedObject = gameObject;
	}
}
