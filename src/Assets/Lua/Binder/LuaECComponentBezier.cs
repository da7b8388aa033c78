/*
 * Lets Lua scripts read and write the startPos, endPos and life fields of an ECComponentBezier and
 * call its Awake, Start and Update methods. Every wrapper takes the component as argument 1 and,
 * for setters, the new value as argument 2. Getters push one result and return 1; setters and
 * method calls push nothing and return 0. Register publishes the wrappers as the global method
 * table mtECComponentBezier plus a proxy mtpECComponentBezier whose __index points at it.
 * SetMtLink reads that global, so it can only run after Register, and it links the table to
 * mtpMonoBehaviour and publishes the global ECComponentBezier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaECComponentBezier
	{
		public LuaECComponentBezier()
		{
		}

		/// <summary>
		/// This holds the same dictionary instance as LuaStatic.objs, not a copy, so every binder
		/// looks up one shared registry that maps a userdata address to its C# object.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// The `as` cast yields null both when argument 1 maps to no object and when it maps to an
		/// object of another type, so either case raises the "nullobj call" Lua error with a
		/// traceback. Otherwise the vector goes to Lua through WriteVector3ToLua as the single
		/// return value.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_startPos(IntPtr L)
		{
			ECComponentBezier ECComponentBezier = Funcs.GetObj(L, 1) as ECComponentBezier;
			if (ECComponentBezier == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector3ToLua(L, ECComponentBezier.startPos);
			return 1;
		}

		/// <summary>
		/// Argument 2 is read with ReadVector3FromLua and stored straight into the component;
		/// nothing is returned to Lua.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_startPos(IntPtr L)
		{
			ECComponentBezier ECComponentBezier = Funcs.GetObj(L, 1) as ECComponentBezier;
			if (ECComponentBezier == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 zero = Vector3.zero;
			zero = LuaStatic.ReadVector3FromLua(L, 2);
			ECComponentBezier.startPos = zero;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_endPos(IntPtr L)
		{
			ECComponentBezier ECComponentBezier = Funcs.GetObj(L, 1) as ECComponentBezier;
			if (ECComponentBezier == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector3ToLua(L, ECComponentBezier.endPos);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_endPos(IntPtr L)
		{
			ECComponentBezier ECComponentBezier = Funcs.GetObj(L, 1) as ECComponentBezier;
			if (ECComponentBezier == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 zero = Vector3.zero;
			zero = LuaStatic.ReadVector3FromLua(L, 2);
			ECComponentBezier.endPos = zero;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_life(IntPtr L)
		{
			ECComponentBezier ECComponentBezier = Funcs.GetObj(L, 1) as ECComponentBezier;
			if (ECComponentBezier == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The float widens to a Lua double exactly, so Lua sees precisely the stored value.
			LuaDLL.lua_pushnumber(L, (double)ECComponentBezier.life);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_life(IntPtr L)
		{
			ECComponentBezier ECComponentBezier = Funcs.GetObj(L, 1) as ECComponentBezier;
			if (ECComponentBezier == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tonumber gives 0 for an argument that is neither a number nor a numeric string,
			// so passing nil sets life to 0. The double is then narrowed to float, so a value of
			// 0.1 reads back through get_life as 0.100000001490116.
			ECComponentBezier.life = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}

		/// <summary>
		/// Awake, Start and Update each forward to the component's own method of the same name,
		/// with no arguments beyond the component, and push nothing.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Awake(IntPtr L)
		{
			ECComponentBezier ECComponentBezier = Funcs.GetObj(L, 1) as ECComponentBezier;
			if (ECComponentBezier == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			ECComponentBezier.Awake();
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Start(IntPtr L)
		{
			ECComponentBezier ECComponentBezier = Funcs.GetObj(L, 1) as ECComponentBezier;
			if (ECComponentBezier == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			ECComponentBezier.Start();
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Update(IntPtr L)
		{
			ECComponentBezier ECComponentBezier = Funcs.GetObj(L, 1) as ECComponentBezier;
			if (ECComponentBezier == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			ECComponentBezier.Update();
			return 0;
		}

		/// <summary>
		/// The raw userdata address of argument 1 is looked up in the shared registry. The result
		/// is true when the address isn't registered or its entry compares equal to null, and false
		/// otherwise. Unlike the accessors it never raises the nullobj error, so Lua can test an
		/// object before touching it.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr intPtr = LuaDLL.lua_touserdata(L, 1);
			ECComponentBezier obj = null;
			object obj2 = null;
			if (LuaECComponentBezier.objs.TryGetValue(intPtr.ToInt64(), out obj2))
			{
				obj = (ECComponentBezier)obj2;
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		/// <summary>
		/// Builds the method table on the Lua stack, one field per wrapper, plus unbind mapped to
		/// LuaStatic.removeGameObjectFrameCache. The final pop removes the method table, leaving
		/// the stack as it was on entry.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentBezier.get_startPos));
			LuaDLL.lua_setfield(L, -2, "get_startPos");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentBezier.set_startPos));
			LuaDLL.lua_setfield(L, -2, "set_startPos");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentBezier.get_endPos));
			LuaDLL.lua_setfield(L, -2, "get_endPos");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentBezier.set_endPos));
			LuaDLL.lua_setfield(L, -2, "set_endPos");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentBezier.get_life));
			LuaDLL.lua_setfield(L, -2, "get_life");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentBezier.set_life));
			LuaDLL.lua_setfield(L, -2, "set_life");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentBezier.Awake));
			LuaDLL.lua_setfield(L, -2, "Awake");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentBezier.Start));
			LuaDLL.lua_setfield(L, -2, "Start");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentBezier.Update));
			LuaDLL.lua_setfield(L, -2, "Update");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentBezier.get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// setglobal pops what it stores, so a copy is stored and the original stays on the
			// stack for the __index link below.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtECComponentBezier");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpECComponentBezier");
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Gives mtECComponentBezier the metatable mtpMonoBehaviour, so names missing from this
		/// table are resolved through that proxy's __index. It then builds a class table holding
		/// name and a __gc handler (GameObjectGC), plus an empty table. It calls the Lua function
		/// createcstable with the method table, class table and empty table, in that order, and
		/// expects no results.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtECComponentBezier");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "ECComponentBezier");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// With method table, class table, empty table and function on the stack, each
			// pushvalue(-4) reaches one slot further down as the stack grows. The three copies are
			// therefore the method table, the class table and the empty table.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Once pcall removes the function and its arguments, the empty table is on top and
			// becomes the class table's metatable. The class table is then stored as the global
			// ECComponentDomain-style name ECComponentBezier, and the last pop drops the method
			// table.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "ECComponentBezier");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
