/*
 * Drives a native Lua profiler. Start marks it running only if listening on the port succeeds, and
 * Update then forwards the current frame count on each call. Shutdown clears the flag before
 * stopping the native side, so later Updates do nothing.
 */
using System;
using System.Runtime.InteropServices;

using UnityEngine;
using LuaInterface;

using Object = UnityEngine.Object;

public class LuaQProfiler
{
	const string IMPORT_NAME = "AngelicaMobile";

	[DllImport(IMPORT_NAME)]
	static extern void exp_lua_qprofiler_update(int framecount);
    
    [DllImport(IMPORT_NAME)]
    static extern bool exp_lua_qprofiler_listen(int port);
	
	[DllImport(IMPORT_NAME)]
	static extern void exp_lua_qprofiler_shudown();
    
    private static bool m_isRunning = false;


    public static void Start(int port)
    {
        if (exp_lua_qprofiler_listen(port))
            m_isRunning = true;
    }

    public static void Shutdown()
    {
        m_isRunning = false;
        exp_lua_qprofiler_shudown();
    }

    public static void Update()
    {
        if (m_isRunning)
            exp_lua_qprofiler_update(Time.frameCount);
    }
}
