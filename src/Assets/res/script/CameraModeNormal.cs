/*
 * Drives an orbit camera around the player's ship (Host): each frame Update puts the camera at a
 * pivot point on the ship plus the vector _targetOffset. Yaw, pitch and zoom input goes through
 * ManualAdjustCamera into _ManualAdjustCamera, which rotates or rescales that offset, and Update
 * then adds yaw inertia and steps any pivot tween. Torpedo mode and the long-range aiming view
 * (aimingdist > 0) are entered and left the same way: the live camera is moved to compute an end
 * pose, that pose is copied into tweenPosEnd/tweenAngEnd/tweenFovEnd, the camera is put back, and
 * base.Tween animates it. Init must run first, because onInit sets the starting offset that every
 * other method builds on.
 */
using UnityEngine;

class CameraModeNormal : CameraMode
{
    protected const float fovNormal = 60f;

    protected static Vector3 _targetOffsetGun = new Vector3(-1f, 0.5f, 0f);
    protected static Vector3 _targetOffsetTorpedo = new Vector3(-1f, 1.0f, 0f);

    /// <summary>
    /// Start and end values for TweenTarget: pitch, offset length and pivot point, blended over iv
    /// seconds while tweeningTarget is set.
    /// </summary>
    float tweenPitchStart;
    float tweenPitchEnd;
    float tweenTargetOffsetStart;
    float tweenTargetOffsetEnd;

    Vector3 tweenTargetPosStart = new Vector3(0f, 0f, 0f);
    Vector3 tweenTargetPosEnd = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// Ground distance ahead of the camera that the aiming view looks at; Update keeps it between
	/// 10 and the host's distmax.
	/// </summary>
	private float traceDist = 0.0f; 
	public bool mainaiming = false;
	/// <summary>
	/// Acts as a mode flag through its sign: -1 means normal orbit, 50 means the aiming view is
	/// active; here it is only compared with zero.
	/// </summary>
	private float aimingdist;
	private Vector3 offsetBeforeAiming;
	public bool traceFriend;

    /// <summary>
    /// Orbit offset saved when the aiming view is entered; tweenaiming rebuilds the orbit pose from
    /// it when leaving.
    /// </summary>
    public static Vector3 MainCameraAimPos = Vector3.zero;
    /// <summary>
    /// x adds up yaw input while aiming and Update applies it as a turn about the vertical axis; z
    /// is read by TweenMainaiming as a temporary height shift.
    /// </summary>
    Vector3 aimingOffset = new Vector3(0,0,0);
    /// <summary>
    /// Angle correction that Update subtracts from the aiming camera's euler angles;
    /// TweenMainaiming sets it to the yaw needed to face the locked target.
    /// </summary>
    Vector3 changeTargetOffset = new Vector3(0,0,0);
    /// <summary>
    /// Point the aiming view looks at: a world position when a target is locked, otherwise stored
    /// relative to the host and made absolute only for the length of an Update.
    /// </summary>
    Vector3 aimingTarget = new Vector3(0,0,0);
    bool Gunup = true;

    protected Vector3 normalAng;

    /// <summary>
    /// Pivot in host local space; zero is the ship's origin, and frontTurrentPos or backTurrentPos
    /// are used in the close turret view.
    /// </summary>
    protected Vector3 targetPos = new Vector3(0f, 0f, 0f);
    protected Vector3 frontTurrentPos = new Vector3(0.618f, 0.288f, 0f);
    protected Vector3 backTurrentPos = new Vector3(-1.362f, 0.267f, 0f);

    protected int currentShipType;


    /// <summary>
    /// Vector3 is a struct, so this copies the static direction; later Normalize and scaling on
    /// _targetOffset leave _targetOffsetGun unchanged.
    /// </summary>
    protected Vector3 _targetOffset = _targetOffsetGun;

	
    /// <summary>
    /// Allowed offset lengths for zoom, overridden per hull by SetShipType; zooming below the
    /// minimum switches to the turret view, whose length is targetOffSetTurrent.
    /// </summary>
    protected float targetOffSetMin = 0.7f;
    protected float targetOffSetMax = 6f;
    protected float targetOffSetTurrent = 0.2f;

    /// <summary>
    /// Pitch limits in degrees as measured by curPitchAngle (negative is below the horizon); the
    /// lower limit depends on torpedoMode.
    /// </summary>
    protected float pitchAngleMinGun = -40f;
    protected float pitchAngleMinTorpedo = -20f;
    protected float pitchAngleMax = 60f;

    /// <summary>
    /// Offset length used when entering torpedo mode; BackFromTorpedoMode stores the current
    /// torpedo length here so the zoom carries over to the next visit.
    /// </summary>
    private float torpedoCameraDist = 2.5f;
    private float torpedoCameraAngleX = 25f;

	/// <summary>
	/// Offset length saved by TweenTorpedoMode, never below targetOffSetMin, and used when
	/// returning to gun view.
	/// </summary>
	private float gunCameraDist = 0f;
    /// <summary>
    /// Sideways distance by which Update, TweenTorpedoMode and BackFromTorpedoMode shift the camera
    /// along the host's right axis.
    /// </summary>
    public float offsetDist = 1.5f;

    public bool torpedoMode = false;

    /// <summary>
    /// True while the aiming view had a locked target on the last frame, so losing the target calls
    /// TweenMainaiming only once.
    /// </summary>
    private bool oldTarget = false; 

