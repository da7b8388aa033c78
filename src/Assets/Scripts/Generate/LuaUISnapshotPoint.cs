/*
 * Lets Lua read and write isOrthographic, nearClip, farClip, fieldOfView and orthoSize on a
 * UISnapshotPoint, each through a get_/set_ pair that takes the component as stack argument 1. A
 * getter pushes one value and returns 1, and a setter reads argument 2 and returns 0. Register
 * creates the method table and the globals mtUISnapshotPoint and mtpUISnapshotPoint. SetMtLink
 * must follow it, and the registration that defines mtpMonoBehaviour, since it chains the methods
 * to that global and then builds the global UISnapshotPoint.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LuaInterface {
    public class LuaUISnapshotPoint {
        /// <summary>
        /// References the same dictionary as LuaStatic.objs, keyed by userdata addresses converted
        /// to long, so get_isnil sees every entry added to that map.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isOrthographic(IntPtr L)
        {
            // The as cast makes both a missing object and an object of another type null; that
            // branch writes a traceback and raises a Lua error rather than touching the component.
            UISnapshotPoint cs_entity = Funcs.GetObj(L, 1) as UISnapshotPoint;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, cs_entity.isOrthographic);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_isOrthographic(IntPtr L)
        {
            UISnapshotPoint cs_entity = Funcs.GetObj(L, 1) as UISnapshotPoint;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua truthiness applies: only nil and false give false, so passing 0 sets
            // isOrthographic to true.
            cs_entity.isOrthographic = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_nearClip(IntPtr L)
        {
            UISnapshotPoint cs_entity = Funcs.GetObj(L, 1) as UISnapshotPoint;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, cs_entity.nearClip);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_nearClip(IntPtr L)
        {
            UISnapshotPoint cs_entity = Funcs.GetObj(L, 1) as UISnapshotPoint;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The double from Lua is narrowed to float, so 0.3 becomes about 0.30000001192; a
            // value Lua cannot convert to a number reads as 0.
            cs_entity.nearClip = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_farClip(IntPtr L)
        {
            UISnapshotPoint cs_entity = Funcs.GetObj(L, 1) as UISnapshotPoint;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, cs_entity.farClip);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_farClip(IntPtr L)
        {
            UISnapshotPoint cs_entity = Funcs.GetObj(L, 1) as UISnapshotPoint;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            cs_entity.farClip = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_fieldOfView(IntPtr L)
        {
            UISnapshotPoint cs_entity = Funcs.GetObj(L, 1) as UISnapshotPoint;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // fieldOfView crosses as a Lua integer rather than a number, so it goes through
            // pushinteger here and tointeger in the setter.
            LuaDLL.lua_pushinteger(L, cs_entity.fieldOfView);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_fieldOfView(IntPtr L)
        {
            UISnapshotPoint cs_entity = Funcs.GetObj(L, 1) as UISnapshotPoint;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger yields 0 for an argument Lua cannot convert, so a nil or non-numeric
            // value sets fieldOfView to 0.
            cs_entity.fieldOfView = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_orthoSize(IntPtr L)
        {
            UISnapshotPoint cs_entity = Funcs.GetObj(L, 1) as UISnapshotPoint;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, cs_entity.orthoSize);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_orthoSize(IntPtr L)
        {
            UISnapshotPoint cs_entity = Funcs.GetObj(L, 1) as UISnapshotPoint;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            cs_entity.orthoSize = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The receiver is read as a raw userdata address and looked up in objs, so a handle
            // not present there yields true instead of a Lua error.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UISnapshotPoint cs_entity = null;
            object obj = null;
            // A present entry gives true only when its stored value is null; the cast expects the
            // entry to hold a UISnapshotPoint.
            if (objs.TryGetValue(ptr.ToInt64(), out obj)) {
                cs_entity = (UISnapshotPoint)obj;
                LuaDLL.lua_pushboolean(L, cs_entity == null ? true: false);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        public static void Register(IntPtr L)
        {
            // Every get_/set_ callback, get_isnil and unbind
            // (LuaStatic.removeGameObjectFrameCache) go into one method table. That table is then
            // published twice: directly as mtUISnapshotPoint and as the __index of
            // mtpUISnapshotPoint.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isOrthographic));
            LuaDLL.lua_setfield(L, -2, "get_isOrthographic");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_isOrthographic));
            LuaDLL.lua_setfield(L, -2, "set_isOrthographic");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_nearClip));
            LuaDLL.lua_setfield(L, -2, "get_nearClip");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_nearClip));
            LuaDLL.lua_setfield(L, -2, "set_nearClip");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_farClip));
            LuaDLL.lua_setfield(L, -2, "get_farClip");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_farClip));
            LuaDLL.lua_setfield(L, -2, "set_farClip");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_fieldOfView));
            LuaDLL.lua_setfield(L, -2, "get_fieldOfView");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_fieldOfView));
            LuaDLL.lua_setfield(L, -2, "set_fieldOfView");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_orthoSize));
            LuaDLL.lua_setfield(L, -2, "get_orthoSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_orthoSize));
            LuaDLL.lua_setfield(L, -2, "set_orthoSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUISnapshotPoint");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUISnapshotPoint");
            // Removes the method table that the earlier pushvalue left on the stack, leaving the
            // stack as it was on entry.
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            // Setting mtpMonoBehaviour as the metatable lets a name not in this method table be
            // looked up through that table's __index.
            LuaDLL.lua_getglobal(L, "mtUISnapshotPoint");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // The stack is now [method table]; this new table receives the class name and
            // LuaStatic.GameObjectGC as __gc and becomes the global UISnapshotPoint.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UISnapshotPoint");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // pushvalue(-4) is repeated because each push moves the targets one slot further from
            // the top. From [method table, name table, empty table, createcstable], the three
            // copies are the method table, the name table and the empty table, passed as
            // createcstable's arguments with no results kept.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the table createcstable filled and installs it as the metatable of the
            // name/__gc table; setglobal then pops that table, and the last pop drops
            // mtUISnapshotPoint.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UISnapshotPoint");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
