// Stand-in for NGUI's UIToggledComponents: enables or disables components with the toggle on its object.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledComponents : MonoBehaviour
{
	public List<MonoBehaviour> activate = new List<MonoBehaviour>();
	public List<MonoBehaviour> deactivate = new List<MonoBehaviour>();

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
		foreach (MonoBehaviour comp in activate)
			if (comp != null)
				comp.enabled = toggle.value;
		foreach (MonoBehaviour comp in deactivate)
			if (comp != null)
				comp.enabled = !toggle.value;
	}
}