    /// <summary>
    /// When set, the "end" input does not start yaw inertia.
    /// </summary>
    public static bool disableInertia = false;
    private bool startInertia = false;
    private float yawDelta;

    /// <summary>
    /// Makes onInit run once per activation; Release clears it so the next Init rebuilds the pose.
    /// </summary>
    private bool inited = false;

    /// <summary>
    /// While true, ManualAdjustCamera ignores input and Update calls TweenTarget every frame.
    /// </summary>
    bool tweeningTarget = false;
    public CameraModeNormal()
    {
        mode = CameraModeType.NORMAL;
    }

    /// <summary>
    /// Clip planes are reset on every call, not only on the first.
    /// </summary>
    public override void Init()
    {
        if (!inited)
        {
            inited = true;
            onInit();
        }
        CurCam.nearClipPlane = MainCamera.nearClipPlaneDefault;
        CurCam.farClipPlane = 800f;
    }
    /// <summary>
    /// Places the camera at targetOffSetTurrent * culldis along the normalised start direction,
    /// then turns it to the host's heading and pitches it 20 degrees. With the default direction
    /// (-1, 0.5, 0), normalised to about (-0.894, 0.447, 0), and culldis 10, the offset length is
    /// 0.2 * 10 = 2.
    /// </summary>
    public void onInit()
    {
        _targetOffset.Normalize();
        
        // Turret pivots come from child objects found by name; if a child is missing, the built-in
        // default position is kept.
        GameObject l = ECUnityHelper.FindChildRecursively(this.Host, "front_point");
        if(l!=null)
        {
            frontTurrentPos = l.gameObject.transform.localPosition;
        }

        l = ECUnityHelper.FindChildRecursively(this.Host, "back_point");
        if (l != null)
        {
            backTurrentPos = l.gameObject.transform.localPosition;
        }

        // A positive MainCamera.defaultCamDist takes precedence; otherwise the value follows
        // currentShipType, and type 0 (SetShipType not yet called, or an unknown name) keeps 10.
        float culldis = 10f;
        if (MainCamera.defaultCamDist > 0)
            culldis = MainCamera.defaultCamDist;
        else if (currentShipType == 1)
            culldis = 8f;
        else if (currentShipType == 2)
            culldis = 10f;
        else if (currentShipType == 3)
            culldis = 12f;
        else if (currentShipType == 4)
            culldis = 12f;	

        aimingdist = -1;
		traceFriend = false;

        Vector3 desTargetPos = Host.transform.TransformPoint(targetPos);
        CurCam.transform.localPosition
            = desTargetPos + targetOffSetTurrent * culldis * _targetOffset;

        CurCam.transform.LookAt(desTargetPos);

        // Offset is read back from the camera's position so later adjustments start from where the
        // camera actually is.
        _targetOffset = CurCam.gameObject.transform.localPosition - desTargetPos; 

        startInertia = false;

        // Yaw needed to match the host's heading, wrapped into [-180, 180]; for example host yaw
        // 200 and camera yaw 10 give -(200 - 10 + 90) = -280, which wraps to 80.
        float rotY = -(Host.transform.eulerAngles.y - CurCam.transform.eulerAngles.y +90);

        while (rotY > 180) rotY -= 360;
        while (rotY < -180) rotY += 360;

        // Calls the internal method directly, so these steps are applied even while a pivot tween
        // blocks ManualAdjustCamera.
        _ManualAdjustCamera("yaw", rotY);
        _ManualAdjustCamera("pitch", 20);
    }

    /// <summary>
    /// Any other string leaves the previous limits and type in place (by default 0.7, 6, 1.5 and
    /// type 0).
    /// </summary>
    public void SetShipType(string shipType)
    {
        if (shipType == "Destroyer")
        {
            targetOffSetMin = 0.6f;
            targetOffSetMax = 3.6f;
            offsetDist = 0.9f;
            currentShipType = 1;
        }
        else if (shipType == "Cruiser")
        {
            targetOffSetMin = 0.9f;
            targetOffSetMax = 5.4f;
            offsetDist = 1.5f;
            currentShipType = 2;
        }
        else if (shipType == "BattleShip")
        {
            targetOffSetMin = 1.2f;
            targetOffSetMax = 7f;
            offsetDist = 2f;
            currentShipType = 3;
        }
        else if (shipType == "Aircarrier")
        {
            targetOffSetMin = 1.35f;
            targetOffSetMax = 3.5f;
            offsetDist = 2f;
            currentShipType = 4;
        }
    }

    /// <summary>
    /// Clears the mode flags so the next activation starts in plain orbit view, and clears inited
    /// so Init runs onInit again.
    /// </summary>
    public override void Release()
    {
        inited = false;
        torpedoMode = false;
        tweening = false;
        startInertia = false;
		traceFriend = false;
		mainaiming = false;
    }

    /// <summary>
    /// Saves the current angles as normalAng for a later return and resets the field of view; only
    /// the four listed destination modes have their tween started here, and each gets this mode
    /// stored as its origin.
    /// </summary>
    public override void TweenTo(CameraMode dst)
    {
        normalAng = CurCam.transform.localEulerAngles;
        MainCamera.controledCamera.fieldOfView = fovNormal;

        if (dst.mode == CameraModeType.TRACE_TORPEDO || dst.mode == CameraModeType.TRACE_FIRE
            || dst.mode == CameraModeType.TOPVIEW || dst.mode == CameraModeType.PLANE)
        {
            dst.Tween();
            dst.orgMode = (int)mode;
        }

    }

