/*
 * Registers the Lua type CGLuaEvent in two steps. Register builds a method table holding get_isnil
 * and the shared unbind function, stores it in the global mtCGLuaEvent, and stores a proxy table
 * in mtpCGLuaEvent whose __index is that method table. SetMtLink runs later and chains the method
 * table to mtpWEvent. It then publishes a class table, with its own metatable, under the global
 * CGLuaEvent. The other event wrappers chain to mtpCGLuaEvent, so this Register has to run before
 * their SetMtLink calls.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using LuaInterface;

    public class LuaCGLuaEvent
    {
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		public LuaCGLuaEvent()
		{
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			// lua_touserdata returns the address of the userdata block at slot 1, or a null
			// pointer when slot 1 is not userdata. That address, as a 64-bit integer, is the
			// lookup key in objs.
			IntPtr oh = LuaDLL.lua_touserdata(L, 1);
			CGLuaEvent obj = null;
			object temp = null;
			if(LuaCGLuaEvent.objs.TryGetValue(oh.ToInt64(), out temp))
			{
				obj = (CGLuaEvent)temp;
				// True is pushed both when the key is absent and when the stored entry compares
				// equal to null, so Lua gets one answer for "no usable object".
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else LuaDLL.lua_pushboolean(L, true);
			return 1;
		}

        public static void Register(IntPtr L)
        {
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// The method table is duplicated because setglobal pops its value and the table is
			// still needed below as the __index target.
			LuaDLL.lua_pushvalue (L, -1);
			LuaDLL.lua_setglobal (L, "mtCGLuaEvent");

			LuaDLL.lua_newtable (L);
			LuaDLL.lua_pushvalue (L, -2);
			LuaDLL.lua_setfield (L, -2, "__index");
			LuaDLL.lua_setglobal (L, "mtpCGLuaEvent");

			LuaDLL.lua_pop (L, 1);
        }
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtCGLuaEvent");
			// The method table's metatable becomes mtpWEvent, so names not found here are looked
			// up through that proxy. Both globals must already exist, or nil is fetched in place
			// of a table.
			LuaDLL.lua_getglobal(L, "mtpWEvent");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "CGLuaEvent");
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
			LuaDLL.lua_setglobal(L, "CGLuaEvent");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
