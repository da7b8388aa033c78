/*
 * A lazily created singleton that loads the string table for the cached language once from
 * Resources and reads the minimum resource version from the platform config.
 */
using System.Collections;
using PatcherSpace;
using UnityEngine;

public class GameUpdateManager
{
	private static GameUpdateManager ms_instance;
	private StringTable m_stringTable;

	public static GameUpdateManager Instance
	{
		get
		{
			if (ms_instance == null)
				ms_instance = new GameUpdateManager();
			return ms_instance;
		}
	}

	public StringTable StringTable
	{
		get
		{
			if (m_stringTable == null)
			{
				TextAsset asset = Resources.Load(string.Format("patcher/stringtable_{0}", ECLanguage.CachedLangShortString()), typeof(TextAsset)) as TextAsset;
				m_stringTable = new StringTable(asset == null ? string.Empty : asset.text);
			}
			return m_stringTable;
		}
	}

	public Patcher.VersionInfo MinimumResourceVersion
	{
		get
		{
			int version;
			string value = PlatformConfig.GetResourceUpdateConfig().Attribute("minimum_version");
			// A missing or non-integer attribute gives an invalid version instead of throwing.
			return int.TryParse(value, out version) ? new Patcher.VersionInfo(version) : Patcher.VersionInfo.MakeInvalid();
		}
	}

	public string GetString(string key)
	{
		return StringTable[key];
	}

	/// <summary>
	/// As an iterator it runs nothing until it is enumerated, so result is set only once the caller
	/// iterates it.
	/// </summary>
	public IEnumerable ConfirmWirelessDownloading(ReturnTuple<bool> result)
	{
		result.value_0 = Application.internetReachability != NetworkReachability.NotReachable;
		yield break;
	}
}
