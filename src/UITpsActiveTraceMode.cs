/*
 * Makes activeObj's active state follow the current value of the UIT toggle whenever activeIt is
 * called.
 */
using UnityEngine;

public class UITpsActiveTraceMode : MonoBehaviour {
	public GameObject activeObj;
	public UIToggle UIT;

	public void activeIt() {
		activeObj.SetActive(UIT.value);
	}
}
