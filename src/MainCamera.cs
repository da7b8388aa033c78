/*
 * Holds camera state shared by every mode as statics, such as the controlled camera, targets and
 * tuning values, plus an array of eight mode objects indexed by CameraModeType. ChangeMode either
 * reconfigures the current mode through param, or runs Init on the new mode and lets the old
 * mode's TweenTo hand over, then records gameCamMode. LateTick updates the active mode each frame.
 * Input arrives through ManualAdjustCamera, which sends gestures that start inside the aiming
 * camera's rectangle to CameraAiming. The ReturnTuple classes hold up to six values initialised to
 * their defaults.
 */
using UnityEngine;

public class ReturnTuple<T0> {
    public T0 value_0 = default(T0);

    public ReturnTuple() { }
}

public class ReturnTuple<T0, T1> {
    public T0 value_0 = default(T0);
    public T1 value_1 = default(T1);

    public ReturnTuple() { }
}

public class ReturnTuple<T0, T1, T2> {
    public T0 value_0 = default(T0);
    public T1 value_1 = default(T1);
    public T2 value_2 = default(T2);

    public ReturnTuple() { }
}

public class ReturnTuple<T0, T1, T2, T3> {
    public T0 value_0 = default(T0);
    public T1 value_1 = default(T1);
    public T2 value_2 = default(T2);
    public T3 value_3 = default(T3);

    public ReturnTuple() { }
}

public class ReturnTuple<T0, T1, T2, T3, T4> {
    public T0 value_0 = default(T0);
    public T1 value_1 = default(T1);
    public T2 value_2 = default(T2);
    public T3 value_3 = default(T3);
    public T4 value_4 = default(T4);

    public ReturnTuple() { }
}

public class ReturnTuple<T0, T1, T2, T3, T4, T5> {
    public T0 value_0 = default(T0);
    public T1 value_1 = default(T1);
    public T2 value_2 = default(T2);
    public T3 value_3 = default(T3);
    public T4 value_4 = default(T4);
    public T5 value_5 = default(T5);

    public ReturnTuple() { }
}
public class MainCamera
{
    private static GameObject _visitPlayer = null;
    /// <summary>
    /// Setting this re-runs onInit on the mode at index 2 and makes Host return this player instead
    /// of the host.
    /// </summary>
    public static GameObject visitPlayer
    {
        get { return _visitPlayer; }
        set { 
            _visitPlayer = value;
            ((CameraModeNormal)ECGame.Instance.MainCamera.cameraModes[2]).onInit();
        }
    }
    private Transform mainListener = null;

    private static GameObject _hostPlayer = null;
    private static Camera _controledCamera;
    private static Camera _aimingCamera = null;
    private static Camera _cgCam;
    public static GameObject targetPlayer;
    public static GameObject targetTrace;
    public static GameObject targetPlane;
    public static GameObject previewTarget;
    public static float prviewOffsetMin, prviewOffsetMax, prviewOffsetDefault, previewDegOffset, previewdegCamView, previewYawAngleSkipStart, previewYawAngleSkipEnd, previewPitchAngleMin, previewPitchAngleMax;
    public static int shipID;
    public static string loginShipType;
    public static int loginShipRank;
    public static float degCamView, offsetMin, offsetMax, offsetDefault, DeltaCoefficient, degOffset, distBias;
    public static int gameCamMode = 0;    //记录当前相机模式
    public static float aimingCameraDistScale = 2.0f;
    public static Vector3 aimingPos = Vector3.zero;
    public static float defaultCamDist = -1f;
    public static float nearClipPlaneDefault = 0.01f;
    public static Camera controledCamera { 
        get { return _controledCamera; } 
        set { _controledCamera = value; } 
    }
    public static Camera aimingCamera
    {
        get { return _aimingCamera; }
        set { _aimingCamera = value; }
    }
    public static Camera CurCam { get { return controledCamera; } }
    public static Camera cgCam {
        get {
            // Looked up as "Camera CG" under the controlled camera's parent and cached. While it
            // is not found, the getter returns null and searches again on the next call.
            if (_cgCam == null && CurCam) {
                Transform cgcamTrans = CurCam.transform.parent.FindChild("Camera CG");
                if (cgcamTrans) {
                    _cgCam = cgcamTrans.GetComponent<Camera>();
                }
            }

            return _cgCam;
        }
    }

    /// <summary>
    /// False whenever the mode is not NORMAL, so callers need not check the mode first.
    /// </summary>
    public bool TorpedoMode
    {
        get {
            if (gameCamMode != (int)CameraModeType.NORMAL)
                return false;
            return ((CameraModeNormal)cameraModes[gameCamMode]).torpedoMode; 
        }
    }
    public bool MainAimingMode {
        get {
            if (gameCamMode != (int)CameraModeType.NORMAL)
                return false;
            return (cameraModes[gameCamMode] as CameraModeNormal).mainaiming; 
        }
    }
    /// <summary>
    /// Eight slots, one per mode, filled in the constructor; the LOGIN cleanup loops over exactly
    /// these eight.
    /// </summary>
    private CameraMode[] cameraModes = new CameraMode[8];

