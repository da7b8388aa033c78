// Stand-in for NGUI's UIToggledObjects: activates or deactivates objects with the toggle on its object.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();
	public List<GameObject> deactivate = new List<GameObject>();

	UIToggle mToggle;

	void Awake()
	{
		mToggle = GetComponent<UIToggle>();
		if (mToggle != null)
			EventDelegate.Add(mToggle.onChange, Toggle);
	}

	public void Toggle()
	{
		// With no UIToggle.current, this stub reads its own toggle; NGUI reads only
		// UIToggle.current.
		UIToggle toggle = UIToggle.current != null ? UIToggle.current : mToggle;
		if (!enabled || toggle == null)
			return;
		foreach (GameObject go in activate)
			if (go != null)
				go.SetActive(toggle.value);
		foreach (GameObject go in deactivate)
			if (go != null)
				go.SetActive(!toggle.value);
	}
}
