/*
 * Exposes ECComponentWaterLod to Lua through three forwarding wrappers with integer arguments,
 * plus get_isnil. Each forwarding wrapper resolves the component from argument 1 and raises a Lua
 * error with a traceback when none is bound. Register builds the method table, publishes it as
 * mtECComponentWaterLod and wraps it in mtpECComponentWaterLod through __index. SetMtLink, which
 * must run after Register, chains the method table to mtpMonoBehaviour and builds the
 * ECComponentWaterLod global through createcstable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using AOT;
    using UnityEngine;
    
    public class LuaECComponentWaterLod
    {
        /// <summary>
        /// Shares the LuaStatic.objs instance; only get_isnil reads it here, while the other
        /// wrappers resolve their component through Funcs.GetObj.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        
        public LuaECComponentWaterLod()
        {
        }
        
        /// <summary>
        /// Arguments 2 to 6 are read with lua_tointeger and passed straight through in order; a
        /// missing or non-numeric one arrives as 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int InitLodWater(IntPtr L)
        {
            ECComponentWaterLod get;
            get = Funcs.GetObj(L, 1) as ECComponentWaterLod;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                get.InitLodWater((LuaDLL.lua_tointeger(L, 2)), (LuaDLL.lua_tointeger(L, 3)), (LuaDLL.lua_tointeger(L, 4)), (LuaDLL.lua_tointeger(L, 5)), (LuaDLL.lua_tointeger(L, 6)));
                return 0;
            }
        }
        
        /// <summary>
        /// Same five-integer layout as InitLodWater, forwarded to InitLodWaterNew instead.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int InitLodWaterNew(IntPtr L)
        {
            ECComponentWaterLod get;
            get = Funcs.GetObj(L, 1) as ECComponentWaterLod;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                get.InitLodWaterNew((LuaDLL.lua_tointeger(L, 2)), (LuaDLL.lua_tointeger(L, 3)), (LuaDLL.lua_tointeger(L, 4)), (LuaDLL.lua_tointeger(L, 5)), (LuaDLL.lua_tointeger(L, 6)));
                return 0;
            }
        }
        
        /// <summary>
        /// Single integer at argument 2, which becomes 0 when absent or not a number.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetQuality(IntPtr L)
        {
            ECComponentWaterLod get;
            get = Funcs.GetObj(L, 1) as ECComponentWaterLod;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                get.SetQuality(LuaDLL.lua_tointeger(L, 2));
                return 0;
            }
        }
        
        /// <summary>
        /// Pushes true when the userdata address is unknown or maps to null, and false otherwise,
        /// without raising an error.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr intPtr;
            ECComponentWaterLod eCComponentWaterLod = null;
            object obj = null;
            intPtr = LuaDLL.lua_touserdata(L, 1);
            if (LuaECComponentWaterLod.objs.TryGetValue(intPtr.ToInt64(), out obj))
            {
                eCComponentWaterLod = (ECComponentWaterLod)obj;
            }
            if (eCComponentWaterLod == null)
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
            // Each setfield pops the function just pushed into the method table, leaving the table
            // on top for the next entry.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentWaterLod.InitLodWater));
            LuaDLL.lua_setfield(L, -2, "InitLodWater");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentWaterLod.InitLodWaterNew));
            LuaDLL.lua_setfield(L, -2, "InitLodWaterNew");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentWaterLod.SetQuality));
            LuaDLL.lua_setfield(L, -2, "SetQuality");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentWaterLod.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Publishes the method table through a copy, then builds the mtp table whose __index
            // is the method table; the final pop leaves the stack as it was on entry.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponentWaterLod");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECComponentWaterLod");
            LuaDLL.lua_pop(L, 1);
        }
        
        public static void SetMtLink(IntPtr L)
        {
            // Depends on globals made by Register for this type and for MonoBehaviour; the chain
            // makes names missing here fall back to the MonoBehaviour functions.
            LuaDLL.lua_getglobal(L, "mtECComponentWaterLod");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECComponentWaterLod");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) copies the next of the method table, the name table and the empty
            // table, so createcstable is called with those three in order and no results are kept.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The filled table becomes the metatable of the name table, which is published as
            // ECComponentWaterLod, and the pop removes the method table to balance the stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECComponentWaterLod");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
