/*
 * Drives an Android in-game program update through a native platform SDK class reached over
 * AndroidJavaClass, using one lazily created singleton component that receives the SDK's replies
 * as XML strings. Each reply handler parses its XML and forwards the fields to a single delegate
 * slot, which the coroutines fill with closures before waiting and clear afterwards.
 * UpdateCoroutine checks for an update with a timeout, asks the player for a style, starts the
 * matching SDK download, then shows progress until a failure. PopYYBCoroutine skips the check and
 * the choice and starts the PopYYB-style download at once.
 */
using UnityEngine;
using System.Collections;
using System.Security;

public class ProgramUpdateYYB : MonoBehaviour
{
	/// <summary>
	/// Created by Init on first use; every static entry point calls Init so callbacks have a live
	/// component to reach.
	/// </summary>
	private static ProgramUpdateYYB ms_instance;
	/// <summary>
	/// Set before the GameObject is built, so Init creates at most one instance for the whole run.
	/// </summary>
	private static bool ms_bInited = false;
	
	/// <summary>
	/// Each delegate field holds one subscriber, and assignment replaces it, so only the coroutine
	/// that assigned last receives that kind of reply.
	/// </summary>
	private delegate void OnCheckNeedUpdateInfoDelegate(long newApkSize, string newFeature, long patchSize, int status, string updateDownloadUrl, int updateMethod);
	private OnCheckNeedUpdateInfoDelegate m_OnCheckNeedUpdateInfoEvent;

	private delegate void OnDownloadAppProgressChangedDelegate(long receiveDataLen, long totalDataLen);
	private OnDownloadAppProgressChangedDelegate m_OnDownloadAppProgressChangedEvent;

	private delegate void OnDownloadAppStateChangedDelegate(int state, int errorCode, string errorMsg);
	private OnDownloadAppStateChangedDelegate m_OnDownloadAppStateChangedEvent;

	private delegate void OnDownloadYYBProgressChangedDelegate(string url, long receiveDataLen, long totalDataLen);
	private OnDownloadYYBProgressChangedDelegate m_OnDownloadYYBProgressChangedEvent;

	private delegate void OnDownloadYYBStateChangedDelegate(string url, int state, int errorCode, string errorMsg);
	private OnDownloadYYBStateChangedDelegate m_OnDownloadYYBStateChangedEvent;

	
	/// <summary>
	/// Calls Init on every read, so the instance exists by the time it is returned.
	/// </summary>
	public static ProgramUpdateYYB Instance
	{
		get
		{
			Init();
			return ms_instance;
		}
	}
	
	/// <summary>
	/// Names the GameObject ProgramUpdateYYB; the object is not marked to survive scene loads here.
	/// </summary>
	private static void Init()
	{
		if (!ms_bInited)
		{
			ms_bInited = true;
			var go = new GameObject("ProgramUpdateYYB");
			ms_instance = go.AddComponent<ProgramUpdateYYB>();
		}
	}
	
	/// <summary>
	/// Only requests the check; the answer arrives later through OnCheckNeedUpdateInfo.
	/// </summary>
	public static void CheckNeedUpdate()
	{
		Init();

		Debug.Log("CheckNeedUpdate");
		var wgPlatform = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform");
		wgPlatform.CallStatic("WGCheckNeedUpdate");
	}

	/// <summary>
	/// Passes false to the same SDK method StartSaveUpdate uses; the bool is the only difference
	/// between the two entry points.
	/// </summary>
	public static void StartCommonUpdate()
	{
		Init();

		Debug.Log("StartCommonUpdate");
		var wgPlatform = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform");
		wgPlatform.CallStatic("WGStartSaveUpdate", false);
	}
	
	public static void StartSaveUpdate()
	{
		Init();
		
		Debug.Log("StartSaveUpdate");
		var wgPlatform = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform");
		wgPlatform.CallStatic("WGStartSaveUpdate", true);
	}

