/*
 * Simulates one ship on the client each processed frame. It turns speed and rudder commands into
 * movement, blends in positions and headings reported by the server, and turns main turrets,
 * torpedo launchers and secondary guns toward their aim yaw while reload timers count down. Awake
 * finds each weapon mount by walking numbered child node names and stores it as a GunInfo value in
 * a list; outside code then fills attributes through setters that take a 1-based index. GunInfo is
 * a struct, so each setter and tick copies an entry out, edits it and writes it back. Update runs
 * only once a HostPlayer object exists, may skip frames by a per-ship interval, and reports reload
 * completion and server corrections to Lua globals.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECComponentPlayer : MonoBehaviour
{
    #region define
  
    /// <summary>
    /// Per-mount state shared by main guns, torpedo launchers and secondary guns; which fields
    /// matter depends on the list the entry lives in. As a value type, an edit to a local copy is
    /// lost unless it is written back into its list. Angles are degrees of local yaw.
    /// </summary>
    public struct GunInfo
    {
        public GameObject         gun;                   // 炮筒模型主体，控制炮筒左右旋转
        /// <summary>
        /// Launcher barrels found under a "tube" child; the array length is the highest barrel
        /// number found and lower slots with no barrel stay null.
        /// </summary>
        public GameObject[]       tubes;
        /// <summary>
        /// Main gun barrels, filled lazily by gunTick; stays null until a "barrelNN" child is
        /// found.
        /// </summary>
        public GameObject[]       barrels;
        /// <summary>
        /// Set by setGunState/setSecGunState/setTorpedoState as the inverse of their state flag; a
        /// destroyed mount is not turned and never counts as ready.
        /// </summary>
        public bool               destroy;
        /// <summary>
        /// Recomputed by tickGun on every tick: true when the turret is aligned with its target,
        /// the target is inside the allowed arc and the turret is outside the invalid zone.
        /// Cooldown is not part of it; the fire queries test coolDown separately.
        /// </summary>
        public bool               ready;
        public float              coolDown;              // 冷却
        /// <summary>
        /// Full reload time. Fire notifications restart coolDown from it, and SetFireCooldownInfo
        /// divides by it to get the fill ratio.
        /// </summary>
        public float              coolDownAttr;
        public float              rotAngMin;             // 角度覆盖范围
        public float              rotAngMax;             // 角度覆盖范围
        /// <summary>
        /// tickGun treats the turret as inside this zone when its yaw lies on the increasing-angle
        /// arc from invalidAngMin to invalidAngMax.
        /// </summary>
        public float              invalidAngMin;         // 角度失效范围
        public float              invalidAngMax;         // 角度失效范围
        /// <summary>
        /// UpDowntick uses twice this value as the largest barrel pitch.
        /// </summary>
        public float              AttrGunMaxAng;         // 俯仰角度
        public float              rotSpeed;              // 辅炮使用，其他使用attrGunRotateSpeed和attrTorpedoRotateSpeed
        /// <summary>
        /// Distance at which calUpAng reaches full pitch; nearer targets get a squared fraction of
        /// it.
        /// </summary>
        public float              maxDist;               // 安全炮口抛射距离
        /// <summary>
        /// Stored as a float by SetTopedoInfo; Tick treats 1 as left, 2 as right and any other
        /// value as both sides.
        /// </summary>
        public float              topedoType;            // 鱼雷发射类型1：左侧 2：右侧 3：左右
        public float              topedofireAngle1;       // 鱼雷覆盖角度1
        public float              topedofireAngle2;       // 鱼雷覆盖角度2
        /// <summary>
        /// Stored by SetSubInfo.
        /// </summary>
        public int                enemyIndex;            // 副炮使用
        public Vector3            TurrentRootLocalPos;   // 炮塔根部的坐标
        public Vector3            TorpedoRootLocalPos;   // 发射管的位置信息
        public Transform          gunTrans;
    
        /// <summary>
        /// Zero-based position, set by Awake for main and secondary guns.
        /// </summary>
        public int                index;                 // 炮位索引id
        /// <summary>
        /// Written by tickGun as angDist(target, current), so it is in [0, 360).
        /// </summary>
        public float              currentAngDist;        // 目标朝向与当前朝向的夹角度数
        /// <summary>
        /// Target yaw pushed in from outside. Only non-host ships use it; on the host player
        /// tickGun and tickSecGun replace it with their own calculation.
        /// </summary>
        public float              gunAimDirection;       //角度值  
        /// <summary>
        /// SecTick ticks a secondary gun only while this is set. Unity object truthiness applies,
        /// so a destroyed target also stops it.
        /// </summary>
        public ECComponentPlayer  secFireTarget;         // 被副武器锁定的目标

        /// <summary>
        /// Set by AddRangeFinder. While it is non-null, tickGun finds the object lazily under the
        /// hull and copies the turret's local rotation onto it.
        /// </summary>
        public string              rangeFinderName;     //φ测距仪名字
        public GameObject           rangeFinder;         //测距仪对象

        /// <summary>
        /// Checks only cooldown and destruction, not alignment or ready, unlike FireIndexReady.
        /// </summary>
        public bool CanFire() { return (coolDown <= 0) && !destroy; }
    }
    #endregion

    #region member property
    /// <summary>
    /// The getter searches the scene by name for "HostPlayer" on every access while the cached
    /// object is null, and caches its ECComponentPlayer once found. Unity's overloaded null check
    /// makes a destroyed host count as null, which starts a new search. The setter stores only the
    /// object, not hostComponent.
    /// </summary>
    private GameObject Host
    {
        set
        {
            _hostPlayer = value;
        }
        get
        {
            if (_hostPlayer == null)
            {
                _hostPlayer = GameObject.Find("HostPlayer");

                if (_hostPlayer)
                {
                    hostComponent = _hostPlayer.GetComponent<ECComponentPlayer>() as ECComponentPlayer;
                }
            }
            return _hostPlayer;
        }
    }
    #endregion
    #region private property

    private GameObject _hostPlayer = null;
    private ECComponentPlayer hostComponent = null;
    #endregion

    #region public member

    /// <summary>
    /// First child of the ship root. Mounts and the hull are searched under it, and UpdateMove
    /// applies heel roll to it so the root's yaw stays free of roll.
    /// </summary>
    public Transform mTrans;

    public int id;
    public int tid;

    public float attrSpeed      = 0;    // 航速m/s
    public float attrD0         = 0;    // 回转直径
    public float attrWidth      = 0;    // 船宽
    public float attrRudderAcce = 0;    // 舵角加速度
    public float attrAcce       = 0;    // 加速度
    public float attrAcceToFullSpeed = 0;    // 船加速到全速状态需要的时间
    public float attrRotationSpeedLostCoef = 0;    // 转弯运动导致的速度衰减系数

    public float antiMoveCoef = 0;    // 抗位移系数
    /// <summary>
    /// Target rudder. UpdateRudder moves currentRudder toward it by attrRudderAcce per second.
    /// </summary>
    public float rotateLevel  = 0;    // 舵角 approxi:(-1 ~ 1)
    /// <summary>
    /// UpdateMoveState multiplies this by attrSpeed to get the goal speed, so a negative value
    /// requests reverse.
    /// </summary>
    public float speedLevel   = 0;    // 速度 approxi:(-1 ~ 1)
    public float CVControlRange = 0;

    /// <summary>
    /// Signed speed along transform.right; a negative value means reversing.
    /// </summary>
    public float speed;               // 船速
    private float acce;               // 当前加速度
    /// <summary>
    /// Recomputed at the end of UpdateMoveState but read near its start, so the turn-loss
    /// correction uses the previous frame's value.
    /// </summary>
    private float rmax;               // 当前速度对应的最大转舵速度
    /// <summary>
    /// Yaw rate in degrees per second, equal to currentRudder * rmax; it is zero when the ship is
    /// not moving.
    /// </summary>
    private float rotate;             // 当前目标朝向的转向速度

    public float currentRudder;       // 舵角

    // 收到服务器的位置朝向
    private float svrInfoX;
    private float svrInfoZ;
    private float svrInfoDeg;
    /// <summary>
    /// Offset from the current position to the last server position. SetServerInfo recomputes it on
    /// each update; UpdateMove does not reduce it, so the same correction applies on every frame
    /// until the next update.
    /// </summary>
    protected Vector3 deltaPos; 
    /// <summary>
    /// Signed heading error toward the server heading. UpdateMove adds deltaDeg * smoothFactor per
    /// second to the yaw.
    /// </summary>
    protected float deltaDeg;

    public float attrGunRotateSpeed = 0;
    public float attrTorpedoSpeed = 0;
    public float attrTorpedoRotateSpeed = 0;
    
    public bool IsVisible = false;                //船只是否可见
    public bool active = false;                   //船只是否所有者

    /// <summary>
    /// Heel roll in degrees on mTrans's local x axis. It moves toward destSideAngle by at most 0.04
    /// per processed frame.
    /// </summary>
    public float sideAngle = 0;   //船身朝向.  
    public float attrMaxSideAngleCoef = 1.5f;     //船身最大倾斜度.
    private float destSideAngle = 0;  //目标倾斜度.

    protected float _camEulerAngleY;
    /// <summary>
    /// calculateAngTarget reads this to aim the host player's turrets.
    /// </summary>
    public virtual float camEulerAngleY { get { return _camEulerAngleY; } set { _camEulerAngleY = value; } }
    /// <summary>
    /// When set, SetFireCooldownInfo restarts every main gun's cooldown at its full value and then
    /// clears the flag.
    /// </summary>
    public bool changeGun = false;
    /// <summary>
    /// On the host player UpDowntick recomputes this per gun; other ships keep whatever value was
    /// last assigned.
    /// </summary>
    public float pitchAngle = 0;      //炮俯仰角度
    private int _UIAimMode;
    public virtual int UIAimMode { get { return _UIAimMode; } set { _UIAimMode = value; } }
    /// <summary>
    /// Selects the torpedo list instead of the main guns in SetFireCooldownInfo.
    /// </summary>
    public bool bTorpedoMode = false;
    
    public int gunsCount = 0;    // 主炮个数    
    
    public bool CanBehitted = true;      //是否能被攻击
    public bool isHitted    = false;     //是否被击中
    public string shipType;       //船只类型

    public bool    SecGunsStart = true;   // 辅炮是否开始攻击
    public int     secgunsCount = 0;      //副炮个数
    /// <summary>
    /// Output of SetFireCooldownInfo: the shortest remaining reload and its fill ratio. 999 and 1
    /// are the starting values.
    /// </summary>
    public float   minFireCooldown = 999.0f;
    public float minFillAmount = 1.0f;
    public Transform   aimCameraTrans;

    /// <summary>
    /// Incremented once for each main mount Awake finds.
    /// </summary>
    public int turrentCount = 0; //主炮炮塔个数

    /// <summary>
    /// Per-instance frame offset taken from the shared counter, so ships with the same
    /// updateInterval run their work on different frames.
    /// </summary>
    protected int actionInterval = 0;
    protected static int s_ActionInterval = 0;
    /// <summary>
    /// Sum of Time.deltaTime over the frames skipped since the last processed frame. Every
    /// integration step multiplies by it, then Update resets it to zero.
    /// </summary>
    private float deltaTime = 0;
    #endregion
    
    //外部传入
    #region protect member
    public static Rect mapRect = new Rect(-500, -500, 1000, 1000);

    /// <summary>
    /// After a collision-style server update, normal movement is suspended for this many seconds.
    /// </summary>
    private const float collideKeepTime = 0.06f;
    /// <summary>
    /// -1 means no collision hold; otherwise it holds the Time.time when the hold began.
    /// </summary>
    protected float collideTime = -1;
    /// <summary>
    /// Set to 1/t from the server update interval. For example, t = 0.5 gives 2, so deltaPos and
    /// deltaDeg are applied at twice their size per second.
    /// </summary>
    private float smoothFactor = 0.5f;

    #endregion

    #region member vars
    public float attrTorpedoAngleOffset = 0.5f;     //攻击过偏时的角度修正系数

    bool InitSetFireCooldownInfo = true;

    #endregion

    #region public members vars
    /// <summary>
    /// In these lists an entry's position plus one is the 1-based index that the setters and fire
    /// queries use.
    /// </summary>
    public List<GunInfo> guns = new List<GunInfo>();
    public List<GunInfo> torpedos = new List<GunInfo>();
    public List<GunInfo> secguns = new List<GunInfo>();

    /// <summary>
    /// Runs parallel to torpedos with one flag per launcher. Tick skips a launcher whose flag is
    /// false, and setTorpedoState keeps both lists in step.
    /// </summary>
    public List<bool> torpedosWork = new List<bool>();

    /// <summary>
    /// Upper limit on main gun and torpedo numbering; secondary guns are scanned up to 99.
    /// </summary>
    protected int maxGunsCount = 20;

    /// <summary>
    /// Cleared by FireIndexReady and FireIndexReadyAll, and set again by Tick once any main gun is
    /// ready with no cooldown left.
    /// </summary>
    public bool fireReadyUIMark = true;

    public float distmax = 200.0f;

    /// <summary>
    /// Awake adds one zero for each main and secondary mount it finds.
    /// </summary>
    public List<int> delayUnReady = new List<int>();

    /// <summary>
    /// Host pitch target: Vector3.zero means flat barrels, Vector3.up means full pitch, and any
    /// other point gets a distance-based pitch from calUpAng.
    /// </summary>
    protected Vector3 Tposition = Vector3.zero;
    #endregion

    #region optimize code
    /// <summary>
    /// Number of frames between processed frames for this ship, set by the camera tests in Update.
    /// </summary>
    private int updateInterval = 1;
    public bool optInterval = true;

    #endregion

    #region DEFINE_VARS
    /// <summary>
    /// Makes LoadTorpedoModel do its scan only once after a launcher has been processed.
    /// </summary>
    private bool _loadedTorpedoModel = false;
    
  
    #endregion
    #region API
    void Awake()
    {
        // Mount search depends on this child. The hull is looked up directly under it, or else
        // under its first child.
        mTrans = transform.GetChild(0);

        if (mTrans == null)
        {
            return;
        }

        Transform hull = mTrans.FindChild("hull");
        if (!hull)
        {
            hull = mTrans.GetChild(0).FindChild("hull");
        }

        // Main guns are searched under the hull, while torpedoes and secondary guns below are
        // searched under mTrans. Each numbered scan starts at 01 and stops at the first missing
        // number.
        for (int i = 1; i <= maxGunsCount; ++i)
        {
            // Formats to names like "main_battery01_root"; the second argument is not referenced
            // by the format string.
            string	strNodeName = string.Format("main_battery{0:d2}_root", i, i);

			//主炮
            GameObject gunObj = ECUnityHelper.FindChildRecursively(hull.gameObject, strNodeName);
            if (gunObj)
            {
                GunInfo gunTemp = new GunInfo();
                gunTemp.gun = gunObj.gameObject;
                gunTemp.gunTrans = gunObj.gameObject.transform;
                gunTemp.index = i - 1;
                gunTemp.destroy = false;
                guns.Add(gunTemp);
                turrentCount = turrentCount + 1;
                delayUnReady.Add(0);
            }
            else
            {
                // A gap ends the scan. For example, nodes 01, 02 and 04 give only two main guns.
                break;
            }
        }

        

        for (int i = 1; i <= maxGunsCount; ++i)
        {
            //魚雷
            string strNodeName = string.Format("torpedo_tubes{0:d2}_root", i, i);
			
            GameObject gunObj = ECUnityHelper.FindChildRecursively(mTrans.gameObject, strNodeName);
            if (gunObj)
            {
                GunInfo gunTemp = new GunInfo();

                bool torpedoWork = true;
                gunTemp.gun = gunObj.gameObject;
                gunTemp.gunTrans = gunObj.gameObject.transform;

				GameObject	tubeObj = ECUnityHelper.FindChild(gunObj, "tube");
				if ( tubeObj != null )
				{
					// Counts down from 5, so the first barrel found has the highest number and
					// sets the array length. For example, barrel03 and barrel01 give length 3 with
					// slot 1 left null. Barrels numbered above 5 are ignored.
					for (int j = 5; j >= 1; --j)
					{
						GameObject barrel = ECUnityHelper.FindChild(tubeObj, string.Format("barrel{0:d2}", j, j));
						if (barrel)
						{
							if (gunTemp.tubes == null)
							{
								gunTemp.tubes = new GameObject[j];
							}
							gunTemp.tubes[j - 1] = barrel;
						}
					}
				}

                // Both lists are appended together, so torpedosWork[i] always belongs to
                // torpedos[i].
                torpedos.Add(gunTemp);
                torpedosWork.Add(torpedoWork);
            }
			else
			{
				break;
			}

        }
        
        //副炮
        for (int i = 1; i <= 99; ++i)
        {
			// Secondary guns use the same numbered scan but allow up to 99 mounts.
			string strNodeName = string.Format("secondary_armament{0:d2}_root", i, i);
            GameObject gunObj = ECUnityHelper.FindChildRecursively(mTrans.gameObject, strNodeName);
            if (gunObj)
            {
                GunInfo gunTemp = new GunInfo();
                gunTemp.gun = gunObj.gameObject;
                gunTemp.gunTrans = gunObj.gameObject.transform;
                gunTemp.index = i - 1;
                gunTemp.destroy = false;
                secguns.Add(gunTemp);
                delayUnReady.Add(0);
            }
            else
            {
                break;
            }
        }

        // optimize code
        actionInterval = s_ActionInterval;
        // The shared counter advances per ship and resets to 0 once it passes 100, so offsets run
        // from 0 to 100 and then repeat.
        s_ActionInterval ++;

        if (s_ActionInterval > 100)
        {
            s_ActionInterval = 0;
        }

        // Hook for subclasses that runs after every weapon list has been built.
        onAwake();
    }

    protected virtual void onAwake()
    {
    }

    /// <summary>
    /// Yaw rate in degrees per second from the last UpdateMoveState.
    /// </summary>
    public float GetRotate()
    {
        return rotate;
    }

    //act 更改   gunDirAngle用度数表示的复合攻击角度

    //副炮
    public void SetGunSecDirection(int index, float gunDirAngle)
    {
        // The index is 1-based; out-of-range values are ignored. The value only matters for
        // non-host ships.
        if (index > secguns.Count || index <= 0)
        {
            return;
        }
        GunInfo gun = secguns[index - 1];
        gun.gunAimDirection = gunDirAngle;
        secguns[index - 1] = gun;
    }

    //主炮
    public void SetGunDirection(int index, float gunDirAngle)
    {


        // The index is 1-based; out-of-range values are ignored. The host player recomputes its
        // aim, so this only steers other ships.
        if (index > guns.Count || index <= 0)
        {
            return;
        }
        GunInfo gun = guns[index - 1];
        gun.gunAimDirection = gunDirAngle;
        guns[index - 1] = gun;
    }


    public void SetTorpedoDirection(int index, float tubeDirAngle)
    {


        // Same 1-based guard and write-back as SetGunDirection, applied to the torpedo list.
        if (index > torpedos.Count || index <= 0)
        {
            return;
        }
        GunInfo tube = torpedos[index - 1];
        tube.gunAimDirection = tubeDirAngle;
        torpedos[index - 1] = tube;

    }
    ///更改部分  End    
    public void SetGunCd(int index, float cd)
    {
        // Overwrites only the remaining reload; coolDownAttr keeps its value.
        if (index > guns.Count || index <= 0)
        {
            return;
        }
        GunInfo gun = guns[index - 1];
        gun.coolDown = cd;
        guns[index-1] = gun;
    }
    
    public void SetTorpedoCd(int index, float cd)
    {
        // Overwrites only the remaining reload of the launcher; coolDownAttr keeps its value.
        if (index > torpedos.Count || index <= 0)
        {
            return;
        }
        GunInfo gun = torpedos[index - 1];
        gun.coolDown = cd;
        torpedos[index - 1] = gun;
    }

    /// <summary>
    /// 挂接φ
    /// </summary>
    public void AddRangeFinder(int turretIndex, string name)
    {
        // Clearing the cached object makes the next tickGun search the hull for the new name.
        if (turretIndex > guns.Count || turretIndex <= 0)
        {
            return;
        }

        GunInfo gun = guns[turretIndex-1];
        gun.rangeFinderName = name;
        gun.rangeFinder = null;
        guns[turretIndex-1] = gun;
    }


    public void SetGunInfo(int index, float cd, float angMin, float angMax
        , float angMinInvalid, float angMaxInvalid, float AttrGunMaxAng, float maxDist)
    {
        // Also sets the remaining cooldown to the full cd, so a newly configured gun starts out
        // reloading.
        if (index > guns.Count || index <= 0)
        {
            return;
        }
        GunInfo gun = guns[index - 1];
        gun.coolDownAttr = cd;
        gun.coolDown = cd;
        gun.rotAngMin = angMin;
        gun.rotAngMax = angMax;
        gun.invalidAngMin = angMinInvalid;
        gun.invalidAngMax = angMaxInvalid;
        gun.AttrGunMaxAng = AttrGunMaxAng;
        gun.maxDist = maxDist;

        guns[index - 1] = gun;

    }

    //将角度独立出来存储
    public void SetTopedoInfo(int index, float cd, int type, float angle1,float angle2)
    {
        // The launch arc is centered on 90 (right) or 270 (left). For example, type 2 with angle1
        // 30 and angle2 45 gives 60..135, and type 1 gives 225..300. Any type other than 2 or 3
        // takes the left formula. Both formulas match the side tests in Tick.
        if (index > torpedos.Count || index <= 0)
        {
            return;
        }
        GunInfo topedo = torpedos[index - 1];

        topedo.coolDownAttr = cd;
        topedo.coolDown = cd;

        //发射角度
        if (type == 3)
        {
            // Equal limits make tickGun treat the launcher as unrestricted: it turns the shortest
            // way and is never clamped.
            topedo.rotAngMin = 0;
            topedo.rotAngMax = 0;

        }
        else if (type == 2)
        {
            topedo.rotAngMin = 90 - angle1;
            topedo.rotAngMax = 90 + angle2;
        }
        else
        {
            topedo.rotAngMin = 270 - angle2;
            topedo.rotAngMax = 270 + angle1;
        }

        topedo.topedoType = type;
        topedo.topedofireAngle1 = angle1;
        topedo.topedofireAngle2 = angle2;
        torpedos[index - 1] = topedo;
    }

    public void SetTurrentRootLocalPos(int index, Vector3 pos)
    {
        if (index > guns.Count || index <= 0)
        {
            return;
        }
        GunInfo gun = guns[index - 1];
        gun.TurrentRootLocalPos = pos;
        guns[index - 1] = gun;
    }

    /// <summary>
    //  return the first turretIndex of the ready gun
    //  how many guns are reday to fire, use the result of FireIndexReadyAll() to get the count
    /// </summary>
    /// <returns></returns>
    public int FireIndexReady()
    {
        //for UI test
        fireReadyUIMark = false;

        // Returns the 1-based index of the first ready gun, or 0 if none is ready; ready comes
        // from the last Tick.
        for (int i = 0; i < guns.Count; ++i)
        {
            if (!guns[i].destroy && guns[i].ready && guns[i].coolDown <= 0.0f)
            {
                return i + 1;
            }
        }

        return 0;
    }

    /// <summary>
    ///  服务器推送大副炮开炮包
    /// </summary>
    /// <param name="index">炮的序号</param>
    /// <param name="newCooldownAttr">新的装填时间</param>
    public void ServerNotifyFire(int index, float newCooldownAttr)
    {
        // Index 99 is ignored; any other index is used directly with no range check.
        if (index == 99)
        {
            return;
        }

        GunInfo gun = guns[index - 1];

        gun.coolDownAttr = newCooldownAttr;

        // This reads the list entry before the write-back, so coolDown restarts from the previous
        // coolDownAttr. The new reload time takes effect from the next notification.
        gun.coolDown = guns[index - 1].coolDownAttr;
        guns[index - 1] = gun;
    }

    /// <summary>
    ///  返回所有大炮可以发射的炮台的序号集
    /// </summary>
    /// <returns></returns>
    public List<int> FireIndexReadyAll()
    {
        // Uses the same readiness test as FireIndexReady but collects every ready 1-based index;
        // the list is empty when none is ready.
        List<int> iFindex = new List<int>();

        //for UI test
        fireReadyUIMark = false;

        for (int i = 0; i < guns.Count; ++i)
        {
            if (!guns[i].destroy && guns[i].ready && guns[i].coolDown <= 0.0f)
            {
                iFindex.Add(i + 1);
            }
        }

        return iFindex;
    }

    public int FireTorpedoIndexReady()
    {
        // GetFireTorpedoIndex returns -1 when nothing is ready, so this returns 0 in that case and
        // a 1-based index otherwise.
        int iTmp = GetFireTorpedoIndex();
        return iTmp + 1;
    }

    ///  返回所有可存发的鱼雷管的序号集
    public List<int> FireTorpedoReadyAll()
    {
        // Torpedo readiness also includes the side-arc test applied in Tick.
        List<int> iTdindex = new List<int>();
        for (int i = 0; i < torpedos.Count; ++i)
        {
            if (!torpedos[i].destroy && torpedos[i].ready && torpedos[i].coolDown <= 0.0f)
            {
                iTdindex.Add(i + 1);
            }
        }
        return iTdindex;

    }
    /**
     //  服务器推送鱼雷发射包
     */
    public void ServerNotifyFireTorpedo(int index)
    {
        // Index 99 is ignored; otherwise the launcher's reload restarts at its full coolDownAttr.
        if (index == 99)
        {
            return;
        }

        GunInfo gun = torpedos[index - 1];

        gun.coolDown = torpedos[index - 1].coolDownAttr;

        torpedos[index - 1] = gun;
    }
    
    
    /// <summary>
    /// Zero-based, unlike the public queries; subclasses may override how a launcher is chosen.
    /// </summary>
    protected virtual int GetFireTorpedoIndex()
    {
        for (int i = 0; i < torpedos.Count; ++i)
        {
            if (!torpedos[i].destroy && torpedos[i].ready && torpedos[i].coolDown <= 0.0f)
            {
                return i;
            }
        }

        return -1;
    }

    #endregion

    #region MessageFunction
    /// <summary>
    /// The order per processed frame is: movement (or collision hold), rudder, weapons while
    /// fighting, torpedo model visibility, then deltaTime reset. Frames skipped by the interval
    /// keep adding to deltaTime.
    /// </summary>
    void Update()
    {
        //	只再HostPlayer创建后执行

        if (Host == null)
        {
            return;
        }

        deltaTime += Time.deltaTime;

        if (optInterval)
        {
            // For example, offset 7 with interval 3 processes frames 7, 10, 13 and so on. The
            // interval tested here is the one computed on the previous processed frame.
            if ((Time.frameCount - (actionInterval)) % updateInterval != 0)
            {
                return;
            }

            if (this as ECComponentHostPlayer)
            {
                updateInterval = 1;
            }
            else
            {
                // Narrow field of view: the interval follows how close the ship lies to the
                // camera's view axis. A dot product above 0.9 gives 1, above 0.6 gives 2, above
                // 0.3 gives 3, above 0 gives 5, and a ship behind the camera gives 10.
                if (MainCamera.CurCam.fieldOfView < 30f)
                {
                    Vector3 vecdis = - MainCamera.CurCam.transform.position + transform.position;
                    vecdis.Normalize();

                    float vecdis1 = Vector3.Dot(vecdis, MainCamera.CurCam.transform.forward);

                    if (vecdis1 > 0.9f)
                    {
                        updateInterval = 1;
                    }
                    else if(vecdis1 > 0.6f)
                    {
                        updateInterval = 2;
                    }
                    else if(vecdis1 > 0.3f)
                    {
                        updateInterval = 3;
                    }
                    else if(vecdis1 > 0)
                    {
                        updateInterval = 5;

                    }
                    else
                    {
                        updateInterval = 10;
                    }

                }
                else
                {
                    // Otherwise the distance decides: under 40 units, or the camera's target ship,
                    // gives 1; beyond that it is distance / 20 rounded down, so 65 units gives 3.
                    float _fDistance = (MainCamera.CurCam.transform.position - transform.position).magnitude;
                
                    if (_fDistance < 40.0f || MainCamera.targetPlayer == transform.gameObject)
                    {
                        updateInterval = 1;
                    }
                    else
                    {
                        //每20米差一帧
                        updateInterval = (int)(_fDistance / 20);
                        if (updateInterval == 0)
                        {
                            updateInterval = 1;
                        }
                    }
                }
            }
        }

        // During a collision hold the speed and position are frozen except for SetServerInfo's
        // small nudges, but the rudder keeps moving.
        if (collideTime < 0f)
        {
            //	非碰撞时间，即船只行驶状态
            UpdateMoveState();
            UpdateMove();
        }
        else
        {
            //	碰撞时间
            if (Time.time - collideTime > collideKeepTime)
            {
                //	碰撞时间到了，更新船只状态信息
                collideTime = -1;
            }
        }

        UpdateRudder();

        //	显示主炮信息
        if (ECGame.Instance.fighting)
        {
            // Weapons tick only while the game reports fighting, secondary guns first.
            SecTick();
            Tick();
        }

        //  是否显示鱼雷模型
        ShowTorpedoModel();

        // Clearing here means the next processed frame integrates only the time that passes after
        // it.
        deltaTime = 0;

    }
    #endregion

    #region privateMethod
    /// <summary>
    /// Signed shortest difference from a2 to a1, in [-180, 180). For example, angDelta(10, 350)
    /// gives -340 + 360 = 20.
    /// </summary>
    protected float angDelta(float a1, float a2)
    {
        float d = a1 - a2;

        while (d < -180)
        {
            d += 360;
        }

        while (d >= 180)
        {
            d -= 360;
        }
        return d;
    }

    /// <summary>
    /// Turn from a2 to a1 in the increasing direction, in [0, 360). For example, angDist(10, 350) =
    /// 20 and angDist(350, 10) = 340.
    /// </summary>
    protected float angDist(float a1, float a2){
    	float d = a1 - a2;
    	
    	while( d < 0 ){
    		d += 360;
    	}
    	
    	while( d >= 360 ){
    		d -= 360;
    	}
    	return d;
    }
    
    /// <summary>
    /// t below 0.1 is treated as a collision update: the ship steps up to 0.05 units and 1 degree
    /// toward the server state and starts a collision hold. Otherwise, and only when no hold is
    /// active, the offsets are stored for smoothing. An offset over 5 units or 60 degrees is
    /// snapped and reported to Lua as type 1 or 2.
    /// </summary>
    public void SetServerInfo(float t, float x, float z, float deg, float speed)
    {
        if (t < 0.1f)
        {
            collideTime = Time.time;
            this.speed = speed;
            Vector3 pos = transform.position;

            deltaPos.x = x - pos.x;
            deltaPos.y = 0;
            deltaPos.z = z - pos.z;

            // For example, a 0.3 unit gap moves the ship 0.05 units along it; a gap of 0.05 or
            // less is closed exactly.
            if (deltaPos.magnitude > 0.05)
            {
                deltaPos.Normalize();
                pos += deltaPos * 0.05f;
                transform.position = pos;
            }
            else
            {
                pos.x = x;
                pos.z = z;
                transform.position = pos;
            }

            Vector3 ang = transform.localEulerAngles;
            deltaDeg = angDelta(deg, ang.y);

            // Turns at most 1 degree per call toward the server heading, the shorter way round.
            if (Mathf.Abs(deltaDeg) > 1)
            {
                if (deltaDeg > 0)
                {
                    ang.y += 1;
                }
                else
                {
                    ang.y -= 1;
                }

                transform.localEulerAngles = ang;
            }
            else
            {
                ang.y = deg;
                transform.localEulerAngles = ang;
            }
        }
        else if (collideTime < 0)
        {
            if (t > 0)
            {
                smoothFactor = 1.0f / t;
            }

            svrInfoX = x;
            svrInfoZ = z;
            svrInfoDeg = deg;

            Vector3 pos = transform.position;

            deltaPos.x = x - pos.x;
            deltaPos.y = 0;
            deltaPos.z = z - pos.z;

            // 位置差距过大
            if (deltaPos.magnitude > 5)
            {
                pos.x = svrInfoX;
                pos.z = svrInfoZ;
                transform.position = pos;

                deltaPos.x = 0;
                deltaPos.z = 0;

                Lua_Extern_PlayerInfoCorrect(1);
            }

            Vector3 ang = transform.localEulerAngles;

            deltaDeg = angDelta(svrInfoDeg, ang.y);

            // 角度差距过大
            if (Mathf.Abs(deltaDeg) > 60)
            {
                ang.y = svrInfoDeg;
                transform.localEulerAngles = ang;

                deltaDeg = 0;

                Lua_Extern_PlayerInfoCorrect(2);
            }
        }

    }

    /// <summary>
    /// Hard reset: position (with y forced to 0), heading, speed and rudder are set directly and
    /// both offsets are cleared. collideTime and smoothFactor are left as they are.
    /// </summary>
    public void SetServerInfoReset(float t, float x, float z, float deg, float speed, float rudder)
    {
        svrInfoX = x;
        svrInfoZ = z;
        svrInfoDeg = deg;
        this.speed = speed;
        currentRudder = rudder;

        Vector3 pos = transform.position;

        pos.x = x;
        pos.y = 0;
        pos.z = z;
        transform.position = pos;

        deltaPos.x = 0;
        deltaPos.y = 0;
        deltaPos.z = 0;

        Vector3 ang = transform.localEulerAngles;
        ang.y = svrInfoDeg;
        transform.localEulerAngles = ang;

        deltaDeg = 0;
    }

    public void SetSubInfo(int index, int enemyId, float ang)
    {
        // Sets the secondary gun's yaw immediately and records the enemy id; the index is 1-based.
        GunInfo gun = secguns[index - 1];
        Vector3 angle = gun.gunTrans.localEulerAngles;
        angle.y = ang;
        gun.gunTrans.localEulerAngles = angle;
        gun.enemyIndex = enemyId;
        secguns[index - 1] = gun;
    }

    public void SetSubTarget(int index, ECComponentPlayer p, float ang)
    {
        // Sets the yaw immediately and the target. SecTick turns this gun only while the target is
        // set.
        GunInfo gun = secguns[index - 1];
        Vector3 angle = gun.gunTrans.localEulerAngles;
        angle.y = ang;
        gun.gunTrans.localEulerAngles = angle;
        gun.secFireTarget = p;
        secguns[index - 1] = gun;
    }

    /// <summary>
    /// Moves speed toward speedLevel * attrSpeed, then derives rmax and rotate from the new speed.
    /// speedToVmax and absRotateToMax come from the previous frame's values.
    /// </summary>
    protected void UpdateMoveState()
    {
        float d, e, f, g, h;
        float speedToVmax = 0;

        if (attrSpeed > 0)
        {
            speedToVmax = speed / attrSpeed;
        }

        float absRotateToMax = 0;

        if (rmax > 0)
        {
            absRotateToMax = Mathf.Abs(rotate) / rmax;
        }

        //  目标速度
        float speedGoal = speedLevel * attrSpeed;

        //  修正目标速度
        if (speedToVmax >= 0.5f)
        {
            // Above half speed, turning lowers the goal. For example, speedToVmax 0.8,
            // absRotateToMax 1 and coefficient 0.5 give a factor of 1 - 0.3*2*1*0.5 = 0.7.
            speedGoal = (1 - (speedToVmax - 0.5f) * 2 * absRotateToMax * attrRotationSpeedLostCoef) * speedGoal;
        }

        //  对速度进行修正
        if (speedGoal != speed)
        {
            // attrAcce is the default rate; it is used for a forward push while reversing and for
            // slowing down.
            acce = attrAcce;

            if (speed < speedGoal)
            {
                if (speed < 0)
                {
                    speed += acce * deltaTime;
                }
                else
                {
                    //  加速过程修正
                    d = 4.2f;
                    if (speedToVmax >= 0.5f)
                    {
                        d = 8.43f;
                    }

                    // The rate peaks at half speed, where e = 1 and acce =
                    // 2*attrSpeed/attrAcceToFullSpeed, and falls off on either side. For example,
                    // attrSpeed 10, full-speed time 20 and ratio 0 give e = exp(1.05) ≈ 2.86, so
                    // acce ≈ 0.35.
                    e = Mathf.Exp(d * (speedToVmax - 0.5f) * (speedToVmax - 0.5f));

                    acce = 2 * attrSpeed / attrAcceToFullSpeed / e;
                    speed += acce * deltaTime;
                }

                // Clamped so a step never passes the goal speed.
                if (speed > speedGoal)
                {
                    speed = speedGoal;
                }
            }
            else
            {
                if (speed < 0)
                {
                    //  倒车，相当于刚开始加速所用的时间

                    f = attrSpeed * 0.25f;

                    speedToVmax = -speed / f;

                    g = 4.2f;
                    if (speedToVmax >= 0.5f)
                    {
                        g = 8.43f;
                    }

                    h = Mathf.Exp(g * (speedToVmax - 0.5f) * (speedToVmax - 0.5f));

                    acce = 2 * f / attrAcceToFullSpeed / h;

                    speed -= acce * deltaTime;
                }
                else
                {
                    //  减速过程
                    speed -= acce * deltaTime;
                }

                // Clamped so a slowdown never goes below the goal speed.
                if (speed < speedGoal)
                {
                    speed = speedGoal;
                }
            }
        }

        float v = Mathf.Abs(speed);

        // Fn is computed from the absolute speed, converted by the ECGameGlobal scales, and the
        // hull width. It then feeds the cubic factor L10100Cw.
        float Fn = v / (ECGameGlobal.speedScale / ECGameGlobal.unityRealScale) / Mathf.Sqrt(9.8f * attrWidth * ECGameGlobal.unityRealScale * 2.0f);

        float L10100Cw = 1 + 0.712f * Fn - 5.23f * Fn * Fn + 11.36f * Fn * Fn * Fn;

        // Degrees per second for circling a diameter of attrD0 at speed v. For example, v*scale
        // 10, attrD0 100 and a factor of 1 give 360*10/(π*100) ≈ 11.46.
        rmax = 360.0f * v * ECGameGlobal.unityRealScale /
            (3.1415925f * attrD0 * L10100Cw);

        rotate = currentRudder * rmax;
    }

    protected void UpdateRudder()
    {
        // 舵角变化
        if (rotateLevel > currentRudder)
        {
            // For example, attrRudderAcce 0.5 and deltaTime 0.1 move the rudder 0.05, clamped so
            // it never passes rotateLevel.
            currentRudder += deltaTime * attrRudderAcce;

            if (currentRudder > rotateLevel)
            {
                currentRudder = rotateLevel;
            }
        }
        else if (rotateLevel < currentRudder)
        {
            currentRudder -= deltaTime * attrRudderAcce;

            if (currentRudder < rotateLevel)
            {
                currentRudder = rotateLevel;
            }
        }
    }

    protected void UpdateMove()
    {
        // Applies the yaw first, then moves along the right axis from before the turn, then clamps
        // to mapRect, then updates heel.
        Vector3 pos = transform.position;

        Vector3 preRightDir = transform.right;
        preRightDir.Normalize();

        Vector3 ang = transform.localEulerAngles;

        // servinfo correct
        ang.y += (rotate + deltaDeg * smoothFactor) * deltaTime;

        // Roll is kept off the root; heel goes to mTrans instead.
        ang.z = 0;
        transform.localEulerAngles = ang;

        // The change in the right axis over this step, scaled by attrWidth and
        // ECGameGlobal.rotCenter2Rot, is added to the position as a sideways shift.
        Vector3 afterRightDir = transform.right;
        afterRightDir.Normalize();

        // pos deviate
        Vector3 dirbias = (preRightDir - afterRightDir) * attrWidth * ECGameGlobal.rotCenter2Rot;

        // servinfo correct
        Vector3 tmpDeltaPos = deltaPos * smoothFactor;
        float v = tmpDeltaPos.magnitude;
        tmpDeltaPos.Normalize();

        // Caps the server-correction speed. For example, deltaPos 3 with smoothFactor 2 gives 6,
        // which is above 0.2, so at speed 10 the correction moves at 2 units per second. A
        // correction of 0.2 or less is used as it is.
        if (v > 0.2f)
        {
            float vthis = Mathf.Abs(speed);

            if (vthis > 1)
            {
                v = 0.2f * vthis;
            }
            else
            {
                v = 0.2f;
            }
        }

        pos += (preRightDir * speed + v * tmpDeltaPos
                ) * deltaTime;

        pos += dirbias;

        // mapRect's x limits clamp x and its y limits clamp z; the default is -500..500 on both
        // axes.
        if (pos.x < ECComponentPlayer.mapRect.xMin)
        {
            pos.x = ECComponentPlayer.mapRect.xMin;
        }
        if (pos.x > ECComponentPlayer.mapRect.xMax)
        {
            pos.x = ECComponentPlayer.mapRect.xMax;
        }
        if (pos.z < ECComponentPlayer.mapRect.yMin)
        {
            pos.z = ECComponentPlayer.mapRect.yMin;
        }
        if (pos.z > ECComponentPlayer.mapRect.yMax)
        {
            pos.z = ECComponentPlayer.mapRect.yMax;
        }

        transform.position = pos;

        //船身倾斜
        if (Mathf.Abs(currentRudder) > 0.125f)
        {
            // Above 0.125 rudder: for example, 0.5 gives (-3+5)/7 ≈ 0.29. Below it, 0.1 gives
            // -0.2. Both formulas give -0.25 at 0.125, so the curve has no jump.
            destSideAngle = (-3 + Mathf.Abs(currentRudder) * 10) / 7;
        }
        else
        {
            destSideAngle = Mathf.Abs(currentRudder) * -2;
        }

        if (currentRudder != 0)
        {
            // Within this frame rotate was computed from the same rudder, so rotate/currentRudder
            // is rmax and the heel grows with speed.
            destSideAngle = destSideAngle * Mathf.Sign(currentRudder) * attrMaxSideAngleCoef * rotate / currentRudder;
        }
        else
        {
            destSideAngle = 0;
        }

        // Moves by a fixed 0.04 per processed frame, not scaled by time, and never overshoots.
        if (sideAngle >= destSideAngle)
        {
            sideAngle -= Mathf.Min(0.04f, sideAngle - destSideAngle);
        }
        else
        {
            sideAngle += Mathf.Min(0.04f, destSideAngle - sideAngle);
        }

        Vector3 sideAng = new Vector3(sideAngle, 0, 0);
        mTrans.localEulerAngles = sideAng;
    }

    protected virtual void SecTick()
    {
        // tickSecGun changes only the gun's transform, not its GunInfo fields, so the copy needs
        // no write-back.
        if (SecGunsStart)
        {
            for (int i = 0; i < secguns.Count; ++i)
            {
                GunInfo gun = secguns[i];

                // 副炮设定攻击的目标才开炮
                if (!gun.destroy && gun.secFireTarget)
                {
                    tickSecGun(ref gun);
                }
            }
        }
    }

    /// <summary>
    /// Only entries that are not destroyed are written back. UpDowntick then pitches the barrels,
    /// and torpedo launchers with their work flag set are turned and given the side-arc test.
    /// </summary>
    protected virtual void Tick()
    {
        //主炮
        for (int i = 0; i < guns.Count; ++i)
        {
            GunInfo gun = guns[i];
            tickGun(ref gun, attrGunRotateSpeed, false);

            if (!gun.destroy)
            {
                guns[i] = gun;
                // && binds tighter than ||, so the mark is set once any written gun is ready with
                // no cooldown left, and is never cleared here.
                fireReadyUIMark = fireReadyUIMark || guns[i].ready && gun.coolDown <= 0;
            }
        }
        UpDowntick();

        //鱼雷
        for (int i = 0; i < torpedos.Count; ++i)
        {
            GunInfo torpedo = torpedos[i];

            bool torpedoWork = torpedosWork[i];

            if (torpedoWork)
            {
                tickGun(ref torpedo, attrTorpedoRotateSpeed, true);

                if (torpedo.ready)
                {
                    // The normalized launcher yaw is tested against both side arcs. For example,
                    // type 2 with angle1 30 and angle2 45 is ready only between 60 and 135.
                    float ang = angDist(torpedo.gun.transform.localEulerAngles.y, 0);

                    bool leftCanTorpedo = (ang >= 270 - torpedo.topedofireAngle2) && (ang <= 270 + torpedo.topedofireAngle1);
                    //投射后鱼雷左侧朝向的绝对角度范围
                    bool rightCanTorpedo = (ang >= 90 - torpedo.topedofireAngle1) && (ang <= 90 + torpedo.topedofireAngle2);
                    //投射后右侧朝向范围

                    if (torpedo.topedoType == 1)
                    { torpedo.ready = leftCanTorpedo; }
                    else if (torpedo.topedoType == 2)
                    { torpedo.ready = rightCanTorpedo; }
                    else
                    { torpedo.ready = (leftCanTorpedo ? true : rightCanTorpedo); }
                }

                torpedos[i] = torpedo;
            }
        }

    }

    #region barrel pitch
    /// <summary>
    /// Pitches the barrels of every main gun that is not destroyed at 10 degrees per second. On the
    /// host each gun's pitch is recomputed into the shared pitchAngle just before that gun's tick.
    /// </summary>
    protected void UpDowntick()
    {
        for (int i = 0; i < guns.Count; ++i)
        {

            GunInfo gun = guns[i];
            if (!gun.destroy)
            {
                if (this as ECComponentHostPlayer)
                {
                    if (Tposition == Vector3.zero)
                    {
                        pitchAngle = 0;
                    }
                    else if (Tposition == Vector3.up)
                    {
                        pitchAngle = gun.AttrGunMaxAng * 2;
                    }
                    else
                    {
                        pitchAngle = calUpAng(Tposition, gun.AttrGunMaxAng * 2, gun.maxDist);
                    }
                }


                gunTick(ref gun, 10.0f, i + 1, pitchAngle);
                guns[i] = gun;
            }

        }
    }


    protected void gunTick(ref GunInfo gun, float rotSpeed, int index, float Ang)
    {
        // Lazy lookup, retried each tick until at least one of barrel03..barrel01 exists; the
        // highest number found sets the array length.
        if (gun.barrels == null)
        {
            for (int i = 3; i >= 1; --i)
            {
                string strNodeName = string.Format("barrel{0:d2}", i);
                GameObject barrelObj = ECUnityHelper.FindChildRecursively(gun.gun, strNodeName);
                if (barrelObj)
                {
                    if (gun.barrels == null)
                    {
                        gun.barrels = new GameObject[i];
                    }
                    gun.barrels[i - 1] = barrelObj;
                }
            }

            //如果没找到，则继续等待找到
            if (gun.barrels == null)
            {
                return;
            }
        }
        // Moves each barrel's z angle toward the target by rotSpeed * deltaTime and leaves it
        // alone within 0.2 degrees. The direction comes from a plain comparison, not a wrapped
        // one, and a step that would go below zero is not applied. The loop stops at the first
        // empty slot. For example, z 5, target 12, speed 10 and deltaTime 0.1 give 6.
        float targetAng = Ang;
        for (int i = 0; i < gun.barrels.Length; ++i)
        {
            GameObject barrelObj = gun.barrels[i];

            if (barrelObj)
            {
                Vector3 ang = barrelObj.transform.localEulerAngles;

                //ang.z属于（0.360）即目标炮管当前的朝向角度
                float sign = ang.z;
                float currAngDist = angDist(ang.z, targetAng);

                //√实时判断当前朝向角度和目标朝向角度，在允许时直接返回

                if (currAngDist <= 0.2 || currAngDist >= 359.8)
                {
                    continue;
                }

                float rotAngPerUpdate = rotSpeed * deltaTime;

                float targetDist = 0;

                if (sign > targetAng)
                {
                    targetDist = sign - rotAngPerUpdate;
                }
                else
                {
                    targetDist = sign + rotAngPerUpdate;
                }

                if (targetDist >= 0)
                {
                    ang.z = targetDist;
                }

                barrelObj.transform.localEulerAngles = ang;
            }
            else
            {
                break;
            }
        }
    }
    #endregion

    private float calUpAng(Vector3 p, float ang, float firedist)
    {
        // Uses this object's local position as the origin, with the target's height flattened to
        // 0.
        Vector3 gunPos = gameObject.transform.localPosition; //炮的局部坐标
        Vector3 targetPos = p;         //目标（鼠标停靠点的）坐标
        targetPos.y = 0;
        ///将炮局部x z坐标和屏幕坐标转到同一坐标下currDist求俯仰角
        float currDist = (targetPos - gunPos).magnitude;

        // For example, a distance of 100 with firedist 200 gives 0.25, so the result is a quarter
        // of ang. Distances of firedist or more give the full ang.
        float uppercoef = (currDist / firedist) * (currDist / firedist);

        if (uppercoef > 1) uppercoef = 1;

        float pitchAngle1 = uppercoef * ang;
        return pitchAngle1;
    }
    #region 攻击角度
    /// <summary>
    /// 计算炮塔目标角度
    /// </summary>
    /// <param name="gun">炮信息</param>
    /// <param name="isTorpedo">是否为鱼雷</param>
    protected virtual float calculateAngTarget(ref GunInfo gun, bool isTorpedo)
    {
        // For example, camera yaw 90 and ship yaw 0 give 0. The result can be negative; callers
        // normalize it with angDist.
        return camEulerAngleY - transform.eulerAngles.y - 90;

    }

    /// <summary>
    /// 副炮模型转台旋转
    /// </summary>
    /// <param name="gun">副炮信息</param>
    private void tickSecGun(ref GunInfo gun)
    {
		// On the host the aim is recomputed from the target's position. A target outside the
		// rotAngMin..rotAngMax arc leaves the gun still. Inside it, the gun turns at gun.rotSpeed
		// in the direction that stays within the arc, and snaps once within 1 degree.
		float a = gun.gunAimDirection;
        // 彈著計算
        if (this as ECComponentHostPlayer)
        {
            Vector3 TargetPos = gun.secFireTarget.transform.position;    // 当前目标位置
            Vector3 shipPos = transform.position;
            a = calAng(shipPos ,TargetPos);
        }

        bool clockwise = true;

        float r0 = gun.rotAngMin;
        float r1 = gun.rotAngMax;
        Vector3 angle = gun.gunTrans.localEulerAngles;
        float ang0 = angle.y;

        // For example, r0 300 and r1 60 span 120 degrees. A target at 90 is 150 from r0, so it is
        // outside and the gun does not move.
        if (angDist(a, r0) > angDist(r1, r0))
        {
            return;
        }

        //	0 -> 逆时针，1 -> 顺时针

        clockwise = angDist(a, r0) > angDist(ang0, r0);

        //	目标角度和炮塔当前角度的差值角
        float Dabs = angDist(ang0, a);

        float newAng = ang0;

        //	每帧转动的角度

        float r = gun.rotSpeed * deltaTime;

        //	目标和当前获得旋转角度差
        float ds0 = angDist(a, ang0);

        if (ds0 <= 1 || ds0 > 359)
        {
            newAng = a;
            angle.y = newAng;
            gun.gunTrans.localEulerAngles = angle;

        }
        else
        {

            // Increasing turn: it snaps when the step exceeds the remaining ds0. Decreasing turn:
            // the remaining distance is 360 - ds0. For example, ds0 350 means 10 degrees left to
            // go downward.
            if (clockwise)
            {
                if (r > ds0)
                {
                    newAng = a;
                }
                else
                {
                    newAng += r;
                }
            }
            else
            {
                if (r > 360 - ds0)
                {
                    newAng = a;
                }
                else
                {
                    newAng -= r;
                }
            }
            angle.y = newAng;
            gun.gunTrans.localEulerAngles = angle;
        }
    }

    protected float calAng(Vector3 gunPos, Vector3 shipPos)
    {
        // Returns yaw relative to the ship for the direction from the second point to the first.
        // For example, with ship yaw 0, a second point due +x of the first gives 0, and due +z
        // gives 270.
        gunPos.y = 0;
        shipPos.y = 0;

        float ang;

        Vector3 fig = (gunPos - shipPos);
        ang = 180 - Mathf.Atan2(fig.z, fig.x) * 180 / Mathf.PI - transform.eulerAngles.y;
        return ang;
    }

    /// <summary>
    /// 主炮模型转台旋转
    /// </summary>
    /// <param name="gun">主炮信息</param>
    /// <param name="rotSpeed">转动速度</param>
    /// <param name="isTorpedo">是否为鱼雷</param>
    protected void tickGun(ref GunInfo gun, float rotSpeed, bool isTorpedo)
    {
		// Counts down the reload, works out readiness, and turns the turret toward its target at
		// rotSpeed. A target outside rotAngMin..rotAngMax is clamped to the nearer limit, and the
		// turn goes the way that stays inside the arc. Within 0.2 degrees the turret snaps to the
		// raw target, unless the target was clamped. Any rangefinder follows the turret's
		// rotation.
		float a = gun.gunAimDirection;
        if (this as ECComponentHostPlayer)
        {
            // C#'s % keeps the sign, so -30 stays -30; every later use passes through angDist.
            a = calculateAngTarget(ref gun, isTorpedo) % 360;
        }

        if (!gun.destroy)
        {

            gun.ready = false;

            if (ECGame.Instance.fighting)
            {
                // The countdown clamps at zero. The Lua notice fires only on the tick that reaches
                // zero, because later ticks fail the > 0 test.
                if (gun.coolDown > 0)
                {
                    gun.coolDown = gun.coolDown - deltaTime;

                    if (gun.coolDown < 0)
                    {
                        gun.coolDown = 0;
                    }

                    if (gun.coolDown == 0)
                    {
                        if (this as ECComponentHostPlayer)
                            Lua_Extern_GunCDEnd(isTorpedo);
                    }
                }
            }

            //炮塔当前朝向
            Vector3 angle = gun.gun.transform.localEulerAngles;

            float ang0 = angle.y;

            // Cleared when the current yaw sits inside the invalid zone. For example, with min 10
            // and max 50, a yaw of 30 gives 20 < 340 and is inside, while a yaw of 60 gives 50 >
            // 10 and is outside. Equal limits never block.
            bool checkCoolDown = true;


            //对怪圈的处理
            if (angDist(ang0, gun.invalidAngMin) < angDist(ang0, gun.invalidAngMax))
            {
                checkCoolDown = false;
            }

            //如果目标朝向角位于炮塔安全范围
            float ang = a;

            float r0 = gun.rotAngMin;
            float r1 = gun.rotAngMax;

            gun.currentAngDist = angDist(ang, ang0);

            //若判断出目标角度位于转动范围内部则顺时针否则逆时针
            bool clockwise = true;

            //若在炮塔安全范围，checkValidAngRange保持true，否则置为fasle 于下文	
            bool checkValidAngRange = true;

            // Equal limits mean no arc, so the turret takes the shorter direction; targetAngDist
            // is never negative.
            if (r0 == r1)
            {
                float targetAngDist = angDist(ang, ang0);
                clockwise = (targetAngDist >= 0) && (targetAngDist < 180);

                //	角度相反
            }
            else if (angDist(ang, r0) > angDist(r1, r0))
            {
                // Picks the nearer limit. For example, with r0 300 and r1 60, a target at 150 is
                // 90 past r1 and 150 short of r0, so it goes to r1. A target at 250 goes to r0.
                if (angDist(ang, r1) > angDist(r0, ang))
                {
                    ang = r0;
                    clockwise = false;
                }
                else
                {
                    ang = r1;
                    clockwise = true;
                }

                // A clamped target can never make the gun ready, even once the turret reaches the
                // limit.
                checkValidAngRange = false;
            }
            else
            {
                // Inside the arc, the turret turns upward when the target lies farther from r0
                // than the current yaw does, so it never crosses the gap.
                clockwise = angDist(ang, r0) > angDist(ang0, r0);
            }

            //	目标角度和炮塔当前角度的差值角
            float Dabs = angDist(ang0, ang);
            // Ready allows a 4 degree error, wider than the 0.2 degree snap below.
            gun.ready = ((Dabs <= 4.0f) || (Dabs > 356.0f)) && checkValidAngRange && checkCoolDown;



            //	如果转动角度小于一定阀值，且炮塔安全进行对目标角度低值调整

            #region  条件炮操作
            /////    条件炮操作
            if (Dabs <= 0.2 || Dabs >= 359.8)
            {
                // The snap branch ignores the 4 degree tolerance: ready depends only on the arc
                // and invalid-zone checks.
                Dabs = angDist(ang0, a);

                gun.ready = checkValidAngRange & checkCoolDown;

                if (checkValidAngRange)
                {
                    angle.y = a;
                    gun.gun.transform.localEulerAngles = angle;

                    // The rangefinder is located lazily under the hull on first use, then copies
                    // the turret rotation.
                    if (gun.rangeFinderName != null)
                    {
                        //φ赋值修正
                        if (gun.rangeFinder == null)
                        {
                            Transform hull = mTrans.FindChild("hull");
                            if (!hull)
                            {
                                hull = mTrans.GetChild(0).FindChild("hull");
                            }

                            gun.rangeFinder = ECUnityHelper.FindChildRecursively(hull.gameObject, gun.rangeFinderName);
                        }
                        gun.rangeFinder.transform.localEulerAngles = angle;
                    }
                }

                return;
            }
            #endregion

            #region  原模型转台旋转
            /////     原模型转台旋转
            float newAng = ang0;

            //	每帧转动的角度
            float r = rotSpeed * deltaTime;

            //	目标和当前获得旋转角度差
            float ds0 = angDist(ang, ang0);

            //	顺时针转动
            if (clockwise)
            {
                //	需要转动的角度小于每帧转动角度，直接赋值转动角度
                if (r > ds0)
                {
                    // For example, ds0 10 with a step of 3 moves 3 degrees; ds0 2 snaps straight
                    // to the target.
                    newAng = ang;
                }
                else
                {
                    newAng += r;
                }
            }
            else
            {
                //	同上
                if (r > 360 - ds0)
                {
                    newAng = ang;
                }
                else
                {
                    newAng -= r;
                }
            }

            angle.y = newAng;
            gun.gun.transform.localEulerAngles = angle;



            //主炮上的测距仪朝向调整

            if (MainCamera.gameCamMode != (int)ECGameCamModeType.Fortress && gun.rangeFinderName != null)
            {
                //φ赋值修正
                if (gun.rangeFinder == null)
                {

                    // In this branch the rangefinder follows only when the camera is not in
                    // Fortress mode; the snap branch above updates it in every mode.
                    Transform hull = mTrans.FindChild("hull");
                    if (!hull)
                    {
                        hull = mTrans.GetChild(0).FindChild("hull");
                    }

                    gun.rangeFinder = ECUnityHelper.FindChildRecursively(hull.gameObject, gun.rangeFinderName);
                }
                gun.rangeFinder.transform.localEulerAngles = angle;
            }
            #endregion
        }//if (!gun.destroy)
    }

    public void setGunState(int index, bool state)
    {
        // state true means working; it is stored inverted as destroy.
        if (index > guns.Count || index <= 0)
        {
            return;
        }
        GunInfo gun = guns[index - 1];
        gun.destroy = !state;
        guns[index - 1] = gun;
    }
    public void setSecGunState(int index, bool state)
    {
        if (index > secguns.Count || index <= 0)
        {
            return;
        }
        GunInfo gun = secguns[index - 1];
        gun.destroy = !state;
        secguns[index - 1] = gun;
    }
    public void setTorpedoState(int index, bool state)
    {
        // Also updates the torpedosWork flag so that Tick stops or resumes turning this launcher.
        if (index > torpedos.Count || index <= 0)
        {
            return;
        }
        GunInfo gun = torpedos[index - 1];
        gun.destroy = !state;
        torpedos[index - 1] = gun;
        torpedosWork[index - 1] = state;
    }
    #endregion

    public void SetSecGunInfo(int index, float cd, float angMin, float angMax
        , float angMinInvalid, float angMaxInvalid,float GunMaxDist, float rotate)
    {

        // rotate becomes the secondary gun's own turn speed for tickSecGun; the remaining cooldown
        // is set to the full cd.
        if (index > secguns.Count || index <= 0)
        {
            return;
        }
        GunInfo gun = secguns[index - 1];
        gun.coolDownAttr = cd;
        gun.coolDown = cd;
        gun.rotAngMin = angMin;
        gun.rotAngMax = angMax;
        gun.invalidAngMin = angMinInvalid;
        gun.invalidAngMax = angMaxInvalid;
        gun.maxDist = GunMaxDist;
        gun.rotSpeed = rotate;
        secguns[index - 1] = gun;
    }

    public void SetsecTurrentRootLocalPos(int index, Vector3 pos)
    {
        if (index > secguns.Count || index <= 0)
        {
            return;
        }
        GunInfo gun = secguns[index - 1];
        gun.TurrentRootLocalPos = pos;
        secguns[index - 1] = gun;
    }

    public void SetTorpedoRootLocalPos(int index, Vector3 pos)
    {
        if (index > torpedos.Count || index <= 0)
        {
            return;
        }
        GunInfo gun = torpedos[index - 1];
        gun.TorpedoRootLocalPos = pos;
        torpedos[index - 1] = gun;
    }

    public void TorpedoRefill(int time)
    {
        // Takes time seconds off every launcher's remaining reload, destroyed ones included,
        // clamping at zero. For example, 7.5 with time 3 becomes 4.5, and 2 becomes 0.
        for (int i = 0; i < torpedos.Count; ++i)
        {
            GunInfo gun = torpedos[i];
            if (gun.coolDown < time)
            {
                gun.coolDown = 0;
            }
            else
            {
                gun.coolDown = torpedos[i].coolDown - time;
            }
            torpedos[i] = gun;
        }
    }

    /// <summary>
    /// 设置对应一个船的 new for fire cooldown display
    /// </summary>
    public void SetFireCooldownInfo()
    {
        // Torpedo mode starts from torpedos[0], so at least one launcher must exist. The fill
        // ratio is remaining over full reload: 0 means loaded, and 3 of 12 gives 0.25.
        if (this.bTorpedoMode)
        {
            minFireCooldown = torpedos[0].coolDown;
            minFillAmount = torpedos[0].coolDown / torpedos[0].coolDownAttr;
            for (int i = 1; i < torpedos.Count; ++i)
            {
                if (torpedos[i].coolDown < minFireCooldown)
                {
                    minFireCooldown = torpedos[i].coolDown;
                    minFillAmount = torpedos[i].coolDown / torpedos[i].coolDownAttr;
                }
            }
        }
        else
        {
            // 999 acts as a starting value. The results are published only if some gun has less
            // than 999 left, so an empty gun list keeps the previous values.
            float tempminFireCooldown = 999.0f;
            float tempminFillAmount = 1.0f;

            if (!InitSetFireCooldownInfo)
            {
                tempminFireCooldown = 0.0f;
                tempminFillAmount = 0.0f;

                InitSetFireCooldownInfo = true;
            }

            for (int i = 0; i < guns.Count; ++i)
            {
                if (changeGun)
                {
                    GunInfo gun = guns[i];
                    gun.coolDown = guns[i].coolDownAttr;
                    guns[i] = gun;
                }
                if (guns[i].coolDown < tempminFireCooldown)
                {
                    tempminFireCooldown = guns[i].coolDown;
                    tempminFillAmount = guns[i].coolDown / guns[i].coolDownAttr;
                }
            }

            if (tempminFireCooldown < 999.0f)
            {
                minFireCooldown = tempminFireCooldown;
                minFillAmount = tempminFillAmount;
            }

            changeGun = false;
        }
    }
    #region DEFINE

    private void LoadTorpedoModel()
    {
        // Returns early once the flag is set; it is set only after at least one launcher has been
        // processed.
        if (_loadedTorpedoModel)
        {
            return;
        }

        for (int i = 0; i < torpedos.Count; ++i)
        {
			GameObject rootObj = ECUnityHelper.FindChildRecursively(mTrans.gameObject, string.Format("torpedo_tubes{0:d2}_root", i + 1));
			if ( rootObj == null )
			{
				break;
			}

            GameObject tubeObj = ECUnityHelper.FindChild(rootObj, "tube");
			if ( tubeObj == null )
			{
				break;
			}

            GunInfo torpedo = torpedos[i];

            // Same downward scan as Awake. An existing tubes array is reused, so slots are
            // overwritten in place.
            for (int j = 5; j >= 1; --j)
            {
                GameObject barrel = ECUnityHelper.FindChild(tubeObj, string.Format("barrel{0:d2}", j));

                if (barrel == null)
                {
                    continue;
                }
                if (torpedo.tubes == null)
                {
                    torpedo.tubes = new GameObject[j];
                }
                torpedo.tubes[j - 1] = barrel;
            }

            torpedos[i] = torpedo;
            _loadedTorpedoModel = true;
        }
    }

    /// <summary>
    //      装填完毕且未被摧毁时显示鱼雷模型
    /// </summary>
    protected void ShowTorpedoModel()
    {
        // Each barrel's "torpedo_model" child is shown only when its launcher is not destroyed and
        // has finished reloading.
        LoadTorpedoModel();

        foreach (var tube in torpedos)
        {
            if (tube.tubes == null)
            {
                continue;
            }
            foreach (var ty in tube.tubes)
            {
                GameObject barrel = ECUnityHelper.FindChild(ty, "torpedo_model");

                if (barrel)
                {
                    barrel.SetActive(!tube.destroy && tube.coolDown <= 0);
                }
            }
        }
    }
    #endregion
    #region EXTERN

    /// <summary>
    //      通知Lua主炮装填完毕
    /// </summary>
    /// <param name="isTorpedo">是否为鱼雷部分</param>
    void Lua_Extern_GunCDEnd(bool isTorpedo)
    {
        // Pushes the Lua global Gun_CD_End and the isTorpedo flag, then hands off to wLua.L.Call.
        var L = wLua.L.L;
        LuaInterface.LuaDLL.lua_getglobal(L, "Gun_CD_End");
        LuaInterface.LuaDLL.lua_pushboolean(L, isTorpedo);
        wLua.L.Call(1);
    }

    /// <summary>
    //      通知Lua位置或朝向已被服务器修正
    /// </summary>
    /// <param name="type">1：位置 2：角度</param>
    void Lua_Extern_PlayerInfoCorrect(int type)
    {
        // Calls the Lua global PlayerInfoCorrect with two arguments, the ship id and the type, and
        // takes no results.
        var L = wLua.L.L;
        LuaInterface.LuaDLL.lua_getglobal(L, "PlayerInfoCorrect");
        LuaInterface.LuaDLL.lua_pushinteger(L, id);
        LuaInterface.LuaDLL.lua_pushinteger(L, type);
        LuaInterface.LuaDLL.lua_call(L, 2, 0);
    }
    #endregion
    #endregion




}
