/*
 * Every getter reads config/platform_config.xml through StreamingAssetHelper, parses it and
 * returns the child element with the given tag, or null when none has that tag. Nothing is cached,
 * so each call repeats the read and the parse.
 */
using System.IO;
using System.Security;

public static class PlatformConfig
{
	private static SecurityElement Load(string tag)
	{
		return SecurityXml.FromString(StreamingAssetHelper.ReadFileText(Path.Combine("config", "platform_config.xml"))).SearchForChildByTag(tag);
	}

	public static SecurityElement GetResourceUpdateConfig()
	{
		return Load("resource_update");
	}

	public static SecurityElement GetPackConfig()
	{
		return Load("pack");
	}

	public static SecurityElement GetObbConfig()
	{
		return Load("obb");
	}

	public static SecurityElement GetDirConfig()
	{
		return Load("dir");
	}

	public static SecurityElement GetBiLogConfig()
	{
		return Load("bi_log");
	}
}
