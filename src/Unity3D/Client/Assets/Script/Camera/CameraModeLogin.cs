/*
 * Orbits the login camera around Host and blends to new orbit settings when MainCamera.shipID
 * changes. Init and Tween load distances and angles from MainCamera through
 * UpdateCamParamByShipID, and OffsetValueUpdate places the camera from a yaw and a tilt. Drag
 * input reaches ManualAdjustCamera, which rotates, tilts or zooms the camera and saves the result
 * in _targetOffset. Update applies _targetOffset every frame, adds the sideways shift from
 * OrbitOffsetCalc, and after an "end" input keeps turning the camera with a fading yaw. Each
 * adjustment first removes the _cameraDelta nudge it added last time, then adds a new one.
 */
using UnityEngine;

//登录界面展示船只的相机模式
class CameraModeLogin : CameraMode
{
	/// <summary>
	/// Old/New pairs hold the values captured when a tween starts and the values it ends on; Update
	/// blends between them.
	/// </summary>
	protected float degOffset;
	protected float osdOld, osdNew;
	protected float degOld, degNew;
	protected float tMinOld, tMinNew;
	protected float tMaxOld, tMaxNew;
	protected float tODefaultOld, tODefaultNew;
	protected float degXOld, degXNew;

    protected Vector3 _targetOffset = new Vector3(0, 0, 0);	//预设目标与相机偏移值
    protected float targetOffSetMin = 1;		//相机对目标最近偏移值
    protected float targetOffSetMax = 4;		//相机对目标最远偏移值
    protected float targetOffsetDefault = 2;	//相机对目标的默认偏移值
    protected float targetOffSetNow = 2;		//相机对目标的当前偏移值
    protected float offsetDist = 1.8f;	//相机侧向偏移值
    protected float degBirdView = 15;	//鸟瞰角度
    protected float cameraDeltaCoefficient = 0.2f;	//相机调整幅度

    protected Vector3 _cameraDelta = new Vector3(0, 0, 0);	//每次调整相机的方位值
    protected int currentShipID;		//当前使用的船的ID
    protected string currentShipType = string.Empty;	//当前使用的船的类型分类“Ca”，“DD”之类
    protected int curShipRank;//用于判断是否需要tween  刷新级别

    private bool startInertia = false;		//缓动
    private float yawDelta;					//每次拖动相机的横向调整值 用于缓动计算
    private float yawSpeedScale = 0.2f;		//横向调整时的速度修正值
    private float pitchSpeedScale = 0.6f;	//纵向调整时的速度修正值
    private float tweenT = 2;				//切换过渡时间　

    public CameraModeLogin()
    {
        mode = CameraModeType.LOGIN;
    }
    //开启
	public override void Init()
	{
		//初始化相机方位参数
		UpdateCamParamByShipID();
		float deg = degOffset;
		OffsetValueUpdate(deg, degBirdView);

		currentShipType = MainCamera.loginShipType;
		currentShipID = MainCamera.shipID;
		curShipRank = MainCamera.loginShipRank;
        MainCamera.controledCamera.fieldOfView = 60f;
	}
	//按横向、纵向角度更新相机方位
	public void OffsetValueUpdate(float degY, float degX)
	{
		Camera thisCam = MainCamera.CurCam;
		// Places the camera on a circle of radius targetOffsetDefault around the host: degY 0
		// gives offset (0, 0, -2) when the radius is 2, and degY 90 gives (2, 0, 0).
		_targetOffset.x = targetOffsetDefault * Mathf.Sin(degY * Mathf.Deg2Rad);
		_targetOffset.y = 0;
		_targetOffset.z = -targetOffsetDefault * Mathf.Cos(degY * Mathf.Deg2Rad);

		Vector3 targetPos = Host.transform.localPosition;
		thisCam.transform.localPosition = targetPos + _targetOffset;
		thisCam.transform.LookAt(targetPos);
		// Tilts the camera by degX around its own right axis, pivoting on the host.
		thisCam.transform.RotateAround(targetPos, thisCam.transform.right, degX);
		UpdateCameraDelta(cameraDeltaCoefficient);
		// Measured after UpdateCameraDelta, so the stored offset includes the nudge.
		_targetOffset = thisCam.gameObject.transform.localPosition - targetPos;
	}