	/// <summary>
	/// Reads all six tags before invoking anything, so a missing tag (SearchForChildByTag gives
	/// null) or non-numeric text throws, and the handler is not called.
	/// </summary>
	private void OnCheckNeedUpdateInfo(string paramXml)
	{
		Debug.Log("OnCheckNeedUpdateInfo: " + paramXml);

		var root = SecurityXml.FromString(paramXml);
		long newApkSize = System.Convert.ToInt64(root.SearchForChildByTag("newApkSize").Text);
		string newFeature = root.SearchForChildByTag("newFeature").Text;
		long patchSize = System.Convert.ToInt64(root.SearchForChildByTag("patchSize").Text);
		int status = System.Convert.ToInt32(root.SearchForChildByTag("status").Text);
		string updateDownloadUrl = root.SearchForChildByTag("updateDownloadUrl").Text;
		int updateMethod = System.Convert.ToInt32(root.SearchForChildByTag("updateMethod").Text);

		if (m_OnCheckNeedUpdateInfoEvent != null)
		{
			m_OnCheckNeedUpdateInfoEvent(newApkSize, newFeature, patchSize, status, updateDownloadUrl, updateMethod);
		}
	}

	#region constants
	/// <summary>
	/// The status and method groups reuse the values 0 to 2, so a number only makes sense next to
	/// the field it came from; this file compares only against UpdateMethod_NoUpdate.
	/// </summary>
	private enum TMSelfUpdateSDKUpdateInfo
	{
		STATUS_OK = 0,
		STATUS_CHECKUPDATE_FAILURE = 1,
		STATUS_CHECKUPDATE_RESPONSE_IS_NULL = 2,
		
		UpdateMethod_NoUpdate = 0,
		UpdateMethod_Normal = 1,
		UpdateMethod_ByPatch = 2
	}
	#endregion

	/// <summary>
	/// As an iterator it does nothing until enumerated; the caller reads result.value_0 afterwards
	/// to learn whether a reply arrived in time.
	/// </summary>
	private IEnumerable CheckNeedUpdateCoroutine(float timeout, ReturnTuple<bool, long, string, long, int, string, int> result)
	{
		// Stays false on timeout, so callers can tell a timeout apart from a real reply whose
		// values are all zero.
		result.value_0 = false;
		
		CheckNeedUpdate();

		bool bHasResult = false;
		// The closure writes straight into the shared result object and raises a local flag that
		// the loop below polls once per frame.
		m_OnCheckNeedUpdateInfoEvent = delegate(long newApkSize, string newFeature, long patchSize, int status, string updateDownloadUrl, int updateMethod) {
			result.value_1 = newApkSize;
			result.value_2 = newFeature;
			result.value_3 = patchSize;
			result.value_4 = status;
			result.value_5 = updateDownloadUrl;
			result.value_6 = updateMethod;
			bHasResult = true;
		};
		
		// Real time is not affected by Time.timeScale, so a paused or slowed game still times out;
		// with timeout 10 the loop gives up once more than 10 seconds have passed.
		float startTime = Time.realtimeSinceStartup;
		while (!bHasResult)
		{
			if (Time.realtimeSinceStartup - startTime > timeout)
			{
				// Clearing the slot makes a reply that arrives after the timeout get parsed and
				// logged but go nowhere.
				m_OnCheckNeedUpdateInfoEvent = null;
				yield break;
			}
			yield return null;
		}
		
		result.value_0 = true;
	}

	/// <summary>
	/// Carries the byte counts of the game installer download; the fields are forwarded unchanged
	/// to whichever handler ShowProgressCoroutine installed.
	/// </summary>
	private void OnDownloadAppProgressChanged(string paramXml)
	{
		Debug.Log("OnDownloadAppProgressChanged: " + paramXml);

		var root = SecurityXml.FromString(paramXml);
		long receiveDataLen = System.Convert.ToInt64(root.SearchForChildByTag("receiveDataLen").Text);
		long totalDataLen = System.Convert.ToInt64(root.SearchForChildByTag("totalDataLen").Text);

		if (m_OnDownloadAppProgressChangedEvent != null)
		{
			m_OnDownloadAppProgressChangedEvent(receiveDataLen, totalDataLen);
		}
	}

