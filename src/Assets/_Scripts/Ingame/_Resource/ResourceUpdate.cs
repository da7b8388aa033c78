/*
 * Drives resource patching as a coroutine. It fills a Patcher.PatcherConfig from the platform XML
 * configs, the language string table and version info, and hands it to the Patcher singleton. It
 * then runs the stages in order: OBB validation or download on Google Play builds, the pack-server
 * update, resource initialisation and, unless skipped, the expansion-pack and automatic updates.
 * Each stage goes through RunPatcherStage, which starts the patcher call and polls it every frame
 * while mirroring progress on the update panel. A stage that ends without OK is retried after
 * WaitForInput sees a tap, and the dialog is destroyed once every stage passes.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using PatcherSpace;

using System.Security;
using MessageBoxType = UpdateMessageBox.MessageBoxType;

public static class ResourceUpdate
{
	/// <summary>
	/// Divides a byte count by 1024 until it is below 1024 or the largest unit is reached, keeping
	/// one decimal. For example, 1536 gives "1.5 KB" and 3221225472 gives "3.0 GB", while 2048 GB
	/// stays in GB as "2048.0 GB".
	/// </summary>
	private static string FormatFileSize(long size) 
	{
		string[] units = { "B", "KB", "MB", "GB" };
		double toConvert = size;
		int index = 0;
		
		// The index + 1 bound stops at the last unit, so units[index] never runs past "GB".
		for (; toConvert >= 1024.0 && index + 1 < units.Length; index++, toConvert /= 1024.0)
		{ }

		return string.Format("{0:0.0} {1}", toConvert, units[index]);
	}

	public static IEnumerable ShowMaintenanceInfo(UIPanelUpdate updatePanel, ProgramUpdate.MaintenanceInfo maintenanceInfo)
	{
		yield break;
	}

	/// <summary>
	/// Callers iterate this as a coroutine. result is shared with RunPatcherStage, which sets
	/// result.value_0 for each stage, so at the end it reflects the last stage run. updatePanel
	/// must be non-null because its widgets are written before any stage starts.
	/// </summary>
	public static IEnumerable UpdateCoroutine(UIPanelUpdate updatePanel, bool bSkipResourceUpdate, ReturnTuple<bool> result)
	{
		Patcher.PatcherConfig config = new Patcher.PatcherConfig();
		config.minimumVersion = GameUpdateManager.Instance.MinimumResourceVersion;

		config.resourcePath = EntryPointParam.AssetsPath;
		config.previewPath = AFileWrapper.PreviewDir;
		// Loads patcher/stringtable_ plus the cached language short string, so a short string "en"
		// loads patcher/stringtable_en. A missing asset yields empty content.
		TextAsset stringtableAsset = Resources.Load(string.Format("patcher/stringtable_{0}", ECLanguage.CachedLangShortString()), 
			typeof(TextAsset)) as TextAsset;
		string stringTableContent = !stringtableAsset ? String.Empty : stringtableAsset.text;
		// The table handed to the patcher always starts with the U+FEFF byte-order mark, which is
		// prepended when absent. Empty content therefore becomes just the mark.
		if (stringTableContent.Length == 0 || stringTableContent[0] != 0xFEFF) {
			stringTableContent = '\xFEFF' + stringTableContent;
		}
		
		SecurityElement configXml = PlatformConfig.GetResourceUpdateConfig();
		
		config.resBaseVersion = LoadResBaseVersion();
		config.resBaseCanDowngrade = ProgramUpdate.GetResBaseCanDowngrade();
		config.resBasePath = EntryPoint.Instance.BaseAssetsPath;
		config.cachePath = EntryPointParam.AssetsPath + "/cache";
		config.stringTableContent = stringTableContent;

		// Each of these attributes must exist in the resource-update config.
		// SecurityElement.Attributes returns null for a missing key, and ToString on that null
		// throws out of the coroutine.
		config.packprefix = configXml.Attributes["packprefix"].ToString();
		config.packext = configXml.Attributes["packext"].ToString();
		config.project = configXml.Attributes["project"].ToString();
		config.address = configXml.Attributes["address"].ToString();
		config.backup_address = configXml.Attributes["backup_address"].ToString();
		// DirClient returns null until it has received its directory info, so an empty version
		// list is passed instead.
		config.newVersionFromDirInfo = (GNET.DirClient.GetInstance().GetVersionList() ?? string.Empty);
		config.previewSwitch = ProgramUpdate.GetPreviewSwitch();
		config.isEvaluation = EntryPoint.Instance.IsEvaluation();

		// Pack-server and OBB settings are optional. Without their config element, the matching
		// update flag and addresses are not set here.
		SecurityElement packXml = PlatformConfig.GetPackConfig();
		if (packXml != null)
		{
			config.packUpdate = true;

			config.pack_address = packXml.Attributes["address"].ToString();
			config.pack_backup_address = packXml.Attributes["backup_address"].ToString();
			config.pack_backup_ip = packXml.Attributes["backup_ip"].ToString();
			config.pack_res_md5 = packXml.Attributes["resource_md5"].ToString();
			config.pack_eval_res_md5 = packXml.Attributes["evaluation_resource_md5"].ToString();
			// Version attributes go through LoadVersionInfo, so an empty, non-numeric or
			// non-positive value becomes an invalid VersionInfo rather than throwing.
			config.pack_res_ver = LoadVersionInfo(packXml.Attributes["resource_version"].ToString());
			config.pack_eval_res_ver = LoadVersionInfo(packXml.Attributes["evaluation_resource_version"].ToString());
		}
		
		bool obbClient = ProgramUpdate.IsGooglePlayAPK();
		
		SecurityElement obbXml = PlatformConfig.GetObbConfig();
		if (obbXml != null)
		{
			config.obbUpdate = true;
			// GetDirectoryName drops the last path segment before the replace. For a
			// persistentDataPath of /storage/emulated/0/Android/data/pkg/files, this yields
			// /storage/emulated/0/Android/obb/pkg.
			config.obb_local_path = Path.GetDirectoryName(Application.persistentDataPath).Replace("/data/", "/obb/");
			config.pubkey = obbXml.Attributes["pubkey"].ToString();
			config.obb_address = obbXml.Attributes["address"].ToString();
			config.obb_backup_address = obbXml.Attributes["backup_address"].ToString();
			config.obb_backup_ip = obbXml.Attributes["backup_ip"].ToString();
		}

		Patcher patcher = Patcher.instance();
		
		// setup receives the filled config before any stage runs. RunPatcherStage later fetches
		// this same singleton to poll busy state and progress.
		patcher.setup(config, EntryPoint.GetResBaseRelativePath());
		updatePanel.sub_progress.value = 0;
		updatePanel.sub_statusText.text = string.Empty;
		updatePanel.sub_progressText.text = string.Empty;
		updatePanel.gameObject.SetActive(true);
		
		ExpansionPackManager.Instance.Touch();
		
		Patcher.ErrorCode result_coor = Patcher.ErrorCode.OK;

		Debug.Log("Start update stages");

		// Repeats while the patcher reports Restart, and acts only on Google Play builds that also
		// have an OBB config. When activation is needed, an existing file is validated and then
		// unpacked if valid or deleted if not, and a missing file is downloaded. When activation
		// is not needed, the OBB files are deleted.
		do
		{
			Debug.LogWarning("IsGooglePlayAPK = " + obbClient);
			if (obbClient && config.obbUpdate)
			{
				Debug.LogWarning("Need to do OBB in C#");
				if (patcher.needActiveOBB())
				{
					if (patcher.isOBBFileEixst())
					{
						Debug.LogWarning("Valid the OBB file");
						foreach (object item in RunPatcherStage(updatePanel, () => patcher.validateXAPKZipFiles((e) => { Debug.LogException(e); }), result))
							yield return item;
						
						if (patcher.getObbErrorCode() == Patcher.OBBErrorCode.OBBErrorCode_Valid)
						{
							Debug.LogWarning("The OBB file is Valid");
							foreach (object item in RunPatcherStage(updatePanel, () => patcher.uncompressXAPKZipFile((e) => { Debug.LogException(e); }), result))
								yield return item;
							// This break leaves the do-while directly, so the Restart condition is
							// not checked after a successful unpack.
							break;
						}
						else
						{
							Debug.LogWarning("The OBB file is not valid, try to delete those files");
							patcher.deleteObbFile();
						}
					}
					else
					{
						Debug.LogWarning("UploadLog STR_OBB_UPDATE_START");
						BiLogUploader.UploadLog("10022");
						// With no public key configured, the OBB comes from the CDN; otherwise it
						// comes from Google.
						if (System.String.IsNullOrEmpty(config.pubkey))
						{
							Debug.LogWarning("Need to download OBB file from CDN");
							foreach (object item in RunPatcherStage(updatePanel, () => patcher.startObbCDNDownload((e) => { Debug.LogException(e); }), result))
								yield return item;
						}
						else
						{
							Debug.LogWarning("Need to download OBB file from GOOGLE");
							foreach (object item in RunPatcherStage(updatePanel, () => patcher.startObbDownload((e) => { Debug.LogException(e); }), result))
								yield return item;
						}
						Debug.LogWarning("UploadLog STR_OBB_UPDATE_END");
						BiLogUploader.UploadLog("10023");
					}
					if (patcher.getErrorCode() != Patcher.ErrorCode.OK)
					{
						Debug.LogWarning("Finish Download OBB " + patcher.getErrorCode());
					}
					else
					{
						Debug.LogWarning("UploadLog STR_OBB_UPDATE_SUCCEED");
						BiLogUploader.UploadLog("10024");
					}
				}
				else
				{
					Debug.LogWarning("The OBB file is not exsit, try to delete those files");
					patcher.deleteObbFile();
				}
			}

		} while (patcher.getErrorCode() == Patcher.ErrorCode.Restart);

		// The pack update repeats until it returns OK, waiting for a tap between attempts. Codes
		// other than OK, Cancel and Restart park the coroutine inside RunPatcherStage behind its
		// failure box, so in practice this retry prompt follows Cancel or Restart.
		while (config.packUpdate)
		{
			// "update from pack server"
			foreach (object item in RunPatcherStage(updatePanel, () => patcher.startPackUpdate((e) => { Debug.LogException(e); }), result))
				yield return item;
			result_coor = patcher.getErrorCode();
			if (result_coor != Patcher.ErrorCode.OK)
			{
				foreach (object item in WaitForInput(updatePanel))
					yield return item;
			}
			else
			{
				break;
			}
		}
			
		Debug.LogWarning("packUpdate finished");

		// Resource initialisation always runs and retries the same way, with BI log uploads
		// bracketing each attempt.
		while (true)
		{
			Debug.LogWarning("UploadLog STR_PACK_UPDATE_START 111");
			BiLogUploader.UploadLog("10025");
			foreach (object item in RunPatcherStage(updatePanel, () => patcher.startInitResource((e) => { Debug.LogException(e); }), result))
				yield return item;
			Debug.LogWarning("UploadLog STR_PACK_UPDATE_END 111");
			BiLogUploader.UploadLog("10026");
			result_coor = patcher.getErrorCode();
			if (result_coor == Patcher.ErrorCode.OK)
			{
				break;
			}

			foreach (object item in WaitForInput(updatePanel))
				yield return item;
		}
			
		Debug.LogWarning("UploadLog STR_PACK_UPDATE_SUCCEED 111");
		BiLogUploader.UploadLog("10027");
			
		// bSkipResourceUpdate skips only the expansion-pack and automatic-update stages; the OBB,
		// pack and initialisation stages have already run by this point.
		if (!bSkipResourceUpdate)
		{
			while (true)
			{
				Debug.Log("expansion dir: " + ExpansionPackManager.Instance.GetDownloadedDir());
				foreach (object item in RunPatcherStage(updatePanel, () => patcher.startExpansionPackUpdate((e) => { Debug.LogException(e); }), result))
					yield return item;
					
				result_coor = patcher.getErrorCode();
				if (result_coor == Patcher.ErrorCode.OK)
				{
					break;
				}

				foreach (object item in WaitForInput(updatePanel))
					yield return item;
			}

			while (true)
			{
				foreach (object item in RunPatcherStage(updatePanel, () => patcher.startAutoUpdate((e) => { Debug.LogException(e); }), result))
					yield return item;
				result_coor = patcher.getErrorCode();
				if (result_coor == Patcher.ErrorCode.OK)
				{
					break;
				}

				foreach (object item in WaitForInput(updatePanel))
					yield return item;
			}
		}

		// The dialog is destroyed only after every stage that ran has reported OK.
		if(updatePanel != null) ECUpdateUIManagerInstance.Value.DestroyDialog(updatePanel);
	}

	/// <summary>
	/// Readable from outside. It is true only between the start of WaitForInput and the release
	/// that ends it.
	/// </summary>
	public static bool isWaitingForInput { get; private set; }

	/// <summary>
	/// Shows the "touch to continue updating?" string and yields one frame at a time until the
	/// primary mouse button is released. Unity reports a touch as that button by default, so a tap
	/// ends the wait.
	/// </summary>
	private static IEnumerable WaitForInput(UIPanelUpdate updatePanel)
	{
		isWaitingForInput = true;

		updatePanel.sub_statusText.text = GameUpdateManager.Instance.StringTable["touch to continue updating?"];
		updatePanel.sub_progressText.text = String.Empty;

		while (!Input.GetMouseButtonUp(0))
		{
			yield return null;
		}

		isWaitingForInput = false;
	}

	/// <summary>
	/// Starts one stage through stageAction, then yields once so the patcher can begin before
	/// isBusy is polled. The loop stops after two frames on which isBusy is false, and those frames
	/// need not be consecutive. Every frame it refreshes the progress bar, status and size text.
	/// result.value_0 is false while the stage runs.
	/// </summary>
	private static IEnumerable RunPatcherStage(UIPanelUpdate updatePanel, Action stageAction, ReturnTuple<bool> result)
	{
		result.value_0 = false;
		
		Patcher patcher = Patcher.instance();

		stageAction();

		yield return null;

		int toFinish = 2;

		while (toFinish > 0)
		{
			if (!patcher.isBusy())
			{
				toFinish--;
			}

			double progress = patcher.getTotalProgress();
			updatePanel.sub_progress.value = (float)patcher.getTotalProgress();
			updatePanel.sub_statusText.text = patcher.getStatusText();
			
			long totalUpdateSize = patcher.getUpdateTotalSize();
			// Size text appears only during the Update stage with a known total. For example,
			// 10485760 bytes at progress 0.25 shows "2.5 MB/10.0 MB".
			if(totalUpdateSize > 0 && patcher.getUpdateStage() == Patcher.UpdateStage.Update) {
				updatePanel.sub_progressText.text = FormatFileSize((long)(totalUpdateSize * progress)) + "/" + FormatFileSize(totalUpdateSize);
			} else {
				updatePanel.sub_progressText.text = String.Empty;
			}
			

			yield return null;
		}


		Patcher.ErrorCode errorCode = patcher.getErrorCode();

		// Cancel and Restart count as success here; callers read getErrorCode themselves to decide
		// whether to retry.
		if (errorCode == Patcher.ErrorCode.OK || errorCode == Patcher.ErrorCode.Cancel || errorCode == Patcher.ErrorCode.Restart)
		{
			Debug.Log("Status: " + patcher.getStatusText());
			result.value_0 = true;
		}
		else
		{
			result.value_0 = false;
			
			Debug.Log(patcher.getErrorCode());
			Debug.Log("Status: " + patcher.getStatusText());
			Debug.Log("Error message: " + patcher.getErrorText());

			// Any other error pops the failure box and then waits float.MaxValue seconds. The
			// coroutine effectively never resumes, so later stages do not run.
			foreach (object item in UpdateMessageBox.Pop(GameUpdateManager.Instance.GetString("update failed"), MessageBoxType.None))
				yield return item;

			yield return new WaitForSeconds(float.MaxValue);
		}
	}

	private static string GetResBaseStreamingAssetPath()
	{
		return "res_base";
	}

	/// <summary>
	/// Accepts only a positive integer string. "42" gives VersionInfo(42), while "0", "-3", "" or
	/// "abc" give MakeInvalid().
	/// </summary>
	private static Patcher.VersionInfo LoadVersionInfo(string versionString)
	{
		int outVersion;

		if (int.TryParse(versionString, out outVersion) && outVersion > 0)
		{
			return new Patcher.VersionInfo(outVersion);
		}

		return Patcher.VersionInfo.MakeInvalid();
	}

	/// <summary>
	/// Reads res_base/res_base_version.xml from streaming assets and returns its value attribute as
	/// a VersionInfo. Malformed XML, a non-numeric value, read failures and a missing attribute
	/// (which surfaces as NullReferenceException) are logged and fall back to VersionInfo(0).
	/// </summary>
	private static Patcher.VersionInfo LoadResBaseVersion()
	{
		try
		{
			SecurityElement configVersionXml = SecurityXml.FromString(StreamingAssetHelper.ReadFileText(Path.Combine(GetResBaseStreamingAssetPath(), "res_base_version.xml")));

			string strVersion = configVersionXml.Attributes["value"].ToString();
			int number = System.Convert.ToInt32(strVersion);
			Debug.Log("LoadResBaseVersion: " + "str " + strVersion + ", int " + number);
			return new Patcher.VersionInfo(number);
		}
		catch (XmlSyntaxException)
		{
			Debug.LogError("XmlSyntaxException " + "res_base_version.xml");
		}
		catch (FormatException)
		{
			Debug.LogError("FormatException " + "res_base_version.xml");
		}
		catch (IOException)
		{
			Debug.LogError("IOException " + "res_base_version.xml");
		}
		catch (System.IO.IsolatedStorage.IsolatedStorageException)
		{
			Debug.LogError("IsolatedStorageException " + "res_base_version.xml");
		}
		catch (NullReferenceException)
		{
			Debug.LogError("NullReferenceException " + "res_base_version.xml");
		}

		return new Patcher.VersionInfo(0);
	}
}