	//过渡到其他模式
    public override void TweenTo(CameraMode dst)
    {
        // Only these four destination modes get a tween; for other modes this method does nothing,
        // and orgMode is set after dst.Tween() has run.
        if (dst.mode == CameraModeType.NORMAL||
        dst.mode == CameraModeType.TRACE_TORPEDO||
        dst.mode == CameraModeType.TRACE_FIRE||
        dst.mode == CameraModeType.TOPVIEW)
        {
            dst.Tween();
            dst.orgMode = (int)mode;
        }
    }

    //开始过渡：保存当前相机参数，读取最新参数，保存最新相机参数，过渡填值
	public override void Tween()
	{
		tweening = true;
		// Uses tweenT (2 seconds) rather than the base iv.
		t = tweenT;
		osdOld = offsetDist;
		degOld = CurCam.transform.localEulerAngles.y;
		tMinOld = targetOffSetMin;
		tMaxOld = targetOffSetMax;
		tODefaultOld = targetOffsetDefault;
		degXOld = CurCam.transform.localEulerAngles.x;

        currentShipID = MainCamera.shipID;
        currentShipType = MainCamera.loginShipType;
		curShipRank = MainCamera.loginShipRank;
		// This call overwrites the live fields, so the old values must be saved before it and the
		// new ones read after it.
		UpdateCamParamByShipID(); 
		osdNew = offsetDist;
		degNew = degOffset;
		tMinNew = targetOffSetMin;
		tMaxNew = targetOffSetMax;
		tODefaultNew = targetOffsetDefault;
		degXNew = degBirdView;

		tweenAngStart = CurCam.transform.localEulerAngles;
		tweenAngStart.y = -tweenAngStart.y;
		tweenFovStart = CurCam.fieldOfView;
		tweenAngEnd = tweenAngStart;
		tweenFovEnd = tweenFovStart;
		// The yaw blend in Update runs from tweenAngStart.y, the negated local yaw, to degOffset;
		// FormatTweenAng keeps that span within 180 degrees.
		tweenAngEnd.y = degOffset;

        FormatTweenAng();
	}