	#region constants
	/// <summary>
	/// The task-state values 1 to 6 and the install-check values 0 to 2 overlap; only FAILED (5)
	/// and SUCCEED (4) are compared in this file.
	/// </summary>
	private enum TMAssistantDownloadSDKTaskState
	{
		DownloadSDKTaskState_WAITING				= 1,	///< 添加任务到队列，尚未开始下载。
		DownloadSDKTaskState_DOWNLOADING			= 2,	///< 任务正在下载。	
		DownloadSDKTaskState_PAUSED					= 3,	///< 任务已经暂停下载。
		DownloadSDKTaskState_SUCCEED				= 4,	///< 任务已经下载成功。
		DownloadSDKTaskState_FAILED					= 5,	///< 任务已经下载失败。	
		DownloadSDKTaskState_DELETE					= 6,	///< 任务已被删除。
		
		ALREADY_INSTALLED							= 0,	///< 已安装应用宝
		UN_INSTALLED								= 1,	///< 未安装安应用宝或者应用宝版本过低
		LOWWER_VERSION_INSTALLED					= 2,	///< 已安装的应用宝低于我们指定的最低支持版本
	}

	/// <summary>
	/// Used only for the InGame style, where failure is 2 and success is 0, unlike the PopYYB
	/// numbering above.
	/// </summary>
	private enum TMSelfUpdateTaskState
	{
		SelfUpdateSDKTaskState_SUCCESS			= 0,//任务成功
		SelfUpdateSDKTaskState_DOWNLOADING		= 1,//正在下载
		SelfUpdateSDKTaskState_FAIURE			= 2,//任务失败
	}
	#endregion
	
	/// <summary>
	/// The same state field is read against different enums depending on the style the progress
	/// handler was built for.
	/// </summary>
	private void OnDownloadAppStateChanged(string paramXml)
	{
		Debug.Log("OnDownloadAppStateChanged: " + paramXml);
		
		var root = SecurityXml.FromString(paramXml);
		int state = System.Convert.ToInt32(root.SearchForChildByTag("state").Text);
		int errorCode = System.Convert.ToInt32(root.SearchForChildByTag("errorCode").Text);
		string errorMsg = root.SearchForChildByTag("errorMsg").Text;

		if (m_OnDownloadAppStateChangedEvent != null)
		{
			m_OnDownloadAppStateChangedEvent(state, errorCode, errorMsg);
		}
	}

	/// <summary>
	/// Progress for the second download kind, keyed by URL; the URL is passed on but ignored by the
	/// handler in this file.
	/// </summary>
	private void OnDownloadYYBProgressChanged(string paramXml)
	{
		Debug.Log("OnDownloadYYBProgressChanged: " + paramXml);
		
		var root = SecurityXml.FromString(paramXml);
		string url = root.SearchForChildByTag("url").Text;
		long receiveDataLen = System.Convert.ToInt64(root.SearchForChildByTag("receiveDataLen").Text);
		long totalDataLen = System.Convert.ToInt64(root.SearchForChildByTag("totalDataLen").Text);
		
		if (m_OnDownloadYYBProgressChangedEvent != null)
		{
			m_OnDownloadYYBProgressChangedEvent(url, receiveDataLen, totalDataLen);
		}
	}

	private void OnDownloadYYBStateChanged(string paramXml)
	{
		Debug.Log("OnDownloadYYBStateChanged: " + paramXml);

		var root = SecurityXml.FromString(paramXml);
		string url = root.SearchForChildByTag("url").Text;
		int state = System.Convert.ToInt32(root.SearchForChildByTag("state").Text);
		int errorCode = System.Convert.ToInt32(root.SearchForChildByTag("errorCode").Text);
		string errorMsg = root.SearchForChildByTag("errorMsg").Text;
		
		if (m_OnDownloadYYBStateChangedEvent != null)
		{
			m_OnDownloadYYBStateChangedEvent(url, state, errorCode, errorMsg);
		}
	}

