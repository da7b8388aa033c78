/*
 * UIJoystick moves a handle to the pointer, clamps it to a radius, derives a unit direction and
 * turns drag deltas into camera yaw and pitch, or into torpedo pitch on the host player while the
 * camera is in torpedo mode. Press and release go to event subscribers and to the Lua global
 * OnJoystickPress, and the press is resent while the stick is held. Coroutines fade the widgets in
 * on a press and restore them after release. UIActivator sets target objects active according to
 * whether all, or any, watched objects are shown or hidden. It updates nested activators first, so
 * a chain resolves within one frame.
 */
using UnityEngine;
using System.Collections;

public class UIJoystick : MonoBehaviour
{
	public delegate void EventHandler();
	public event EventHandler JoystickPress;
	public event EventHandler JoystickRelease;

	public Transform handle;			//handle of joystick
	public float radius = 50;			//radius of joystick
	public Transform dir;				//an indication of joystick
	public Vector3 userInitTouchPos;
	public BoxCollider boxCollider;
	public UIWidget[] widgetsToFade;

	public Transform JoyStickHandle;
	public Transform JoyStickbase;
	public Vector3 LastJoyStickValue;
	public Vector3 JoyStickValue;
	Vector3 LastHandlerLocalPos;

	public bool IsPressed;
	public float fadeOutDelay = 0.2f;
	/// <summary>
	/// Time of the last press message; Update uses it to resend the press every half second.
	/// </summary>
	float lastPressMsgSend;

	bool isPressMove;
	/// <summary>
	/// Raw pointer distance from the centre beyond which a drag counts as a press-move, which
	/// switches both UpdateJoyStickPos and Update to their press-move branches.
	/// </summary>
	float PRESS_MOVE = 137.5f;

	public int torpedoOptMode = 1;

	void SendMsgJoystickPress()
	{
		if( JoystickPress != null )
		{
			JoystickPress();
		}

		// Calls OnJoystickPress with true; a release calls the same function with false.
		LuaInterface.LuaDLL.lua_getglobal(wLua.L.L, "OnJoystickPress");
		LuaInterface.LuaDLL.lua_pushboolean(wLua.L.L, true);
		wLua.L.Call(1);

		lastPressMsgSend = Time.time;
	}

	void SendMsgJoystickRelease()
	{
		if( JoystickRelease != null )
		{
			JoystickRelease();
		}

		LuaInterface.LuaDLL.lua_getglobal(wLua.L.L, "OnJoystickPress");
		LuaInterface.LuaDLL.lua_pushboolean(wLua.L.L, false);
		wLua.L.Call(1);
	}

	void Awake() {
		transform.localPosition = new Vector3(75, 75, 0);
		userInitTouchPos = Vector3.zero;
		boxCollider = gameObject.GetComponent<BoxCollider>();
		IsPressed = false;
		// Forcing mode 1 makes IsInTorpedoCamMode depend only on the camera state.
		torpedoOptMode = 1;
	}

	void Start()
	{
		UICamera.Raycast(Vector3.zero);

		// Widgets start half transparent, and after fadeOutDelay a tween raises them to full
		// opacity. SwitchJoyStickMode below sets them to 0.5 immediately, and the delayed tween
		// still runs afterward.
		foreach (UIWidget widget in widgetsToFade)
		{
			widget.color = new Color(widget.color.r , widget.color.g ,widget.color.b , 0.5f);
		}
		StartCoroutine(fadeOutJoystick());

		SwitchJoyStickMode(true);
	}

	void SetJoysitckToDefaultValue(bool asFixedJoyStick)
	{
		if (asFixedJoyStick)
		{
			foreach (UIWidget widget in widgetsToFade)
			{
				widget.color = new Color(widget.color.r , widget.color.g ,widget.color.b , 0.5f);
			}
			ResetJoystickImmediate();
		}
	}

	public void SwitchJoyStickMode(bool FixedJoyStick)
	{
		// Sets alpha to 0; for a fixed joystick it then returns alpha to 0.5 and recentres the
		// handle, while with false the widgets stay invisible.
		HideJoystickImmediately();
		SetJoysitckToDefaultValue(FixedJoyStick);
	}