	//每帧更新：过渡中的计算处理，非过渡中的相机内容 旋转缓冲
    public override bool Update()
    {
		//相机切换参数
		if (currentShipID != MainCamera.shipID && !tweening)
		{
			Tween();
			return false;
		}
	
		Vector3 targetPos = Host.transform.localPosition;
		Transform thisCam = CurCam.gameObject.transform;
		// Computed before t is decreased, so the fraction trails by one frame: with tweenT 2 and t
		// 1.5 it is 0.25, and on the first tweening frame it is 0.
		float tTemp = (tweenT - t) / tweenT;
		float deg = 0;

		if (tweening)
		{
			t -= Time.deltaTime;
			
			if (t < 0)
			{//过渡结束
				// Tween finished: the new values are kept and the tilt ends at degXNew.
				offsetDist = osdNew;
				degOffset = degNew;
				targetOffSetMin = tMinNew;
				targetOffSetMax = tMaxNew;
				targetOffsetDefault = tODefaultNew;
				deg = degXNew;
				tweening = false;
			}
			else
			{//过渡中
				offsetDist = osdOld + (osdNew - osdOld) * tTemp;
				degOffset = tweenAngStart.y + (tweenAngEnd.y - tweenAngStart.y) * tTemp;
				targetOffSetMin = tMinOld + (tMinNew - tMinOld) * tTemp;
				targetOffSetMax = tMaxOld + (tMaxNew - tMaxOld) * tTemp;
				targetOffsetDefault = tODefaultOld + (tODefaultNew - tODefaultOld) * tTemp;
				deg = degXOld + (degXNew - degXOld) * tTemp;
			}
			
			// Rebuilds _targetOffset from the blended yaw and tilt, then adds the sideways shift.
			OffsetValueUpdate(degOffset, deg);
			targetPos = OrbitOffsetCalc();
			thisCam.position = targetPos + _targetOffset;
			return false;
		}
		else 
		{
			if (startInertia)//旋转缓冲
			{
				// Inertia: yawDelta shrinks by 0.92 each frame until its size is 0.02 or less. It
				// is divided by yawSpeedScale because ManualAdjustCamera multiplies by it again,
				// so a yawDelta of 1 becomes 0.92, is passed as 4.6, turns the camera 0.92 degrees
				// and is stored as 0.92.
				if (yawDelta > 0.02f || yawDelta < -0.02f)
				{
					yawDelta *= 0.92f;
					ManualAdjustCamera("yaw", yawDelta/yawSpeedScale);
				}
				else
				{
					startInertia = false;
				}                
			}
			else if (yawDelta > 0.02f || yawDelta < -0.02f)
			{
				// While no inertia is running, yawDelta still decays by 0.85 per frame, so a drag
				// that pauses before "end" passes on a smaller spin.
				yawDelta *= 0.85f;
			}

			targetPos = OrbitOffsetCalc();
			thisCam.position = targetPos + _targetOffset;
		}

        return false;
    }

	//计算侧向偏移
    public Vector3 OrbitOffsetCalc()
	{
		Transform cameraTrans = CurCam.gameObject.transform;
		Vector3 targetPos = Host.transform.localPosition;
		// distBias is 1 when the camera looks along the host's right axis, which moves the target
		// point offsetDist toward the host's left; it is 0 when the camera looks along the host's
		// forward axis, which gives no shift.
		float distBias = Vector3.Dot(cameraTrans.forward, Host.transform.right);
		targetPos += -distBias * offsetDist * Host.transform.right;
		
		return targetPos;
	}

	//更新方位增量
	public void UpdateCameraDelta(float c = 1)
    {
        Transform thisCam = MainCamera.CurCam.gameObject.transform;
        Vector3 dir = thisCam.forward;
        dir.Normalize();
        // With c 0.2 the nudge is 0.2 units along the camera's forward axis plus 0.2 units along
        // its up axis.
        _cameraDelta = dir * c;
        dir = thisCam.up;
        dir.Normalize();
        _cameraDelta += dir * c;

		//高度不低于0.05
        thisCam.localPosition += _cameraDelta;
        Vector3 newCamPos = thisCam.localPosition;
        if (newCamPos.y < 0.05)
        {
            thisCam.localPosition = new Vector3(thisCam.localPosition.x, 0.05f, thisCam.localPosition.z);
        }
    }

