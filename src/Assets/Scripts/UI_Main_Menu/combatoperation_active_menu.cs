/*
 * Activates or deactivates MenuObj through active_menu and disable_menu.
 */
using UnityEngine;

public class combatoperation_active_menu : MonoBehaviour {
	public GameObject MenuObj;
	public void active_menu() {
		MenuObj.SetActive(true);
	}
	public void disable_menu() {
		MenuObj.SetActive(false);
	}
}