    /// <summary>
    /// Tween back into this mode: the end pose is the pivot plus the current offset, using the
    /// angles saved in TweenTo. Laser width follows the end height, for example height 2.5 gives
    /// 0.05.
    /// </summary>
    public override void Tween()
    {
        ECComponentHostPlayer hostComp = this.Host.GetComponent<ECComponentHostPlayer>();

        Vector3 desTargetPos = Host.transform.TransformPoint(targetPos);
        this.tweenPosEnd = desTargetPos + _targetOffset;
        this.tweenAngEnd = normalAng;
        this.tweenFovEnd = fovNormal;

        if (hostComp)
        {
            hostComp.SetFireLaserWidth(tweenPosEnd.y / 50f);
        }

        base.Tween();
    }

    /// <summary>
    /// Switches to torpedo view. The gun offset length is saved, the direction becomes
    /// _targetOffsetTorpedo, and the end pose is built on the live camera with the same yaw, pitch
    /// and side-shift steps Update uses. The camera is then put back so the tween starts from the
    /// current pose.
    /// </summary>
    public void TweenTorpedoMode()
    {
        startInertia = false;

        gunCameraDist = _targetOffset.magnitude;
        if (gunCameraDist < targetOffSetMin)
            gunCameraDist = targetOffSetMin;

        _targetOffset = _targetOffsetTorpedo;

        torpedoMode = true;

        base.Tween();

		aimingdist = -1;

        normalAng = CurCam.transform.localEulerAngles;

        var backupPos=CurCam.transform.localPosition;

        var yawAngleBefore = CurCam.transform.eulerAngles.y;
        // Torpedo view always pivots on the ship's origin, even if a turret pivot was active.
        targetPos = Vector3.zero;
        Vector3 desTargetPos = Host.transform.TransformPoint(targetPos);

        _targetOffset.Normalize();
        CurCam.transform.localPosition = desTargetPos + torpedoCameraDist * _targetOffset;
        CurCam.transform.LookAt(desTargetPos);

        _targetOffset = CurCam.gameObject.transform.localPosition - desTargetPos;

        // After LookAt the camera's heading has changed; turning by the difference keeps the
        // heading the player had.
        _ManualAdjustCamera("yaw", CurCam.transform.eulerAngles.y - yawAngleBefore);

        var pitchAngleBefore = CurCam.transform.eulerAngles.x;
        // Euler x lies in [0, 360), so the difference is wrapped into [-180, 180]; for example 350
        // - 10 = 340 becomes -20.
        float dx = pitchAngleBefore - normalAng.x;    
        if(normalAng.x<pitchAngleMinTorpedo)
            dx =CurCam.transform.eulerAngles.x - pitchAngleMinTorpedo;
        if (dx > 180)
            dx -= 360;
        if (dx < -180)
            dx += 360;

        _ManualAdjustCamera("pitch", dx);

        var cameraTran = CurCam.gameObject.transform;
        // Same side shift as in Update, so the tween ends exactly where the first normal frame
        // will place the camera; when looking straight along host right (dot 1) with offsetDist
        // 1.5, the camera moves 1.5 units back along that axis.
        var forward = Vector3.Dot(cameraTran.forward, Host.transform.right);         
        cameraTran.position -= forward * offsetDist * Host.transform.right;
        this.tweenPosEnd = CurCam.transform.localPosition;
        this.tweenAngEnd = CurCam.transform.localEulerAngles;
        this.tweenFovEnd = fovNormal;
        
        // The end pose is kept in the tween fields; the camera returns to its start pose for the
        // animation.
        CurCam.transform.localPosition = backupPos;
        CurCam.transform.localEulerAngles = normalAng;

        base.Tween();
    }

