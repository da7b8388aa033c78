/*
 * Draws a minimap of the battle on an NGUI sprite. Awake locates hidden icon templates and the
 * background size under "minimapMainObject". Callers clone templates per tracked friend, enemy,
 * plane or dead ship through the Add/Show methods and drop them through the Remove methods. Update
 * stays idle until SetHost has run. After that it updates the player icon and camera view cone
 * every frame, and every twentieth frame it repositions the other icons, the camera box and the
 * pilot line. Every world-to-minimap conversion uses the same linear mapping from mapRect onto the
 * background sprite's pixel size.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECGUIComponentMinimap : MonoBehaviour {
    private GameObject _hostPlayer = null;

    /// <summary>
    /// Finds an object named "HostPlayer" only while the cached value is null, so a failed search
    /// is repeated on every later read.
    /// </summary>
    public GameObject Host {
        get {
            if (_hostPlayer == null) {
                _hostPlayer = GameObject.Find("HostPlayer");
            }

            return _hostPlayer;
        }
        set {
            _hostPlayer = value;
        }
    }	

    private GameObject goShipFriend;
    private GameObject goShipEnemy;
    private GameObject goPlane;
    private GameObject goShipDead;
    private GameObject goShipSelf;
    private GameObject goShipSelfViewRange;
    private GameObject goShipPilotLine;
	private GameObject FireRange_Player;
	private GameObject HideRange_Player;
    private GameObject goMap;
	private GameObject mainObj;
    private Transform tViewBorder;
    private UISprite spriteViewBorder;
    private UISprite spriteShipSelf;
    private ECComponentPlayer playerSelf;
    private bool init;


    /// <summary>
    /// Each tracked component is keyed to its cloned icon, so adding the same component twice makes
    /// Dictionary.Add throw.
    /// </summary>
    private Dictionary<ECComponentPlayer, GameObject> friendsInMinimap = new Dictionary<ECComponentPlayer, GameObject>();
    private Dictionary<ECComponentPlayer, GameObject> enemysInMinimap = new Dictionary<ECComponentPlayer, GameObject>();
    private Dictionary<ECComponentPlane, GameObject> planesInMinimap = new Dictionary<ECComponentPlane, GameObject>();
    List<GameObject> deadPlayersGO = new List<GameObject>();

    /// <summary>
    /// World X/Z area covered by the minimap, with X mapped to the sprite's x and Z to its y. The
    /// default is centred on the origin.
    /// </summary>
    public Rect mapRect = new Rect(-500, -500, 1000, 1000);



    private float spriteWidth;
    private float spriteHeight;

    /// <summary>
    /// Pilot line end point in the same local space as the player icon's localPosition, not in
    /// world space.
    /// </summary>
    public Vector3 pilotLineEnd = new Vector3(0, 0, 0);

    public bool showPilotLine = false;


    /// <summary>
    /// The templates are disabled so only their clones appear. spriteWidth and spriteHeight are
    /// read here and used by every later mapping.
    /// </summary>
    void Awake()
    {
        // find child
        GameObject o = ECUnityHelper.FindChildRecursively(this.gameObject, "minimapMainObject");
		mainObj = o.gameObject;
        goShipFriend = ECUnityHelper.FindChild(o, "MiniMapBound/Ship_Friend").gameObject;
        goShipFriend.SetActive(false);
        goShipEnemy = ECUnityHelper.FindChild(o, "MiniMapBound/Ship_Enemy").gameObject;
        goShipEnemy.SetActive(false);
        goShipDead = ECUnityHelper.FindChild(o, "MiniMapBound/Ship_Dead").gameObject;
        goShipDead.SetActive(false);
		goPlane = ECUnityHelper.FindChild(o, "MiniMapBound/planeIcon").gameObject;
		goPlane.SetActive(false);
        goShipSelf = ECUnityHelper.FindChild(o, "MiniMapBound/Ship_Player").gameObject;
		FireRange_Player = ECUnityHelper.FindChild(o, "MiniMapBound/FireRange_Player").gameObject;
		HideRange_Player = ECUnityHelper.FindChild(o, "MiniMapBound/HideRange_Player").gameObject;
        spriteShipSelf = goShipSelf.GetComponent<UISprite>();
        goShipSelfViewRange = ECUnityHelper.FindChild(o, "MiniMapBound/ViewRange").gameObject;
        goShipPilotLine = ECUnityHelper.FindChild(o, "MiniMapBound/PilotLine").gameObject;
        goMap = ECUnityHelper.FindChild(o, "MiniMapBound/MiniMapBackGround").gameObject;
        UISprite s =goMap.GetComponent<UISprite>();
        spriteWidth = (float)s.width;
        spriteHeight = (float)s.height;
        tViewBorder = ECUnityHelper.FindChild(o, "MiniMapBound/ViewBorder").transform;
        spriteViewBorder = tViewBorder.GetComponent<UISprite>();

        deadPlayersGO.Clear();
        friendsInMinimap.Clear();
        enemysInMinimap.Clear();
    }

    // Use this for initialization
    void Start () 
    {
        
	}

    public void PutToMini(Vector3 worldPos, GameObject go)
    {
        Vector3 playerPos = worldPos;
        Vector3 pos = go.transform.localPosition;
        // With the default mapRect, a 200-pixel-wide sprite and worldPos.x = 250, pos.x becomes
        // 200 * (250 - 0) / 1000 = 50.
        pos.x = spriteWidth *  (playerPos.x - mapRect.center.x)/mapRect.width;
        pos.y = spriteHeight * (playerPos.z - mapRect.center.y)/mapRect.height;
        go.transform.localPosition = pos;
    }

    /// <summary>
    /// Scales the icon uniformly so its current width covers worldLength on the map. A 1000-unit
    /// map on a 200-pixel sprite makes 100 world units 20 pixels.
    /// </summary>
    public void ScaleToMini(float worldLength, GameObject go)
    {
        UISprite s = go.GetComponent<UISprite>();
        float oldWidth = (float)s.width;
        float miniWidth = spriteWidth * worldLength / mapRect.width;
        float scale = miniWidth / oldWidth;
        go.transform.localScale = scale * Vector3.one;
    }

    /// <summary>
    /// Places and rotates a ship icon. It also sets the icon's scale to the inverse of mainObj's x
    /// scale, so if mainObj is scaled to 2 the icon scales to 0.5 and keeps its on-screen size.
    /// </summary>
    void Real2Map(ECComponentPlayer p, GameObject go)
    {
        Vector3 playerPos = p.transform.position;
        Vector3 pos = go.transform.localPosition;
        pos.x = spriteWidth * (playerPos.x - mapRect.center.x) / mapRect.width;
        pos.y = spriteHeight * (playerPos.z - mapRect.center.y) / mapRect.height;
        go.transform.localPosition = pos;
        Vector3 q = go.transform.localEulerAngles;
        Vector3 q1 = p.transform.eulerAngles;
        // Turns the ship's world yaw into a screen rotation: yaw 0 gives -90 and yaw 90 gives
        // -180.
        q.z = (-q1.y) - 90;
        go.transform.localEulerAngles = q;

        go.transform.localScale = (1f / (mainObj.transform.localScale.x)) * Vector3.one;
    }

    /// <summary>
    /// Same mapping and inverse scale as Real2Map, but without rotation, so plane icons keep a
    /// fixed orientation.
    /// </summary>
    void Real2Map2(ECComponentPlane p, GameObject go)
    {
        Vector3 playerPos = p.transform.position;
        Vector3 pos = go.transform.localPosition;
        pos.x = spriteWidth * (playerPos.x - mapRect.center.x) / mapRect.width;
        pos.y = spriteHeight * (playerPos.z - mapRect.center.y) / mapRect.height;
        go.transform.localPosition = pos;
        go.transform.localScale = (1f / (mainObj.transform.localScale.x)) * Vector3.one;
    }
	
	// Update is called once per frame
	void Update () 
    {
        // init is set only by SetHost, so nothing moves until a host has been assigned.
        if (!init)
        {
            return;
        }

        GameObject host = MainCamera.Host;
        if (host)
        {
            ECComponentPlayer hp = host.GetComponent<ECComponentPlayer>();
            if (hp)
            {
                // The self sprite is shown only when the host is an ECComponentHostPlayer, but its
                // position still updates.
                spriteShipSelf.enabled = hp is ECComponentHostPlayer;
                Real2Map(hp, goShipSelf);
            }
        }

        Camera mainCam = MainCamera.controledCamera;
        GameObject g = mainCam.gameObject;
        float fov = mainCam.fieldOfView;
        Vector3 shipRangeRotate = goShipSelfViewRange.transform.eulerAngles;
        // The cone's rotation is the camera yaw plus half the field of view, so the filled arc
        // lines up with the camera heading.
        shipRangeRotate.z = -g.transform.eulerAngles.y - fov / 2.0f;
        goShipSelfViewRange.transform.eulerAngles = shipRangeRotate;
        UISprite us = goShipSelfViewRange.GetComponent<UISprite>();
        // A 60-degree field of view fills 60/360 ≈ 0.167 of the sprite. The 0.013 floor keeps a
        // very narrow view visible.
        us.fillAmount = Mathf.Max(fov / 360f, 0.013f);

        goShipSelfViewRange.transform.position = goShipSelf.transform.position;

        // Everything below runs only on frames whose count divides by 20, to save work.
        if (Time.frameCount % 20 != 0)
        {
            return;
        }

		FireRange_Player.transform.position = goShipSelf.transform.position;
		HideRange_Player.transform.position = goShipSelf.transform.position;
        foreach (var kvp in friendsInMinimap)
        {
            Real2Map(kvp.Key, kvp.Value);
            // Icons follow the player's IsVisible flag and are hidden rather than removed.
            kvp.Value.SetActive(kvp.Key.IsVisible);
        }

        foreach (var kvp in enemysInMinimap)
        {
            Real2Map(kvp.Key, kvp.Value);
            kvp.Value.SetActive(kvp.Key.IsVisible);
        }

		foreach (var kvp in planesInMinimap)
        {
			Real2Map2(kvp.Key, kvp.Value);
			kvp.Value.SetActive(kvp.Key.visible && kvp.Key.IsShowMap());
        }

        // dead
        foreach (GameObject g1 in deadPlayersGO)
        {
            // Dead icons are never moved again, only rescaled against mainObj like the live icons.
            g1.transform.localScale = (1f / (mainObj.transform.localScale.x)) * Vector3.one;
        }           
        
        // In camera mode 5, the camera's localPosition is treated as a point above the map. Ground
        // height is 2 * y * tan(fov/2). For example, y = 100 with fov 90 gives 200, and aspect 1.5
        // gives a width of 300, so on a 1000-unit map and a 200-pixel sprite the border is 60 ×
        // 40.
        if (MainCamera.gameCamMode == 5)
        {
            // update mapbox
            Transform t = MainCamera.controledCamera.transform;
            Vector3 tp = t.localPosition;
            float tanGamma = Mathf.Tan(MainCamera.controledCamera.fieldOfView * Mathf.Deg2Rad / 2);

            float camVisibleH = 2 * tp.y * tanGamma;
            float camVisibleW = camVisibleH * MainCamera.controledCamera.aspect;

            spriteViewBorder.width = (int)(spriteWidth * camVisibleW / mapRect.width);
            spriteViewBorder.height = (int)(spriteHeight * camVisibleH / mapRect.height);

            tViewBorder.localPosition = new Vector3(spriteWidth * (tp.x - mapRect.center.x) / mapRect.width,
                                                    spriteHeight * (tp.z - mapRect.center.y) / mapRect.height, 0);

            if (!tViewBorder.gameObject.activeSelf)
            {
                tViewBorder.gameObject.SetActive(true);
            }
        }        
        else
        {
            // In every other mode the border is reset to the full sprite size and hidden.
            spriteViewBorder.width = (int)spriteWidth;
            spriteViewBorder.height = (int)spriteHeight;
            tViewBorder.localPosition = new Vector3(0, 0, 0);

            if (tViewBorder.gameObject.activeSelf)
            {
                tViewBorder.gameObject.SetActive(false);
            }
        }

        if (showPilotLine)
        {
            SetPilotLine();
        }
        else if (goShipPilotLine.activeSelf)
        {
            goShipPilotLine.SetActive(false);
        }

       
		
	}


    void OnDestroy()
    {
    }


    /// <summary>
    /// Stores the player and enables Update. Calling it again only replaces playerSelf.
    /// </summary>
    public void SetHost(ECComponentPlayer p)
    {
        playerSelf = p;
        init = true;
    }

    /// <summary>
    /// The clone is parented to the background and has no position until the next twentieth-frame
    /// pass in Update.
    /// </summary>
    public GameObject AddPlayerFriend(ECComponentPlayer p)
    {
        GameObject go = Instantiate(goShipFriend) as GameObject;
        go.transform.parent = goMap.transform;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        friendsInMinimap.Add(p, go);
        return go;
    }

    public GameObject AddPlayerEnemy(ECComponentPlayer p)
    {
        GameObject go = Instantiate(goShipEnemy) as GameObject;
        go.transform.parent = goMap.transform;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        enemysInMinimap.Add(p, go);
        return go;
    }

    public void AddPlane(ECComponentPlane p)
    {
		GameObject go = Instantiate(goPlane) as GameObject;
        go.transform.parent = goMap.transform;
		// The one-third scale lasts only until Real2Map2 replaces it with the inverse of mainObj's
		// scale.
		go.transform.localScale = Vector3.one/3;
        go.SetActive(true);
        planesInMinimap.Add(p, go);
    }

    /// <summary>
    /// Unlike the other icons, the dead icon is placed immediately from the player's current
    /// transform. It is not tied to the player afterwards.
    /// </summary>
    public void ShowDeadPlayer(ECComponentPlayer p)
    {
        GameObject go = Instantiate(goShipDead) as GameObject;
        go.transform.parent = goMap.transform;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        Real2Map(p, go);
        deadPlayersGO.Add(go);
    }
    

    /// <summary>
    /// Friends are searched first. A match there returns before the enemy map is checked. Each loop
    /// stops right after Remove, so the enumerator is not advanced over the changed dictionary.
    /// </summary>
    public void RemovePlayer(ECComponentPlayer p)
    {
        foreach (var kvp in friendsInMinimap)
        {
            if (kvp.Key == p)
            {
                GameObject.Destroy(kvp.Value);
                friendsInMinimap.Remove(kvp.Key);
                return;
            }
        }

        foreach (var kvp in enemysInMinimap)
        {
            if (kvp.Key == p)
            {
                GameObject.Destroy(kvp.Value);
                enemysInMinimap.Remove(kvp.Key);
                break;
            }
        }
    }

    public void RemovePlane(ECComponentPlane p)
    {
        foreach (var kvp in planesInMinimap)
        {
            if (kvp.Key == p)
            {
                GameObject g = kvp.Value;
                planesInMinimap.Remove(kvp.Key);
                GameObject.Destroy(g);
                break;
            }
        }
    }
    

    public void OnPress(bool pressed)
    {
    }

    public void OnClick()
    {
    }

    /// <summary>
    /// Stretches the pilot line sprite between the player icon and pilotLineEnd. The sprite sits at
    /// their midpoint, its y scale is length divided by the sprite height, and its angle is
    /// measured from up.
    /// </summary>
    public void SetPilotLine()
    {
        Transform tPilotLine = goShipPilotLine.transform;       

        UISprite spritePilotLine = goShipPilotLine.GetComponent<UISprite>();

        Vector3 startPoint = goShipSelf.transform.localPosition;

        Vector3 rel = pilotLineEnd - startPoint;

        float length = rel.magnitude;



        // A line shorter than one unit is cancelled instead of drawn.
        if (length < 1)
        {
            showPilotLine = false;
            return;
        }

        float angle = Vector3.Angle(Vector3.up, rel);

        // Vector3.Angle is unsigned, from 0 to 180 degrees. Here the cross product's z equals
        // -rel.x, so it tells left from right. For example, rel = (-10, 0) gives angle 90 and
        // dir.z = 10, which means a plain 90-degree z rotation.
        Vector3 dir = Vector3.Cross(Vector3.up, rel);

        tPilotLine.localPosition = (startPoint + pilotLineEnd) * 0.5f;


        if (dir.z >= 0)
        {
            tPilotLine.localEulerAngles = new Vector3(0, 0, angle);
        }
        else
        {
            // For targets to the right, the sprite is flipped 180 degrees about y so the same
            // positive angle tilts the other way.
            tPilotLine.localEulerAngles = new Vector3(0, 180, angle);
        }

        tPilotLine.localScale = new Vector3(1, length / spritePilotLine.height, 1);

        if (!goShipPilotLine.activeSelf)
        {
            goShipPilotLine.SetActive(true);
        }
    }

    /// <summary>
    /// Performs the same camera-box calculation as the mode-5 branch of Update, but on demand and
    /// without checking the camera mode.
    /// </summary>
    public void SetMapBox()
    {		
        Transform t = MainCamera.controledCamera.transform;
        Vector3 tp = t.localPosition;
        float camVisibleH = 2 * tp.y * Mathf.Tan(MainCamera.controledCamera.fieldOfView * Mathf.Deg2Rad / 2);
        float camVisibleW = camVisibleH * MainCamera.controledCamera.aspect;

        spriteViewBorder.width = (int)(spriteWidth * camVisibleW / mapRect.width);
        spriteViewBorder.height = (int)(spriteHeight * camVisibleH / mapRect.height);

        tViewBorder.localPosition = new Vector3(spriteWidth * (tp.x - mapRect.center.x) / mapRect.width,
                                                spriteHeight * (tp.z - mapRect.center.y) / mapRect.height, 0);

        if (!tViewBorder.gameObject.activeSelf)
        {
            tViewBorder.gameObject.SetActive(true);
        }
    }
}
