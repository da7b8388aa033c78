/*
 * Declares AngelicaMobile physics entry points: a time-stepped update, a ships-visibility test on
 * two x,y points, missile flight time, hill height at x,z, and hill geometry.
 * exp_WSPhysicsGetHillData returns a native handle and fills hill counts by ref. Vertex counts and
 * vertex data are then read per hill by index, and the handle is handed back through
 * exp_WSPhysicsReleaseHillData.
 */
using System;
using System.Runtime.InteropServices;

public class GamePhisics
{
	const string dll_name = "AngelicaMobile";

	/// <summary>
	/// Two floats in declared order, using the default sequential layout, so an array of these
	/// marshals as x,y pairs for exp_WSPhysicsHillVertexData.
	/// </summary>
	public struct UNITYVECTOR2
	{
		public float x;
		public float y;
	}

	[DllImport (dll_name, EntryPoint="exp_WSPUpdate")]
	public static extern int exp_WSPUpdate(float t);

	[DllImport (dll_name, EntryPoint="exp_WSPhysicsShipsVisible")]
	public static extern bool exp_WSPhysicsShipsVisible(float x1, float y1, float x2, float y2);

	[DllImport (dll_name, EntryPoint="exp_WSPhysicsGetMissileFlyTime")]
	public static extern float exp_WSPhysicsGetMissileFlyTime(float v, float attrMax, float attrAng, float posx, float posz, float dstx, float dstz);




	[DllImport (dll_name, EntryPoint="exp_WSPhysicsGetHillHeight")]
	public static extern float exp_WSPhysicsGetHillHeight(float x, float z);

	[DllImport (dll_name, EntryPoint="exp_WSPhysicsGetHillData")]
	public static extern IntPtr exp_WSPhysicsGetHillData(string fileName, ref int hillNum, ref int hillPolyPos);

	[DllImport (dll_name, EntryPoint="exp_WSPhysicsReleaseHillData")]
	public static extern void exp_WSPhysicsReleaseHillData(IntPtr hill);

	[DllImport (dll_name, EntryPoint="exp_WSPhysicsHillVertexCount")]
	public static extern int exp_WSPhysicsHillVertexCount(IntPtr hill, int index);

	[DllImport (dll_name, EntryPoint="exp_WSPhysicsHillVertexData")]
	public static extern void exp_WSPhysicsHillVertexData(
		IntPtr hill, 
		int index, 
		[MarshalAs(UnmanagedType.LPArray, SizeParamIndex=0)]UNITYVECTOR2[] v);
}