	IEnumerator fadeOutJoystick()
	{
		yield return new WaitForSeconds(fadeOutDelay);
		foreach (UIWidget widget in widgetsToFade)
		{
			Color lastColor = widget.color;
			Color newColor = lastColor;
			newColor.a = 1;
			TweenColor.Begin(widget.gameObject, 0.5f, newColor).method = UITweener.Method.EaseOut;
		}
	}

	public void HideJoystickImmediately()
	{
		foreach (UIWidget widget in widgetsToFade)
		{
			widget.color = new Color(widget.color.r , widget.color.g ,widget.color.b , 0.0f);
		}
	}

	public void OnPress(bool pressed) {

		// In torpedo camera mode, touches are ignored entirely: the handle does not move and no
		// message is sent.
		if( IsInTorpedoCamMode() )
		{
			return;
		}

		Vector2 pos = UICamera.lastTouchPosition;
		LastHandlerLocalPos = Vector3.zero;
		IsPressed = true;
		if( handle != null ) {
			if(pressed) {
				// Cancels any delayed fade still pending from an earlier release before fading the
				// widgets in.
				StopAllCoroutines();
				
				Vector3 pointerPos = Vector3.zero;

				Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition);
				float enter = 0.0f; 
				pointerPos = ray.GetPoint(enter); 
				
				pointerPos.z = 0;
				//turn on all widgets
				foreach (var widget in widgetsToFade)
				{
					Color newColor = widget.color;
					newColor.a = 1;
					TweenColor.Begin(widget.gameObject, 0.1f, newColor).method = UITweener.Method.EaseIn;
				}
				
				UpdateJoyStickPos(Vector2.zero);
			}
			else
			{
				// Keeps the last direction before ResetJoystick zeroes it.
				LastJoyStickValue = JoyStickValue;
				ResetJoystick();
			}
		}

