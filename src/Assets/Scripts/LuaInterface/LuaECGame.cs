/*
 * Binds ECGame and ECTimeManager to Lua through plain C functions. Each instance function expects
 * the bound object as argument 1 and raises a Lua error with a traceback when it is missing or of
 * another type. Further arguments come from positions 2 and up, and the return value counts the
 * values pushed. Register builds a method table, stores it as global mt<Type> and as the __index
 * of a table stored as mtp<Type>. SetMtLink reads mt<Type> to create the global named after the
 * type, so Register must run first.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;

    public class LuaECGame
    {
        /// <summary>
        /// Refers to the same dictionary as LuaStatic.objs.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_Instance(IntPtr L)
        {
            // Takes no arguments and pushes the ECGame instance as its one result.
            LuaStatic.addGameObject2Lua(L, ECGame.Instance, "ECGame");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_fighting(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            ECGame obj = obj2 as ECGame;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.fighting);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_fighting(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            ECGame obj = obj2 as ECGame;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua truthiness: only nil and false give false.
            obj.fighting = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_AutoConnectTTL(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            ECGame obj = obj2 as ECGame;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Widened to double for Lua; the setter narrows back to float, and a non-number reads
            // as 0.
            LuaDLL.lua_pushnumber(L, (double)obj.AutoConnectTTL);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_AutoConnectTTL(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            ECGame obj = obj2 as ECGame;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.AutoConnectTTL = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_MainCamera(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            ECGame obj = obj2 as ECGame;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.MainCamera, "MainCamera");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_TimeMgr(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            ECGame obj = obj2 as ECGame;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.TimeMgr, "ECTimeManager");
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // The new table T stays on the stack; each function is stored in T under its name, and
            // unbind maps to the frame-cache removal.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_Instance);
            LuaDLL.lua_setfield(L, -2, "get_Instance");
            LuaDLL.lua_pushstdcallcfunction(L, get_fighting);
            LuaDLL.lua_setfield(L, -2, "get_fighting");
            LuaDLL.lua_pushstdcallcfunction(L, set_fighting);
            LuaDLL.lua_setfield(L, -2, "set_fighting");
            LuaDLL.lua_pushstdcallcfunction(L, get_AutoConnectTTL);
            LuaDLL.lua_setfield(L, -2, "get_AutoConnectTTL");
            LuaDLL.lua_pushstdcallcfunction(L, set_AutoConnectTTL);
            LuaDLL.lua_setfield(L, -2, "set_AutoConnectTTL");
            LuaDLL.lua_pushstdcallcfunction(L, get_MainCamera);
            LuaDLL.lua_setfield(L, -2, "get_MainCamera");
            LuaDLL.lua_pushstdcallcfunction(L, get_TimeMgr);
            LuaDLL.lua_setfield(L, -2, "get_TimeMgr");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // A copy of T becomes global mtECGame; a new table whose __index is T becomes global
            // mtpECGame, and the last pop leaves the stack as it was.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECGame");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECGame");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Stack grows to T (from mtECGame), the metatable M with name and __gc, an empty table
            // N, then createcstable F.
            LuaDLL.lua_getglobal(L, "mtECGame");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECGame");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // After each push, the value four below the top is the next of T, M and N, so F is
            // called as createcstable(T, M, N) with no results kept.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // N becomes M's metatable, M is stored as global ECGame, and T is popped, leaving the
            // stack balanced.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECGame");
            LuaDLL.lua_pop(L, 1);
        }
    }

    public class LuaECTimeManager
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetCoolDown(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            ECTimeManager obj = obj2 as ECTimeManager;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Arguments 2 to 4 are the index, start time and cooldown length; non-numbers read as
            // 0.
            int index = LuaDLL.lua_tointeger(L, 2);
            float startTime = (float)LuaDLL.lua_tonumber(L, 3);
            float coolDownTime = (float)LuaDLL.lua_tonumber(L, 4);
            obj.SetCoolDown(index, startTime, coolDownTime);
            return 0;
        }

        /// <summary>
        /// Same stack steps as LuaECGame.Register, with SetCoolDown and unbind in the table.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, SetCoolDown);
            LuaDLL.lua_setfield(L, -2, "SetCoolDown");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECTimeManager");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECTimeManager");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Same steps as LuaECGame.SetMtLink, creating the global ECTimeManager.
            LuaDLL.lua_getglobal(L, "mtECTimeManager");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECTimeManager");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECTimeManager");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
