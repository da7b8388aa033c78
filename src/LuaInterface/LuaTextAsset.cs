/*
 * Binds a TextAsset's text and a null check to Lua. Register builds mtTextAsset and mtpTextAsset.
 * SetMtLink gives mtTextAsset the metatable mtpObject, so lookups missing here continue through
 * that table, then publishes the global TextAsset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaTextAsset
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			// The userdata's address is the key into the shared objs map; an unknown key reports
			// nil.
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			object o = null;
			if (objs.TryGetValue(ptr.ToInt64(), out o))
			{
				// The cast then == uses UnityEngine.Object's overloaded comparison, so a destroyed
				// asset also reports true.
				LuaDLL.lua_pushboolean(L, (TextAsset)o == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_text(IntPtr L)
		{
			// An as-cast yields null for a missing object or one of another type, and either case
			// raises a Lua error with a traceback.
			TextAsset obj = Funcs.GetObj(L, 1) as TextAsset;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, obj.text);
			return 1;
		}

		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, get_text);
			LuaDLL.lua_setfield(L, -2, "get_text");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtTextAsset");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpTextAsset");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtTextAsset");
			LuaDLL.lua_getglobal(L, "mtpObject");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "TextAsset");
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
			LuaDLL.lua_setglobal(L, "TextAsset");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
