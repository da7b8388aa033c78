/*
 * Reads update switches from the platform config. A switch is on only when the resource_update
 * element exists and its attribute is exactly the lowercase string "true". IsGooglePlayAPK holds
 * only on Android when there is an obb section.
 */
using System.Security;
using UnityEngine;

public static class ProgramUpdate
{
	public enum ProgramsUpdateRetcode
	{
		NotSuccess,
		Fail
	}

	public class VersionParam
	{
	}

	public class MaintenanceInfo
	{
	}

	public static bool IsGooglePlayAPK()
	{
		return Application.platform == RuntimePlatform.Android && PlatformConfig.GetObbConfig() != null;
	}

	public static bool GetResBaseCanDowngrade()
	{
		return IsSet(PlatformConfig.GetResourceUpdateConfig(), "resbase_can_downgrade");
	}

	public static bool GetPreviewSwitch()
	{
		return IsSet(PlatformConfig.GetResourceUpdateConfig(), "preview");
	}

	private static bool IsSet(SecurityElement element, string name)
	{
		return element != null && element.Attribute(name) == "true";
	}
}