	//拖拉调整方位
    public override void ManualAdjustCamera(string type, float delta)
	{
		Transform thisCam = MainCamera.CurCam.gameObject.transform;
		Vector3 targetPos = Host.transform.localPosition;
		// Resets the position from _targetOffset, which drops the sideways shift that Update
		// added.
		thisCam.position = targetPos + _targetOffset;
		
		if (type == "end")
		{
			startInertia = true;
		}
		else if (type == "yaw")
		{
			delta *= yawSpeedScale;
			// Removes the previous nudge before rotating; UpdateCameraDelta then adds a new nudge
			// for the new orientation.
			thisCam.localPosition -= _cameraDelta;//复位
			thisCam.LookAt(targetPos);
			thisCam.RotateAround(targetPos, Vector3.up, -delta);

			UpdateCameraDelta(cameraDeltaCoefficient);
			_targetOffset = thisCam.position - targetPos;
			yawDelta = delta;
		}
		else if (type == "pitch")
		{
			delta *= pitchSpeedScale;
			thisCam.localPosition -= _cameraDelta;
			thisCam.LookAt(targetPos);
			thisCam.RotateAround(targetPos, thisCam.right, -delta);
			Vector3 curCamForward = thisCam.forward;
			// The angle is measured from straight down and kept between 30 and maxAngle; with
			// targetOffSetNow 2, maxAngle is 86.8. On overshoot the camera is turned back by
			// (curAngle - limit).
			float curAngle = Vector3.Angle(curCamForward, -Vector3.up);
			float minAngle = 30;
			float maxAngle = 87 - 0.1f * targetOffSetNow;
			if (curAngle < minAngle)
			{
				thisCam.RotateAround(targetPos, thisCam.right, (curAngle - minAngle));
			}
			else if (curAngle > maxAngle)
			{
				thisCam.RotateAround(targetPos, thisCam.right, (curAngle - maxAngle));
			}
			thisCam.LookAt(targetPos);
			UpdateCameraDelta(cameraDeltaCoefficient);
			_targetOffset = thisCam.position - targetPos;
		}
		else if (type == "zoom")
		{
			// A positive delta moves the camera closer, because it is subtracted from the
			// distance.
			delta /= 3;
			thisCam.localPosition -= _cameraDelta;
			thisCam.LookAt(targetPos);
			Vector3 curLDir = thisCam.localPosition - targetPos;
			float dirLength = curLDir.magnitude;
			curLDir.Normalize();
			dirLength -= delta;
			// Example with targetOffSetMin 1: distance 1.5 and delta 3 give 1.5 - 1 = 0.5, which
			// is clamped up to 1.
			if (dirLength < targetOffSetMin)
			{
				dirLength = targetOffSetMin;
			}
			else if (dirLength > targetOffSetMax)
			{
				dirLength = targetOffSetMax;
			}
			targetOffSetNow = dirLength;
			thisCam.position = targetPos + curLDir * dirLength;
			UpdateCameraDelta(cameraDeltaCoefficient);
			_targetOffset = thisCam.position - targetPos;
			// A zero pitch runs the pitch clamp again, since maxAngle depends on the
			// targetOffSetNow set just above.
			ManualAdjustCamera("pitch", 0);
		}
        // Runs for every input type, including "end" and unknown types.
        AdjustShadow();
	}

	//更新相机方位数值，从主相机参数中
	public void UpdateCamParamByShipID()
	{
		// Copies all orbit settings from MainCamera; Init and Tween both call this.
		targetOffSetMin = MainCamera.offsetMin;
		targetOffSetMax = MainCamera.offsetMax;
		targetOffsetDefault = MainCamera.offsetDefault;
		cameraDeltaCoefficient = MainCamera.DeltaCoefficient;
		degOffset = MainCamera.degOffset ;
		offsetDist = MainCamera.distBias;
		degBirdView = MainCamera.degCamView;

	}

    //调整阴影渲染范围
    protected override void AdjustShadow()
    {
        // Maps the camera distance onto a shadow range. With min 1, max 4, offsetDist 1.8,
        // distance 3 and a dot of 0: (3 - 1) / (5.8 - 1) × 18 = 7.5, which is then clamped to the
        // range 2 to 18.
        float dotRes = Mathf.Abs(Vector3.Dot(CurCam.transform.forward, Host.transform.right));
        float distCam = Vector3.Distance(Host.transform.position, CurCam.gameObject.transform.position);
        distCam += dotRes * offsetDist;
        float denominator = targetOffSetMax + offsetDist;
        float molecule = targetOffSetMin;

        float offsetDist2 = (distCam - molecule) / (denominator - molecule) * targetOffSetMax * 4.5f;
        QualitySettings.shadowDistance = Mathf.Clamp(offsetDist2, targetOffSetMin * 2, targetOffSetMax * 4.5f);
    }
}
