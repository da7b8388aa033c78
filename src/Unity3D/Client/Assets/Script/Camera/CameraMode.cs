/*
 * Base camera mode that moves the current camera from a captured start state to preset end values
 * for position, angles and field of view. The end values, above all tweenAngEnd, must be set
 * before Tween() runs, because Tween() records the camera's current state as the start and then
 * shifts the end angles to lie near it. Update() then blends linearly over iv seconds, snaps to
 * the end values and reports completion. Host and CurCam are read from MainCamera, so every mode
 * works on the same camera and host.
 */
using UnityEngine;

//相机模式
class CameraMode
{
	public CameraModeType mode;	//模式
	public int orgMode;			//原来的模式
	protected bool tweening;	//是否在切换过渡
						
	public Vector3 tweenPosStart;//过渡开始位置
	public Vector3 tweenPosEnd;	//过渡结束位置
	public Vector3 tweenAngStart;//过渡开始角度
	public Vector3 tweenAngEnd;	 //过渡结束角度
	public float tweenFovStart;	//过渡开始视野
	public float tweenFovEnd;	//过渡结束视野　
	protected float t;		//过渡插值
	protected float iv = 0.3f;//设定插值时间　
	public GameObject target;		//跟踪目标

	protected GameObject Host { get { return MainCamera.Host; } }	//相机跟踪者
	protected Camera CurCam{ get { return MainCamera.CurCam; } }	//正在使用的摄像机

	public CameraMode()
	{
	}
	//使过渡结束角度与开始角度相差不超过180度
	protected void FormatTweenAng()
	{
		//格式化角度
		while (tweenAngStart.x - tweenAngEnd.x > 180)
			tweenAngEnd.x += 360;
		// Each axis is moved by whole turns until it lies within 180 degrees of the start: start
		// 350 and end 10 differ by 340, so the end becomes 370 and the blend covers 20 degrees
		// instead of 340.
		while (tweenAngStart.x - tweenAngEnd.x < -180)
			tweenAngEnd.x -= 360;

		while (tweenAngStart.y - tweenAngEnd.y > 180)
			tweenAngEnd.y += 360;
		while (tweenAngStart.y - tweenAngEnd.y < -180)
			tweenAngEnd.y -= 360;

		while (tweenAngStart.z - tweenAngEnd.z > 180)
			tweenAngEnd.z += 360;
		while (tweenAngStart.z - tweenAngEnd.z < -180)
			tweenAngEnd.z -= 360;
	}
	//开启/释放
	public virtual void Init(){}
	public virtual void Release(){}
	//过渡到新模式
	public virtual void TweenTo(CameraMode dst){}
	//开始过渡
	public virtual void Tween()
	{
		tweening = true;
		// t counts down from iv to 0, so progress is (iv - t) / iv.
		t = iv;
		tweenPosStart = CurCam.transform.localPosition;
		tweenAngStart = CurCam.transform.localEulerAngles;
		tweenFovStart = CurCam.fieldOfView;

		FormatTweenAng();
	}
	//切换目标
	public virtual void ChangeTarget(GameObject t)
	{
		target = t;
	}
	//每帧更新
	public virtual bool Update()
	{
		if (tweening)
		{
			t -= Time.deltaTime;
			if (t < 0)
			{
				// t has gone below zero on this frame, so the camera is set exactly to the end
				// values and does not overshoot.
				CurCam.fieldOfView = tweenFovEnd;
				CurCam.transform.localPosition = tweenPosEnd;
				CurCam.transform.localEulerAngles = tweenAngEnd;
				tweening = false;
				// Returns true only on the frame the tween finishes and false on every other
				// frame.
				return true;
			}
			else
			{
				// Example with iv 0.3: after 0.1 seconds t is 0.2 and the fraction is (0.3 - 0.2)
				// / 0.3, about 0.33 of the way.
				CurCam.fieldOfView = tweenFovStart + (tweenFovEnd - tweenFovStart) * (iv - t) / iv;
				CurCam.transform.localPosition = tweenPosStart + (tweenPosEnd - tweenPosStart) * (iv - t) / iv;
				CurCam.transform.localEulerAngles = tweenAngStart + (tweenAngEnd - tweenAngStart) * (iv - t) / iv;
			}
		}
		return false;
	}
	//----------输入相关调整
	//pitch上下、yaw左右旋转、zoom缩放
	public virtual void ManualAdjustCamera(string type, float delta, Vector2 p1, Vector2 p2)
	{
	}
	public virtual void ManualAdjustCamera(string type, float delta)
	{
	}
	//调整阴影
	protected virtual void AdjustShadow() { }
}
