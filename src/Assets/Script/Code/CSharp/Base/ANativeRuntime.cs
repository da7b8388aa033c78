/*
 * Connects the AngelicaMobile native runtime to Unity. Init hands the native asset layer
 * Application.dataPath as a zero-terminated UTF-8 path, then registers managed callbacks through
 * which native code writes to the Unity console. The callbacks are held in static readonly
 * delegate fields, so the delegates stay reachable while native code keeps their function
 * pointers. Each callback carries MonoPInvokeCallback for ahead-of-time compiled builds. Two
 * code-page converters map between UTF-16 text and byte encodings using a query-then-fill size
 * protocol.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using AOT;
using UnityEngine;

public static class ANativeRuntime
{
	private const string IMPORT_NAME = "AngelicaMobile";
	private static readonly Delegate_UnityLog ms_unityLog = UnityLog;
	private static readonly Delegate_UnityException ms_unityException = UnityException;

	[DllImport(IMPORT_NAME, EntryPoint = "setupAssetFILEWrapper")]
	private static extern void setupAssetFILEWrapper([MarshalAs(UnmanagedType.LPArray)]byte[] szPath);

	[DllImport(IMPORT_NAME, EntryPoint = "exp_init_UnityLog")]
	public static extern void exp_init_UnityLog(Delegate_UnityLog func);

	[DllImport(IMPORT_NAME, EntryPoint = "exp_init_UnityException")]
	public static extern void exp_init_UnityException(Delegate_UnityException func);

	[DllImport(IMPORT_NAME, EntryPoint = "exp_crash")]
	public static extern void exp_crash();

	[DllImport(IMPORT_NAME, EntryPoint = "exp_setup_luastate")]
	public static extern void exp_setup_luastate(IntPtr L);

	[DllImport(IMPORT_NAME, EntryPoint = "exp_clear_luastate")]
	public static extern void exp_clear_luastate();


	[DllImport(IMPORT_NAME, EntryPoint = "exp_GetDeviceId")]
	public static extern string exp_GetDeviceId(bool md5);

	[DllImport(IMPORT_NAME, EntryPoint = "exp_GetMacAddress")]
	public static extern string exp_GetMacAddress();


	[DllImport(IMPORT_NAME, EntryPoint = "exp_BILog")]
	public static extern void exp_BILog(string serverId, string msg);

	public static void Init()
	{
		setupAssetFILEWrapper(Application.dataPath);
		InitEncodingConvertor();
	}

	private static void setupAssetFILEWrapper(string strPath)
	{
		byte[] szPath = AFileWrapper.StringToAnsi(strPath);
		setupAssetFILEWrapper(szPath);
	}

	private static void InitEncodingConvertor()
	{
		exp_init_UnityLog(ms_unityLog);
		exp_init_UnityException(ms_unityException);
	}

	#region delegate

	public delegate int Delegate_mbstowcs_converter(int codePage, IntPtr inStr, int inLen, IntPtr outBuffer, int outSize);
	[MonoPInvokeCallback(typeof(Delegate_wcstombs_converter))]
	private static int WcsToMbsConverter(int codePage, IntPtr inStr, int inLen, IntPtr outBuffer, int outSize)
	{
		char[] wchars = new char[inLen];
		Marshal.Copy(inStr, wchars, 0, wchars.Length);

		Encoding encode;
		// Code page 936 is served with UTF-8 instead of being looked up; every other number goes
		// to Encoding.GetEncoding.
		if(codePage == 936)
			encode = Encoding.UTF8;
		else
			encode = Encoding.GetEncoding(codePage);

		if(outBuffer == IntPtr.Zero)
		{
			return encode.GetByteCount(wchars);
		}

		byte[] bytes = encode.GetBytes(wchars);
		if(bytes.Length > outSize)
		{
			return -1;
		}
		Marshal.Copy(bytes, 0, outBuffer, bytes.Length);
		return bytes.Length;
	}

	public delegate int Delegate_wcstombs_converter(int codePage, IntPtr inStr, int inLen, IntPtr outBuffer, int outSize);
	[MonoPInvokeCallback(typeof(Delegate_mbstowcs_converter))]
	private static int MbsToWcsConverter(int codePage, IntPtr inStr, int inLen, IntPtr outBuffer, int outSize)
	{
		byte[] bytes = new byte[inLen];
		Marshal.Copy(inStr, bytes, 0, bytes.Length);

		Encoding encode;
		if(codePage == 936)
			encode = Encoding.UTF8;
		else
			encode = Encoding.GetEncoding(codePage);

		if(outBuffer == IntPtr.Zero)
		{
			return encode.GetCharCount(bytes);
		}

		char[] wchars = encode.GetChars(bytes);
		if(wchars.Length > outSize)
		{
			return -1;
		}
		Marshal.Copy(wchars, 0, outBuffer, wchars.Length);
		return wchars.Length;
	}

	public delegate void Delegate_UnityLog(LogType logType, string log);
	[MonoPInvokeCallback(typeof(Delegate_UnityLog))]
	private static void UnityLog(LogType logType, string log)
	{
		if(log == null)
		{
			log = "<log is null>";
		}
		switch(logType)
		{
		case LogType.Error:
			Debug.LogError(log);
			break;
		case LogType.Exception:
			Debug.LogError(log);
			break;
		case LogType.Warning:
			Debug.LogWarning(log);
			break;
		case LogType.Assert:
			Debug.LogError(log);
			break;
		case LogType.Log:
			Debug.Log(log);
			break;
		}
	}

	public delegate void Delegate_UnityException(string log);
	[MonoPInvokeCallback(typeof(Delegate_UnityException))]
	private static void UnityException(string log)
	{
		// Only a string arrives from native code, so it is logged as an error rather than passed
		// to Debug.LogException.
		Debug.LogError(log);
	}

	#endregion

}
