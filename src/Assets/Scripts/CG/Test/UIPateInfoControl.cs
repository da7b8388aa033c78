/*
 * Lays out an overhead info panel each time it is enabled, choosing one of five layouts by
 * modeName. Each layout switches off the marker objects of the other modes, shows or hides the HP
 * bar and the distance, name and HP text labels, and moves them to fixed local offsets. OnDisable
 * undoes only the DisplayAll-specific changes, hiding the HP text and shrinking the bar back to 6
 * by 64. Every other change stays until the next enable applies a layout, and an unrecognised
 * modeName changes nothing.
 */
using UnityEngine;

public class UIPateInfoControl : MonoBehaviour {
	public GameObject HPbar;
	public GameObject ShipKindIcon;
	public GameObject Label_Distance;
	public GameObject Label_ShipName;
	public GameObject modeLongObj;
	public GameObject modeMiddleObj;
	public GameObject modeShortObj;
	public GameObject modeHostObj;
	public GameObject Label_HPText;
	/// <summary>
	/// Compared by exact, case-sensitive match against LongDist, MiddleDist, ShortDist, HostDist
	/// and DisplayAll.
	/// </summary>
	public string modeName;

	void OnEnable() {

		// Long range shows only the type icon, lowered to y -30.
		if(modeName=="LongDist") {
			modeMiddleObj.SetActive(false);
			modeShortObj.SetActive(false);
			Label_HPText.SetActive(false);
			modeHostObj.SetActive(false);
			Label_Distance.SetActive(false);
			HPbar.SetActive(false);
			Label_ShipName.SetActive(false);
			Vector3 NewShipkindPos=new Vector3(0,-30,0);
			ShipKindIcon.transform.localPosition=NewShipkindPos;
		}

		else if(modeName=="MiddleDist") {
			// Middle range puts the icon at y -10, with the distance label below it at y -30.
			modeLongObj.SetActive(false);
			modeShortObj.SetActive(false);
			Label_HPText.SetActive(false);
			Label_Distance.SetActive(true);
			HPbar.SetActive(false);
			Label_ShipName.SetActive(false);
			Vector3 NewShipkindPos=new Vector3(0,-10,0);
			ShipKindIcon.transform.localPosition=NewShipkindPos;
			NewShipkindPos=new Vector3(0,-30,0);
			Label_Distance.transform.localPosition=NewShipkindPos;
		}

		else if(modeName=="ShortDist") {
			// Short range adds the bar and name; from top to bottom they sit at name 21, icon 5,
			// bar -10 and distance -30.
			modeLongObj.SetActive(false);
			modeMiddleObj.SetActive(false);
			Label_HPText.SetActive(false);
			modeHostObj.SetActive(false);
			Label_Distance.SetActive(true);
			HPbar.SetActive(true);
			Label_ShipName.SetActive(true);
			Vector3 NewShipkindPos=new Vector3(0,5,0);
			ShipKindIcon.transform.localPosition=NewShipkindPos;
			NewShipkindPos=new Vector3(0,-30,0);
			Label_Distance.transform.localPosition=NewShipkindPos;
			NewShipkindPos=new Vector3(0,-10,0);
			HPbar.transform.localPosition=NewShipkindPos;
			NewShipkindPos=new Vector3(0,21,0);
			Label_ShipName.transform.localPosition=NewShipkindPos;
			
			// Sets the bar sprite to 6 by 64, undoing the 25 by 80 size that DisplayAll applies.
			UISprite newHPbar=HPbar.GetComponent<UISprite>();
			newHPbar.height=6;
			newHPbar.width=64;
		}

		else if(modeName=="HostDist") {
			// The host layout places the name at y 20, the icon at the origin and the bar at -15,
			// with no distance label. It is the one layout that also reactivates the icon.
			modeLongObj.SetActive(false);
			modeMiddleObj.SetActive(false);
			modeShortObj.SetActive(false);
			Label_HPText.SetActive(false);
			Label_Distance.SetActive(false);
			HPbar.SetActive(true);
			Label_ShipName.SetActive(true);
			ShipKindIcon.SetActive(true);
			Vector3 NewShipkindPos=new Vector3(0,0,0);
			ShipKindIcon.transform.localPosition=NewShipkindPos;
			NewShipkindPos=new Vector3(0,-15,0);
			HPbar.transform.localPosition=NewShipkindPos;
			NewShipkindPos=new Vector3(0,20,0);
			Label_ShipName.transform.localPosition=NewShipkindPos;
		}
		else if(modeName=="DisplayAll") {
			// DisplayAll turns off every mode marker and shows the bar and all three labels,
			// including the HP text.
			modeLongObj.SetActive(false);
			modeMiddleObj.SetActive(false);
			modeShortObj.SetActive(false);
			modeHostObj.SetActive(false);
			Label_Distance.SetActive(true);
			HPbar.SetActive(true);
			Label_ShipName.SetActive(true);
			Label_HPText.SetActive(true);
			
			// Uses a larger 25 by 80 bar, which OnDisable shrinks back.
			UISprite newHPbar=HPbar.GetComponent<UISprite>();
			newHPbar.height=25;
			newHPbar.width=80;
	     	
			Vector3 NewShipkindPos=new Vector3(0,15,0);
			ShipKindIcon.transform.localPosition=NewShipkindPos;
			NewShipkindPos=new Vector3(0,-30,0);
			Label_Distance.transform.localPosition=NewShipkindPos;
			NewShipkindPos=new Vector3(0,-6,0);
			HPbar.transform.localPosition=NewShipkindPos;
			NewShipkindPos=new Vector3(0,30,0);
			Label_ShipName.transform.localPosition=NewShipkindPos;


		}
	}

	void OnDisable() {
		if(modeName=="DisplayAll") {
			Label_HPText.SetActive(false);
			
			UISprite newHPbar=HPbar.GetComponent<UISprite>();
			newHPbar.height=6;
			newHPbar.width=64;
		}
	}
}