    public CameraAiming cameraAimingControler;

    public static GameObject Host
    {
        get
        {
            // A visited player takes priority. Otherwise the object is found by name, HostPlayer
            // before HostModel, and cached until ChangeMode clears the cache.
            if (visitPlayer)
            {
                return visitPlayer;
            }
            if (_hostPlayer == null)
            {
                _hostPlayer = GameObject.Find("HostPlayer");
                if (!_hostPlayer)
                {
                    _hostPlayer = GameObject.Find("HostModel");
                }
            }
            return _hostPlayer;
        }
        set
        {
            _hostPlayer = value;
        }
    }

    public static void SetCameraDepthTextureMode(bool b)
    {
        // Enabling adds the depth flag to the existing modes; disabling clears every mode, not
        // only the depth flag.
        if (b)
        {
            if (CurCam)
                CurCam.depthTextureMode |= DepthTextureMode.Depth;
            if (cgCam)
                cgCam.depthTextureMode |= DepthTextureMode.Depth;
        }
        else
        {
            if (CurCam)
                CurCam.depthTextureMode = DepthTextureMode.None;
            if (cgCam)
                cgCam.depthTextureMode = DepthTextureMode.None;
        }
    }

  

    public MainCamera() //摄像机初始化
    {
        cameraModes[(int)CameraModeType.EMPTY] = new CameraModeEmpty(); //Empty摄像机
        cameraModes[(int)CameraModeType.LOGIN] = new CameraModeLogin();
        cameraModes[(int)CameraModeType.NORMAL] = new CameraModeNormal(); //普通模式摄像机
        cameraModes[(int)CameraModeType.TRACE_TORPEDO] = new CameraModeTraceTorpedo(); //跟踪模式摄像机(鱼雷)
        cameraModes[(int)CameraModeType.TRACE_FIRE] = new CameraModeTraceFire(); //跟踪模式摄像机(炮弹)
        cameraModes[(int)CameraModeType.TOPVIEW] = new CameraModeTopView(); //上帝视角摄像机
        cameraModes[(int)CameraModeType.PLANE] = new CameraPlane();
        cameraModes[(int)CameraModeType.PREVIEW] = new CameraPreview();

        cameraAimingControler = new CameraAiming(this);
    }

    public void ChangeMode(int mode, int param) //切换摄像机模式
    {
        if (mode == gameCamMode)
        {
            if (gameCamMode == (int)CameraModeType.NORMAL)
            {
                CameraModeNormal cameraNormal = (CameraModeNormal)cameraModes[(int)CameraModeType.NORMAL];
                // Param 0 returns NORMAL to its plain state, tweening out of main aiming or
                // torpedo mode first. Param 1 enters torpedo mode, 2 aims at a target, 3 traces a
                // friend and 4 enters main aiming. Except for 4, a tween runs only if the flag was
                // not already set, so a repeated request does not restart it.
                if (param==0)
                {
                    if (cameraNormal.mainaiming)
                        cameraNormal.tweenaiming();
                    cameraNormal.mainaiming = false;
                    cameraNormal.traceFriend = false;
                    if (cameraNormal.torpedoMode)
                    {
                        cameraNormal.BackFromTorpedoMode();
                    }
                    cameraNormal.torpedoMode = false;
                    aimingTarget = false;
                }
                else if (param == 1)
                {
                    if (!cameraNormal.torpedoMode)
                    {
                        cameraNormal.TweenTorpedoMode();
                    }
                    aimingTarget = false;
                    cameraNormal.mainaiming = false;
                }
                else if (param == 2)
                {
                    cameraNormal.torpedoMode = false;
                    cameraNormal.mainaiming = false;
                    if (!aimingTarget)
                    {
                        cameraNormal.tweenaiming();
                    }
                    aimingTarget = true;
                }
                else if (param == 3)
                {
                    if (!cameraNormal.traceFriend)
                    {
                        cameraNormal.tweenaiming();
                    }
                    cameraNormal.torpedoMode = false;
                    aimingTarget = false;
                    cameraNormal.traceFriend = true;
                }
                else if (param == 4)
                {
                    cameraNormal.traceFriend = false;
                    cameraNormal.torpedoMode = false;
                    aimingTarget = false;
                    cameraNormal.TweenMainaiming();
                    cameraNormal.mainaiming = true;
                }
            }
            else if (gameCamMode == (int)CameraModeType.PLANE)
            {
                // Re-selecting PLANE re-runs its tween toward the target.
                cameraModes[gameCamMode].Tween();
            }
            else if (gameCamMode == (int)CameraModeType.PREVIEW)
            {
                // Re-selecting PREVIEW re-runs Init, which reloads the parameters and resets the
                // offset to the default pose.
                cameraModes[mode].Init();
            }
            else if (gameCamMode == (int)CameraModeType.TRACE_FIRE || gameCamMode == (int)CameraModeType.TRACE_TORPEDO)
            {
                cameraModes[mode].Init();
            }
            return; //如果变化后的摄像机模式没有变化，则不进行下面的任何处理
        }

        // Clears the cached host so the next Host access searches again.
        _hostPlayer = null; 

        if (mode == (int)CameraModeType.LOGIN)
        {
            // Entering LOGIN releases every other mode and drops target aiming. Leaving LOGIN
            // releases it and passes loginShipType to the normal mode.
            for (int i = 0; i < 8; i++)
            {
                if (i != (int)CameraModeType.LOGIN)
                    cameraModes[i].Release();
            }

            aimingTarget = false;
        }
        else if (gameCamMode == (int)CameraModeType.LOGIN)
        {
            cameraModes[(int)CameraModeType.LOGIN].Release();
            (cameraModes[(int)CameraModeType.NORMAL] as CameraModeNormal).SetShipType(loginShipType);

        }

        // Init runs before TweenTo because some tweens read what Init sets;
        // CameraModeTraceTorpedo.Tween, for example, uses the target that Init took from
        // targetTrace.
        cameraModes[mode].Init();

        // The old mode's TweenTo decides whether dst.Tween runs; both trace cameras tween only a
        // NORMAL destination.
        cameraModes[gameCamMode].TweenTo(cameraModes[mode]);

        // gameCamMode still holds the old mode here, so the listener is found once, when leaving
        // EMPTY.
        if (gameCamMode == (int)CameraModeType.EMPTY && mainListener == null)
        {
            mainListener = ECUnityHelper.FindChildRecursively(CurCam.gameObject, "listener").gameObject.transform;
        }

        // Updated last so that the TweenTo call above still ran from the old mode.
        gameCamMode = mode; //设置模式为目标模式
    }

