// Stand-in for UnityEngine.Debug: writes to the console and hands each message to the log callbacks.
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public sealed class Debug
	{
		internal static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.Dispatch(text, Environment.StackTrace, type);
		}

		public static void Log(object message)
		{
			Write(message, LogType.Log);
		}

		public static void Log(object message, Object context)
		{
			Write(message, LogType.Log);
		}

		public static void LogWarning(object message)
		{
			Write(message, LogType.Warning);
		}

		public static void LogWarning(object message, Object context)
		{
			Write(message, LogType.Warning);
		}

		public static void LogError(object message)
		{
			Write(message, LogType.Error);
		}

		public static void LogError(object message, Object context)
		{
			Write(message, LogType.Error);
		}

		public static void LogException(Exception exception)
		{
			Write(exception, LogType.Exception);
		}

		public static void LogException(Exception exception, Object context)
		{
			Write(exception, LogType.Exception);
		}

		/// <summary>
		/// Draws nothing in this stub, whereas Unity draws the line in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}
}