		if (pressed)
		{
			SendMsgJoystickPress();
		}
		else
		{
			SendMsgJoystickRelease();
		}
	}

	public void OnClick()
	{
	}
	
	private bool IsInTorpedoCamMode()
	{
		if(torpedoOptMode == 1 && MainCamera.gameCamMode == 2  && ECGame.Instance.MainCamera.TorpedoMode )
		{
			return true;
		}

		return false;
	}

	void OnDrag(Vector2 delta) {

		//被设置为触屏操控鱼雷本体模式时，当作鱼雷指向点鼠标拖动操作，直接返回
		if(IsInTorpedoCamMode() )
		{
		}
		else 
		{
			UpdateJoyStickPos(delta);
		}
	}
	
	void OnDragEnd() {
		isPressMove = false;
	}

	public void TorpedoMoveByCamera()
	{
		//TorpedoCam mode

		GameObject hostPlayerGo = GameObject.Find("HostPlayer");
		if( hostPlayerGo )
		{
			ECComponentHostPlayer hostPlayer = hostPlayerGo.GetComponent<ECComponentHostPlayer>();
			if( hostPlayer != null)
			{
				hostPlayer.PitchTorpedoToCamera();
			}
		}		
	}


	void UpdateJoyStickPos(Vector2 delta)
	{
		if( !handle.gameObject.activeSelf )
		{
			return;
		}

		Vector3 pointerPos = Vector3.zero;
		Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition);
		
		float enter = 0.0f; 
		// GetPoint(0) is the ray origin, which is the touch projected into world space.
		pointerPos = ray.GetPoint(enter);

		Vector3 worldPosition = pointerPos - userInitTouchPos;
		//attenuate y the same ratio
		if(  worldPosition.x != 0 || worldPosition.y != 0 )
		{
			worldPosition = handle.InverseTransformDirection(worldPosition);
			worldPosition.Scale(Vector3.one);
			worldPosition = handle.TransformDirection(worldPosition);
			worldPosition.z = 0;
		}
		
		
		Vector3 finalpos = userInitTouchPos + worldPosition;
		
		handle.position = new Vector3(finalpos.x, finalpos.y, handle.position.z);
		
		//转动方向
		
		Vector3 v = new Vector3(handle.localPosition.x, handle.localPosition.y, handle.localPosition.z);
		
		// Vector3.Angle is unsigned, so the sign comes from y: a local position of (0,-10) gives
		// -90 degrees.
		float a = Vector3.Angle(Vector3.right, handle.localPosition);
		if (v.y < 0)
			a = -a;
		
		if (dir != null) {
            dir.localRotation = Quaternion.Euler(0, 0, a);
        }
		
		//拖动点与径向中心的距离
		float dist = handle.localPosition.magnitude;
		//判断是否超出径向区域
		if (dist > radius)
		{
			// dist was measured before the clamp, so the press-move test sees the raw distance: a
			// pointer 200 units out clamps the handle to 50 but still exceeds 137.5.
			handle.localPosition = Vector3.ClampMagnitude(handle.localPosition, radius);
		}

		if(dist > PRESS_MOVE)
		{
			isPressMove = true;
		}
		else
		{
			isPressMove = false;
		}


		Vector3 normallized_v = handle.localPosition / radius;

		// Keeps only the direction: (30,40) with radius 50 gives (0.6,0.8). A centred handle gives
		// zero.
		JoyStickValue = Vector3.Normalize(normallized_v);


		if(!isPressMove)
		{
			//单点拖动给出角度更大更灵敏的Pitch效果
			if(MainCamera.gameCamMode == 2 && ECGame.Instance.MainCamera.TorpedoMode )
			{
				GameObject hostPlayerGo = GameObject.Find("HostPlayer");
				if( hostPlayerGo )
				{
					ECComponentHostPlayer hostPlayer = hostPlayerGo.GetComponent<ECComponentHostPlayer>();
					hostPlayer.PitchTorpedo( -delta.x / 60f );
				}
			}
			else
			{
				if( delta.x != 0)
				{
					// A drag of (10,-20) gives a yaw of -2 and a pitch of -2.
					ECGame.Instance.MainCamera.ManualAdjustCamera("yaw", -delta.x / 5f );
				}
				if( delta.y != 0)
				{
					ECGame.Instance.MainCamera.ManualAdjustCamera("pitch", delta.y / 10f );
				}
			}
		}
		else
		{
			if(MainCamera.gameCamMode == 2 && ECGame.Instance.MainCamera.TorpedoMode )
			{
			}
			else
			{
				// While press-moving, each axis is gated on the joystick direction, but the amount
				// still comes from the drag delta.
				if( JoyStickValue.x != 0)
				{
					ECGame.Instance.MainCamera.ManualAdjustCamera("yaw", -delta.x / 5f );
				}
				if( JoyStickValue.y != 0)
				{
					ECGame.Instance.MainCamera.ManualAdjustCamera("pitch", delta.y / 10f );
				}
			}
		}		

		LastHandlerLocalPos = handle.localPosition;
	}
	
	void Update() {
		//被设置为触屏操控鱼雷本体模式时，当作鱼雷指向点鼠标拖动操作，直接返回
		if(IsInTorpedoCamMode() )
		{
			// Every frame in torpedo camera mode, the torpedo is pitched toward the camera and all
			// joystick logic is skipped.
			TorpedoMoveByCamera();
			return;
		}
		
		//长按Repeat
		if(IsPressed && 
		   Time.time - lastPressMsgSend > 0.5f)
		{
			SendMsgJoystickPress();
		}
		
		if(isPressMove)
		{
			// Unit direction times 10, so the torpedo pitch per frame is at most 10/60 in size.
			Vector3 scaled_joystickposition = Vector3.Normalize(handle.localPosition) * 10;

			//TorpedoCam mode
			if(MainCamera.gameCamMode == 2 && ECGame.Instance.MainCamera.TorpedoMode )
			{
				GameObject hostPlayerGo = GameObject.Find("HostPlayer");
				if( hostPlayerGo )
				{
					ECComponentHostPlayer hostPlayer = hostPlayerGo.GetComponent<ECComponentHostPlayer>();
					hostPlayer.PitchTorpedo( -scaled_joystickposition.x/60);
				}
			}
		}
		
	}
	
	
	void FixedUpdate() {
		
	}

	void ResetJoystick()
	{
		// Recentres the handle without sending a release; OnPress sends the release after this
		// call.
		handle.localPosition = new Vector3(0, 0, handle.position.z);
		JoyStickValue = Vector3.zero;
		IsPressed = false;

		StartCoroutine(fadeOutJoystick());
	}

	void ResetJoystickImmediate()
	{
		if( handle == null ) return;
		handle.localPosition = new Vector3(0, 0, handle.position.z);
		JoyStickValue = Vector3.zero;
		// A release is sent only when a press was active, so disabling an idle joystick sends
		// nothing.
		if( IsPressed )
		{
			SendMsgJoystickRelease();
			IsPressed = false;
		}

		IsPressed = false;
	}

	public void Disable()
	{
		gameObject.SetActive(false);
	}

	public void OnDisable()
	{
		ResetJoystickImmediate();
	}

}

