/*
 * Binds CGLuaEventScale to Lua with two methods besides get_isnil and unbind. GetEventType returns
 * the object's event type string to Lua, and Scale forwards a GameObject and two floats. Register
 * builds the method table in the order GetEventType, Scale, get_isnil, unbind and publishes it
 * with its proxy. SetMtLink then chains it to mtpCGLuaEvent and creates the global class table
 * through createcstable. Register must run for this type and CGLuaEvent before SetMtLink.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using LuaInterface;

    public class LuaCGLuaEventScale
    {
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		public LuaCGLuaEventScale()
		{
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetEventType(IntPtr L)
		{
			// A missing object, or one that is not a CGLuaEventScale, raises a traced Lua error
			// before GetEventType is called.
			CGLuaEventScale obj = Funcs.GetObj(L, 1) as CGLuaEventScale;
			if(obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");

				LuaDLL.lua_error(L);
				return 1;
			}
			String ret = obj.GetEventType();
			// The returned string is pushed as the call's only result, which is why this binding
			// returns 1 where the setters return 0.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Scale(IntPtr L)
		{
			CGLuaEventScale obj = Funcs.GetObj(L, 1) as CGLuaEventScale;
			if(obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");

				LuaDLL.lua_error(L);
				return 1;
			}
			GameObject arg0 = null;
			// Slot 2 gives the target GameObject, with nil becoming null. A non-nil value that is
			// not a GameObject makes the cast throw.
			if(!LuaDLL.lua_isnil(L, 2)) arg0 = (GameObject)Funcs.GetObj(L, 2); else arg0 = null;
			Single arg1 = 0;
			// Slots 3 and 4 are read as numbers and narrowed to float. A non-numeric value becomes
			// 0, so Scale(go, "x", 1) passes 0 and 1.
			arg1 = (float)LuaDLL.lua_tonumber(L, 3);
			Single arg2 = 0;
			arg2 = (float)LuaDLL.lua_tonumber(L, 4);
			obj.Scale(arg0, arg1, arg2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr oh = LuaDLL.lua_touserdata(L, 1);
			CGLuaEventScale obj = null;
			object temp = null;
			// The key is the userdata address. True is returned for unknown keys and for null
			// entries.
			if(LuaCGLuaEventScale.objs.TryGetValue(oh.ToInt64(), out temp))
			{
				obj = (CGLuaEventScale)temp;
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else LuaDLL.lua_pushboolean(L, true);
			return 1;
		}

        public static void Register(IntPtr L)
        {
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, GetEventType);
			LuaDLL.lua_setfield(L, -2, "GetEventType");
			LuaDLL.lua_pushstdcallcfunction(L, Scale);
			LuaDLL.lua_setfield(L, -2, "Scale");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// The method table is copied because setglobal pops its argument and the table is
			// still needed as the proxy's __index.
			LuaDLL.lua_pushvalue (L, -1);
			LuaDLL.lua_setglobal (L, "mtCGLuaEventScale");

			// The proxy table mtpCGLuaEventScale gets __index set to the method table, so it can
			// act as a metatable forwarding to these methods.
			LuaDLL.lua_newtable (L);
			LuaDLL.lua_pushvalue (L, -2);
			LuaDLL.lua_setfield (L, -2, "__index");
			LuaDLL.lua_setglobal (L, "mtpCGLuaEventScale");

			LuaDLL.lua_pop (L, 1);
        }
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtCGLuaEventScale");
			// Gives the CGLuaEventScale method table mtpCGLuaEvent as its metatable, so base-event
			// methods are reachable too.
			LuaDLL.lua_getglobal(L, "mtpCGLuaEvent");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "CGLuaEventScale");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			// Each pushvalue(-4) reaches one slot deeper as the stack grows, so createcstable
			// receives method table, metatable and class table in order.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "CGLuaEventScale");
			// The pop drops the method table, the last value this method left on the stack.
			LuaDLL.lua_pop(L, 1);
		}
	}
}
