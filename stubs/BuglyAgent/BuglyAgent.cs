// Stands in for the Bugly crash-report agent: keeps the log handlers; nothing here starts Bugly, so nothing reports.
using UnityEngine;

public sealed class BuglyAgent
{
	public delegate void LogCallbackDelegate(string condition, string stackTrace, LogType type);

	private static LogCallbackDelegate _LogCallbackEventHandler;

	public static void RegisterLogCallback(LogCallbackDelegate handler)
	{
		if (handler != null)
		{
			_LogCallbackEventHandler += handler;
		}
	}
}
