/*
 * Toggles a minimap between a small and a big container. switchactive moves disabletarget under
 * the container being shown, resets its local position, scales it 2.2 times in the big one, and
 * flips statusMark between 1 and 2. disableTarget and activeTarget just hide or show the target.
 */
using UnityEngine;

public class disableself : MonoBehaviour {
	public GameObject disabletarget;
	public GameObject BigMinimapParent;
	public GameObject SmallMinimapParent;
	/// <summary>
	/// 1 means the small map is showing and the next switch enlarges it; 2 means the reverse. Any
	/// other value makes switchactive do nothing.
	/// </summary>
	public int statusMark;
	public GameObject controlButton;
	public void disableTarget() {
		disabletarget.SetActive(false);
	}
	void start() {

	}

	public void activeTarget() {
		disabletarget.SetActive(true);
	}

	public void switchactive() {

		if(statusMark==1) {//to show big map
			Debug.Log("to big");
			BigMinimapParent.SetActive(true);//enableBigMap

			disabletarget.transform.parent=BigMinimapParent.transform;
			disabletarget.transform.localPosition=Vector3.zero;
			disabletarget.transform.localScale=Vector3.one*2.2f;


			SmallMinimapParent.SetActive(false);//disableSmallMap
			statusMark=2;

			if(controlButton!=null) {
				controlButton.SetActive(true);
			}
		}
		else if(statusMark==2) {//to show small map
			Debug.Log("to small");
			SmallMinimapParent.SetActive(true);//enableSmallMap
			
			
			disabletarget.transform.parent=SmallMinimapParent.transform;
			disabletarget.transform.localPosition=Vector3.zero;
			disabletarget.transform.localScale=Vector3.one;

			BigMinimapParent.SetActive(false);//disableBigMap

			statusMark=1;
			if(controlButton!=null) {
				controlButton.SetActive(false);
			}
		}

	}

	public void showBigMinimap() {

	}
}
