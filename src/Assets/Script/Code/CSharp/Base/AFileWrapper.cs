/*
 * Wraps the AngelicaMobile native file layer so managed code can set up package layers, open
 * package files, test whether files exist and read them. Every string goes to native code as a
 * UTF-8 byte array with a trailing zero byte, and any length passed alongside counts that zero. A
 * read comes back as a native buffer pointer plus a length. Callers either copy it into a managed
 * array and release it at once, or wrap it in AFileMemoryStream, which releases it on dispose or
 * finalization. Looking up a file's package runs under a lock because every call writes into one
 * shared native buffer.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using UnityEngine;

public static class AFileWrapper
{
	private const string DLL_NAME = "AngelicaMobile";

	[DllImportAttribute(DLL_NAME, EntryPoint="exp_af_Initialize")]
	public static extern bool exp_af_Initialize();

	[DllImportAttribute(DLL_NAME, EntryPoint="exp_af_Finalize")]
	public static extern bool exp_af_Finalize();

	[DllImportAttribute(DLL_NAME, EntryPoint="exp_af_InitPackageLayer")]
	public static extern bool exp_af_InitPackageLayer(int layerIndex, byte[] str, bool bAllowSepfile);

	[DllImportAttribute(DLL_NAME, EntryPoint="gifConvertPng")]
	public static extern int gifConvertPng(byte[] str);

	[DllImportAttribute(DLL_NAME, EntryPoint="exp_af_ReadFileAllBytes")]
	private static extern bool exp_af_ReadFileAllBytes([MarshalAs(UnmanagedType.LPArray)]byte[] szPath, int nPathLen, out IntPtr pData, out int nLength);

	[DllImportAttribute(DLL_NAME, EntryPoint="exp_af_ReadSepFileAllBytes")]
	private static extern bool exp_af_ReadSepFileAllBytes([MarshalAs(UnmanagedType.LPArray)]byte[] szPath, int nPathLen, out IntPtr pData, out int nLength);

	[DllImportAttribute(DLL_NAME, EntryPoint="exp_af_ReleaseFileBuffer")]
	public static extern void exp_af_ReleaseFileBuffer(IntPtr pBuffer);

	[DllImportAttribute(DLL_NAME, EntryPoint="exp_af_SetReadOnly")]
	public static extern void exp_af_SetReadOnly(int layerIndex, bool b);

	[DllImportAttribute(DLL_NAME, EntryPoint="exp_af_SetKeepFullPath")]
	public static extern void exp_af_SetKeepFullPath(int layerIndex, bool b);

	[DllImportAttribute(DLL_NAME, EntryPoint="exp_af_SetAlgorithmID")]
	public static extern void exp_af_SetAlgorithmID(int id);

	[DllImportAttribute(DLL_NAME, EntryPoint="exp_af_OpenFilePackage")]
	private static extern bool exp_af_OpenFilePackage(int layerIndex, [MarshalAs(UnmanagedType.LPArray)]byte[] szPckFile, int nPckFileLen, [MarshalAs(UnmanagedType.LPArray)]byte[] szFolder, int nFolderLen);

	[DllImportAttribute(DLL_NAME, EntryPoint="exp_af_CloseAllFilePackages")]
	public static extern void exp_af_CloseAllFilePackages();


	
	[DllImportAttribute(DLL_NAME, EntryPoint="exp_af_IsFileExist")]
	public static extern bool exp_af_IsFileExist([MarshalAs(UnmanagedType.LPArray)]byte[] szPath);

	[DllImportAttribute(DLL_NAME, EntryPoint="exp_af_GetFileInfoInRealPckFile")]
	public static extern bool exp_af_GetFileInfoInRealPckFile([MarshalAs(UnmanagedType.LPArray)]byte[] szPath, IntPtr pckFileName, out long pckFileOffset, [MarshalAs(UnmanagedType.I1)]out bool isCompressed);


	public static byte[] StringToAnsiUtf8(string str)
	{
		Encoding ansi = Encoding.UTF8;
		int byteCount = ansi.GetByteCount(str);
		// The extra byte stays zero and terminates the string for native code. Example: "abc"
		// needs 3 bytes, so the array has 4; "é" is 2 UTF-8 bytes, so the array has 3.
		byte[] ret = new byte[byteCount + 1];
		ansi.GetBytes(str, 0, str.Length, ret, 0);
		return ret;
	}

	/// <summary>
	/// Forwards to StringToAnsiUtf8, so every path these wrappers pass is UTF-8 with a trailing
	/// zero, whatever the name says.
	/// </summary>
	public static byte[] StringToAnsi(string str)
	{
		return StringToAnsiUtf8(str);
	}

	/// <summary>
	/// Counts the bytes up to the first zero, copies exactly that many and decodes them as UTF-8,
	/// leaving the terminator out. Example: the bytes 'a', 'b', 0 give len 2 and the string "ab".
	/// </summary>
	private static string readUtf8NullEndString(IntPtr pStr)
	{
		int len = 0;
		while(Marshal.ReadByte(pStr, len) != 0)
		{
			len++;
		}

		byte[] bytes = new byte[len];
		Marshal.Copy(pStr, bytes, 0, len);
		return System.Text.Encoding.UTF8.GetString(bytes);
	}

	private static string m_pckDebugDir = string.Empty;
	public static string PckDebugDir
	{
		get{return m_pckDebugDir;}
		set{m_pckDebugDir = value;}
	}

	private static string m_previewDir = string.Empty;
	public static string PreviewDir
	{
		get{return m_previewDir;}
		set{m_previewDir = value;}
	}

	public static bool af_InitPackageLayer(int layerIndex, string str, bool bAllowSepfile)
	{
		byte[] szPath = StringToAnsi(str);
		return exp_af_InitPackageLayer(layerIndex, szPath, bAllowSepfile);
	}

	[ObsoleteAttribute]
	public static bool af_SetBaseDir(string str)
	{
		// Shorthand for layer 0 with separate files allowed.
		return af_InitPackageLayer(0, str, true);
	}

	public static int gifConvertPng(string str)
	{
		byte[] szPath = StringToAnsi(str);
		return gifConvertPng(szPath);
	}

	public static bool af_ReadFileAllBytes(string path, out IntPtr pData, out int nLength)
	{
		byte[] szPath = StringToAnsi(path);
		// szPath.Length includes the trailing zero. Example: "a/b" is passed with length 4.
		return exp_af_ReadFileAllBytes(szPath, szPath.Length, out pData, out nLength);
	}

	/// <summary>
	/// Returns null when the native read fails, whereas af_ReadAllBytes throws IOException in the
	/// same case.
	/// </summary>
	public static byte[] af_ReadFileAllBytes(string path)
	{
		IntPtr pData = IntPtr.Zero;
		byte[] bytes = null;
		try
		{
			int nLength;
			if (!af_ReadFileAllBytes(path, out pData, out nLength))
			{
				return null;
			}
			bytes = new byte[nLength];
			System.Runtime.InteropServices.Marshal.Copy(pData, bytes, 0, nLength);
		}
		finally
		{
			// The finally block runs on success, on failure and if the copy throws, so pData goes
			// back to exp_af_ReleaseFileBuffer even when null is returned.
			AFileWrapper.exp_af_ReleaseFileBuffer(pData);
		}
		return bytes;
	}

	public static bool af_ReadSepFileAllBytes(string path, out IntPtr pData, out int nLength)
	{
		byte[] szPath = StringToAnsi(path);
		return exp_af_ReadSepFileAllBytes(szPath, szPath.Length, out pData, out nLength);
	}

	public static bool af_OpenFilePackage(int layerIndex, string pckFile, string folder)
	{
		byte[] szPckFile = StringToAnsi(pckFile);
		byte[] szFolder = StringToAnsi(folder);
		return exp_af_OpenFilePackage(layerIndex, szPckFile, szPckFile.Length, szFolder, szFolder.Length);
	}

	public static bool exp_af_IsFileExist(string strFilePath)
	{
		byte[] szPath = StringToAnsi(strFilePath);
		return AFileWrapper.exp_af_IsFileExist(szPath);
	}

	/// <summary>
	/// Serialises every use of the shared buffer below, since each call overwrites it.
	/// </summary>
	private static object s_GetFileInfoInRealPckFile_lock = new object ();
	private static IntPtr s_GetFileInfoInRealPckFile_buf;
	public static bool exp_af_GetFileInfoInRealPckFile(string strFilePath, out string strPckFileName, out long pckFileOffset, out bool isCompressed)
	{
		// important: use lock, because the return value of function is global !
		lock(s_GetFileInfoInRealPckFile_lock)
		{
			byte[] szPath = StringToAnsi(strFilePath);
			if (s_GetFileInfoInRealPckFile_buf == IntPtr.Zero)
			{
				// The buffer is allocated on the first call only and reused by every later call on
				// any thread.
				s_GetFileInfoInRealPckFile_buf = Marshal.AllocHGlobal(1024);
			}
			bool ret = AFileWrapper.exp_af_GetFileInfoInRealPckFile(szPath, s_GetFileInfoInRealPckFile_buf, out pckFileOffset, out isCompressed);
			if (ret)
			{
				// if success, will return a null end string, so we copy it into a byte array
				strPckFileName = readUtf8NullEndString(s_GetFileInfoInRealPckFile_buf);
			}
			else
			{
				strPckFileName = null;
			}
			return ret;
		}
	}

	/// <summary>
	/// The returned stream reads the native buffer directly and owns it. Disposing the stream
	/// releases the buffer; if it is never disposed, its finalizer releases it. A failed read
	/// throws IOException.
	/// </summary>
	public static UnmanagedMemoryStream af_OpenRead(string path)
	{
		IntPtr pData;
		int nLength;
		if (!af_ReadFileAllBytes(path, out pData, out nLength))
		{
			throw new IOException ("failed to read file: " + path);
		}
		return new AFileMemoryStream (pData, nLength);
	}


	public static byte[] af_ReadAllBytes(string path)
	{
		IntPtr pData = IntPtr.Zero;
		try
		{
			int nLength;
			if (!af_ReadFileAllBytes(path, out pData, out nLength))
			{
				throw new IOException ("failed to read file: " + path);
			}
			byte[] ret = new byte[nLength];
			System.Runtime.InteropServices.Marshal.Copy(pData, ret, 0, nLength);
			return ret;
		}
		finally
		{
			AFileWrapper.exp_af_ReleaseFileBuffer(pData);
		}
	}

	public static string af_ReadAllText(string path, Encoding encoding)
	{
		// The raw file bytes are decoded with the given encoding; the parameterless overload below
		// always uses UTF-8.
		return encoding.GetString(af_ReadAllBytes(path));
	}
		
	public static string af_ReadAllText(string path)
	{
		return System.Text.Encoding.UTF8.GetString(af_ReadAllBytes(path));
	}

	#region class

	/// <summary>
	/// Keeps the native pointer so it can be returned to exp_af_ReleaseFileBuffer once the stream
	/// is done.
	/// </summary>
	private class AFileMemoryStream : UnmanagedMemoryStream
	{
		private bool disposed = false;
		private IntPtr m_pBuffer;

		public unsafe AFileMemoryStream(IntPtr pBuffer, long bufferLength)
		: base((byte*)(void*)pBuffer, bufferLength)
		{
			this.m_pBuffer = pBuffer;
		}

		protected override void Dispose(bool disposing)
		{
			// The flag makes the buffer release happen once even if Dispose is called again or the
			// finalizer runs after an explicit Dispose.
			if (!disposed)
			{
				disposed = true;
				AFileWrapper.exp_af_ReleaseFileBuffer(m_pBuffer);
				m_pBuffer = IntPtr.Zero;
			}
			base.Dispose(disposing);
		}

		~AFileMemoryStream()
		{
			// Finalizer path: releases the native buffer for a stream that was never disposed.
			Dispose(false);
		}


	}

	#endregion
}