    /// <summary>
    /// Mirror of TweenTorpedoMode: saves the torpedo length, restores the gun direction at
    /// gunCameraDist, and builds and tweens to the matching end pose.
    /// </summary>
    public void BackFromTorpedoMode()
    {
        startInertia = false;

        torpedoMode = false;
        torpedoCameraDist = _targetOffset.magnitude;

        normalAng = CurCam.transform.localEulerAngles;

        var backupPos=CurCam.transform.localPosition;

        _targetOffset = _targetOffsetGun;

        var yawAngleBefore = CurCam.transform.eulerAngles.y;

        
        targetPos = Vector3.zero;
        Vector3 desTargetPos = Host.transform.TransformPoint(targetPos);

        _targetOffset.Normalize();
        CurCam.transform.localPosition = desTargetPos + gunCameraDist * _targetOffset;
        CurCam.transform.LookAt(desTargetPos);

        _targetOffset = CurCam.gameObject.transform.localPosition - desTargetPos;

        _ManualAdjustCamera("yaw", CurCam.transform.eulerAngles.y - yawAngleBefore);

        float dx = CurCam.transform.eulerAngles.x - normalAng.x;
        if (dx > 180)
            dx -= 360;
        if (dx < -180)
            dx += 360;

        _ManualAdjustCamera("pitch", dx);

        var cameraTran = CurCam.gameObject.transform;
        var forward = Vector3.Dot(cameraTran.forward, Host.transform.right);          
        cameraTran.position -= forward * offsetDist * Host.transform.right;
        this.tweenPosEnd = CurCam.transform.localPosition;
        this.tweenAngEnd = CurCam.transform.localEulerAngles;
        this.tweenFovEnd = fovNormal;

        CurCam.transform.localPosition = backupPos;
        CurCam.transform.localEulerAngles = normalAng;
        base.Tween();
    }
    /// <summary>
    /// Leaves the aiming view, and does nothing unless it is active. The orbit offset is rebuilt
    /// from MainCameraAimPos, the camera is turned toward the ground point traceDist ahead, and the
    /// yaw offsets and traceDist are reset, with mainaiming cleared at the end.
    /// </summary>
    public void tweenaiming()
    {
        if (aimingdist > 0)
        {
            base.Tween();
            aimingdist = -1;
            changeTargetOffset = Vector3.zero;
			aimingOffset = Vector3.zero;

            normalAng = CurCam.transform.localEulerAngles;

            var backupPos=CurCam.transform.localPosition;

            var yawAngleBefore = CurCam.transform.eulerAngles.y;
            
            Vector3 desTargetPos = Host.transform.TransformPoint(Vector3.zero);

            CurCam.transform.localPosition = desTargetPos + MainCameraAimPos;
            CurCam.transform.LookAt(desTargetPos);        
            _targetOffset = CurCam.gameObject.transform.localPosition - desTargetPos;    
            _ManualAdjustCamera("yaw", CurCam.transform.eulerAngles.y - yawAngleBefore);     
            Transform transformTmp = CurCam.gameObject.transform;        
            Vector3 positionTmp = CalPos(traceDist);     
            transformTmp.LookAt(positionTmp);   
            Vector3 eulerAnglesTmp = transformTmp.localEulerAngles;     
            traceDist = 0.0f;            
            transformTmp.localEulerAngles = eulerAnglesTmp;         
            this.tweenPosEnd = CurCam.transform.localPosition;         
            this.tweenAngEnd = CurCam.transform.localEulerAngles;         
            this.tweenFovEnd = fovNormal;            

            CurCam.transform.localPosition = backupPos;             
            CurCam.transform.localEulerAngles = normalAng;

            CurCam.nearClipPlane = MainCamera.nearClipPlaneDefault;

            base.Tween();
			mainaiming = false;
        }
    }
    /// <summary>
    /// Builds the aiming end pose: camera raised above the pivot to the height from
    /// AdjustCameraHeight, looking at the locked target or at a ground point ahead, with a 9 degree
    /// field of view. traceDist is set to the distance used.
    /// </summary>
    private void tweenAimingMode(Vector3 pos, bool noTarget)
    {
        base.Tween();
        normalAng = CurCam.transform.localEulerAngles;

        var backupPos=CurCam.transform.localPosition;

        Vector3 desTargetPos = Host.transform.TransformPoint(targetPos);
        var cameraTran = CurCam.gameObject.transform;
        var hostComp = this.Host.GetComponent<ECComponentHostPlayer>();
        Vector3 tranPos = cameraTran.localPosition;
        Vector3 tranForward = cameraTran.forward;
        float maxDist = 0;
        // Without a target, the distance is where the view ray meets height 0: height times
        // horizontal length over the vertical part. For height 3 and forward (0.8, -0.6, 0) that
        // is 3 * 0.8 / 0.6 = 4. Looking level or upward uses distmax instead.
        if (noTarget)
        {
            if (tranForward.y >= 0)
                maxDist = hostComp.distmax;
            else
                maxDist = tranPos.y*Mathf.Sqrt(tranForward.x * tranForward.x + tranForward.z * tranForward.z)/Mathf.Abs(tranForward.y);
            tranForward.y = 0;
            tranForward.Normalize();
            tranPos.y = 0;
            tranPos += tranForward * maxDist;
            
            // A point within 10 units of the host is replaced by one 10 units ahead; the result is
            // stored relative to the host.
            if ((tranPos - hostComp.transform.localPosition).magnitude > 10.0f)
                aimingTarget = tranPos;
            else
                aimingTarget = hostComp.transform.localPosition + tranForward * 10f;
            aimingTarget -= hostComp.transform.localPosition;
        }
        else
        {
            // With a target, the distance used is the straight range from host to target.
            maxDist = (pos - hostComp.transform.localPosition).magnitude;
            tranForward.y = 0;
            tranForward.Normalize();
            tranPos.y = 0;
            tranPos += tranForward * maxDist;
        }

		desTargetPos.y = AdjustCameraHeight(maxDist, hostComp.distmax);
       
        cameraTran.position = desTargetPos;
        if (noTarget)
            CurCam.transform.LookAt(aimingTarget + hostComp.transform.localPosition);
        else
            CurCam.transform.LookAt(aimingTarget);



        this.tweenPosEnd = CurCam.transform.localPosition;
        this.tweenAngEnd = CurCam.transform.localEulerAngles;
        this.tweenFovEnd = 9f;
        traceDist = maxDist;

        CurCam.transform.localPosition = backupPos;
        CurCam.transform.localEulerAngles = normalAng;

        base.Tween();
		mainaiming = true;
    }