	/// <summary>
	/// Static wrapper so callers need not touch the instance; it forwards every yielded item,
	/// keeping the caller's coroutine in control of the frames.
	/// </summary>
	public static IEnumerable UpdateCoroutine(ProgramUpdate.VersionParam versionParam, UIPanelUpdate updatePanel, ReturnTuple<ProgramUpdate.ProgramsUpdateRetcode> result)
	{
		Debug.Log("UpdateCoroutine");
		ProgramUpdateYYB self = ProgramUpdateYYB.Instance;
		foreach (var item in self.UpdateCoroutineInner(versionParam, updatePanel, result)) yield return item;
		// Runs only if the inner sequence is enumerated to its end, clearing any closures left
		// from this run.
		self.CleanupCallbacks();
	}		

	private void CleanupCallbacks()
	{		
		m_OnCheckNeedUpdateInfoEvent = null;
		m_OnDownloadAppProgressChangedEvent = null;
		m_OnDownloadAppStateChangedEvent = null;
		m_OnDownloadYYBProgressChangedEvent = null;
		m_OnDownloadYYBStateChangedEvent = null;
	}

	/// <summary>
	/// Divides by 1024 until the value is below 1024 or the last unit is reached: 1536 gives 1.5
	/// KB, 500 gives 500.0 B, and 2048 GB stays 2048.0 GB.
	/// </summary>
	private static string FormatFileSize(long size)
	{
		string[] unit = new string[] { "B", "KB", "MB", "GB" };
		double newSize = size;
		int unitIndex = 0;
		for (; newSize >= 1024 && unitIndex + 1 < unit.Length; ++unitIndex, newSize /= 1024);
		return string.Format("{0:0.0} {1}", newSize, unit[unitIndex]);
	}	
	/// <summary>
	/// Example: 524288 and 1048576 give "512.0 KB/1.0 MB".
	/// </summary>
	private static string FormatProgressSize(long currentSize, long totalSize)
	{
		return FormatFileSize(currentSize) + "/" + FormatFileSize(totalSize); 
	}

