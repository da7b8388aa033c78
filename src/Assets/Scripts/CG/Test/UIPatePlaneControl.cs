/*
 * Chooses the overhead layout for an aircraft marker when enabled, keyed on mode. Each of the four
 * ranges hides the other range markers and shows progressively more of the distance label, HP bar,
 * group object and name label. Nothing is restored on disable, and an unknown mode changes
 * nothing.
 */
using UnityEngine;
public class UIPatePlaneControl : MonoBehaviour {
	public GameObject PlaneHPbar;
	public GameObject PlaneKindIcon;
	public GameObject Label_Dist;
	public GameObject PlaneGroup;
	public GameObject LongObj;
	public GameObject MiddleObj;
	public GameObject ShortObj;
	public GameObject HostObj;
	public GameObject Label_Name;
	public string mode;

	void OnEnable() {
		if(mode=="LongDist") {
			MiddleObj.SetActive(false);
			ShortObj.SetActive(false);
			HostObj.SetActive(false);
			Label_Dist.SetActive(false);
			PlaneHPbar.SetActive(false);
			PlaneGroup.SetActive(false);
			Label_Name.SetActive(false);
		}
		
		else if(mode=="MiddleDist") {
			LongObj.SetActive(false);
			ShortObj.SetActive(false);
			HostObj.SetActive(false);
			Label_Dist.SetActive(true);
			PlaneHPbar.SetActive(false);
			PlaneGroup.SetActive(false);
			// In this mode the distance label sits above the icon, at y 38.
			Vector3 NewPos=new Vector3(0,38,0);
			Label_Dist.transform.localPosition=NewPos;
			Label_Name.SetActive(false);
		}
		
		else if(mode=="ShortDist") {
			LongObj.SetActive(false);
			MiddleObj.SetActive(false);
			HostObj.SetActive(false);
			Label_Dist.SetActive(true);
			PlaneHPbar.SetActive(true);
			PlaneGroup.SetActive(false);
			// The name label is placed below the icon, at y -20, before it is shown.
			Label_Name.transform.localPosition=new Vector3(0,-20,0);
			Label_Name.SetActive(true);
		}
		
		else if(mode=="HostDist") {
			LongObj.SetActive(false);
			MiddleObj.SetActive(false);
			ShortObj.SetActive(false);
			Label_Dist.SetActive(true);
			PlaneHPbar.SetActive(true);
			PlaneGroup.SetActive(true);
			Label_Name.SetActive(false);
		}
	}
	void OnDisable() {
		
	}
}