	/// <summary>
	/// Camera height grows faster than distance: rate = e^(0.7w + 1.2) / 100 with w = dist /
	/// distmax. For dist = distmax = 100 this gives about 0.0669 * 100 + 0.12 = 6.81; for dist 50
	/// it gives about 2.48; for dist 0 it gives 0.12.
	/// </summary>
	private float AdjustCameraHeight(float dist, float distmax){
		float w = dist/distmax;
		float rate = Mathf.Exp(w*0.7f+1.2f)/100;
		return rate*dist+0.12f;
	}

    /// <summary>
    /// Returns true when normal placement is skipped (no camera, tween running, no host, or aiming
    /// view handled) and false after the orbit camera has been placed.
    /// </summary>
    public override bool Update()
    {
        if (CurCam == null)
            return true;

        base.Update();

        if (tweening) return true;

        // Inertia applies yawDelta and shrinks it by 0.9 each frame until it falls within ±0.1; a
        // 2 degree delta takes 29 frames (2 * 0.9^29 < 0.1). Without inertia the value still
        // shrinks by 0.8 each frame, so an old delta is small by the time "end" starts inertia.
        if (startInertia)
        {
            if (yawDelta > 0.1f || yawDelta < -0.1f)
            {
                yawDelta *= 0.9f;
                ManualAdjustCamera("yaw", yawDelta);
            }
            else
            {
                startInertia = false;
            }
        }
        else
        {
            if (yawDelta > 0.1f || yawDelta < -0.1f)
            {
                yawDelta *= 0.8f;
            }
        }

        if (tweeningTarget)
            TweenTarget();

        // In plain orbit view the aim point is the ground point the camera's view ray hits.
        if (!torpedoMode && !mainaiming)
        {
            MainCamera.aimingPos = CalPos(0f);
        }

        if (Host == null) return true;

        var pos = Host.transform.TransformPoint(targetPos);
        var cameraTran = CurCam.gameObject.transform;

        var hostComp = this.Host.GetComponent<ECComponentHostPlayer>();

        // Aiming view: field of view is chosen from the distance scale, and scale values other
        // than 2, 1 and 0.5 leave it unchanged.
        if (!torpedoMode && !MainCamera.aimingTarget && aimingdist > 0)
        {
			MainCamera.controledCamera.nearClipPlane = 2.0f;
			if(MainCamera.aimingCameraDistScale == 2) MainCamera.controledCamera.fieldOfView = 5f;
			else if(MainCamera.aimingCameraDistScale == 1) MainCamera.controledCamera.fieldOfView = 3f;
			else if(MainCamera.aimingCameraDistScale == 0.5) MainCamera.controledCamera.fieldOfView = 8f;

            var mainTargetPlayerGameObject = MainCamera.targetPlayer;
            if (mainTargetPlayerGameObject != null)
            {
                oldTarget = true;
                aimingTarget = mainTargetPlayerGameObject.transform.localPosition;
            }
            else
            {
                // Target just lost: TweenMainaiming turns the last absolute target position into a
                // host-relative one, so the view keeps pointing there as the ship moves.
                if (oldTarget)
                {
                    TweenMainaiming();
                    oldTarget = false;
                }
                aimingTarget += hostComp.transform.localPosition;
            }

            // Upper clamp comes first, so if distmax is below 10 the result is still 10.
            if (traceDist > hostComp.distmax)
            {
                traceDist = hostComp.distmax;
            }

            if (traceDist < 10f)
            {
                traceDist = 10f;
            }

			pos.y = AdjustCameraHeight(traceDist, hostComp.distmax);
            cameraTran.position = pos;

            // Pitch is taken from looking at the point traceDist ahead and yaw from looking at
            // aimingTarget; the two are combined, then turned by the accumulated aimingOffset.x
            // around the camera's position.
            Vector3 originalAng = cameraTran.eulerAngles;

            Vector3 positionTmp = CalPos(traceDist);
            CurCam.transform.LookAt(positionTmp);
            var newAngTmp = cameraTran.eulerAngles;
            originalAng.x = newAngTmp.x;

            CurCam.transform.LookAt(aimingTarget);

            newAngTmp = cameraTran.eulerAngles;
            originalAng.y = newAngTmp.y;

            cameraTran.eulerAngles = originalAng;
            cameraTran.RotateAround(pos, Vector3.up, aimingOffset.x);

            if (pos.y < 0.05)
                pos.y = 0.05f;

            cameraTran.eulerAngles -= changeTargetOffset;

            // Roll is cleared so the two LookAt results and the correction cannot tilt the
            // horizon.
            Vector3 tmpEulerAngles = cameraTran.eulerAngles;
            tmpEulerAngles.z = 0;
            cameraTran.eulerAngles = tmpEulerAngles;

            // Range lead: both ships are moved one speed unit along their headings (yaw + 90, sine
            // for x, cosine for z), and traceDist changes by the change in range times deltaTime.
            // For example range 100 and predicted 98 gives traceDist -= 2 * dt.
            if (mainTargetPlayerGameObject != null) {
                float my_toward=hostComp.transform.eulerAngles.y + 90f;
                float target_toward=mainTargetPlayerGameObject.transform.eulerAngles.y + 90f;

                float my_speed = hostComp.speed;
                ECComponentPlayer target_player=mainTargetPlayerGameObject.GetComponent<ECComponentPlayer>();
                float target_speed = target_player.speed;

                Vector3 my_old_pos=hostComp.transform.position;
                Vector3 my_new_pos = new Vector3(my_old_pos.x + my_speed * Mathf.Sin(Mathf.Deg2Rad * my_toward), 0, hostComp.transform.position.z + my_speed * Mathf.Cos(Mathf.Deg2Rad * my_toward));

                Vector3 target_old_pos=mainTargetPlayerGameObject.transform.position;
                Vector3 target_new_pos = new Vector3(target_old_pos.x + target_speed * Mathf.Sin(Mathf.Deg2Rad * target_toward), 0,mainTargetPlayerGameObject.transform.position.z + target_speed * Mathf.Cos(Mathf.Deg2Rad * target_toward));

                Vector3 dirty_old_distance_vector=my_new_pos - target_new_pos;
                float dirty_new_distance=dirty_old_distance_vector.magnitude;

                float dirty_distance=(hostComp.transform.position-mainTargetPlayerGameObject.transform.position).magnitude;
                traceDist+=(dirty_new_distance-dirty_distance)*Time.deltaTime;

            }

            // Restores host-relative storage for the next frame.
            if (mainTargetPlayerGameObject == null)
            {
                aimingTarget -= hostComp.transform.localPosition;
            }

            return true;
        }

        oldTarget = false;

        // The side shift only applies beyond twice the turret length (0.4 by default), so the
        // close turret view is never shifted.
        if (_targetOffset.magnitude > targetOffSetTurrent * 2)
        {
            var forward = Vector3.Dot(cameraTran.forward, Host.transform.right);            
            pos -= forward * offsetDist * Host.transform.right;
        }

        cameraTran.position = pos + _targetOffset;


        if (hostComp && !MainCamera.aimingTarget)
        {
            hostComp.SetFireLaserWidth(_targetOffset.magnitude / 100f);
        }



        return false;
    }

