/*
 * Declares native AngelicaMobile entry points for a bit image held through an IntPtr handle:
 * create it at a width and height, set or clear a pixel at u,v, save it to a path and release it,
 * plus exp_GetPixel for a bit at float x,z.
 */
using System;
using System.Runtime.InteropServices;

public class AutoMove 
{
	const string dll_name = "AngelicaMobile";
	[DllImport(dll_name, EntryPoint="exp_CreateBitImage")]
	public static extern IntPtr exp_CreateBitImage(int nWidth, int nHeight);
	
	[DllImport(dll_name, EntryPoint="exp_SetBitImagePixel")]
	public static extern void exp_SetBitImagePixel(IntPtr pImage, int u, int v, bool bSet);
	
	[DllImport(dll_name, EntryPoint="exp_SaveBitImage")]
	public static extern bool exp_SaveBitImage(IntPtr pImage, string str);
	
	[DllImport(dll_name, EntryPoint="exp_ReleaseBitImage")]
	public static extern void exp_ReleaseBitImage(IntPtr pImage);
	
	[DllImport(dll_name, EntryPoint="exp_GetPixel")]
	public static extern bool exp_GetPixel(float x, float z);
}
