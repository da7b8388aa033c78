/*
 * Wraps a native Lua state for a Unity host. The constructor opens the standard libraries,
 * replaces several globals with host callbacks, keeps a traceback handler in the registry, runs a
 * small Lua helper chunk, adds a Debug table and puts a custom loader first in package.loaders.
 * RegisterCSFuncs and Preload are separate steps a caller runs after construction. DoString, Call
 * and PCall each run code under the stored traceback handler, inserting it just below the called
 * function and removing it afterward. The GetFunctionInfo family asks the Lua global
 * FormatFunctionInfo to describe a stack value for error text.
 */
namespace LuaInterface
{
using System;
using System.Diagnostics;

using Debug = UnityEngine.Debug;




public class LuaState : IDisposable
{
    IntPtr globalL;
    /// <summary>
    /// Returns the currently running thread of the global state, or IntPtr.Zero once Close has
    /// cleared globalL; every method reads it anew.
    /// </summary>
    public IntPtr L
    {
        get
        {
            if (globalL != IntPtr.Zero)
                return LuaDLL.lua_runningthread(globalL);
            else
                return IntPtr.Zero;
        }
    }

    /// <summary>
    /// Holding these delegates in fields keeps them reachable as long as this object is, while
    /// native Lua keeps only raw pointers to them.
    /// </summary>
    internal lua_CFunction panicCallback = new lua_CFunction(LuaStatic.panic);
    internal lua_CFunction printFunction = new lua_CFunction(LuaStatic.print);
    internal lua_CFunction pcallFunction = new lua_CFunction(LuaStatic.pcall);
    internal lua_CFunction warnFunction = new lua_CFunction(LuaStatic.warn);
    internal lua_CFunction loadfileFunction = new lua_CFunction(LuaStatic.loadfile);
    internal lua_CFunction loaderFunction;
    internal lua_CFunction dofileFunction = new lua_CFunction(LuaStatic.dofile);
    /// <summary>
    /// Registry key of the traceback handler, assigned in the constructor and read by Call and
    /// PCall.
    /// </summary>
    internal int errorFuncRef = 0;
	internal LuaL_Reg[] GData_funcs;
	internal LuaL_Reg[] Debug_funcs;
	internal LuaL_Reg[] Animation_funcs;
	internal LuaL_Reg[] GameObject_funcs;
	internal LuaL_Reg[] Vector3_funcs;

    /// <summary>
    /// Only defines the global createcstable, so running it does not need cs_index and the other
    /// helpers it names to exist yet.
    /// </summary>
    string mtindex2 = @"
function createcstable(mt,cst,csmt)
	cst.__index  =   cs_index(mt, cst)
	cst.__newindex = cs_newindex(mt, cst)
	csmt.__index = csmt_index(mt, cst)
	csmt.__newindex = csmt_newindex(mt, cst);
end
";


    //game class , will be load by lua
    string preload = @"
require 'Types.Vector2'
require 'Types.Vector3'
require 'Types.Rect'
";

