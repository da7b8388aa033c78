// Stand-in for NGUI's UICamera: the event settings, the current-event state and Notify; input is not ray-cast.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Mouse, Touch, Controller }

	public enum EventType { World_3D, UI_3D, World_2D, UI_2D }

	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public GameObject pressed;
		public GameObject dragged;
	}

	static List<UICamera> list = new List<UICamera>();
	static MouseOrTouch[] mMouse = { new MouseOrTouch(), new MouseOrTouch(), new MouseOrTouch() };
	static Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();
	static GameObject mCurrentSelection;

	public EventType eventType = EventType.UI_3D;
	public LayerMask eventReceiverMask = -1;
	public bool debug = false;
	public bool useMouse = true;
	public bool useTouch = true;
	public bool allowMultiTouch = true;
	public bool useKeyboard = true;
	public bool useController = true;
	public bool stickyTooltip = true;
	public float tooltipDelay = 1f;
	public float mouseDragThreshold = 4f;
	public float mouseClickThreshold = 10f;
	public float touchDragThreshold = 40f;
	public float touchClickThreshold = 40f;
	public float rangeDistance = -1f;
	public string scrollAxisName = "Mouse ScrollWheel";
	public string verticalAxisName = "Vertical";
	public string horizontalAxisName = "Horizontal";
	public KeyCode submitKey0 = KeyCode.Return;
	public KeyCode submitKey1 = KeyCode.JoystickButton0;
	public KeyCode cancelKey0 = KeyCode.Escape;
	public KeyCode cancelKey1 = KeyCode.JoystickButton1;

	public static bool showTooltips = true;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static Vector3 lastWorldPosition = Vector3.zero;
	public static RaycastHit lastHit;
	public static UICamera current = null;
	public static Camera currentCamera = null;
	public static ControlScheme currentScheme = ControlScheme.Mouse;
	public static int currentTouchID = -1;
	public static KeyCode currentKey = KeyCode.None;
	public static MouseOrTouch currentTouch = null;
	public static bool inputHasFocus = false;
	public static GameObject genericEventHandler;
	public static GameObject fallThrough;
	public static bool isDragging = false;
	public static GameObject hoveredObject;

	public static Ray currentRay
	{
		get
		{
			return (currentCamera != null && currentTouch != null) ? currentCamera.ScreenPointToRay(currentTouch.pos) : new Ray();
		}
	}

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	public static GameObject selectedObject
	{
		get { return mCurrentSelection; }
		set
		{
			if (mCurrentSelection == value)
				return;
			if (mCurrentSelection != null)
				Notify(mCurrentSelection, "OnSelect", false);
			mCurrentSelection = value;
			if (mCurrentSelection != null)
				Notify(mCurrentSelection, "OnSelect", true);
		}
	}

	public static int touchCount
	{
		get
		{
			int count = 0;
			foreach (MouseOrTouch touch in mTouches.Values)
				if (touch.pressed != null)
					++count;
			foreach (MouseOrTouch mouse in mMouse)
				if (mouse.pressed != null)
					++count;
			return count;
		}
	}

	public static int dragCount
	{
		get
		{
			int count = 0;
			foreach (MouseOrTouch touch in mTouches.Values)
				if (touch.dragged != null)
					++count;
			foreach (MouseOrTouch mouse in mMouse)
				if (mouse.dragged != null)
					++count;
			return count;
		}
	}

	public static Camera mainCamera
	{
		get
		{
			UICamera mouse = eventHandler;
			return mouse != null ? mouse.cachedCamera : null;
		}
	}

	public static UICamera eventHandler
	{
		get
		{
			foreach (UICamera cam in list)
				if (cam != null && cam.enabled && NGUITools.GetActive(cam.gameObject))
					return cam;
			return null;
		}
	}

	public static bool IsPressed(GameObject go)
	{
		foreach (MouseOrTouch mouse in mMouse)
			if (mouse.pressed == go)
				return true;
		foreach (MouseOrTouch touch in mTouches.Values)
			if (touch.pressed == go)
				return true;
		return false;
	}

	/// <summary>
	/// This stub hit-tests nothing: it clears hoveredObject and returns false, while NGUI's
	/// UICamera casts into the scene and sets hoveredObject and lastHit from the hit.
	/// </summary>
	public static bool Raycast(Vector3 inPos)
	{
		hoveredObject = null;
		return false;
	}

	public static bool IsHighlighted(GameObject go) { return hoveredObject == go; }

	public static UICamera FindCameraForLayer(int layer)
	{
		int layerMask = 1 << layer;
		foreach (UICamera cam in list)
		{
			Camera uc = cam.cachedCamera;
			if (uc != null && (uc.cullingMask & layerMask) != 0)
				return cam;
		}
		return null;
	}

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (NGUITools.GetActive(go))
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
			if (genericEventHandler != null && genericEventHandler != go)
				genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static MouseOrTouch GetMouse(int button) { return mMouse[button]; }

	public static MouseOrTouch GetTouch(int id)
	{
		MouseOrTouch touch;
		if (id < 0)
			return GetMouse(-id - 1);
		if (!mTouches.TryGetValue(id, out touch))
		{
			touch = new MouseOrTouch();
			mTouches.Add(id, touch);
		}
		return touch;
	}

	public static void RemoveTouch(int id) { mTouches.Remove(id); }

	/// <summary>
	/// This stub has no Update, so mouse and touch state changes only through GetTouch and
	/// RemoveTouch, and no hover, press, click or drag messages are ever sent; NGUI's UICamera
	/// polls input every frame and raises these through Notify.
	/// </summary>
	void Awake()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			useMouse = false;
			useTouch = true;
		}
	}

	void OnEnable()
	{
		list.Add(this);
		list.Sort(delegate(UICamera a, UICamera b)
		{
			Camera ca = a.cachedCamera, cb = b.cachedCamera;
			float da = ca != null ? ca.depth : 0f, db = cb != null ? cb.depth : 0f;
			return db.CompareTo(da);
		});
	}

	void OnDisable() { list.Remove(this); }
}
