/*
 * Exposes CGLuaEventDetachObj to Lua using the same pattern as the other event wrappers. Register
 * publishes the methods SetPathInitPoint, get_isnil and unbind in mtCGLuaEventDetachObj, plus a
 * proxy mtpCGLuaEventDetachObj whose __index points at them. SetMtLink chains the method table to
 * mtpCGLuaEvent, so methods registered for the base event type resolve too. It then hands the
 * method table, a metatable carrying name and __gc, and an empty class table to the Lua function
 * createcstable. Both Register calls must happen before SetMtLink.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using LuaInterface;

    public class LuaCGLuaEventDetachObj
    {
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		public LuaCGLuaEventDetachObj()
		{
		}

		/// <summary>
		/// Lua binding for SetPathInitPoint. Slot 1 is the wrapped object and slots 2 to 4 hold
		/// three Vector3 values, which are passed in that order. Nothing is returned to Lua.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetPathInitPoint(IntPtr L)
		{
			// The as cast gives null both when slot 1 maps to no object and when it maps to an
			// object of another type, and both cases take the error path.
			CGLuaEventDetachObj obj = Funcs.GetObj(L, 1) as CGLuaEventDetachObj;
			if(obj == null)
			{
				// The traceback with "nullobj call" is built before lua_error raises, so the Lua
				// error carries the call site.
				LuaStatic.traceback(L, "nullobj call");

				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 arg0 = default(Vector3);
			arg0 = LuaStatic.ReadVector3FromLua(L, 2);
			Vector3 arg1 = default(Vector3);
			arg1 = LuaStatic.ReadVector3FromLua(L, 3);
			Vector3 arg2 = default(Vector3);
			arg2 = LuaStatic.ReadVector3FromLua(L, 4);
			obj.SetPathInitPoint(arg0, arg1, arg2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr oh = LuaDLL.lua_touserdata(L, 1);
			CGLuaEventDetachObj obj = null;
			object temp = null;
			// The key is the userdata address from slot 1, the same key scheme used by the other
			// get_isnil bindings.
			if(LuaCGLuaEventDetachObj.objs.TryGetValue(oh.ToInt64(), out temp))
			{
				obj = (CGLuaEventDetachObj)temp;
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else LuaDLL.lua_pushboolean(L, true);
			return 1;
		}

        public static void Register(IntPtr L)
        {
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, SetPathInitPoint);
			LuaDLL.lua_setfield(L, -2, "SetPathInitPoint");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// One copy of the method table goes to the global and the other stays on the stack to
			// become __index of the new proxy table.
			LuaDLL.lua_pushvalue (L, -1);
			LuaDLL.lua_setglobal (L, "mtCGLuaEventDetachObj");

			LuaDLL.lua_newtable (L);
			LuaDLL.lua_pushvalue (L, -2);
			LuaDLL.lua_setfield (L, -2, "__index");
			LuaDLL.lua_setglobal (L, "mtpCGLuaEventDetachObj");

			// Pops the method table so the stack ends as it began.
			LuaDLL.lua_pop (L, 1);
        }
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtCGLuaEventDetachObj");
			LuaDLL.lua_getglobal(L, "mtpCGLuaEvent");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "CGLuaEventDetachObj");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// The stack holds method table, metatable, class table and createcstable. Because each
			// push grows the stack by one, pushvalue(-4) copies the method table first, then the
			// metatable, then the class table, keeping that order as the three arguments.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// After pcall consumes the function and its arguments, -2 is the metatable. It becomes
			// the class table's metatable, setglobal publishes the class table, and the pop
			// removes the method table.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "CGLuaEventDetachObj");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
