/*
 * Lets Lua scripts read and write an ECComponentDomain's r, center, color, three camp materials
 * (noCamp, enemyCamp, friendCamp), camp number and buoySpace, and call SetDomainInfo. Each wrapper
 * resolves argument 1 to the component and raises a "nullobj call" Lua error when that fails.
 * Getters push one value and return 1; setters read argument 2 and return 0. Register and
 * SetMtLink build and link the Lua method tables in the same way as the other component binders,
 * with Register first because SetMtLink reads the global mtECComponentDomain it creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaECComponentDomain
	{
		public LuaECComponentDomain()
		{
		}

		/// <summary>
		/// This is the same registry instance as LuaStatic.objs, keyed by userdata address, which
		/// get_isnil searches.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// r goes out widened to double; set_r narrows the Lua number back to float, and a
		/// non-numeric argument gives 0.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_r(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, (double)ECComponentDomain.r);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_r(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			ECComponentDomain.r = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}

		/// <summary>
		/// The center vector crosses the boundary through the shared Vector3 helpers:
		/// WriteVector3ToLua on read and ReadVector3FromLua(argument 2) on write.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_center(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector3ToLua(L, ECComponentDomain.center);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_center(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 zero = Vector3.zero;
			zero = LuaStatic.ReadVector3FromLua(L, 2);
			ECComponentDomain.center = zero;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_color(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Color is a struct, so it is boxed here and Lua receives a copy tagged "Color".
			// Changing that copy in Lua does not change the component until set_color is called.
			LuaStatic.addGameObject2Lua(L, ECComponentDomain.color, "Color");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_color(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A nil argument resets color to default(Color), with all four channels 0. Any other
			// argument must resolve to a boxed Color, because the unboxing cast throws for any
			// other type.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				ECComponentDomain.color = (Color)Funcs.GetObj(L, 2);
			}
			else
			{
				ECComponentDomain ECComponentDomain2 = ECComponentDomain;
				Color color = default(Color);
				ECComponentDomain2.color = color;
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_noCamp(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Material is a UnityEngine.Object, whose == operator also reports a destroyed
			// material as null. Both unassigned and destroyed materials therefore take this
			// branch, which passes null with an empty type name instead of "Material".
			if (ECComponentDomain.noCamp == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, ECComponentDomain.noCamp, "Material");
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_noCamp(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A nil argument clears the material. Otherwise argument 2 must resolve to a Material,
			// since the reference cast throws for any other object.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				ECComponentDomain.noCamp = (Material)Funcs.GetObj(L, 2);
			}
			else
			{
				ECComponentDomain.noCamp = null;
			}
			return 0;
		}

		/// <summary>
		/// enemyCamp uses the same null-aware read and nil-clearing write as noCamp.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_enemyCamp(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (ECComponentDomain.enemyCamp == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, ECComponentDomain.enemyCamp, "Material");
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_enemyCamp(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				ECComponentDomain.enemyCamp = (Material)Funcs.GetObj(L, 2);
			}
			else
			{
				ECComponentDomain.enemyCamp = null;
			}
			return 0;
		}

		/// <summary>
		/// friendCamp uses the same null-aware read and nil-clearing write as noCamp.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_friendCamp(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (ECComponentDomain.friendCamp == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, ECComponentDomain.friendCamp, "Material");
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_friendCamp(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				ECComponentDomain.friendCamp = (Material)Funcs.GetObj(L, 2);
			}
			else
			{
				ECComponentDomain.friendCamp = null;
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_camp(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// camp is an int and crosses as a Lua integer in both directions.
			LuaDLL.lua_pushinteger(L, ECComponentDomain.camp);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_camp(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tointeger gives 0 for an argument that is not a number, so passing nil resets
			// camp to 0.
			ECComponentDomain.camp = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_buoySpace(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, (double)ECComponentDomain.buoySpace);
			return 1;
		}

		/// <summary>
		/// buoySpace follows the float pattern of r: widened on read, narrowed on write, and 0 for
		/// a non-numeric argument.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_buoySpace(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			ECComponentDomain.buoySpace = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}

		/// <summary>
		/// Argument 2 is read as a float and argument 3 as an int, and both go to the component's
		/// SetDomainInfo in that order. For example, SetDomainInfo(obj, 12.5, 2) calls
		/// SetDomainInfo(12.5f, 2). Missing arguments arrive as 0.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetDomainInfo(IntPtr L)
		{
			ECComponentDomain ECComponentDomain = Funcs.GetObj(L, 1) as ECComponentDomain;
			if (ECComponentDomain == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			float num = 0f;
			num = (float)LuaDLL.lua_tonumber(L, 2);
			int num2 = 0;
			num2 = LuaDLL.lua_tointeger(L, 3);
			ECComponentDomain.SetDomainInfo(num, num2);
			return 0;
		}

		/// <summary>
		/// Unlike the accessors, this never raises an error. It pushes true when the userdata
		/// address of argument 1 is not in the registry or its entry compares equal to null, so Lua
		/// can check an object before using it.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr intPtr = LuaDLL.lua_touserdata(L, 1);
			ECComponentDomain obj = null;
			object obj2 = null;
			if (LuaECComponentDomain.objs.TryGetValue(intPtr.ToInt64(), out obj2))
			{
				obj = (ECComponentDomain)obj2;
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		/// <summary>
		/// Builds one method table with every wrapper above plus unbind
		/// (LuaStatic.removeGameObjectFrameCache). It is published as mtECComponentDomain, and a
		/// proxy table whose __index is that method table is published as mtpECComponentDomain.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.get_r));
			LuaDLL.lua_setfield(L, -2, "get_r");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.set_r));
			LuaDLL.lua_setfield(L, -2, "set_r");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.get_center));
			LuaDLL.lua_setfield(L, -2, "get_center");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.set_center));
			LuaDLL.lua_setfield(L, -2, "set_center");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.get_color));
			LuaDLL.lua_setfield(L, -2, "get_color");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.set_color));
			LuaDLL.lua_setfield(L, -2, "set_color");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.get_noCamp));
			LuaDLL.lua_setfield(L, -2, "get_noCamp");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.set_noCamp));
			LuaDLL.lua_setfield(L, -2, "set_noCamp");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.get_enemyCamp));
			LuaDLL.lua_setfield(L, -2, "get_enemyCamp");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.set_enemyCamp));
			LuaDLL.lua_setfield(L, -2, "set_enemyCamp");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.get_friendCamp));
			LuaDLL.lua_setfield(L, -2, "get_friendCamp");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.set_friendCamp));
			LuaDLL.lua_setfield(L, -2, "set_friendCamp");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.get_camp));
			LuaDLL.lua_setfield(L, -2, "get_camp");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.set_camp));
			LuaDLL.lua_setfield(L, -2, "set_camp");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.get_buoySpace));
			LuaDLL.lua_setfield(L, -2, "get_buoySpace");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.set_buoySpace));
			LuaDLL.lua_setfield(L, -2, "set_buoySpace");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.SetDomainInfo));
			LuaDLL.lua_setfield(L, -2, "SetDomainInfo");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentDomain.get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The copy is what setglobal pops, which keeps the original on the stack so the
			// proxy's __index can reference it. The final pop then restores the stack to its entry
			// height.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtECComponentDomain");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpECComponentDomain");
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Chains mtECComponentDomain to mtpMonoBehaviour, so names not found here fall through to
		/// MonoBehaviour's wrappers. It then builds a class table holding name and a __gc handler
		/// (GameObjectGC) and passes the method table, class table and a fresh empty table to
		/// createcstable.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtECComponentDomain");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "ECComponentDomain");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Because each push shifts the stack by one, every pushvalue(-4) picks the next table
			// down. The call receives the method table, class table and empty table, in that
			// order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// After pcall consumes the function and its three arguments, the empty table on top
			// becomes the class table's metatable. The class table is stored as the global
			// ECComponentDomain, and the last pop removes the method table.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "ECComponentDomain");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