	/// <summary>
	/// Starts as NotSuccess; only a declined wireless confirmation or an unknown style changes it
	/// to Fail, and no path in this file sets success.
	/// </summary>
	private IEnumerable UpdateCoroutineInner(ProgramUpdate.VersionParam versionParam, UIPanelUpdate updatePanel, ReturnTuple<ProgramUpdate.ProgramsUpdateRetcode> result)
	{
		result.value_0 = ProgramUpdate.ProgramsUpdateRetcode.NotSuccess;

		var stringTable = GameUpdateManager.Instance.StringTable;
		
		ReturnTuple<bool, long, string, long, int, string, int> checkNeedUpdateResult = new ReturnTuple<bool, long, string, long, int, string, int>();
		// Waits at most 10 seconds for the SDK reply.
		foreach (var item in CheckNeedUpdateCoroutine(10f, checkNeedUpdateResult)) yield return item;
		if (!checkNeedUpdateResult.value_0)
		{
			Debug.LogWarning("CheckNeedUpdate timeout");
			foreach (var item in UpdateMessageBox.Pop(GameUpdateManager.Instance.GetString("update failed"), UpdateMessageBox.MessageBoxType.None)) yield return item;
			// A wait of float.MaxValue seconds never ends in practice, so the message box stays
			// the last state and the code below is not reached while this runs.
			yield return new WaitForSeconds(float.MaxValue);
		}
		Debug.Log("CheckNeedUpdate success");

		int updateMethod = checkNeedUpdateResult.value_6;
		// Only the method field decides whether to go on; status, sizes and URL are read back but
		// not used here.
		if (updateMethod == (int)TMSelfUpdateSDKUpdateInfo.UpdateMethod_NoUpdate)
		{
			Debug.LogWarning("No Update Available");
			foreach (var item in UpdateMessageBox.Pop(GameUpdateManager.Instance.GetString("no update available"), UpdateMessageBox.MessageBoxType.None)) yield return item;
			yield return new WaitForSeconds(float.MaxValue);
		}		

		ReturnTuple<UpdateChooseBox.YYBUpdateStyle> chooseYYBUpdateStyleResult = new ReturnTuple<UpdateChooseBox.YYBUpdateStyle>();		
		foreach (var item in UpdateChooseBox.ChooseYYBUpdateStyle(chooseYYBUpdateStyleResult)) yield return item;
		
		// Only the InGame style asks the player to confirm downloading over a wireless connection.
		if (chooseYYBUpdateStyleResult.value_0 == UpdateChooseBox.YYBUpdateStyle.InGame)
		{
			ReturnTuple<bool> confirmWirelessDownloadingResult = new ReturnTuple<bool>();				
			foreach (var item in GameUpdateManager.Instance.ConfirmWirelessDownloading(confirmWirelessDownloadingResult)) yield return item;
			if (!confirmWirelessDownloadingResult.value_0)
			{
				result.value_0 = ProgramUpdate.ProgramsUpdateRetcode.Fail;
				yield break;
			}
		}
		
		var updateStyle = chooseYYBUpdateStyleResult.value_0;
		// PopYYB starts the SDK call with true, InGame with false; a style that is neither ends
		// with Fail and starts nothing.
		if (updateStyle == UpdateChooseBox.YYBUpdateStyle.PopYYB)
		{
			StartSaveUpdate();
		}
		else if (updateStyle == UpdateChooseBox.YYBUpdateStyle.InGame)
		{
			StartCommonUpdate();
		}
		else
		{
			result.value_0 = ProgramUpdate.ProgramsUpdateRetcode.Fail;
			yield break;
		}

		foreach (var item in ShowProgressCoroutine(updateStyle, versionParam, updatePanel, result)) yield return item;
	}