    /// <summary>
    /// Returns a ground-level point dist units ahead of the camera along its horizontal heading,
    /// with y always 0. A dist of 0 means use the distance where the view ray reaches height 0.
    /// </summary>
    private Vector3 CalPos(float dist)
    {
        var cameraTran = CurCam.gameObject.transform;
        Vector3 tranPos = cameraTran.localPosition;
        Vector3 tranForward = cameraTran.forward;
        if (dist == 0f)
        {
            dist = tranPos.y * Mathf.Sqrt(tranForward.x * tranForward.x + tranForward.z * tranForward.z) / Mathf.Abs(tranForward.y);
        }
        tranForward.y = 0;
        tranForward.Normalize();
        tranPos.y = 0;
        tranPos += tranForward * dist;
        return tranPos;
    }

    /// <summary>
    /// t counts down from iv, so the blend weight on the start value is t / iv; at t = iv / 4 the
    /// pivot is one quarter start and three quarters end. Pitch is added in per-frame steps of (end
    /// - start) * dt / iv, which add up to the full change over iv.
    /// </summary>
    private void TweenTarget()
    {
        t -= Time.deltaTime;

        if (t < 0f)
        {
            tweeningTarget = false;
            targetPos = tweenTargetPosEnd;
        }
        else
        {
            targetPos
                = (t * tweenTargetPosStart + (iv - t) * tweenTargetPosEnd) / iv;

            float curOffSet
                = (t * tweenTargetOffsetStart + (iv - t) * tweenTargetOffsetEnd) / iv;

            _targetOffset.Normalize();
            _targetOffset *= curOffSet;

            _ManualAdjustCamera("pitch", (tweenPitchEnd - tweenPitchStart) * Time.deltaTime / iv);
        }
    }

    /// <summary>
    /// Straight down gives -90, level gives 0, and upward is positive, which is the scale the pitch
    /// limits use.
    /// </summary>
    private float curPitchAngle()
    {
        var cameraTran = MainCamera.CurCam.gameObject.transform;

        float angle = Vector3.Angle(cameraTran.forward, -Vector3.up) - 90;

        return angle;
    }
    /// <summary>
    /// With no aiming view active, this enters it toward the locked target or the ground ahead and
    /// saves the current orbit offset, which tweenAimingMode leaves unchanged, into
    /// MainCameraAimPos. While already aiming with a target, it measures the turn needed to face
    /// that target into changeTargetOffset with x cleared, then restores the camera's angles.
    /// </summary>
    public void TweenMainaiming()
    {
        if (aimingdist < 0)
        {
			aimingdist = 50.0f;

			if (MainCamera.targetPlayer != null)
			{
                aimingTarget = MainCamera.targetPlayer.transform.localPosition;
                tweenAimingMode(aimingTarget,false);
            }
            else
            {
                tweenAimingMode(Vector3.zero, true);
            }
            MainCameraAimPos = _targetOffset;
        }
        else
        {
            if (MainCamera.targetPlayer != null)
            {
                Transform cameraTran = CurCam.gameObject.transform;
                var positionTmp = cameraTran.position;
                var eulerAngTmp = cameraTran.eulerAngles;
                positionTmp.y += aimingOffset.z;
                cameraTran.position = positionTmp;
                CurCam.transform.LookAt(MainCamera.targetPlayer.transform.localPosition);
                cameraTran.RotateAround(positionTmp, Vector3.up, aimingOffset.x);
                positionTmp.y -= aimingOffset.z;
                cameraTran.position = positionTmp;
                changeTargetOffset = cameraTran.eulerAngles - eulerAngTmp;
                changeTargetOffset.x = 0;
                cameraTran.eulerAngles = eulerAngTmp;
            }
            else if (oldTarget)
            {
                var hostComp = this.Host.GetComponent<ECComponentHostPlayer>();
                aimingTarget -= hostComp.transform.localPosition;

            }
        }
    }