    public void ChangePos(float x, float y, float z)
    {
        // Ignored unless top view is the active mode; SetCameraPos below follows the same rule.
        if (gameCamMode == (int)CameraModeType.TOPVIEW)
        {
            ((CameraModeTopView)cameraModes[(int)CameraModeType.TOPVIEW]).ChangePos(x, y, z);
        }
    }

    public void SetCameraPos(float x, float y, float z) {
        if (gameCamMode == (int)CameraModeType.TOPVIEW) {
            ((CameraModeTopView)cameraModes[(int)CameraModeType.TOPVIEW]).SetCameraPos(x, y, z);
        }
    }

    public bool LateTick(float dt)
    {
        // Every path returns true. Nothing ticks without a camera, a host and a mode other than
        // EMPTY.
        if (CurCam == null)
            return true;
        if (gameCamMode == (int)CameraModeType.EMPTY)
            return true;

        if (Host == null)
            return true;

        // The aiming controller ticks only while target aiming is on and the aiming camera's
        // object is active.
        if (aimingTarget && aimingCamera && aimingCamera.transform.gameObject.activeSelf)
        {
            cameraAimingControler.tick(dt);
        }
        
        cameraModes[gameCamMode].Update();
        if (mainListener != null && Host != null)
        {
            Vector3 p = Vector3.zero;
            // Places the listener under the camera at the height difference to the host, in local
            // coordinates: host y 0 with camera y 30 gives listener y -30.
            p.y = Host.transform.localPosition.y - CurCam.transform.localPosition.y;
            mainListener.localPosition = p;
        }
         
        return true;
    }

    public void ManualAdjustCamera(string type, float delta)
    {
        // The two-argument form passes zero touch points.
        ManualAdjustCamera(type, delta, Vector2.zero, Vector2.zero);
    }

    public static bool aimingTarget = false;
    /// <summary>
    /// 0 means the gesture is not yet assigned, 1 sends it to the active mode and 2 to the aiming
    /// camera. It is decided on "start" or on the first event after a reset.
    /// </summary>
    private int optCamMode = 0;

    public static float aimingCameraMoveCoeffX = 1f;
    public static float aimingCameraMoveCoeffZ = 1f;
    public void ManualAdjustCamera(string type, float delta, Vector2 p1, Vector2 p2)
    {
        if (CurCam == null) return;
        if (Host == null || CurCam.gameObject.transform == null)
            return;


        if (aimingCamera && aimingCamera.transform.gameObject.activeSelf) {
            if (type == "start" || optCamMode == 0) {
                // Decides by testing p1 against the aiming camera's pixel rectangle.
                if (aimingCamera.pixelRect.Contains(p1)) {
                    optCamMode = 2;
                }
                else {
                    optCamMode = 1;
                }
            }

            // Resetting here means "end" always goes to the active mode, never to CameraAiming.
            if (type == "end") {
                optCamMode = 0;
            }

            if (optCamMode == 2) {
                cameraAimingControler.ManualAdjustCamera(type, delta);
                return;
            }
        }

        doManualAdjustCamera(type, delta, p1, p2);
    }

    public void doManualAdjustCamera(string type, float delta, Vector2 p1, Vector2 p2)
    {
       
        // Mode index 5 receives the four-argument overload with touch points; every other mode
        // gets the two-argument one.
        if (gameCamMode == 5)
        {
            cameraModes[gameCamMode].ManualAdjustCamera(type, delta, p1, p2);
        }
        else
        {
            cameraModes[gameCamMode].ManualAdjustCamera(type, delta);
        }
    }
}
