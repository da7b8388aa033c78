/*
 * Forwards Unity log messages to a Lua handler and, for exceptions, adds Lua-side game state and a
 * Lua traceback to the stack trace. A persistent ECDebug component is created on demand through
 * Instance or init, and its Awake registers ProcessExceptionReport with BuglyAgent. Each report is
 * preprocessed and passed to Log. Log keeps messages in the static ms_savedLog until the Lua state
 * exists and a global OnUnityLog function is defined, then replays them in order. Shift+BackQuote
 * calls the Lua ToggleDebugConsole global.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class ECDebug : MonoBehaviour
{
    static private ECDebug m_instance;

	// Use this for initialization
	void Awake() {
		GameObject.DontDestroyOnLoad(gameObject);
        BuglyAgent.RegisterLogCallback(ProcessExceptionReport);
    }

    void ProcessExceptionReport(string condition, string stackTrace, LogType type)
    {

        // The Lua enrichment runs only for exceptions and only once the shared Lua state exists;
        // every other report goes straight to preprocessing.
        if (type == LogType.Exception && wLua.L != null)
        {
            IntPtr L = wLua.L.L;
            string lua_msg = string.Empty;
            // Calls the global GetGameStat with no arguments and one expected result, then reads
            // that result as a string and pops it.
            LuaDLL.lua_getglobal(wLua.L.L, "GetGameStat");
            LuaDLL.lua_call(wLua.L.L, 0, 1);
            lua_msg = LuaDLL.lua_tostring(wLua.L.L, -1);
            LuaDLL.lua_pop(L, 1);
            string traceback = string.Empty;
            // Looks up debug.traceback. If debug is not a table or traceback is not a function,
            // the pushed values are popped and traceback stays empty.
            LuaDLL.lua_getfield(L, LuaIndexes.LUA_GLOBALSINDEX, "debug");
            if (!LuaDLL.lua_istable(L, -1))
            {
                LuaDLL.lua_pop(L, 1);
            }
            else
            {
                LuaDLL.lua_getfield(L, -1, "traceback");
                if (!LuaDLL.lua_isfunction(L, -1))
                {
                    LuaDLL.lua_pop(L, 2);
                }
                else
                {
                    LuaDLL.lua_pushstring(L, "Exception");
                    LuaDLL.lua_pushinteger(L, 2);
                    LuaDLL.lua_call(L, 2, 1);
                    traceback = LuaDLL.lua_tostring(L, -1);
                    LuaDLL.lua_pop(L, 1);
                }
            }
            // The resulting layout is the game state, a carriage return, the Lua traceback, then
            // Unity's own stack trace.
            stackTrace = lua_msg + "\r" + traceback + stackTrace;
        }


        ECUnityHelper.PreprocessLog(ref condition, ref stackTrace, ref type);
        if(type == LogType.Log)
        {
            Log(type, condition);
        }
        else if(type == LogType.Warning)
        {
            Log(type, condition);
        }
        else
        {
            // Errors, exceptions and asserts send the stack trace as a second, separate message
            // after the condition.
            Log(type, condition);
            Log(type, stackTrace);
        }
    }

    public static ECDebug Instance
    {
        get
        {
            if (m_instance == null)
            {
				GameObject go = new GameObject("ECDebug");
				m_instance = go.AddComponent<ECDebug>();
			}
			return m_instance;
        }
    }

    struct LogMessage
    {
        public LogType type;
        public string str;
    };

	static private List<LogMessage> ms_savedLog = new List<LogMessage>();

    public static void init()
    {
        if (Instance == null) throw new System.Exception("failed to initialize");
    }

    void Update()
    {
        if (Input2.GetKeyDown(KeyCode.BackQuote) && Input2.GetKey(KeyCode.LeftShift))
        {
            IntPtr L = wLua.L.L;
            LuaDLL.lua_checkstack(L, 5);

            // Get function from lua side.
            LuaDLL.lua_getglobal(L, "ToggleDebugConsole");
            if(LuaDLL.lua_isfunction(L, -1))
                wLua.L.Call(0);
            else
                LuaDLL.lua_pop(L, 1);
        }
    }

	static void SaveLog(LogType type, string str)
	{
		LogMessage msg;
		msg.type = type;
		msg.str = str;
		ms_savedLog.Add(msg);
    }

    /// <summary>
    /// Returns true only when a global OnUnityLog function exists; it is then called with the
    /// numeric LogType and the text. Otherwise the looked-up value is popped and false tells the
    /// caller to keep the message.
    /// </summary>
    static bool RawLog(LogType type, string str)
    {
		IntPtr L = wLua.L.L;
		LuaDLL.lua_checkstack(L, 5);

		// Get function from lua side.
		LuaDLL.lua_getglobal(L, "OnUnityLog");
		if(LuaDLL.lua_isfunction(L, -1))
		{
            LuaDLL.lua_pushinteger(L, (int)type);
            LuaDLL.lua_pushstring(L, str);
            wLua.L.Call(2);
			return true;
		}
		else
		{
			// The function doesn't exist, push back.
			LuaDLL.lua_pop(L, 1);
		}
		return false;
    }

    static private void Log(LogType type, string str)
	{
		if(wLua.L == null)
		{
			// Lua is not ready yet, keep the log for later
			SaveLog(type, str);
			return;
		}

		// Saved messages are replayed oldest first. If one still can't be delivered, the current
		// message is queued behind it so the order is kept; the list is cleared only after every
		// saved entry was sent.
		if(ms_savedLog.Count > 0)
		{
			foreach (LogMessage msg in ms_savedLog)
			{
				if(!RawLog(msg.type, msg.str))
				{
					// Save current log as well
					SaveLog(type, str);
					return;
				}
			}
			ms_savedLog.Clear();
        }

        if (!RawLog(type, str))
        {
            // Save the log if failed.
            SaveLog(type, str);
        }
    }
}
