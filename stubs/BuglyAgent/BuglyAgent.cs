// Stands in for the Bugly crash-report agent: hands the main thread's Unity logs to the registered log handlers; nothing is reported.
using System.Threading;
using UnityEngine;

public sealed class BuglyAgent
{
	public delegate void LogCallbackDelegate(string condition, string stackTrace, LogType type);

	private static LogCallbackDelegate _LogCallbackEventHandler;
	private static int _mainThreadId;

	public static void RegisterLogCallback(LogCallbackDelegate handler)
	{
		if (handler != null)
		{
			if (_LogCallbackEventHandler == null)
			{
				_mainThreadId = Thread.CurrentThread.ManagedThreadId;
				Application.RegisterLogCallbackThreaded(_OnLogCallbackHandler);
			}
			_LogCallbackEventHandler += handler;
		}
	}

	private static void _OnLogCallbackHandler(string condition, string stackTrace, LogType type)
	{
		if (_LogCallbackEventHandler != null && Thread.CurrentThread.ManagedThreadId == _mainThreadId)
		{
			_LogCallbackEventHandler(condition, stackTrace, type);
		}
	}
}