    public LuaState()
    {

        globalL = LuaDLL.luaL_newstate();
        IntPtr L = this.L;
        LuaDLL.luaL_openlibs(L);
        LuaDLL.lua_pushstring(L, "LUAINTERFACE LOADED");
        LuaDLL.lua_pushboolean(L, true);
        // Sets registry["LUAINTERFACE LOADED"] = true.
        LuaDLL.lua_settable(L, (int)LuaIndexes.LUA_REGISTRYINDEX);

        LuaDLL.lua_atpanic(L, panicCallback);
        
        LuaDLL.lua_pushcfunction(L, warnFunction);
        LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "warn");
        LuaDLL.lua_pushcfunction(L, printFunction);
        LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "print");
        LuaDLL.lua_pushcfunction(L, pcallFunction);
        LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "pcall");
        LuaDLL.lua_pushcfunction(L, loadfileFunction);
        LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "loadfile");
        LuaDLL.lua_pushcfunction(L, dofileFunction);
        LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "dofile");

        LuaDLL.lua_pushcfunction(L, LuaStatic.errorFunc_traceback);
        // luaL_ref pops the function it stores.
        errorFuncRef = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX); //registry[registry.n++] = function errorFunc_traceback

		// On failure the remaining setup is skipped, so the Debug table and custom loader are not
		// registered.
		if (LuaStatic.loadbuffer(L, mtindex2, "mtindex2") != 0 ||
            LuaDLL.lua_pcall(L, 0, LuaDLL.LUA_MULTRET, 0) != 0)        //no return
        {
            Debug.Log("Init mtindex error");
            return;
        }
		
		Debug_funcs = new LuaL_Reg[] {
			new LuaL_Reg("GetObjectCount", LuaStatic.Debug_GetObjectCount),
            new LuaL_Reg("LogError", LuaStatic.Debug_LogError),
            new LuaL_Reg("LogWarning", LuaStatic.Debug_LogWarning),
			new LuaL_Reg("LogInfo", LuaStatic.Debug_LogInfo),			
		};
		LuaL_Reg.LuaL_SetFuncs(L, "Debug", Debug_funcs);

        //register general loaderFunc
        loaderFunction = new lua_CFunction(LuaStatic.loader);
        LuaDLL.lua_pushcfunction(L, loaderFunction);
        int fn = LuaDLL.lua_gettop(L);  //index of func or param
        LuaDLL.lua_getfield(L, LuaIndexes.LUA_GLOBALSINDEX, "package");     //package
        LuaDLL.lua_getfield(L, -1, "loaders");     //package, loaders
        int loaders = LuaDLL.lua_gettop(L);  //index of loaders
        // Shifts every loader up one slot from the end: with 4 loaders, i runs 5..2 copying 4→5,
        // 3→4, 2→3, 1→2, freeing slot 1.
        for (int i = (int)LuaDLL.lua_objlen(L, loaders) + 1; i > 1; i--)
        {
            LuaDLL.lua_rawgeti(L, loaders, i - 1);
            LuaDLL.lua_rawseti(L, loaders, i);
        }
        LuaDLL.lua_pushvalue(L, fn);                        // move func to top
        // Slot 1 makes require try this loader before the built-in ones.
        LuaDLL.lua_rawseti(L, loaders, 1);    //package, loaders
        // Clears the function copy, package and loaders from the stack.
        LuaDLL.lua_settop(L, 0);        //empty
    }

    public void RegisterCSFuncs()
    {
        Lua_Register.Register(L);
        Lua_Register.SetMtLink(L);

        GUIScrollList.Register(L);		
        GUIFixedList.Register(L);
    }

    /// <summary>
    /// False if the chunk fails to load or any require raises an error.
    /// </summary>
    public bool Preload()
    {
        return DoString(preload);

    }

    public void Close()
    {
        if (globalL != IntPtr.Zero)
        {
            LuaDLL.lua_close(globalL);
            globalL = IntPtr.Zero;
        }
    }

    public void Dispose()
    {
        // Dispose(bool) is empty in this class, so the native state is freed only by Close.
        Dispose(true);

        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    public virtual void Dispose(bool dispose)
    {
    }


    public bool DoString(string chunk, bool popResult = true)
    {
        return DoString(chunk, "chunk", popResult);
    }

    public bool DoString(string chunk, string chunkName, bool popResult)
    {
        // Every exit restores the stack to this height.
        int oldTop = LuaDLL.lua_gettop(L);

        if (LuaStatic.loadbuffer(L, chunk, chunkName) == 0)
        {
            if (!PCall(0, LuaDLL.LUA_MULTRET))
            {
                // PCall leaves the error message on top; popping it returns the stack to oldTop.
                LuaDLL.lua_pop(L, 1);
                return false;
            }
                        
            // Discards all results that LUA_MULTRET left.
            LuaDLL.lua_settop(L, oldTop); //clear retvals    //clear to oldTop+0 , no retvals
            return true;
        }
        // Removes the load error message.
        LuaDLL.lua_settop(L, oldTop);//clear string cause the error

        return false;
    }

    public void Call(int nArgs)
    {
        // Index just below the function: with top 5, the function at 3 and 2 args at 4–5, errfunc
        // is 2, the handler goes to 3 and the function and args shift to 4–6.
        int errfunc = LuaDLL.lua_gettop(L) - nArgs - 1;      //function error processor can't pico from stack top ,but from below the errfunc
        LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, errorFuncRef);
        LuaDLL.lua_insert(L, errfunc + 1);
        if (LuaDLL.lua_pcall(L, nArgs, 0, errfunc + 1) == 0)   // no retvals
        {
            // With 0 results, the handler is left alone on top of the original stack, so removing
            // it restores the old height.
            LuaDLL.lua_remove(L, errfunc + 1);
        }
        else
        {
            LuaDLL.lua_remove(L, errfunc + 1);
            string err = LuaDLL.lua_tostring(L, -1);
            
        	// Calls GetGameStat on wLua.L.L, whose string is prefixed to the logged error; the pop
        	// of two below assumes that string and the message share this stack.
        	LuaDLL.lua_getglobal(wLua.L.L,"GetGameStat");
            LuaDLL.lua_call(wLua.L.L,0,1);
            
            string funcC = LuaDLL.lua_tostring(wLua.L.L, -1);
            Debug.LogError(funcC+err);

            LuaDLL.lua_pop(L, 2);
        }
    }

    public bool PCall(int nArgs, int nResults)
    {
        int errfunc = LuaDLL.lua_gettop(L) - nArgs - 1;                     //function error processor can't pico from stack top ,but from below the errfunc
        LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, errorFuncRef);
        LuaDLL.lua_insert(L, errfunc + 1);
        // On success the results replace the function and its args above the handler.
        if (LuaDLL.lua_pcall(L, nArgs, nResults, errfunc + 1) == 0)
        {
            LuaDLL.lua_remove(L, errfunc + 1);
            return true;
        }
        else
        {
            // The error message stays on top for the caller.
            LuaDLL.lua_remove(L, errfunc + 1);
            Debug.LogError(LuaDLL.lua_tostring(L, -1));
            return false;
        }
    }
    
    /// <summary>
    /// Expects the value to describe on top; it is consumed, and one string is returned on every
    /// path.
    /// </summary>
    public string GetFunctionInfo()
    {
        LuaDLL.lua_getglobal(L, "FormatFunctionInfo");
        if (LuaDLL.lua_isfunction(L, -1))
        {
            // Copies the target, now at -2 under FormatFunctionInfo, as its argument.
            LuaDLL.lua_pushvalue(L, -2);
            if (PCall(1, 1))
            {
                string ret = LuaDLL.lua_tostring(L, -1);
                // Removes the result and the original target.
                LuaDLL.lua_pop(L, 2);   //FormatFunctionInfo retval
                return ret;
            }
            else
            {
                string err = LuaDLL.lua_tostring(L, -1);
                LuaDLL.lua_pop(L, 2);
                return err;
            }
        }
        else
        {
            // Removes the non-function global and the target.
            LuaDLL.lua_pop(L, 2);
            return "failed to call FormatFunctionInfo";
        }
    }

    /// <summary>
    /// Pushes registry[index] so GetFunctionInfo describes and pops it.
    /// </summary>
    public string GetRegistryFunctionInfo(int index)
    {
        LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, index);
        return GetFunctionInfo();
    }

    public bool PCallWithFunctionInfo(int nArgs, int nResults)
    {
        if (PCall(nArgs, nResults))
            return true;
        else
        {
            // After a failure the function and args are gone, so once the message is popped the
            // top is the entry that sat below the called function.
            string err = LuaDLL.lua_tostring(L, -1);
            LuaDLL.lua_pop(L, 1);

            LuaDLL.lua_pushvalue(L, -1);
            string callbackInfo = GetFunctionInfo();
            err = string.Format("{0}\ncallback: {1}", err, callbackInfo);
            // Returns false with the combined message on top, like PCall.
            LuaDLL.lua_pushstring(L, err);
        }

        return false;
    }

    public bool PCallWithFunctionInfoAndProfile(int nArgs, int nResults)
    {
        int top = LuaDLL.lua_gettop(L);
        // Copies the entry just below the called function: with top 6 and 2 args at 5–6, the
        // function is at 4 and index 3 is copied.
        LuaDLL.lua_pushvalue(L, top - nArgs - 1);
        string funcName = GetFunctionInfo();
        
        if (PCall(nArgs, nResults))
            return true;
        else
        {
            string err = LuaDLL.lua_tostring(L, -1);            
            err = string.Format("{0}\ncallback: {1}", err, funcName);
            // The combined text is pushed above the original message, leaving two strings on
            // failure.
            LuaDLL.lua_pushstring(L, err);
        }

        return false;

    }

}

}
