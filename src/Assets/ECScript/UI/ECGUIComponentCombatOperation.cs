/*
 * Drives the combat HUD for the player ship: cooldown bars with countdowns and damage markers,
 * plus turret bearing markers in a container that follows either the target or the camera pitch.
 * LateUpdate waits for the object named HostPlayer and its children, then calls Init, which binds
 * one slot for each of the larger of the gun and torpedo counts and lays out the bars for the
 * guns. Each later frame it positions the markers and refreshes either the gun slots or the
 * torpedo slots, depending on bTorpedoMode. UpdateGunCd lays the bars out again for whichever
 * weapon set is requested.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ECGUIComponentCombatOperation : MonoBehaviour
{	
	private GameObject _hostPlayer;
	/// <summary>
	/// Found by name and searched again while null, which also fills hostComponent; LateUpdate
	/// reads Host before any use of hostComponent.
	/// </summary>
	public GameObject Host
	{
		get{
			if(_hostPlayer==null)
			{
				_hostPlayer = GameObject.Find("HostPlayer");
				if(_hostPlayer)
				{
					hostComponent = _hostPlayer.GetComponent<ECComponentPlayer>();
				}
			}
			return _hostPlayer;
		}
		set
		{
			_hostPlayer=value;
		}
	}
	private ECComponentPlayer hostComponent;
	private bool init = false;
	private List<GameObject> gunsStatus = new List<GameObject>();

	/// <summary>
	/// Copied from the ship in Init and reused by UpdateGunCd and LateUpdate; nothing here
	/// refreshes them afterwards.
	/// </summary>
	public int torpedoCount = 0;
	public int gunCount= 0;
	private List<UISprite> gunsStatusCD = new List<UISprite>();
	private List<GameObject> gunsStatusCDReady = new List<GameObject>();
	private List<UISprite> spritesCD = new List<UISprite>();
	private List<GameObject> spritesCDReady = new List<GameObject>();
	private List<GameObject> spritesCDDamaged = new List<GameObject>();
	/// <summary>
	/// Per-slot frame counter: set to 3 while ready and decremented otherwise, so a ready marker
	/// stays lit for two frames after readiness drops.
	/// </summary>
	private List<int> delayUnReady = new List<int>();
	private List<GameObject> gosCurrentCD = new List<GameObject>();
	private List<UILabel> lablesCurrentCD = new List<UILabel>();
	private Transform tTurrentRotate;
	/// <summary>
	/// Reused each frame in the non-target view; only y is written, so x and z stay 0.
	/// </summary>
	private Vector3 turrentRotatePos = new Vector3(0, 0, 0);
	private void Init () {
		gunCount = hostComponent.guns.Count;
		torpedoCount = hostComponent.torpedos.Count;
		
		int maxCount = Math.Max(gunCount, torpedoCount);

		// Nothing is bound until the ship has a gun, so Init is retried every LateUpdate until
		// then, and a ship with only torpedoes never completes it.
		if(gunCount <= 0) {
			return;			
		}
		init = true;
			
		// Every list gets maxCount entries, enough to index either guns or torpedoes by slot; each
		// bar's label shows its 1-based slot number.
		for (int i = 1; i <= maxCount; ++i) {
			GameObject go = transform.FindChild(string.Format("Container_FireInfo/Info/TurrentCD{0}/Foreground", i)).gameObject;
			spritesCD.Add(go.GetComponent<UISprite>());
			go = transform.FindChild(string.Format("Container_FireInfo/Info/TurrentCD{0}/ForegroundReady", i)).gameObject;
			spritesCDReady.Add(go);
			go = transform.FindChild(string.Format("Container_FireInfo/Info/TurrentCD{0}/Damaged", i)).gameObject;
			spritesCDDamaged.Add(go);
			
			delayUnReady.Add(0);
			
			go = transform.FindChild(string.Format("Container_FireInfo/Info/TurrentCD{0}/CurrentCD", i)).gameObject;
			gosCurrentCD.Add(go);
			UILabel l = go.GetComponent<UILabel>();
			lablesCurrentCD.Add(l);
			
			UILabel lInfo = transform.FindChild(string.Format("Container_FireInfo/Info/TurrentCD{0}/Label", i)).GetComponent<UILabel>();
			
			lInfo.text = i+string.Empty;
		}
		
		// Bars share 260 units with 15-unit gaps; above six weapons they form two stacked rows of
		// ceil(n/2) columns. Four guns give (260-3*15)/4 = 53, and eight guns give gunRows 4 and
		// four columns of 53.
		int gunRows = 0;
		if(gunCount > 6) {
			gunRows = gunCount/2;
		}
		
		int barWidth = (260 - (gunCount - gunRows - 1)*15)/(gunCount - gunRows);
		
		for (int i = 1; i <= maxCount; ++i) {
			GameObject go = transform.FindChild(string.Format("Container_TurrentRotate/TurrentIndicator{0}", i)).gameObject;
			go.SetActive(i <= gunCount);

			gunsStatus.Add(go);
			GameObject goSprite = transform.FindChild(string.Format("Container_TurrentRotate/TurrentIndicator{0}/rotate", i)).gameObject;
			goSprite.SetActive(true);
			gunsStatusCD.Add(goSprite.GetComponent<UISprite>());
			goSprite = transform.FindChild(string.Format("Container_TurrentRotate/TurrentIndicator{0}/ready", i)).gameObject;
			gunsStatusCDReady.Add(goSprite);
			
			goSprite = transform.FindChild(string.Format("Container_FireInfo/Info/TurrentCD{0}", i)).gameObject;
			goSprite.SetActive(i <= gunCount);
			
			Vector3 v;
			// In two-row mode, odd slots sit on the lower row (y -30) and even slots above them,
			// so slots 1 and 2 share a column: with width 53 both are at x = -130+53+10 = -67, and
			// slots 7 and 8 are at -67+3*68 = 137.
			if(gunCount > 6) {
				if((i&1)==0)
				{
					v = new Vector3(-130 + barWidth + 10 + (i-2)/2*(barWidth+15), 0, 0);
				} else {
					v = new Vector3(-130 + barWidth + 10 + (i-1)/2*(barWidth+15), -30, 0);
				}
			} else 
			{	
				// Single row: each slot is one bar width plus a 15-unit gap to the right of the
				// last.
				v = new Vector3(-130 + barWidth + 10 + (i-1)*(barWidth+15), 0, 0);
			}
			goSprite.transform.localPosition = v;
			goSprite.transform.GetComponent<UISprite>().width = barWidth;
		}
		
		tTurrentRotate = transform.FindChild("Container_TurrentRotate");
	}

	
	/// <summary>
	/// Hides the bars of the weapon set being left, then shows and repositions the first
	/// torpedoCount or gunCount bars with the same layout rule as Init.
	/// </summary>
	public void UpdateGunCd (bool torpedoMode) {
		if(torpedoMode) {
			for (int i = 0; i < gunsStatus.Count; ++i) {
				GameObject goSprite = transform.FindChild(string.Format("Container_FireInfo/Info/TurrentCD{0}", i+1)).gameObject;
				goSprite.SetActive(false);
			}
			
			int barWdith2 = 0;
			if(torpedoCount > 6) {
				barWdith2 = torpedoCount/2;
			}
			int barWidth3 = ((260 - (torpedoCount - barWdith2 - 1)*15)/(torpedoCount - barWdith2));
			
			for (int i = 1; i <= torpedoCount; ++i) {
				GameObject goSprite = transform.FindChild(string.Format("Container_FireInfo/Info/TurrentCD{0}", i)).gameObject;
				goSprite.SetActive(true);
				Vector3 v;
				if(torpedoCount > 6) {
					if((i&1)==0)
					{
						v = new Vector3(-130 + barWidth3 + 10 + (i-2)/2*(barWidth3+15), 0, 0);
					} else {
						v = new Vector3(-130 + barWidth3 + 10 + (i-1)/2*(barWidth3+15), -30, 0);
					}
				} else 
				{	
					v = new Vector3(-130 + barWidth3 + 10 + (i-1)*(barWidth3+15), 0, 0);
				}
				
				goSprite.transform.localPosition = v;
				goSprite.transform.GetComponent<UISprite>().width = barWidth3;
			}
			
		} else {
			
			for (int i = 0; i < torpedoCount; ++i) {
				GameObject goSprite = transform.FindChild(string.Format("Container_FireInfo/Info/TurrentCD{0}", i+1)).gameObject;
				goSprite.SetActive(false);
			}
			int gunsRow = 0;
			if(gunCount > 6) {
				gunsRow = gunCount/2;
			}
			int width16 = ((260 - (gunCount - gunsRow - 1)*15)/(gunCount - gunsRow));
			
			for (int i = 1; i <= gunCount; ++i) {
				GameObject goSprite = transform.FindChild(string.Format("Container_FireInfo/Info/TurrentCD{0}", i)).gameObject;
				goSprite.SetActive(true);
				Vector3 v;
				
				
				if(gunCount > 6) {
					if((i&1)==0)
					{
						v = new Vector3(-130 + width16 + 10 + (i-2)/2*(width16+15), 0, 0);
					} else {
						v = new Vector3(-130 + width16 + 10 + (i-1)/2*(width16+15), -30, 0);
					}
				} else 
				{	
					v = new Vector3(-130 + width16 + 10 + (i-1)*(width16+15), 0, 0);
				}
				
				goSprite.transform.localPosition = v;
				goSprite.transform.GetComponent<UISprite>().width = width16;
			}
			
		}
	}
	
	void Awake(){
	}
		
	// Use this for initialization
	void Start () {
	}
	private void LateUpdate () {
		
		if(Host == null) {
			return;
		}
		if(Host.transform.childCount == 0) {
			return;
		}
		if(!init) {
			Init();
			return;
		}
		

		if(!hostComponent.bTorpedoMode) {
			// The marker container tracks the target on screen only in camera mode 2, outside
			// torpedo mode and main aiming mode, with no aiming target and a target present.
			bool bInTargetsView = MainCamera.gameCamMode == 2 && !ECGame.Instance.MainCamera.TorpedoMode && !MainCamera.aimingTarget && !ECGame.Instance.MainCamera.MainAimingMode && MainCamera.targetPlayer;
			if(bInTargetsView)
			{
				Vector3 posWorld = MainCamera.targetPlayer.transform.position;
				// Projects the target through the game camera into viewport space and back through
				// the UI camera, then rounds x and y to whole units and fixes z at 300.
				Vector3 posVP = HUDFollowTarget.gameCamera.WorldToViewportPoint(posWorld);
				tTurrentRotate.position = HUDFollowTarget.uiCamera.ViewportToWorldPoint(posVP);
				Vector3 p3 = tTurrentRotate.localPosition;
				p3.x = Mathf.FloorToInt(p3.x + 0.5f); p3.y = Mathf.FloorToInt(p3.y + 0.5f); p3.z = 300;
				tTurrentRotate.localPosition = p3;
			}
			else
			{
				// Otherwise the container moves with camera pitch: between 10 and 90 degrees it
				// rises 12 units per degree past 10, so a pitch of 20 gives y = 120.
				float pitch = MainCamera.controledCamera.transform.localEulerAngles.x;
				if(pitch > 10 && pitch < 90) {
					turrentRotatePos.y = (pitch - 10)*12;
				} else {
					turrentRotatePos.y = 0;
				}
				tTurrentRotate.localPosition = turrentRotatePos;
			}
		}
	
		for( int i = 0; i < gunCount; ++i) {
			// Turret markers show only in gun mode, with the aiming camera inactive and the camera
			// mode not 5.
			if(!hostComponent.bTorpedoMode && !MainCamera.aimingCamera.gameObject.activeSelf
				&& !(MainCamera.gameCamMode == 5)) {
				Vector3 v = gunsStatus[i].transform.localPosition;
				ECComponentPlayer.GunInfo g = hostComponent.guns[i];
				
				// Angles above 180 become negative and are then scaled by 3: 200 becomes -160, so
				// x = 480.
				float ration = g.currentAngDist;
				if( ration > 180.0f) {
					ration -= 360.0f;
				}
				v.x = -ration*3;
				
				gunsStatus[i].transform.localPosition = v;
				
				gunsStatus[i].SetActive(true);
				
			} else {
				gunsStatus[i].SetActive(false);
			}
			
			
			if(!hostComponent.bTorpedoMode) {
				// Fill rises from 0 to 1 as coolDown falls (attribute 10 and remaining 4 give
				// 0.6); it is zeroed below once coolDown reaches 0.
				gunsStatusCD[i].fillAmount = (hostComponent.guns[i].coolDownAttr - hostComponent.guns[i].coolDown) / hostComponent.guns[i].coolDownAttr;
				bool b1;
				if(hostComponent.guns[i].ready && hostComponent.guns[i].coolDown <= 0) {
					b1 = true;
				} else {
					b1 = false;
				}
				
				if(b1) {
					delayUnReady[i] = 3;
				} else {
					delayUnReady[i]--;
				}
				
				bool b2 = b1 || (delayUnReady[i] > 0);
				gunsStatusCDReady[i].SetActive(b2);
			
				if(hostComponent.guns[i].coolDown <= 0) {
					gunsStatusCD[i].fillAmount = 0;
				}	
				
				
				
				
				spritesCD[i].fillAmount = (hostComponent.guns[i].coolDownAttr - hostComponent.guns[i].coolDown) / hostComponent.guns[i].coolDownAttr;
				// The bar's ready overlay follows b1 directly, without the frame delay the turret
				// marker gets.
				spritesCDReady[i].SetActive(b1);
				spritesCDDamaged[i].SetActive(hostComponent.guns[i].destroy);
				
				float cfCoolDown = hostComponent.guns[i].coolDown;
				// The countdown shows only while cooling: one decimal under 10 seconds and none
				// from 10 up, so 3.46 shows 3.5 and 12.7 shows 13.
				gosCurrentCD[i].SetActive(cfCoolDown > 0);
				if(cfCoolDown > 0) {
					if(cfCoolDown < 10) {
						lablesCurrentCD[i].text = cfCoolDown.ToString("f1");
					} else {
						lablesCurrentCD[i].text = cfCoolDown.ToString("f0");
					}
					lablesCurrentCD[i].color = Color.white;
				}
			}
		}
		
		// Torpedo slots reuse the same indices in the marker and bar lists and are refreshed only
		// in torpedo mode.
		for( int i = 0; i < hostComponent.torpedos.Count; ++i) {
			if(hostComponent.bTorpedoMode) {
				gunsStatusCD[i].fillAmount = (hostComponent.torpedos[i].coolDownAttr - hostComponent.torpedos[i].coolDown) / hostComponent.torpedos[i].coolDownAttr;
				bool b1;
				if(hostComponent.torpedos[i].ready && hostComponent.torpedos[i].coolDown <= 0) {
					b1 = true;
				} else {
					b1 = false;
				}
				
				if(b1) {
					delayUnReady[i] = 3;
				} else {
					delayUnReady[i]--;
				}
				
				bool b2 = b1 || (delayUnReady[i] > 0);
				gunsStatusCDReady[i].SetActive(b2);
			
				if(hostComponent.torpedos[i].coolDown <= 0) {
					gunsStatusCD[i].fillAmount = 0;
				}	
				
				
				
				
				spritesCD[i].fillAmount = (hostComponent.torpedos[i].coolDownAttr - hostComponent.torpedos[i].coolDown) / hostComponent.torpedos[i].coolDownAttr;
				spritesCDReady[i].SetActive(b1);
				
				// A torpedo whose torpedosWork flag is false shows its damaged overlay.
				bool b3 = !hostComponent.torpedosWork[i];
				spritesCDDamaged[i].SetActive(b3);
				
				
				float cfCoolDown = hostComponent.torpedos[i].coolDown;
				gosCurrentCD[i].SetActive(cfCoolDown > 0);
				if(cfCoolDown > 0) {
					// Above 60 seconds the label reads minutes:seconds, with a zero before seconds
					// under 10, so 75 shows 1:15 and 65 shows 1:05; above 10 up to 60 it shows
					// whole seconds, and 10 or less shows one decimal.
					if(cfCoolDown > 60.0f) {
						int minuteCD = (int)(cfCoolDown / 60);
						if(cfCoolDown - minuteCD*60 < 10) {
							lablesCurrentCD[i].text = minuteCD.ToString("f0")+":0"+(cfCoolDown - minuteCD*60).ToString("f0");
						} else {
							lablesCurrentCD[i].text = minuteCD.ToString("f0")+":"+(cfCoolDown - minuteCD*60).ToString("f0");
						}
					} else if(cfCoolDown > 10) {
						lablesCurrentCD[i].text = cfCoolDown.ToString("f0");
					} else {
						lablesCurrentCD[i].text = cfCoolDown.ToString("f1");
					}
					lablesCurrentCD[i].color = Color.white;
				}
			}
		}
	}
	
	void OnDestroy()
	{
	}
}