    /// <summary>
    /// Any pitch above 360 (callers pass 999) keeps the current pitch; t restarts at iv, and input
    /// is blocked until the tween ends.
    /// </summary>
    private void TweenTargetTo(float pitch, float dist, Vector3 tp)
    {
        tweeningTarget = true;
        t = iv;

        tweenPitchStart = curPitchAngle();

        if (pitch > 360)
        {
            tweenPitchEnd = tweenPitchStart;
        }
        else
        {
            tweenPitchEnd = pitch;
        }

        tweenTargetOffsetStart = _targetOffset.magnitude;
        tweenTargetOffsetEnd = dist;

        tweenTargetPosStart = targetPos;
        tweenTargetPosEnd = tp;
    }

    /// <summary>
    /// Rotates about the camera's own x axis and reads the offset back from the new position.
    /// </summary>
    private void Pitch(float delta)
    {
        var cameraTran = MainCamera.CurCam.gameObject.transform;

        Vector3 desTargetPos = Host.transform.TransformPoint(targetPos);

        cameraTran.Rotate(-delta, 0, 0, Space.Self);

        _targetOffset = cameraTran.position - desTargetPos;
    }

    public override void ManualAdjustCamera(string type, float delta)
    {
        if (tweeningTarget)
            return;
        _ManualAdjustCamera(type, delta);
    }
    /// <summary>
    /// Accepts "end", "yaw"/"yawOnly", "pitch"/"pitchOnly" and "zoom"; other strings only
    /// reposition the camera and update shadows. In the aiming view the camera is moved to its
    /// orbit pose so _targetOffset can be updated, then the saved aiming pose is restored, so orbit
    /// input never moves the aiming view.
    /// </summary>
    public void _ManualAdjustCamera(string type, float delta)
    {
        var cameraTran = MainCamera.CurCam.gameObject.transform;
        Vector3 backupPos = Vector3.zero;
        Vector3 backupDir = Vector3.zero;
        Vector3 fromPos = Host.transform.TransformPoint(targetPos);
        if (aimingdist < 0)
            cameraTran.position = fromPos + _targetOffset;
        else
        {
            backupPos = cameraTran.position;
            backupDir = cameraTran.forward;
            cameraTran.position = fromPos + _targetOffset;
        }

        if (type == "end")
        {
            if (!disableInertia)
            {
                startInertia = true;
            }
			if (aimingdist > 0)
			{
				cameraTran.position = backupPos;
			}
        }
        else if (type == "yaw" || type == "yawOnly")
        {

            // Aiming yaw is squared above 1 and capped: delta 3 becomes 9, while delta 20 becomes
            // 400 and is capped at 128. It is then scaled by the move coefficient over 16 into
            // aimingOffset.x.
            if (aimingdist > 0 && !torpedoMode)
            {
                _targetOffset = cameraTran.position - fromPos;
                cameraTran.position = backupPos;
                cameraTran.forward = backupDir;
                float newDelta = delta;
                if (Mathf.Abs(delta) > 1)
                    newDelta = Mathf.Max(Mathf.Min(newDelta * Mathf.Abs(delta), 128.0f), -128.0f);
                aimingOffset.x -= newDelta * MainCamera.aimingCameraMoveCoeffZ / 16;
            }
            else
            {
                // Orbit yaw turns around the vertical line through the pivot; the delta is kept,
                // wrapped into (-360, 360), for inertia.
                cameraTran.RotateAround(fromPos, Vector3.up, -delta);
                _targetOffset = cameraTran.position - fromPos;

                yawDelta = delta;
                while (yawDelta > 360)
                {
                    yawDelta -= 360;
                }
                while (yawDelta < -360)
                {
                    yawDelta += 360;
                }

                // In the turret view, a camera heading about 270 degrees from the host (260–280)
                // on the back turret tweens to the front one, and about 90 degrees on the front
                // turret tweens to the back; for example host yaw 30 and camera yaw 120 give -90 +
                // 360 = 270.
                if (targetPos != Vector3.zero)
                {
                    float angles90;
                    var hostAng = Host.transform.localEulerAngles;

                    angles90 = hostAng.y - cameraTran.localEulerAngles.y;

                    if (angles90 < 0)
                    {
                        angles90 += 360;
                    }

                    if (angles90 > 360)
                    {
                        angles90 -= 360;
                    }

                    if (angles90 > 260 && angles90 < 280)
                    {
                        if (targetPos == backTurrentPos)
                        {
                            TweenTargetTo(999, _targetOffset.magnitude, frontTurrentPos);
                        }
                    }
                    else if (angles90 > 80 && angles90 < 100)
                    {
                        if (targetPos == frontTurrentPos)
                        {
                            TweenTargetTo(999, _targetOffset.magnitude, backTurrentPos);
                        }
                    }
                }
            }
        }
        else if (type == "pitch" || type == "pitchOnly")
        {
            float minAngle;
            if (!torpedoMode)
            {
                minAngle = pitchAngleMinGun;
            }
            else
            {
                minAngle = pitchAngleMinTorpedo;
            }

            float oldAngle = curPitchAngle();


            // Input is refused at a limit and trimmed near one: at 55 degrees with a max of 60, a
            // delta of 10 becomes 5.
            if (oldAngle <= minAngle && delta < 0)
                return;

            if (oldAngle >= pitchAngleMax && delta > 0)
                return;


            if (oldAngle + delta > pitchAngleMax)
                delta = pitchAngleMax - oldAngle;

            if (oldAngle + delta < minAngle)
                delta = minAngle - oldAngle;


            cameraTran.Rotate(-delta, 0, 0, Space.Self);

            _targetOffset = cameraTran.position - fromPos;
			
            // In the aiming view, pitch input changes traceDist instead: squared above 1 and
            // capped at ±49, then divided by 3, so delta 6 gives 36 / 3 = +12.
            if (aimingdist > 0)
            {
                cameraTran.position = backupPos;
                cameraTran.forward = backupDir;
                var tmpEulerAngels = cameraTran.eulerAngles;
                float newDelta = delta;
                if (Mathf.Abs(delta) > 1)
                    newDelta = Mathf.Max(Mathf.Min(newDelta * Mathf.Abs(delta), 49.0f), -49.0f);
                traceDist += newDelta / 3;
            }
        }
        else if (type == "zoom")
        {
            // A positive delta shortens the offset, bringing the camera closer.
            fromPos = Host.transform.TransformPoint(targetPos);

            var oldOffsetDist = _targetOffset.magnitude;
            var newDist = oldOffsetDist - delta;

            if (newDist < targetOffSetMin && torpedoMode)
                return;



            // In the aiming view without a target lock or friend tracing, zoom is ignored and the
            // aiming pose is restored.
            if (aimingdist > 0 && !MainCamera.aimingTarget && !traceFriend)
            {
                if (backupPos != Vector3.zero)
                {
                    cameraTran.position = backupPos;
                    cameraTran.forward = backupDir;
                }
                AdjustShadow();
                return;
            }

            // newDist has already been computed, so below this line only the sign of delta is
            // read.
            delta = delta / 3;

            // Turret view (offset under half the minimum): zooming out tweens back to the ship's
            // origin at least at the minimum length, while zooming in with mainaiming set marks
            // the aiming view active.
            if (oldOffsetDist < targetOffSetMin / 2)
            {
                if (delta < 0)
                {
                    if (newDist < targetOffSetMin)
                    {
                        newDist = targetOffSetMin;
                    }

                    TweenTargetTo(999, newDist, Vector3.zero);
                }
                else
                {
                    if (!MainCamera.aimingTarget && !traceFriend && mainaiming)
                    {
                        offsetBeforeAiming = _targetOffset;
                        aimingdist = 50.0f;
                    }
                }
                AdjustShadow();
                return;
            }

            // Zooming below the minimum enters the turret view at the turret length and -5 degrees
            // pitch, choosing the front turret when the heading difference is over 180 and the
            // back turret otherwise.
            if (newDist < targetOffSetMin)
            {
                newDist = targetOffSetTurrent;

                var hostAng = Host.transform.localEulerAngles;

                float angles90 = hostAng.y - cameraTran.localEulerAngles.y;
                if (angles90 < 0)
                {
                    angles90 += 360;
                }

                if (angles90 > 360)
                {
                    angles90 -= 360;
                }

                if (angles90 > 180)
                {
                    TweenTargetTo(-5, newDist, frontTurrentPos);
                }
                else
                {
                    TweenTargetTo(-5, newDist, backTurrentPos);
                }

                AdjustShadow();
                return;
            }

            if (newDist > targetOffSetMax)
            {
                newDist = targetOffSetMax;
            }

            _targetOffset.Normalize();
            _targetOffset *= newDist;

            cameraTran.localPosition = fromPos + _targetOffset;
        }

        if (aimingdist > 0)
        {
            cameraTran.position = backupPos;
            cameraTran.forward = backupDir;
        }
        AdjustShadow();
    }

    /// <summary>
    /// Shadow distance follows the camera's distance. In the turret view it is fixed at 3 * min.
    /// Otherwise the distance plus the side part is mapped from [min, max + offsetDist] onto [0,
    /// 4.5 * max] and clamped to [2 * min, 4.5 * max]. With the defaults (0.7, 6, 1.5), distance 4
    /// and no side part give 3.3 / 6.8 * 27 ≈ 13.1.
    /// </summary>
    protected override void AdjustShadow()
    {
        if (_targetOffset.magnitude < targetOffSetMin)
        {
            QualitySettings.shadowDistance = targetOffSetMin * 3;
            return;
        }

        var forward = Mathf.Abs(Vector3.Dot(CurCam.transform.forward, Host.transform.right));
        var dist = Vector3.Distance(Host.transform.position, this.CurCam.gameObject.transform.position);
        dist += forward * offsetDist;
        float distMax = targetOffSetMax + offsetDist;
        float distMin = targetOffSetMin;
        float yansen = 0.0f;
        yansen = (dist - distMin) / (distMax - distMin) * targetOffSetMax * 4.5f;

        QualitySettings.shadowDistance = Mathf.Clamp(yansen, this.targetOffSetMin * 2, this.targetOffSetMax * 4.5f);
    }
}
