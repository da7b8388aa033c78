/*
 * Exposes ECComponentTorpedoPath to Lua. It provides getters and setters for callback, speed,
 * DetectabilityRange and dir, a setter-only TimeHitShip, and wrappers for Init and Reset. Each of
 * these resolves the component from argument 1 and raises a Lua error when none is bound. Callback
 * stores a Lua value in the registry and keeps the returned reference in the component's callback
 * field, the same integer that get_callback and set_callback read and write. Register builds the
 * method table and its mtp wrapper; SetMtLink later chains it to mtpMonoBehaviour and builds the
 * ECComponentTorpedoPath global, so Register has to run first.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using AOT;
    using UnityEngine;
    
    public class LuaECComponentTorpedoPath
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs; get_isnil and Callback use it to map a
        /// userdata address to its component without going through Funcs.GetObj.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        
        public LuaECComponentTorpedoPath()
        {
        }
        
        /// <summary>
        /// Register exposes no getter for TimeHitShip, so Lua can only write it; argument 2 goes
        /// through lua_tonumber, so a missing value stores 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_TimeHitShip(IntPtr L)
        {
            ECComponentTorpedoPath get;
            get = Funcs.GetObj(L, 1) as ECComponentTorpedoPath;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                get.TimeHitShip = (float)LuaDLL.lua_tonumber(L, 2);
                return 0;
            }
        }
        
        /// <summary>
        /// Pushes the raw integer held in callback, which after Callback is a Lua registry
        /// reference, so scripts receive the number and not the referenced value.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_callback(IntPtr L)
        {
            ECComponentTorpedoPath get;
            get = Funcs.GetObj(L, 1) as ECComponentTorpedoPath;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                LuaDLL.lua_pushinteger(L, get.callback);
                return 1;
            }
        }
        
        /// <summary>
        /// Overwrites callback with any integer, replacing a reference made by Callback; a missing
        /// or non-numeric argument stores 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_callback(IntPtr L)
        {
            ECComponentTorpedoPath get;
            get = Funcs.GetObj(L, 1) as ECComponentTorpedoPath;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                get.callback = LuaDLL.lua_tointeger(L, 2);
                return 0;
            }
        }
        
        /// <summary>
        /// speed is cast to float before being pushed, so Lua receives a single-precision value
        /// widened back to a double.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_speed(IntPtr L)
        {
            ECComponentTorpedoPath get;
            get = Funcs.GetObj(L, 1) as ECComponentTorpedoPath;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                LuaDLL.lua_pushnumber(L, (float)get.speed);
                return 1;
            }
        }
        
        /// <summary>
        /// The Lua number is narrowed to float; a missing or non-numeric argument stores 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_speed(IntPtr L)
        {
            ECComponentTorpedoPath get;
            get = Funcs.GetObj(L, 1) as ECComponentTorpedoPath;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                get.speed = (float)LuaDLL.lua_tonumber(L, 2);
                return 0;
            }
        }
        
        /// <summary>
        /// Same float round trip as get_speed; the matching setter below stores 0 when argument 2
        /// is not a number.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_DetectabilityRange(IntPtr L)
        {
            ECComponentTorpedoPath get;
            get = Funcs.GetObj(L, 1) as ECComponentTorpedoPath;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                LuaDLL.lua_pushnumber(L, (float)get.DetectabilityRange);
                return 1;
            }
        }
        
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_DetectabilityRange(IntPtr L)
        {
            ECComponentTorpedoPath get;
            get = Funcs.GetObj(L, 1) as ECComponentTorpedoPath;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                get.DetectabilityRange = (float)LuaDLL.lua_tonumber(L, 2);
                return 0;
            }
        }
        
        /// <summary>
        /// LuaStatic.WriteVector3ToLua leaves one value for dir on the stack, which the return of 1
        /// hands back to the caller.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_dir(IntPtr L)
        {
            ECComponentTorpedoPath get;
            get = Funcs.GetObj(L, 1) as ECComponentTorpedoPath;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                LuaStatic.WriteVector3ToLua(L, get.dir);
                return 1;
            }
        }
        
        /// <summary>
        /// Reads argument 2 through LuaStatic.ReadVector3FromLua, the counterpart of the writer
        /// used by get_dir, and assigns it to dir.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_dir(IntPtr L)
        {
            ECComponentTorpedoPath get;
            Vector3 param;
            get = Funcs.GetObj(L, 1) as ECComponentTorpedoPath;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                param = new Vector3();
                Vector3 vector3 = new Vector3();
                vector3 = LuaStatic.ReadVector3FromLua(L, 2);
                param = vector3;
                get.dir = param;
                return 0;
            }
        }
        
        /// <summary>
        /// Argument layout is two numbers at 2 and 3, a Vector3 at 4 and numbers at 5 to 8. For
        /// example, obj:Init(a, b, v, c, d, e, f) calls Init(a, b, v, c, d, e, f), with each number
        /// narrowed to float and any missing one passed as 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Init(IntPtr L)
        {
            ECComponentTorpedoPath get;
            float number;
			float number1;
            Vector3 param;
			float number2;
			float number3;
			float number4;
			float number5;
            get = Funcs.GetObj(L, 1) as ECComponentTorpedoPath;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                number = (float)LuaDLL.lua_tonumber(L, 2);
                number1 = (float)LuaDLL.lua_tonumber(L, 3);
                param = new Vector3();
                Vector3 vector3 = new Vector3();
                vector3 = LuaStatic.ReadVector3FromLua(L, 4);
                param = vector3;
                number2 = (float)LuaDLL.lua_tonumber(L, 5);
                number3 = (float)LuaDLL.lua_tonumber(L, 6);
                number4 = (float)LuaDLL.lua_tonumber(L, 7);
                number5 = (float)LuaDLL.lua_tonumber(L, 8);
                get.Init(number, number1, param, number2, number3, number4, number5);
                return 0;
            }
        }
        
        /// <summary>
        /// Takes nothing beyond the component and leaves no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Reset(IntPtr L)
        {
            ECComponentTorpedoPath get;
            get = Funcs.GetObj(L, 1) as ECComponentTorpedoPath;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                get.Reset();
                return 0;
            }
        }
        
        /// <summary>
        /// Pushes true when the userdata address of argument 1 is absent from objs or maps to null,
        /// and false otherwise; unlike the other wrappers it never raises an error for an unbound
        /// handle.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr intPtr;
            ECComponentTorpedoPath eCComponentTorpedoPath = null;
            object obj = null;
            intPtr = LuaDLL.lua_touserdata(L, 1);
            if (LuaECComponentTorpedoPath.objs.TryGetValue(intPtr.ToInt64(), out obj))
            {
                eCComponentTorpedoPath = (ECComponentTorpedoPath)obj;
            }
            if (eCComponentTorpedoPath == null)
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, false);
            }
            return 1;
        }
        
        public static void Register(IntPtr L)
        {
            // Same table layout as the other bindings, with each setfield popping the pushed
            // function into the method table under the given key.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoPath.set_TimeHitShip));
            LuaDLL.lua_setfield(L, -2, "set_TimeHitShip");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoPath.get_callback));
            LuaDLL.lua_setfield(L, -2, "get_callback");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoPath.set_callback));
            LuaDLL.lua_setfield(L, -2, "set_callback");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoPath.get_speed));
            LuaDLL.lua_setfield(L, -2, "get_speed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoPath.set_speed));
            LuaDLL.lua_setfield(L, -2, "set_speed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoPath.get_DetectabilityRange));
            LuaDLL.lua_setfield(L, -2, "get_DetectabilityRange");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoPath.set_DetectabilityRange));
            LuaDLL.lua_setfield(L, -2, "set_DetectabilityRange");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoPath.get_dir));
            LuaDLL.lua_setfield(L, -2, "get_dir");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoPath.set_dir));
            LuaDLL.lua_setfield(L, -2, "set_dir");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoPath.Init));
            LuaDLL.lua_setfield(L, -2, "Init");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoPath.Reset));
            LuaDLL.lua_setfield(L, -2, "Reset");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoPath.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Callback is the only entry that turns a Lua value into a registry reference; the
            // other entries forward calls or copy fields.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoPath.Callback));
            LuaDLL.lua_setfield(L, -2, "Callback");
            // Publishes the method table as mtECComponentTorpedoPath through a copy, then builds
            // the mtp table whose __index is the method table; the final pop restores the stack to
            // its entry height.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponentTorpedoPath");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECComponentTorpedoPath");
            LuaDLL.lua_pop(L, 1);
        }
        
        public static void SetMtLink(IntPtr L)
        {
            // Needs the globals made by Register for this type and for MonoBehaviour; chaining to
            // mtpMonoBehaviour makes names missing from the method table fall back to the
            // MonoBehaviour functions.
            LuaDLL.lua_getglobal(L, "mtECComponentTorpedoPath");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECComponentTorpedoPath");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // With methods, name table, empty table and createcstable on the stack, each
            // pushvalue(-4) copies the next of those tables in turn, so createcstable receives
            // (methods, nameTable, empty) and returns nothing.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The filled table becomes the metatable of the name table, which is published as
            // ECComponentTorpedoPath; the pop removes the method table left from the start.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECComponentTorpedoPath");
            LuaDLL.lua_pop(L, 1);
        }
        
        /// <summary>
        /// Binds argument 2 to the component: the value is copied to the top, luaL_ref pops it into
        /// LUA_REGISTRYINDEX and returns an integer key that is stored in callback, for example
        /// LUA_REFNIL (-1) when nil is passed.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Callback(IntPtr L)
        {
			string stackTrace;
            ECComponentTorpedoPath eCComponentTorpedoPath = null;
            try
            {
                IntPtr intPtr = LuaDLL.lua_touserdata(L, 1);
                object obj = null;
                // An unknown userdata address is logged with a Lua traceback and raised as a Lua
                // error before any registry reference is made.
                if (LuaECComponentTorpedoPath.objs.TryGetValue(intPtr.ToInt64(), out obj))
                {
                    eCComponentTorpedoPath = LuaECComponentTorpedoPath.objs[intPtr.ToInt64()] as ECComponentTorpedoPath;
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                // luaL_ref consumes only the pushed copy, so the argument itself stays in its
                // slot.
                LuaDLL.lua_pushvalue(L, 2);
                int num = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
                eCComponentTorpedoPath.callback = num;
                return 1;
            }
            catch (Exception exception)
            {
                stackTrace = exception.ToString();
            }
			LuaStatic.traceback(L, stackTrace);
			LuaDLL.lua_error(L);
			return 1;
        }
    }
}
