/*
 * Exposes a UnityEngine.Light's color, shadow settings, culling mask and type to Lua as C
 * callbacks. Each callback takes the Light from stack slot 1 through Funcs.GetObj. Register builds
 * the method table and publishes it as global mtLight, plus global mtpLight whose __index is that
 * table. SetMtLink must run after Register: it gives mtLight the metatable mtpBehaviour and
 * creates the global Light table. get_isnil reads the dictionary shared with LuaStatic.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaLight
    {
        /// <summary>
        /// This is the same dictionary instance as LuaStatic.objs, not a copy. get_isnil looks
        /// entries up by the userdata address widened to Int64.
        /// </summary>
        public static readonly Dictionary<Int64, System.Object> objs = LuaStatic.objs;

		/// <summary>
		/// A missing or non-Light slot 1 yields null from the as cast, which is reported with a
		/// traceback and raised as a Lua error. Getters return 1, the count of values pushed. The
		/// Color struct is pushed as a Lua object tagged "Color".
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_color(System.IntPtr L)
		{
			UnityEngine.Light o = Funcs.GetObj(L, 1) as UnityEngine.Light;
			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
            LuaStatic.addGameObject2Lua(L, o.color, "Color");
            return 1;
		}

		/// <summary>
		/// Setters push nothing and return 0. A nil second argument resets the color to
		/// default(Color), whose four channels are all 0. Any other value is unboxed from the
		/// object behind slot 2.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_color(System.IntPtr L)
		{
			UnityEngine.Light o = Funcs.GetObj(L, 1) as UnityEngine.Light;
			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
            if (!LuaDLL.lua_isnil(L, 2))
            {
                o.color = (UnityEngine.Color)Funcs.GetObj(L, 2);
            }
            else
            {
                o.color = new UnityEngine.Color();
            }
            return 0;
		}
		/// <summary>
		/// The LightShadows enum crosses to Lua as its underlying integer, and set_shadows casts
		/// the integer straight back. Lua scripts therefore pass the enum's numeric values.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_shadows(System.IntPtr L)
		{
			UnityEngine.Light o = Funcs.GetObj(L, 1) as UnityEngine.Light;
			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, (Int32)o.shadows);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_shadows(System.IntPtr L)
		{
			UnityEngine.Light o = Funcs.GetObj(L, 1) as UnityEngine.Light;
			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
            o.shadows = (UnityEngine.LightShadows)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		/// <summary>
		/// Floats travel as Lua numbers. lua_tonumber gives 0 for a non-numeric argument, so
		/// set_shadowBias(obj, "x") stores a bias of 0 instead of raising an error.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_shadowBias(System.IntPtr L)
		{
			UnityEngine.Light o = Funcs.GetObj(L, 1) as UnityEngine.Light;
			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, o.shadowBias);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_shadowBias(System.IntPtr L)
		{
			UnityEngine.Light o = Funcs.GetObj(L, 1) as UnityEngine.Light;
			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
            o.shadowBias = (Single)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_shadowStrength(System.IntPtr L)
		{
			UnityEngine.Light o = Funcs.GetObj(L, 1) as UnityEngine.Light;
			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, o.shadowStrength);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_shadowStrength(System.IntPtr L)
		{
			UnityEngine.Light o = Funcs.GetObj(L, 1) as UnityEngine.Light;
			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
            o.shadowStrength = (Single)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		/// <summary>
		/// The layer bitmask is pushed as a plain integer, where bit n stands for layer n. For
		/// example, 5 (binary 101) covers layers 0 and 2.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_cullingMask(System.IntPtr L)
		{
			UnityEngine.Light o = Funcs.GetObj(L, 1) as UnityEngine.Light;
			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, o.cullingMask);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_cullingMask(System.IntPtr L)
		{
			UnityEngine.Light o = Funcs.GetObj(L, 1) as UnityEngine.Light;
			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
            o.cullingMask = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		/// <summary>
		/// This uses the same enum-to-integer round trip as shadows, applied to LightType.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_type(System.IntPtr L)
		{
			UnityEngine.Light o = Funcs.GetObj(L, 1) as UnityEngine.Light;
			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, (Int32)o.type);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_type(System.IntPtr L)
		{
			UnityEngine.Light o = Funcs.GetObj(L, 1) as UnityEngine.Light;
			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
            o.type = (UnityEngine.LightType)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

        /// <summary>
        /// Returns true when the handle in slot 1 has no entry in objs. Otherwise it returns
        /// Unity's overloaded == null test, which is also true for a destroyed Light.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr comp = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.Light outer = null;
            System.Object gameobj = null;
            if (objs.TryGetValue(comp.ToInt64(), out gameobj))
            {
                outer = (UnityEngine.Light)gameobj;
                LuaDLL.lua_pushboolean(L, outer == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Every callback is stored by name in a new table. The stack ends as it was on entry,
        /// because the trailing pop removes the method table.
        /// </summary>
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_color));
            LuaDLL.lua_setfield(L, -2, "get_color");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_color));
            LuaDLL.lua_setfield(L, -2, "set_color");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_shadows));
            LuaDLL.lua_setfield(L, -2, "get_shadows");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_shadows));
            LuaDLL.lua_setfield(L, -2, "set_shadows");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_shadowBias));
            LuaDLL.lua_setfield(L, -2, "get_shadowBias");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_shadowBias));
            LuaDLL.lua_setfield(L, -2, "set_shadowBias");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_shadowStrength));
            LuaDLL.lua_setfield(L, -2, "get_shadowStrength");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_shadowStrength));
            LuaDLL.lua_setfield(L, -2, "set_shadowStrength");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_cullingMask));
            LuaDLL.lua_setfield(L, -2, "get_cullingMask");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_cullingMask));
            LuaDLL.lua_setfield(L, -2, "set_cullingMask");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_type));
            LuaDLL.lua_setfield(L, -2, "get_type");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_type));
            LuaDLL.lua_setfield(L, -2, "set_type");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The duplicate is consumed by setglobal, which leaves the method table at -1 for the
            // __index step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtLight");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpLight");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// This reads globals mtLight and mtpBehaviour, so both must exist first. A nil
        /// mtpBehaviour would leave mtLight with no metatable.
        /// </summary>
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtLight");
            LuaDLL.lua_getglobal(L, "mtpBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Light");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC)); //设置gc方法
            LuaDLL.lua_setfield(L, -2, "__gc");
            // The stack now holds mtLight, the Light table (name plus __gc) and this empty table.
            // Each pushvalue(-4) copies them in that order as the three arguments to
            // createcstable, which is run in protected mode with no results.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table becomes the Light table's metatable. The Light table is then
            // published as global Light, and the final pop removes mtLight.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Light");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
