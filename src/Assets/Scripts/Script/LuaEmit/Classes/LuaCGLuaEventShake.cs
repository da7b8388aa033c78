/*
 * Exposes CGLuaEventShake to Lua through stdcall C functions. Register builds the method table and
 * publishes it as global mtCGLuaEventShake, along with a proxy mtpCGLuaEventShake whose __index
 * points at it. SetMtLink must run after Register and after mtpCGLuaEvent exists. It chains the
 * method table onto that base proxy and publishes the global CGLuaEventShake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaCGLuaEventShake
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Shake(IntPtr L)
		{
		    CGLuaEventShake obj = Funcs.GetObj(L, 1) as CGLuaEventShake;
			// Casting to UnityEngine.Object uses Unity's overloaded equality, so a destroyed
			// component counts as null, as does a missing or wrongly typed argument.
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Lua arguments: 2 is a GameObject or nil, 3 a Vector3, 4 a number; the call returns
			// no Lua values.
			UnityEngine.GameObject a_0 = null;
			if (!LuaDLL.lua_isnil(L, 2))
			{
				a_0 = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
			}
			else
			{
				a_0 = null;
			}
			UnityEngine.Vector3 c_0 = default(UnityEngine.Vector3);
			UnityEngine.Vector3 d_0 = default(UnityEngine.Vector3);
			d_0 = LuaStatic.ReadVector3FromLua(L, 3);
			c_0 = d_0;
			float t_1 = 0.0f;
			t_1 = (float)LuaDLL.lua_tonumber(L, 4);
			obj.Shake(a_0, c_0, (float)t_1);
			return 0;
		}
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr udata = LuaDLL.lua_touserdata(L, 1);
            CGLuaEventShake obj = null;
            object o;
            // Lookup is keyed by the userdata's address in the map shared with LuaStatic; an
            // absent address reports nil as true.
            if (objs.TryGetValue(udata.ToInt64(), out o))
            {
                obj = (CGLuaEventShake)o;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaCGLuaEventShake.Shake));
			LuaDLL.lua_setfield(L, -2, "Shake");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtCGLuaEventShake");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpCGLuaEventShake");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtCGLuaEventShake");
			LuaDLL.lua_getglobal(L, "mtpCGLuaEvent");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "CGLuaEventShake");
			LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each pushvalue -4 reaches one slot deeper as the stack grows, passing the method
			// table, the new metatable and the empty table to createcstable in that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Makes the table filled by createcstable the metatable of the table holding name and
			// __gc, which then becomes the global.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "CGLuaEventShake");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
