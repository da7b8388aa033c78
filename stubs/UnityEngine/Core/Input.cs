// Stand-in for UnityEngine.Input: key, mouse and touch state that the host sets with the Set* calls.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		BackQuote = 96,
		A = 97,
		D = 100,
		S = 115,
		W = 119,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Home = 278,
		End = 279,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325,
		JoystickButton0 = 330,
		JoystickButton1 = 331
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum DeviceOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		FaceUp,
		FaceDown
	}

	public enum IMECompositionMode
	{
		Auto,
		On,
		Off
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public struct AccelerationEvent
	{
		public Vector3 acceleration { get; set; }
		public float deltaTime { get; set; }
	}

	public sealed class Gyroscope
	{
		public bool enabled { get; set; }
		public Vector3 rotationRate { get; set; }
		public Quaternion attitude { get; set; }
	}

	public sealed class Compass
	{
		public bool enabled { get; set; }
		public float magneticHeading { get; set; }
		public float trueHeading { get; set; }
	}

	public sealed class Input
	{
		private static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
		private static readonly List<Touch> s_touches = new List<Touch>();
		private static readonly Gyroscope s_gyro = new Gyroscope();
		private static readonly Compass s_compass = new Compass();

		public static Vector3 mousePosition { get; set; }
		public static Vector2 mouseScrollDelta { get; set; }
		public static Vector3 acceleration { get; set; }
		public static string inputString { get; set; }
		public static bool mousePresent { get { return true; } }
		public static bool touchSupported { get { return false; } }
		public static bool isGyroAvailable { get { return false; } }
		public static bool simulateMouseWithTouches { get; set; }
		public static bool multiTouchEnabled { get; set; }
		public static bool compensateSensors { get; set; }
		public static bool eatKeyPressOnTextFieldFocus { get; set; }
		public static IMECompositionMode imeCompositionMode { get; set; }
		public static string compositionString { get { return ""; } }
		public static bool imeIsSelected { get { return false; } }
		public static Vector2 compositionCursorPos { get; set; }
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Unknown; } }
		public static Gyroscope gyro { get { return s_gyro; } }
		public static Compass compass { get { return s_compass; } }
		public static AccelerationEvent[] accelerationEvents { get { return new AccelerationEvent[0]; } }
		public static int accelerationEventCount { get { return 0; } }
		public static Touch[] touches { get { return s_touches.ToArray(); } }
		public static int touchCount { get { return s_touches.Count; } }

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && s_keys.Add(key))
				s_down.Add(key);
			else if (!pressed && s_keys.Remove(key))
				s_up.Add(key);
		}

		public static void SetAxis(string axisName, float value)
		{
			s_axes[axisName] = value;
		}

		public static void SetTouches(params Touch[] touches)
		{
			s_touches.Clear();
			s_touches.AddRange(touches);
		}

		internal static void EndFrame()
		{
			s_down.Clear();
			s_up.Clear();
			inputString = "";
		}

		/// <summary>
		/// Names are parsed as enum names ignoring case, so "space" or "a" work, but Unity names
		/// that contain a space, such as "left shift", give None. An unknown name then reads as not
		/// pressed, whereas Unity throws an ArgumentException.
		/// </summary>
		private static KeyCode Parse(string name)
		{
			KeyCode key;
			return System.Enum.TryParse(name, true, out key) ? key : KeyCode.None;
		}

		public static bool GetKey(KeyCode key)
		{
			return s_keys.Contains(key);
		}

		public static bool GetKey(string name)
		{
			return GetKey(Parse(name));
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_down.Contains(key);
		}

		public static bool GetKeyDown(string name)
		{
			return GetKeyDown(Parse(name));
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return s_up.Contains(key);
		}

		public static bool GetKeyUp(string name)
		{
			return GetKeyUp(Parse(name));
		}

		public static bool anyKey
		{
			get { return s_keys.Count > 0; }
		}

		public static bool anyKeyDown
		{
			get { return s_down.Count > 0; }
		}

		public static bool GetMouseButton(int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return GetKeyUp(KeyCode.Mouse0 + button);
		}

		/// <summary>
		/// An axis that was never set gives 0 in this stub, whereas Unity throws an
		/// ArgumentException for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float v;
			return s_axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		/// <summary>
		/// Rounds the stored value, so 0.6 gives 1 and 0.4 gives 0, whereas Unity returns the
		/// unsmoothed value, which stays fractional for a joystick.
		/// </summary>
		public static float GetAxisRaw(string axisName)
		{
			return Mathf.Round(GetAxis(axisName));
		}

		public static bool GetButton(string buttonName)
		{
			return GetAxis(buttonName) != 0f;
		}

		/// <summary>
		/// GetButtonDown and GetButtonUp always give false in this stub, even while GetButton is
		/// true, whereas Unity reports the frame the button changes.
		/// </summary>
		public static bool GetButtonDown(string buttonName)
		{
			return false;
		}

		public static bool GetButtonUp(string buttonName)
		{
			return false;
		}

		public static string[] GetJoystickNames()
		{
			return new string[0];
		}

		public static Touch GetTouch(int index)
		{
			return s_touches[index];
		}

		public static AccelerationEvent GetAccelerationEvent(int index)
		{
			return accelerationEvents[index];
		}

		public static void ResetInputAxes()
		{
			s_keys.Clear();
			s_axes.Clear();
		}
	}
}
