/*
 * Draws the player's ship status panel, which shows a compass, a ship silhouette turned relative
 * to the camera, per-weapon markers for up to 16 guns and 16 torpedoes, view-cone sprites and a
 * rudder gauge. Start looks up every widget by its fixed hierarchy path and caches it. Update then
 * reads the host player's ECComponentPlayer each frame to rotate the widgets and switch their
 * state. On the first Update, the weapon slots are also positioned and trimmed to the ship's real
 * weapon counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECGUIComponentShipStatus: MonoBehaviour{
	
	GameObject _hostPlayer;
	
	public GameObject Host{
		get{
			// The lookup also caches hostComponent, which Update relies on, so hostComponent is
			// filled only when this getter performs the search.
			if(_hostPlayer == null)
			{
				_hostPlayer = GameObject.Find("HostPlayer");
				
				if(_hostPlayer)
				{
					hostComponent = _hostPlayer.GetComponent<ECComponentPlayer>();			
				}
			}
			return _hostPlayer;
		}
		set{
			_hostPlayer = value;
		}
	}
	
	private GameObject goCompass;
	private GameObject goShipBody;
	private UISprite spriteViewLeft;
	private UISprite spriteViewRight;
	
	/// <summary>
	/// A value type, so a copy taken from a list must be written back for a field change to stick.
	/// </summary>
	struct GunInfo
	{
		public GameObject go;
		public GameObject goPointNormal;
		public GameObject goPointReady;
		public GameObject goDamage;
		
		public GameObject goTurrentNormal;
		public GameObject goTurrentReady;
		
		public GameObject goPoint;
		/// <summary>
		/// Local x of the weapon root, used as its offset from the ship center in the bearing
		/// correction.
		/// </summary>
		public float posLocal;
	};
	
	struct TorpedoInfo
	{
		public GameObject go;
		public GameObject goPointNormal;
		public GameObject goPointReady;
		public GameObject goDamage;
		
		public GameObject goTurrentNormal;
		public GameObject goTurrentReady;
		
		public GameObject goPoint;
		public float posLocal;
	};
	
	List<GunInfo> shipGuns = new List<GunInfo>();
	/// <summary>
	/// Torpedo slots reuse GunInfo, since they have the same set of widgets.
	/// </summary>
	List<GunInfo> shipTorpedos = new List<GunInfo>();
	
	private ECComponentPlayer hostComponent;
	
	/// <summary>
	/// Radius used with posLocal to offset each weapon root's rotation for its position along the
	/// hull.
	/// </summary>
	private float compatR = 70f;

	/// <summary>
	/// This also sets the number of torpedo slots. The host's guns and torpedoes counts must not
	/// exceed it, or the Update loops index past the cached slots.
	/// </summary>
	private int maxGunsCount = 16; // 主炮数量（需要根据船只下对应修改）

	
	void Awake()
	{
	}
	
	void Start()
	{
		goCompass = transform.FindChild("Container/ShipStatusIndicator/compass").gameObject;
		goShipBody = transform.FindChild("Container/ShipStatusIndicator/ShipBody").gameObject;
				
		// Slots are 1-based in the hierarchy names, and each label shows that number. List index
		// i-1 holds slot i.
		for(int i = 1; i <= maxGunsCount; i++)
		{
			GunInfo k;
			Transform sc;
			UILabel ul;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/ShipBody/ShipBodyUI_TurrentRoot_{0}",i));
			ul = transform.FindChild(string.Format("Container/ShipStatusIndicator/ShipBody/ShipBodyUI_TurrentRoot_{0}/ShipBodyUI_Turrent/Label",i)).gameObject.GetComponent<UILabel>();
			ul.text = i.ToString();
			k.go = sc.gameObject;
			k.posLocal = sc.localPosition.x;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/ShipBody/ShipBodyUI_TurrentRoot_{0}/ShipBodyUI_Turrent/Normal",i));
			k.goTurrentNormal = sc.gameObject;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/ShipBody/ShipBodyUI_TurrentRoot_{0}/ShipBodyUI_Turrent/Ready",i));
			k.goTurrentReady = sc.gameObject;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/ShipBody/ShipBodyUI_TurrentRoot_{0}/ShipBodyUI_Turrent/Damaged",i));
			k.goDamage = sc.gameObject;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/CenterPoint/FirePoint{0}",i));
			k.goPoint = sc.gameObject;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/CenterPoint/FirePoint{0}/Normal",i));
			k.goPointNormal = sc.gameObject;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/CenterPoint/FirePoint{0}/Ready",i));
			k.goPointReady = sc.gameObject;
			
			shipGuns.Add(k);
		}
		
		for(int i = 1; i <= maxGunsCount; i++)
		{
			GunInfo k;
			Transform sc;
			UILabel ul;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/ShipBody/ShipBodyUI_TorpedoRoot_{0}",i));
			ul = transform.FindChild(string.Format("Container/ShipStatusIndicator/ShipBody/ShipBodyUI_TorpedoRoot_{0}/ShipBodyUI_Torpedo/Label",i)).gameObject.GetComponent<UILabel>();
			ul.text = i.ToString();
			k.go = sc.gameObject;
			k.posLocal = sc.localPosition.x;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/ShipBody/ShipBodyUI_TorpedoRoot_{0}/ShipBodyUI_Torpedo/Normal",i));
			k.goTurrentNormal = sc.gameObject;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/ShipBody/ShipBodyUI_TorpedoRoot_{0}/ShipBodyUI_Torpedo/Ready",i));
			k.goTurrentReady = sc.gameObject;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/ShipBody/ShipBodyUI_TorpedoRoot_{0}/ShipBodyUI_Torpedo/Damaged",i));
			k.goDamage = sc.gameObject;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/CenterPoint/TorpedoPoint{0}",i));
			k.goPoint = sc.gameObject;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/CenterPoint/TorpedoPoint{0}/Normal",i));
			k.goPointNormal = sc.gameObject;
			
			sc = transform.FindChild(string.Format("Container/ShipStatusIndicator/CenterPoint/TorpedoPoint{0}/Ready",i));
			k.goPointReady = sc.gameObject;
			
			shipTorpedos.Add(k);
		}
		
		spriteViewLeft = transform.FindChild(string.Format("Container/ShipStatusIndicator/CenterPoint/LeftViewBackGround")).gameObject.GetComponent<UISprite>();
		spriteViewRight = transform.FindChild(string.Format("Container/ShipStatusIndicator/CenterPoint/RightViewBackGround")).gameObject.GetComponent<UISprite>();

		// The insertion order fixes the index of each rudder level: 0 = left2, 1 = left1, 2 =
		// center, 3 = right1, 4 = right2.
		rudderDir.Add(transform.FindChild(string.Format("Container/ShipStatusIndicator/RudderInfo/left2")).gameObject);
		rudderDir.Add(transform.FindChild(string.Format("Container/ShipStatusIndicator/RudderInfo/left1")).gameObject);
		rudderDir.Add(transform.FindChild(string.Format("Container/ShipStatusIndicator/RudderInfo/center")).gameObject);
		rudderDir.Add(transform.FindChild(string.Format("Container/ShipStatusIndicator/RudderInfo/right1")).gameObject);
		rudderDir.Add(transform.FindChild(string.Format("Container/ShipStatusIndicator/RudderInfo/right2")).gameObject);
		
		rudderArrow = transform.FindChild(string.Format("Container/ShipStatusIndicator/RudderInfo/thumb")).gameObject.transform;
		// Index 2 is the center sprite, matching the rotateLevel of 0 mapped by Update.
		lastRudderLv = 2;
	}
	
	public Transform rudderArrow;
	public int lastRudderLv;
	
	void Update()
	{
		if(Host == null) { return; }
		// A host without children is treated as not yet built, so nothing is drawn.
		if(Host.transform.childCount == 0) { return; }
		
		ECComponentPlayer pc = Host.GetComponent<ECComponentPlayer>();
		
		Camera gameCamera = HUDFollowTarget.gameCamera;
		GameObject cameraObj = HUDFollowTarget.gameCamera.gameObject;
		
		Vector3 angle = goCompass.transform.eulerAngles;
		angle.z = cameraObj.transform.eulerAngles.y;
		goCompass.transform.eulerAngles = angle;
		
		angle = goShipBody.transform.eulerAngles;
		// The silhouette turns by camera yaw minus ship yaw, so it shows the heading relative to
		// the view. The compass follows the camera yaw alone.
		angle.z = cameraObj.transform.eulerAngles.y - Host.transform.eulerAngles.y;
		goShipBody.transform.eulerAngles = angle;
		
		{
			//角度
			float FangleR = goShipBody.transform.eulerAngles.z * Mathf.Deg2Rad;

			// Each slot shows exactly one state. Destroyed shows Damaged only, ready with no
			// cooldown left shows Ready, and otherwise Normal is shown. In torpedo mode every gun
			// widget is hidden.
			for(int i = 0; i < hostComponent.guns.Count; i++)
			{
				GunInfo g = shipGuns[i];
				ECComponentPlayer.GunInfo gn = hostComponent.guns[i];
									
				bool isDestroy = hostComponent.guns[i].destroy;
				bool isReady = gn.ready && gn.coolDown <= 0f;
				
				if(!hostComponent.bTorpedoMode)
				{
					g.goPointNormal.SetActive(!isReady && !isDestroy);
					g.goPointReady.SetActive(isReady && !isDestroy);
					g.goTurrentNormal.SetActive(!isReady && !isDestroy);
					g.goTurrentReady.SetActive(isReady && !isDestroy);
					g.goDamage.SetActive(isDestroy);
				}
				else
				{
					g.goPointNormal.SetActive(false);
					g.goPointReady.SetActive(false);
					g.goTurrentNormal.SetActive(false);
					g.goTurrentReady.SetActive(false);
					g.goDamage.SetActive(false);
				}
				
				angle = g.go.transform.eulerAngles;
				Vector3 pos = g.go.transform.position;			
				
				//底部indicator的角度值
				float RotaAngleX = cameraObj.transform.eulerAngles.y - gn.gun.transform.eulerAngles.y - 90;
				// Bearing correction for an off-center root. With posLocal 0 it is atan2(0, 70) =
				// 0, so the root just uses RotaAngleX. With posLocal 35 and a silhouette angle of
				// 0 it is atan2(35, 70), about 26.6 degrees.
				float FalphaA = Mathf.Atan2(g.posLocal * Mathf.Cos(FangleR), compatR - g.posLocal * Mathf.Sin(FangleR));

				angle.z = RotaAngleX + FalphaA * Mathf.Rad2Deg;
				g.go.transform.eulerAngles = angle;
				
				angle = g.goPoint.transform.eulerAngles;
							
				angle.z = RotaAngleX;
				// The fire point sits at the center and gets only the gun's bearing, without the
				// position correction.
				g.goPoint.transform.eulerAngles = angle;
				
				shipGuns[i] = g;
			}
			
			for(int i = 0; i < hostComponent.torpedos.Count; i++)
			{
				GunInfo g = shipTorpedos[i];
				ECComponentPlayer.GunInfo gn = hostComponent.torpedos[i];
				
				// Torpedo damage comes from torpedosWork rather than a destroy flag. Torpedo
				// widgets show only in torpedo mode, the mirror of the gun rule.
				bool isDestroy = ! hostComponent.torpedosWork[i];
				bool isReady = gn.ready && gn.coolDown <= 0f;

				
				if(hostComponent.bTorpedoMode)
				{
					g.goPointNormal.SetActive(!isReady && !isDestroy);
					g.goPointReady.SetActive(isReady && !isDestroy);
					g.goTurrentNormal.SetActive(!isReady && !isDestroy);
					g.goTurrentReady.SetActive(isReady && !isDestroy);
					g.goDamage.SetActive(isDestroy);
				}
				else
				{
					g.goPointNormal.SetActive(false);
					g.goPointReady.SetActive(false);
					g.goTurrentNormal.SetActive(false);
					g.goTurrentReady.SetActive(false);
					g.goDamage.SetActive(false);
				}
				
				angle = g.go.transform.eulerAngles;
				Vector3 pos = g.go.transform.position;
				
				float RotaAngleX = cameraObj.transform.eulerAngles.y - gn.gun.transform.eulerAngles.y - 90;
				float FalphaA = Mathf.Atan2(g.posLocal * Mathf.Cos(FangleR), compatR - g.posLocal * Mathf.Sin(FangleR));
				angle.z = RotaAngleX + FalphaA * Mathf.Rad2Deg;
				g.go.transform.eulerAngles = angle;
				
				angle = g.goPoint.transform.eulerAngles;		
				
				angle.z = RotaAngleX;
				g.goPoint.transform.eulerAngles = angle;
				
				shipTorpedos[i] = g;
			}
			
			// Each side gets the field of view over 720. For example, 60 degrees gives 0.083,
			// which is 30 of 360 degrees per side.
			spriteViewLeft.fillAmount = gameCamera.fieldOfView / 720f;
			spriteViewRight.fillAmount = gameCamera.fieldOfView / 720f;
			
			
			// Below this threshold the gauge is left untouched, so it keeps the last level and
			// arrow angle.
			if(Mathf.Abs(pc.currentRudder) > 0.001f)
			{
				// For example, rotateLevel -0.5 gives round(1.0) = 1, which selects left1. Only
				// the old and new sprites are toggled, and only when the level changes.
				int iNextRudderLv = Mathf.RoundToInt(pc.rotateLevel * 2.0f + 2.0f); // (-1.0f ~ 1.0f) * 2 + 2  = 0 ~ 4
				if(iNextRudderLv != lastRudderLv)
				{
					rudderDir[lastRudderLv].SetActive(false);
					rudderDir[iNextRudderLv].SetActive(true);
					lastRudderLv = iNextRudderLv;
				}
				
				Vector3 vAngle = Vector3.zero;
				// A rudder of 0.5 gives -45 degrees, and full rudder swings the thumb 90 degrees
				// either way.
				vAngle.z = -pc.currentRudder * 90f;
				rudderArrow.localEulerAngles = vAngle;
			}
			
			// These run once, on the first frame with a host, because they need hostComponent and
			// the real weapon counts. The first frame's angle math still uses the posLocal values
			// set in Start.
			if(!hasCallUdtGunsDpl) { UpdateGunsDisplay(); }
			if(!hasCallUdtTorpedosDpl) { UpdateTorpedosDisplay(); }
		}
		
	}
	private bool hasCallUdtGunsDpl = false;
	private bool hasCallUdtTorpedosDpl = false;	

	private List<GameObject> rudderDir = new List<GameObject>();

	/// <summary>
	/// Moves each used gun root to the ship's TurrentRootLocalPos and refreshes posLocal, writing
	/// the struct back. Slots beyond guns.Count are hidden together with their fire points.
	/// </summary>
	void UpdateGunsDisplay()
	{		
		for(int i = 1; i <= maxGunsCount; i++)
		{
			GunInfo k = shipGuns[i-1];
			Transform sc = k.go.transform;
			
			if(i <= hostComponent.guns.Count)
			{
				sc.localPosition = hostComponent.guns[i-1].TurrentRootLocalPos;
				k = shipGuns[i-1];
				k.posLocal = sc.localPosition.x;
				shipGuns[i-1] = k;
				sc.gameObject.SetActive(true);
			}
			else
			{
				sc.gameObject.SetActive(false);
			}
			
			sc = shipGuns[i-1].goPoint.transform;
			sc.gameObject.SetActive(i <= hostComponent.guns.Count);
		}
		
		hasCallUdtGunsDpl = true;
	}
	
	/// <summary>
	/// Same as UpdateGunsDisplay, but for torpedo slots and TorpedoRootLocalPos.
	/// </summary>
	void UpdateTorpedosDisplay()
	{
		for(int i = 1; i <= maxGunsCount; i++)
		{
			GunInfo k = shipTorpedos[i-1];
			Transform sc = k.go.transform;
			
			if(i <= hostComponent.torpedos.Count)
			{
				sc.localPosition = hostComponent.torpedos[i-1].TorpedoRootLocalPos;
				k = shipTorpedos[i-1];
				k.posLocal = sc.localPosition.x;
				shipTorpedos[i-1] = k;
				sc.gameObject.SetActive(true);
			}
			else
			{
				sc.gameObject.SetActive(false);
			}
			sc = shipTorpedos[i-1].goPoint.transform;
			sc.gameObject.SetActive(i <= hostComponent.torpedos.Count);
		}
		
		hasCallUdtTorpedosDpl = true;
	}
	
	
	void OnDestroy()
	{
	}
}
