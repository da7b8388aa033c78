// Stand-in for UnityEngine.Application: paths set by the host, log callbacks, Quit and level loading.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Russian = 30,
		Spanish = 34,
		Unknown = 42
	}

	public enum ThreadPriority
	{
		Low = 0,
		BelowNormal = 1,
		Normal = 2,
		High = 4
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	[Flags]
	public enum UserAuthorization
	{
		WebCam = 1,
		Microphone = 2
	}

	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		private static LogCallback s_logCallback;
		private static LogCallback s_logCallbackThreaded;
		/// <summary>
		/// Unlike Unity's read-only, player-set dataPath, this one defaults to a Data folder under
		/// the working directory and can be set. persistentDataPath and streamingAssetsPath are
		/// derived from it only once.
		/// </summary>
		private static string s_dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Data");

		public static string dataPath
		{
			get { return s_dataPath; }
			set { s_dataPath = value; }
		}

		public static string persistentDataPath { get; set; }
		public static string streamingAssetsPath { get; set; }
		public static string temporaryCachePath { get; set; }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		public static bool isLoadingLevel { get { return false; } }
		/// <summary>
		/// Always LinuxPlayer whatever the host OS, whereas Unity reports the platform actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage { get; set; }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string unityVersion { get { return "4.7.2f1"; } }
		public static string absoluteURL { get { return ""; } }
		public static string srcValue { get { return ""; } }
		public static bool genuine { get { return false; } }
		public static bool genuineCheckAvailable { get { return false; } }
		public static bool webSecurityEnabled { get { return false; } }
		public static int streamedBytes { get { return 0; } }
		public static int levelCount { get { return 1; } }
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		public static ThreadPriority backgroundLoadingPriority { get; set; }

		static Application()
		{
			persistentDataPath = Path.Combine(s_dataPath, "Persistent");
			streamingAssetsPath = Path.Combine(s_dataPath, "StreamingAssets");
			temporaryCachePath = Path.Combine(Path.GetTempPath(), "UnityCache");
			systemLanguage = SystemLanguage.English;
			loadedLevelName = "";
			targetFrameRate = -1;
		}

		public static void RegisterLogCallback(LogCallback handler)
		{
			s_logCallback = handler;
		}

		public static void RegisterLogCallbackThreaded(LogCallback handler)
		{
			s_logCallbackThreaded = handler;
		}

		internal static void Dispatch(string condition, string stackTrace, LogType type)
		{
			Dispatch(s_logCallback, condition, stackTrace, type);
			Dispatch(s_logCallbackThreaded, condition, stackTrace, type);
		}

		private static void Dispatch(LogCallback handler, string condition, string stackTrace, LogType type)
		{
			try
			{
				if (handler != null)
					handler(condition, stackTrace, type);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Exception in log callback: " + e);
			}
		}

		public static void Quit()
		{
			PlayerLoop.QuitRequested = true;
		}

		public static void CancelQuit()
		{
			PlayerLoop.QuitRequested = false;
		}

		/// <summary>
		/// Only unloads through PlayerLoop and records the name; the index overload records only
		/// the index. Unity loads the scene and updates both loadedLevel and loadedLevelName.
		/// </summary>
		public static void LoadLevel(string name)
		{
			PlayerLoop.UnloadScene();
			loadedLevelName = name;
		}

		public static void LoadLevel(int index)
		{
			PlayerLoop.UnloadScene();
			loadedLevel = index;
		}

		public static void LoadLevelAdditive(string name)
		{
			loadedLevelName = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return new AsyncOperation();
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			LoadLevelAdditive(name);
			return new AsyncOperation();
		}

		public static bool CanStreamedLevelBeLoaded(string levelName)
		{
			return true;
		}

		public static float GetStreamProgressForLevel(string levelName)
		{
			return 1f;
		}

		/// <summary>
		/// Writes nothing, unlike Unity, which saves a screenshot file. OpenURL below likewise
		/// opens nothing.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
		}

		public static void OpenURL(string url)
		{
		}

		public static bool HasProLicense()
		{
			return false;
		}

		public static bool HasUserAuthorization(UserAuthorization mode)
		{
			return false;
		}

		public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
		{
			return new AsyncOperation();
		}
	}
}
