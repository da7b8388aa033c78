/*
 * Exposes a UIToggledComponents component to Lua through one method, Toggle, plus a nil check;
 * Register publishes them as global mtUIToggledComponents and as the __index of
 * mtpUIToggledComponents. SetMtLink, run after this Register and MonoBehaviour's, chains the
 * method table to mtpMonoBehaviour and builds the global UIToggledComponents table through
 * createcstable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaUIToggledComponents
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// Calls Toggle on the component at slot 1 and returns no values; a missing or wrong-typed
		/// self raises a Lua error instead.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int Toggle(IntPtr L)
		{
			UIToggledComponents obj = Funcs.GetObj(L, 1) as UIToggledComponents;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			obj.Toggle();
			return 0;
		}
		/// <summary>
		/// True when the userdata at slot 1 has no entry in the shared objs dictionary or its entry
		/// compares equal to null.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_isnil(IntPtr L)
		{
			
			IntPtr Lis = LuaDLL.lua_touserdata(L, 1);
			UIToggledComponents obj = null;
			object va = null;
			if (objs.TryGetValue(Lis.ToInt64(), out va) == true)
			{
				obj =  (UIToggledComponents)va;
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else LuaDLL.lua_pushboolean(L, true);
			return 1;
		}
		public static void Register(IntPtr L)
        {
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Toggle));
			LuaDLL.lua_setfield(L, -2, "Toggle");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIToggledComponents");
            LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIToggledComponents");
			LuaDLL.lua_pop(L, 1);
        }
		/// <summary>
		/// The class table, named UIToggledComponents and given GameObjectGC as __gc, takes the
		/// table passed through createcstable as its metatable and becomes a global; the stack ends
		/// as it began.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIToggledComponents");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIToggledComponents");
			LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");


			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIToggledComponents");

            LuaDLL.lua_pop(L, 1);
		}
    }
}
