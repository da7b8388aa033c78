/*
 * Drives an aiming overlay that shows a bearing marker and a cooldown fill for each weapon slot of
 * the player ship, plus a distance and an estimated flight time for the point the camera aims at.
 * Update waits until the object named HostPlayer exists and has children, runs Init once to bind
 * up to ten indicator objects, then calls UpdateGunInfo and UpdateTextInfo every frame.
 * CalcParameter, run in Start, turns fV, distmax, anglemax and k into the cached coefficients that
 * the flight-time formula in UpdateTextInfo reads, so it must run again if those fields change.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECGUIComponentAiming : MonoBehaviour {
	
	private UILabel labTime;
	private UILabel labDist2Ship;
	private UILabel labTextTitle;
	private GameObject goLocking;
	private Transform AimingLineTrans;
	private Transform AimingLineLeftPoint1Trans;
	private Transform AimingLineRightPoint1Trans;
	
	/// <summary>
	/// Cached by CalcParameter; the flight time for a distance d is
	/// timeCalC*sin((asin(timeCalA+timeCalB*d)-beta)/2).
	/// </summary>
	private float timeCalA;
	private float timeCalB;
	private float timeCalC;
	private float beta;
	/// <summary>
	/// Aim-point distance from the ship, clamped to distmax before it goes into the flight-time
	/// formula; set to distmax when the camera looks upward.
	/// </summary>
	private float xzDist;
	
	public float fV = 35.0f;
	public float distmax = 120.0f;
	public float anglemax = 15.0f;
	public float k = 0.8f;
	
	private List<GameObject> gunsStatus = new List<GameObject>();
	private List<UISprite> gunsStatusCD = new List<UISprite>();
	private List<GameObject> gunsStatusCDReady = new List<GameObject>();
	
	/// <summary>
	/// Per-slot frame counter: set to 3 while the slot is ready and decremented otherwise, so the
	/// ready sprite stays lit for two frames after readiness drops (2 shown, 1 shown, 0 hidden).
	/// </summary>
	private List<int> delayUnReady = new List<int>();
	
	
	
	private GameObject _hostPlayer;
	/// <summary>
	/// Looked up by name and searched again while null, which also fills hostComponent; code that
	/// uses hostComponent must read Host first, as Update does.
	/// </summary>
	private GameObject Host {
		get{
			if(_hostPlayer==null){
				_hostPlayer = GameObject.Find("HostPlayer");
				if(_hostPlayer){
					hostComponent = _hostPlayer.GetComponent<ECComponentPlayer>();
				}
			}
			return _hostPlayer;
		}
		set{
			_hostPlayer=value;
		}
	}
	private ECComponentPlayer hostComponent;
	private bool init = false;
	
	void Awake(){
		labTime = ECUnityHelper.FindChild(this.gameObject, "TargetDetails/InfoLables/FlyTime").GetComponent<UILabel>();
		labTextTitle = ECUnityHelper.FindChild(this.gameObject, "TargetDetails/InfoLables/FlyTime/Label").GetComponent<UILabel>();
		labDist2Ship = ECUnityHelper.FindChild(this.gameObject,"TargetDetails/InfoLables/DistInfo").GetComponent<UILabel>();
		goLocking = ECUnityHelper.FindChild(this.gameObject, "LockReadyIndicator/Locking");
		// These paths are resolved from the parent's Container_Aiming child rather than from this
		// object.
		AimingLineTrans = ECUnityHelper.FindChild(this.transform.parent.gameObject,"Container_Aiming/TargetDetails/AimingLine").transform;
		AimingLineLeftPoint1Trans = ECUnityHelper.FindChild(this.transform.parent.gameObject,"Container_Aiming/TargetDetails/AimingLine/LeftPoint").transform;
		AimingLineRightPoint1Trans = ECUnityHelper.FindChild(this.transform.parent.gameObject,"Container_Aiming/TargetDetails/AimingLine/RightPoint").transform;
	}
	
	// Use this for initialization
	void Start () {
		CalcParameter();
	}
	
	public void CalcParameter()
	{
		float cfA = (Mathf.Sin(2.0f*anglemax*Mathf.Deg2Rad)+k*Mathf.Cos(2.0f*anglemax*Mathf.Deg2Rad)-k)/distmax*fV*fV;
		float cfB = fV*ECGameGlobal.missileSpeedScale;
		float cfC = cfA*ECGameGlobal.missileSpeedScale*ECGameGlobal.missileSpeedScale;
		// timeCalA equals sin(beta), because k/sqrt(k*k+1) is sin(atan k); at distance 0 the asin
		// term cancels beta and the flight time is 0.
		beta = Mathf.Atan(k);
		timeCalA = k/Mathf.Sqrt(k*k+1.0f);
		timeCalB = cfC/cfB/cfB/Mathf.Sqrt(k*k+1.0f);
		timeCalC = 2.0f*cfB/cfC;
	}
	
	private void Init () {
		// init becomes true only when the ship has a gun; with none, every slot is hidden and Init
		// runs again next frame.
		int gunCount = hostComponent.guns.Count;
		if(gunCount > 0) {
			init = true;
		}
		// Ten fixed slots; only slots within the gun count get list entries, so list index i-1
		// matches guns[i-1].
		for (int i = 1; i <= 10; ++i) {
			GameObject go = transform.FindChild(string.Format("LockReadyIndicator/ready/AimingPoint/Container_TurrentRotate/TurrentIndicator{0}", i)).gameObject;
			go.SetActive(i <= gunCount);
			if(i <= gunCount) {
				gunsStatus.Add(go);
				GameObject goSprite = go.transform.FindChild("rotate").gameObject;
				goSprite.SetActive(true);
				gunsStatusCD.Add(goSprite.GetComponent<UISprite>());
				goSprite = go.transform.FindChild("ready").gameObject;
				gunsStatusCDReady.Add(goSprite);
				
				delayUnReady.Add(0);
			}
		}
	}
	
	
	private void UpdateGunInfo () {
		for (int i = 0; i < gunsStatus.Count; ++i) {
			float rationY;
			Vector3 eus =  MainCamera.aimingCamera.transform.eulerAngles;
			// Bearing of the gun relative to the aiming camera, offset by 90 degrees and wrapped
			// into -180..180; camera 10 and gun 350 give -430, which wraps to -70 and puts the
			// marker at x = 70.
			rationY = eus.y - hostComponent.guns[i].gun.transform.eulerAngles.y - 90;
			while(rationY > 180.0f) {
				rationY -= 360.0f;
			}
			while(rationY < -180.0f) {
				rationY += 360.0f;
			}
			
			Vector3 v = gunsStatus[i].transform.localPosition;
			v.x = -rationY;
			gunsStatus[i].transform.localPosition = v;

			gunsStatus[i].SetActive((!hostComponent.bTorpedoMode));
			
			if(!hostComponent.bTorpedoMode) {
				// Fill rises from 0 to 1 as coolDown falls: coolDownAttr 10 and coolDown 4 give
				// 0.6; it is zeroed below once coolDown reaches 0.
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
			} else {
				
				// Torpedo branch repeats the gun logic with torpedos[i], sharing the same slot
				// lists and counters.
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
				
				
			}
		}
	}
	
	private void UpdateTextInfo() {
		Camera cam;
		if(MainCamera.aimingCamera.gameObject.activeInHierarchy) {
			cam = MainCamera.aimingCamera;
		} else {
			cam = MainCamera.CurCam;
		}
		
		Transform camParentTransform = cam.transform;
		Vector3 shipPos = Host.transform.localPosition;
		Vector3 camPos = cam.transform.localPosition;
		
		Vector3 temp = cam.transform.forward;
		
		if(goLocking.activeSelf) {
			labTime.text = string.Empty;
			labDist2Ship.text = string.Empty;
			return;
		}
		
		// A forward vector pointing upward never meets the y = 0 plane, so the range shows
		// distmax/10 in red and the time is left blank.
		if(temp.y > 0) {
			labTime.text = string.Empty;
			labDist2Ship.color = Color.red;
			labTextTitle.text = string.Empty;
			labDist2Ship.text = (distmax / 10.0f).ToString("f1");
			xzDist = distmax;
		} else {
			// Intersects the camera's forward ray with the plane y = 0: camPos.y 20 and forward.y
			// -0.5 give tY = 40, so the hit point is 40 units along the ray.
			float tY = -camPos.y / temp.y;
			Vector3 shellPos = camPos + tY * temp;
			xzDist = (shipPos - shellPos).magnitude;
			labDist2Ship.text = ((xzDist / 500.0f)*ECGameGlobal.unityRealScale).ToString("f1");
			float t = 0;
			
			if(xzDist > distmax) {
				xzDist = distmax;
			}
			
			// First estimate, used only to lead the target below.
			t = timeCalC*Mathf.Sin((Mathf.Asin(timeCalA+timeCalB*xzDist) - beta)/2.0f);
			
			GameObject go = MainCamera.targetPlayer;
			if(go == null) {
				AimingLineTrans.eulerAngles = Vector3.zero;
			} else {
				float pitchAngle = camParentTransform.eulerAngles.y - go.transform.eulerAngles.y;
				float tAngle = pitchAngle*Mathf.Deg2Rad;
				float pitchCoef = Mathf.Sin(camParentTransform.eulerAngles.x*Mathf.Deg2Rad);
				// Tilts the aiming line by atan(tan(yaw difference) * sin(camera pitch)),
				// converted to degrees.
				float xA = Mathf.Tan(tAngle)*pitchCoef;
				float zA = Mathf.Sin(tAngle)*pitchCoef;
				float yA = Mathf.Cos(tAngle);
				float m = Mathf.Sqrt(zA*zA+yA*yA);
				
				
				Vector3 v3 = new Vector3(0, 0, Mathf.Atan(xA));
				AimingLineTrans.eulerAngles = v3*Mathf.Rad2Deg;
				
				ECComponentPlayer hostComponentLocal = go.GetComponent<ECComponentPlayer>();
				
				// Leads the aim point along the target's right axis by its speed times the
				// estimated flight time; the distance is then measured again from this led point.
				shellPos = shellPos + go.transform.right*hostComponentLocal.speed*t;
			}
			var dist = (shipPos - shellPos).magnitude;
			// Beyond distmax the formula is skipped: the time shows --.-- and both labels turn
			// red.
			if(dist > distmax) {
				labTime.text = "--.--";
				labDist2Ship.color = Color.red;
				labTime.color = Color.red;
			} else {
				t = timeCalC*Mathf.Sin((Mathf.Asin(timeCalA+timeCalB*dist) - beta)/2.0f);
				labTime.text = t.ToString("f1");
				labTime.color = Color.white;
				labDist2Ship.color = Color.white;
			}
		}
	}
	
	private void Update () {
		if(Host == null) {
			return;
		}
		if(Host.transform.childCount == 0) {
			return;
		}
		// Init uses up a frame of its own; the per-frame updates start on the next frame.
		if(!init) {
			Init();
			return;
		}
		UpdateGunInfo();
		
		UpdateTextInfo();
	}
	
	void OnDestroy()
	{
	}
}
