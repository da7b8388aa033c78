/*
 * Binds the static UnityEngine.RenderSettings fog, ambient light and skybox properties to Lua as
 * get_/set_ function pairs. Because the properties are static, getters ignore their arguments, and
 * setters take the new value from stack slot 1 rather than slot 2 and return no results. Color and
 * Material values cross as objects wrapped by LuaStatic.addGameObject2Lua and are read back
 * through Funcs.GetObj. Register builds mtRenderSettings and mtpRenderSettings; SetMtLink must run
 * after it to publish the global RenderSettings.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaRenderSettings
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_fog(IntPtr L)
		{
			LuaDLL.lua_pushboolean(L, UnityEngine.RenderSettings.fog);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_fog(IntPtr L)
		{
			// Lua truthiness applies: only nil and false turn fog off, so 0 or an empty string
			// turns it on.
			UnityEngine.RenderSettings.fog = LuaDLL.lua_toboolean(L, 1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_fogMode(IntPtr L)
		{
			LuaDLL.lua_pushinteger(L, (int)UnityEngine.RenderSettings.fogMode);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_fogMode(IntPtr L)
		{
			// The integer is cast straight to FogMode; C# accepts a value that names no member
			// without error.
			UnityEngine.RenderSettings.fogMode = (UnityEngine.FogMode)LuaDLL.lua_tointeger(L, 1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_fogColor(IntPtr L)
		{
			// Color is a struct, so the wrapper holds a copied value rather than the live setting;
			// edits reach the scene only through set_fogColor.
			LuaStatic.addGameObject2Lua(L, UnityEngine.RenderSettings.fogColor, "Color");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_fogColor(IntPtr L)
		{
			// The slot-1 object is unboxed to Color, and an object of another type makes the cast
			// throw.
			UnityEngine.RenderSettings.fogColor = (UnityEngine.Color)Funcs.GetObj(L, 1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_fogDensity(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, UnityEngine.RenderSettings.fogDensity);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_fogDensity(IntPtr L)
		{
			// A non-numeric argument converts to 0, while numeric strings such as "0.02" are
			// converted to their value.
			UnityEngine.RenderSettings.fogDensity = (float)LuaDLL.lua_tonumber(L, 1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_fogStartDistance(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, UnityEngine.RenderSettings.fogStartDistance);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_fogStartDistance(IntPtr L)
		{
			// Like fogDensity, the value is narrowed from Lua's double to float.
			UnityEngine.RenderSettings.fogStartDistance = (float)LuaDLL.lua_tonumber(L, 1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_fogEndDistance(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, UnityEngine.RenderSettings.fogEndDistance);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_fogEndDistance(IntPtr L)
		{
			UnityEngine.RenderSettings.fogEndDistance = (float)LuaDLL.lua_tonumber(L, 1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_ambientLight(IntPtr L)
		{
			LuaStatic.addGameObject2Lua(L, UnityEngine.RenderSettings.ambientLight, "Color");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_ambientLight(IntPtr L)
		{
			UnityEngine.RenderSettings.ambientLight = (UnityEngine.Color)Funcs.GetObj(L, 1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_skybox(IntPtr L)
		{
			LuaStatic.addGameObject2Lua(L, UnityEngine.RenderSettings.skybox, "Material");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_skybox(IntPtr L)
		{
			// nil clears the skybox; any other value must unwrap to a Material or the cast throws.
			UnityEngine.RenderSettings.skybox = LuaDLL.lua_isnil(L, 1) ? null : (UnityEngine.Material)Funcs.GetObj(L, 1);
			return 0;
		}

		public static void Register(IntPtr L)
		{
			// Each accessor is stored under its own get_/set_ name, with unbind mapped to
			// LuaStatic.removeGameObjectFrameCache. The table is then saved as mtRenderSettings
			// and set as the __index of mtpRenderSettings.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_fog);
			LuaDLL.lua_setfield(L, -2, "get_fog");
			LuaDLL.lua_pushstdcallcfunction(L, set_fog);
			LuaDLL.lua_setfield(L, -2, "set_fog");
			LuaDLL.lua_pushstdcallcfunction(L, get_fogMode);
			LuaDLL.lua_setfield(L, -2, "get_fogMode");
			LuaDLL.lua_pushstdcallcfunction(L, set_fogMode);
			LuaDLL.lua_setfield(L, -2, "set_fogMode");
			LuaDLL.lua_pushstdcallcfunction(L, get_fogColor);
			LuaDLL.lua_setfield(L, -2, "get_fogColor");
			LuaDLL.lua_pushstdcallcfunction(L, set_fogColor);
			LuaDLL.lua_setfield(L, -2, "set_fogColor");
			LuaDLL.lua_pushstdcallcfunction(L, get_fogDensity);
			LuaDLL.lua_setfield(L, -2, "get_fogDensity");
			LuaDLL.lua_pushstdcallcfunction(L, set_fogDensity);
			LuaDLL.lua_setfield(L, -2, "set_fogDensity");
			LuaDLL.lua_pushstdcallcfunction(L, get_fogStartDistance);
			LuaDLL.lua_setfield(L, -2, "get_fogStartDistance");
			LuaDLL.lua_pushstdcallcfunction(L, set_fogStartDistance);
			LuaDLL.lua_setfield(L, -2, "set_fogStartDistance");
			LuaDLL.lua_pushstdcallcfunction(L, get_fogEndDistance);
			LuaDLL.lua_setfield(L, -2, "get_fogEndDistance");
			LuaDLL.lua_pushstdcallcfunction(L, set_fogEndDistance);
			LuaDLL.lua_setfield(L, -2, "set_fogEndDistance");
			LuaDLL.lua_pushstdcallcfunction(L, get_ambientLight);
			LuaDLL.lua_setfield(L, -2, "get_ambientLight");
			LuaDLL.lua_pushstdcallcfunction(L, set_ambientLight);
			LuaDLL.lua_setfield(L, -2, "set_ambientLight");
			LuaDLL.lua_pushstdcallcfunction(L, get_skybox);
			LuaDLL.lua_setfield(L, -2, "get_skybox");
			LuaDLL.lua_pushstdcallcfunction(L, set_skybox);
			LuaDLL.lua_setfield(L, -2, "set_skybox");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtRenderSettings");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpRenderSettings");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			// No parent metatable is linked, unlike the Ray and TextAsset bindings, so no
			// inherited members are looked up.
			LuaDLL.lua_getglobal(L, "mtRenderSettings");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "RenderSettings");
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
			LuaDLL.lua_setglobal(L, "RenderSettings");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