	/// <summary>
	/// Installs all four handlers and then waits; success callbacks only update the panel, so the
	/// wait ends only when a failure callback sets bFailed.
	/// </summary>
	private IEnumerable ShowProgressCoroutine(UpdateChooseBox.YYBUpdateStyle updateStyle, ProgramUpdate.VersionParam versionParam, UIPanelUpdate updatePanel, ReturnTuple<ProgramUpdate.ProgramsUpdateRetcode> result)
	{
		updatePanel.sub_statusText.text = GameUpdateManager.Instance.GetString("preparing to update");
		
		bool bFailed = false;
		string failMsg = string.Empty;
		
		m_OnDownloadAppStateChangedEvent = delegate(int state, int errorCode, string errorMsg) {
			// The failed state depends on style: PopYYB treats 5 as failure, InGame treats 2, so
			// the same number can mean different things.
			if ((updateStyle == UpdateChooseBox.YYBUpdateStyle.PopYYB && state == (int)TMAssistantDownloadSDKTaskState.DownloadSDKTaskState_FAILED) ||
				(updateStyle == UpdateChooseBox.YYBUpdateStyle.InGame && state == (int)TMSelfUpdateTaskState.SelfUpdateSDKTaskState_FAIURE))
			{
				Debug.LogWarning(string.Format("DownloadApp failed, state={0}, errorCode={1}, errorMsg={2}", state, errorCode, errorMsg));
				// Dropping all handlers first means progress events arriving after the failure no
				// longer overwrite the panel.
				CleanupCallbacks();
				failMsg = string.Format(GameUpdateManager.Instance.GetString("download error: {0}"), errorMsg);
				bFailed = true;
			}
			else if ((updateStyle == UpdateChooseBox.YYBUpdateStyle.PopYYB && state == (int)TMAssistantDownloadSDKTaskState.DownloadSDKTaskState_SUCCEED) ||
				     (updateStyle == UpdateChooseBox.YYBUpdateStyle.InGame && state == (int)TMSelfUpdateTaskState.SelfUpdateSDKTaskState_SUCCESS))
			{
				updatePanel.sub_statusText.text = GameUpdateManager.Instance.GetString("waiting for finish install");
				updatePanel.sub_progress.value = 1f;
				updatePanel.sub_progressText.text = string.Empty;
			}
		};

		m_OnDownloadAppProgressChangedEvent = delegate(long receiveDataLen, long totalDataLen) {
			updatePanel.sub_statusText.text = GameUpdateManager.Instance.GetString("downloading installer");
			// Mathf.Max keeps the divisor at least 1, so a total of 0 shows 0 instead of dividing
			// by zero; 512 of 1024 shows 0.5.
			updatePanel.sub_progress.value = (float)receiveDataLen / Mathf.Max(totalDataLen, 1f);
			updatePanel.sub_progressText.text = FormatProgressSize(receiveDataLen, totalDataLen);
		};
		
		// Uses only the PopYYB task-state numbering whatever style was chosen.
		m_OnDownloadYYBStateChangedEvent = delegate(string url, int state, int errorCode, string errorMsg) {
			if (state == (int)TMAssistantDownloadSDKTaskState.DownloadSDKTaskState_FAILED)
			{
				Debug.LogWarning(string.Format("DownloadYYB failed, state={0}, errorCode={1}, errorMsg={2}", state, errorCode, errorMsg));
				CleanupCallbacks();
				failMsg = string.Format(GameUpdateManager.Instance.GetString("download error: {0}"), errorMsg);
				bFailed = true;
			}
			else if (state == (int)TMAssistantDownloadSDKTaskState.DownloadSDKTaskState_SUCCEED)
			{
				updatePanel.sub_statusText.text = GameUpdateManager.Instance.GetString("waiting for finish install");
				updatePanel.sub_progress.value = 1f;
				updatePanel.sub_progressText.text = string.Empty;
			}
		};
		
		m_OnDownloadYYBProgressChangedEvent = delegate(string url, long receiveDataLen, long totalDataLen) {
			updatePanel.sub_statusText.text = GameUpdateManager.Instance.GetString("downloading yyb");
			updatePanel.sub_progress.value = (float)receiveDataLen / Mathf.Max(totalDataLen, 1f);
			updatePanel.sub_progressText.text = FormatProgressSize(receiveDataLen, totalDataLen);
		};
		
		while (!bFailed)
		{
			yield return null;
		}
		
		// Shows the SDK error text if a handler set one, otherwise the generic update failed
		// message.
		foreach (var item in UpdateMessageBox.Pop(!string.IsNullOrEmpty(failMsg) ? failMsg : GameUpdateManager.Instance.GetString("update failed"), UpdateMessageBox.MessageBoxType.None)) yield return item;
		yield return new WaitForSeconds(float.MaxValue);
	}

	public static IEnumerable PopYYBCoroutine(ProgramUpdate.VersionParam versionParam, UIPanelUpdate updatePanel, ReturnTuple<ProgramUpdate.ProgramsUpdateRetcode> result)
	{
		Debug.Log("PopYYBCoroutine");		
		ProgramUpdateYYB self = ProgramUpdateYYB.Instance;
		foreach (var item in self.PopYYBCoroutineInner(versionParam, updatePanel, result)) yield return item;
		self.CleanupCallbacks();
	}

	/// <summary>
	/// Unlike UpdateCoroutineInner it does no update check, timeout or style choice.
	/// </summary>
	private IEnumerable PopYYBCoroutineInner(ProgramUpdate.VersionParam versionParam, UIPanelUpdate updatePanel, ReturnTuple<ProgramUpdate.ProgramsUpdateRetcode> result)
	{
		result.value_0 = ProgramUpdate.ProgramsUpdateRetcode.NotSuccess;

		StartSaveUpdate();
		foreach (var item in ShowProgressCoroutine(UpdateChooseBox.YYBUpdateStyle.PopYYB, versionParam, updatePanel, result)) yield return item;			
	}
}
