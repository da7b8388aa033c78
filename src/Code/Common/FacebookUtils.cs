using System.Runtime.InteropServices;
using UnityEngine;

namespace Facebook
{
	public static class FacebookEvent
	{
		/// <summary>
		/// These strings are sent verbatim as event names; spaces and case are part of the key.
		/// </summary>
		public const string LaunchedApp = "Launched App";				// 	Launched application after install
		public const string CreateRole = "CreateRole";
		public const string CompletedRegisteration = "Completed Registration";	//	Signed up for account
		public const string AchievedLevel = "Achieved Level";			//	Raised a character to an in-game level
		public const string UnlockedAchievement = "Unlocked Achievement";		//	Earned an in-game achievement
		public const string CompletedTutorial = "Completed Tutorial";		//	Completed the tutorial that most new players experience
		public const string InitiatedCheckout = "Initiated Checkout";		//	Began the checkout process to purchase premium coins
		public const string Purchased = "Purchased";					//	Purchased premium coins
		public const string PurchaseCancelled = "Purchase Cancelled";		//	Canceled a premium coin purchase
		public const string FirstTimePVP = "First Time PVP";
		public const string PVPFinished = "PVP-Finished";				//	Finished Battle	
	}

	public static class FacebookUtils
	{
		/// <summary>
		/// Native plugin name without prefix or extension; the library must ship with the build or
		/// calls throw DllNotFoundException.
		/// </summary>
		private const string DLL_NAME = "AngelicaMobile";

		[DllImport(DLL_NAME, EntryPoint = "FacebookTrackEvent")]
		public static extern void FacebookTrackEvent(string key);
	}
}