/// <summary>
/// Sets the target objects active depending on whether all (or any) of the watched objects are shown or hidden.
/// </summary>
[ExecuteInEditMode]
public class UIActivator : MonoBehaviour
{
    public bool anyOf;
	public GameObject[] objects;
	/// <summary>
	/// Cached UIActivator for each watched object, at the same index as objects, or null where
	/// there is none.
	/// </summary>
	UIActivator []objectActivators;
	
	public bool whenHidden;
    public GameObject[] targets;

    bool mLastState = false;
	bool mInited = false;


	/// <summary>
	/// Whether the activator is currently active.
	/// </summary>

	public bool State { get { return mLastState; } }
	
	void Start ()
    {
		InitIfNeed ();
	}

	/// <summary>
	/// Runs once, so the cache reflects the objects array as it was at the first call.
	/// </summary>
	void InitIfNeed ()
	{
		if (!mInited) {
			mInited = true;
			objectActivators = new UIActivator[objects.Length];
			for(int i=0;i<objects.Length;++i)
			{
				var go = objects[i];
				if( go != null)
				{
					objectActivators[i] = go.GetComponent<UIActivator>();
				}
			}
		}
	}

	void OnEnable ()
    {
		// Forces a fresh evaluation on the first Update after enabling.
		mUpdateFrame = -1;
	}

	private int mUpdateFrame  = -1;
    void Update()
    {
		InitIfNeed ();
		var frame = Time.frameCount;
		// Evaluates at most once per frame, even when other activators call this Update directly.
		if(mUpdateFrame != frame)
		{
			mUpdateFrame = frame;
			if (objects != null)
			{
				// All-of starts true and fails on the first invalid object; any-of starts false
				// and succeeds on the first valid one. Null entries are skipped, so with no
				// entries all-of yields true and any-of yields false.
				bool rst = !anyOf;
				for(int i=0;i<objects.Length;++i)
				{
					var go = objects[i];
					if( go == null) continue;
					bool acitve = GetObjectValue(go, objectActivators[i]);
					// An object counts when it is hidden if whenHidden is set, and when it is
					// shown otherwise.
					bool valid = whenHidden && !acitve || !whenHidden && acitve;
					if(anyOf)
					{
						if(valid)
						{
							rst = true;
							break;
						}
					}
					else if(!valid)
					{
						rst = false;
						break;
					}
				}

				mLastState = rst;
			}
			else
			{
				// With no watched objects, the state mirrors this object's own activeSelf.
				mLastState = gameObject.activeSelf;
			}
			if (targets != null)
			{
				foreach(var go in targets)
				{
					if( go == null) continue;
					go.SetActive( mLastState );
				}
			}

		}
    }

	bool GetObjectValue(GameObject obj, UIActivator objActivator)
	{

		var activator =   objActivator;
		if (activator != null)
		{
			// Updates the nested activator first so that its state is this frame's; an object with
			// an activator is judged by that state rather than by its own activeSelf.
			activator.Update();
			return activator.mLastState;
		}
		else
		{
			return obj.activeSelf;
		}
	}
}
