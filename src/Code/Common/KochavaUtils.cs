using System.Runtime.InteropServices;

namespace Kochava
{
	public static class KochavaEvent
	{
		/// <summary>
		/// LaunchedApp keeps a space, unlike the other names here; the value is the event key, so
		/// match it exactly.
		/// </summary>
		public const string LaunchedApp = "Launched App";
		public const string UpdateStart = "UpdateStart";					//	Update start
		public const string UpdateFinished = "UpdateFinished";				//	Update finished
		public const string SDKInited = "SDKInited";						//  SDK init
		public const string SDKLogined = "SDKLogined";						//	SDK logined
		public const string ClickEnterGame = "ClickEnterGame";				//	Click Enter Game
		public const string EnterNameShow = "EnterNameShow";				//	Enter show
		public const string EnterNameSubmit = "EnterNameSubmit";			//	Submit name
		public const string EnterGame = "EnterGame";						//	Enter Scene
		public const string CreateRole = "CreateRole";						//	Create role
		public const string Tutorial1 = "Tutorial1";						//	First tutorial step
		public const string Tutorial2 = "Tutorial2";						//	Second tutorial step
		public const string Tutorial3 = "Tutorial3";						//	Third tutorial step
		public const string Tutorial4 = "Tutorial4";						//	Forth tutorial step
		public const string IAPRequest = "IAPRequest";						//	IAP request
		public const string IAPFinished = "IAPFinished";					//	IAP finished
		public const string IAPCanceled = "IAPCanceled";					//	IAP cancel
		public const string LevelAchieved = "LevelAchieved";				//	Level achieved
		public const string AchievementUnlocked = "AchievementUnlocked";	//	Achievement unlocked
	}

	public static class KochavaUtils
	{
		/// <summary>
		/// Same native library as FacebookUtils; it must export this entry point or the call throws
		/// EntryPointNotFoundException.
		/// </summary>
		private const string DLL_NAME = "AngelicaMobile";

		[DllImport(DLL_NAME, EntryPoint = "KochavaTrackEvent")]
		public static extern void KochavaTrackEvent(string key);
	}
}
