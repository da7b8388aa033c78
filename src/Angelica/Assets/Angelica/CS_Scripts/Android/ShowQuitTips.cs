/*
 * Sends the Escape key, which is the Android back button in Unity, to the global Lua function
 * OnReturnFunction. It passes true on press and false on release. ShowQuitHint calls the native
 * showQuitTips in the AngelicaMobile library.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using LuaInterface;

public class ShowQuitTips:MonoBehaviour
{
	private const string DLL_NAME = "AngelicaMobile";

	[DllImport(DLL_NAME)]
	public static extern void showQuitTips();
	
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		// Release is checked first. Both branches are edge events, so each fires once per press or
		// release.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			DoReturnFunction(false);
		} else if (Input.GetKeyDown(KeyCode.Escape)) {
			DoReturnFunction(true);
		}
	}

	void DoReturnFunction(bool bDown)
	{
		LuaDLL.lua_getglobal(wLua.L.L, "OnReturnFunction");
		LuaDLL.lua_pushboolean(wLua.L.L, bDown);
		wLua.L.Call(1);
	}

	public void ShowQuitHint()
	{
		showQuitTips();
	}
}
