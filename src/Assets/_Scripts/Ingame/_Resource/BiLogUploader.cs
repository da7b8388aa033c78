/// <summary>
/// Passes an event ID to the log-upload library, with "1" as the first argument.
/// </summary>
public static class BiLogUploader
{
	public static void UploadLog(string eventId)
	{
		com.velvadex.sdk.bilog.UploadLogLib.UploadLog.LogMsg("1", eventId);
	}
}
