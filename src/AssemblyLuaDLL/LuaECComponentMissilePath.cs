/*
 * Exposes ECComponentMissilePath to Lua as C functions that take the component from stack slot 1.
 * They get or set its callback, pingTime, timeTotal and timeHitHill fields, forward Init, or
 * attach a Lua function with Callback. Register builds the method table and publishes it twice: as
 * the global mtECComponentMissilePath, and through mtpECComponentMissilePath, whose __index points
 * at that table. SetMtLink must run after Register and after mtpMonoBehaviour exists. It chains
 * the method table under mtpMonoBehaviour and creates the global ECComponentMissilePath table.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	/// <summary>
	/// Export ECComponentMissilePath to Lua
	/// </summary>
	public class LuaECComponentMissilePath
	{
		public LuaECComponentMissilePath() { }

		/// <summary>
		/// Same dictionary instance as LuaStatic.objs, not a copy; keys are userdata addresses cast
		/// to long, looked up by get_isnil and Callback.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		//callback
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_callback(IntPtr L)
		{
			// Slot 1 is the Lua-side self. The as-cast yields null for an object of another type,
			// and Unity's overloaded == also treats a destroyed component as null, so both cases
			// raise a Lua error with a traceback instead of touching the object.
			ECComponentMissilePath obj = Funcs.GetObj(L, 1) as ECComponentMissilePath;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Pushes the stored int as is; after Callback has run, this is a registry reference
			// index, not the Lua function itself.
			LuaDLL.lua_pushinteger(L, obj.callback);
			return 1;
		}

		//callback
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_callback(IntPtr L)
		{
			ECComponentMissilePath obj = Funcs.GetObj(L, 1) as ECComponentMissilePath;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// For obj:set_callback(v), v sits in slot 2; a non-number reads as 0, and the value is
			// narrowed to int. Setters return 0 because they push nothing.
			obj.callback = (int)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		//pingTime
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_pingTime(IntPtr L)
		{
			ECComponentMissilePath obj = Funcs.GetObj(L, 1) as ECComponentMissilePath;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, obj.pingTime);
			return 1;
		}

		//pingTime
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_pingTime(IntPtr L)
		{
			ECComponentMissilePath obj = Funcs.GetObj(L, 1) as ECComponentMissilePath;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Lua numbers arrive as double and are narrowed to float, so precision beyond float is
			// lost.
			obj.pingTime = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}

		//timeTotal
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_timeTotal(IntPtr L)
		{
			ECComponentMissilePath obj = Funcs.GetObj(L, 1) as ECComponentMissilePath;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, obj.timeTotal);
			return 1;
		}

		//timeTotal
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_timeTotal(IntPtr L)
		{
			ECComponentMissilePath obj = Funcs.GetObj(L, 1) as ECComponentMissilePath;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.timeTotal = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}

		//timeHitHill
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_timeHitHill(IntPtr L)
		{
			ECComponentMissilePath obj = Funcs.GetObj(L, 1) as ECComponentMissilePath;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, obj.timeHitHill);
			return 1;
		}

		//timeHitHill
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_timeHitHill(IntPtr L)
		{
			ECComponentMissilePath obj = Funcs.GetObj(L, 1) as ECComponentMissilePath;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.timeHitHill = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}


		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Init(IntPtr L)
		{
			ECComponentMissilePath obj = Funcs.GetObj(L, 1) as ECComponentMissilePath;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Arguments map by position: slots 2 and 3 are floats, slots 4 and 5 are each one Lua
			// value decoded by ReadVector3FromLua, and slots 6 to 9 are floats. So obj:Init(a, b,
			// v1, v2, c, d, e, f) calls Init with the same order.
			float arg0 = 0f;
			arg0 = (float)LuaDLL.lua_tonumber(L, 2);
			float arg1 = 0f;
			arg1 = (float)LuaDLL.lua_tonumber(L, 3);
			UnityEngine.Vector3 arg2 = new UnityEngine.Vector3();
			UnityEngine.Vector3 arg3 = new UnityEngine.Vector3();
			arg3 = LuaStatic.ReadVector3FromLua(L, 4);
			arg2 = arg3;
			UnityEngine.Vector3 arg4 = new UnityEngine.Vector3();
			UnityEngine.Vector3 arg5 = new UnityEngine.Vector3();
			arg5 = LuaStatic.ReadVector3FromLua(L, 5);
			arg4 = arg5;
			float arg6 = 0f;
			arg6 = (float)LuaDLL.lua_tonumber(L, 6);
			float arg7 = 0f;
			arg7 = (float)LuaDLL.lua_tonumber(L, 7);
			float arg8 = 0f;
			arg8 = (float)LuaDLL.lua_tonumber(L, 8);
			float arg9 = 0f;
			arg9 = (float)LuaDLL.lua_tonumber(L, 9);
			obj.Init(arg0, arg1, arg2, arg4, arg6, arg7, arg8, arg9);
			return 0;
		}

		//get_isnil
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Returns true when the userdata address is not a key in objs or the mapped component
			// has been destroyed, so Lua can test liveness without triggering the nullobj error
			// the accessors raise.
			IntPtr fieldVarArg = LuaDLL.lua_touserdata(L, 1);
			ECComponentMissilePath obj = null;
			object retVar = null;
			if (objs.TryGetValue((long)fieldVarArg, out retVar))
			{
				obj = (ECComponentMissilePath)retVar;
				LuaDLL.lua_pushboolean(L, (UnityEngine.Object)obj == (UnityEngine.Object)null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		//Register this class
		public static void Register(IntPtr L)
		{
			// The new table stays at -2 while each function is pushed, and lua_setfield pops that
			// function into it under the given name.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_callback));
			LuaDLL.lua_setfield(L, -2, "get_callback");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_callback));
			LuaDLL.lua_setfield(L, -2, "set_callback");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_pingTime));
			LuaDLL.lua_setfield(L, -2, "get_pingTime");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_pingTime));
			LuaDLL.lua_setfield(L, -2, "set_pingTime");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_timeTotal));
			LuaDLL.lua_setfield(L, -2, "get_timeTotal");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_timeTotal));
			LuaDLL.lua_setfield(L, -2, "set_timeTotal");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_timeHitHill));
			LuaDLL.lua_setfield(L, -2, "get_timeHitHill");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_timeHitHill));
			LuaDLL.lua_setfield(L, -2, "set_timeHitHill");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Init));
			LuaDLL.lua_setfield(L, -2, "Init");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Callback));
			LuaDLL.lua_setfield(L, -2, "Callback");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtECComponentMissilePath");
			// This second table gets __index set to the method table, so a value using
			// mtpECComponentMissilePath as its metatable resolves names like Init through it. The
			// final pop leaves the stack as it was on entry.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpECComponentMissilePath");
			LuaDLL.lua_pop(L, 1);
		}

		//set meta link to parent
		public static void SetMtLink(IntPtr L)
		{
			// Setting mtpMonoBehaviour as the method table's metatable sends lookups that miss
			// here on to the MonoBehaviour bindings.
			LuaDLL.lua_getglobal(L, "mtECComponentMissilePath");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "ECComponentMissilePath");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			// The stack is now method table, name/__gc table, empty table, createcstable. Each
			// lua_pushvalue(L, -4) picks the next of the three tables, so createcstable receives
			// them in that order and returns nothing.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Sets the third table as the metatable of the name/__gc table, which then becomes the
			// global ECComponentMissilePath. The last pop drops the method table.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "ECComponentMissilePath");
			LuaDLL.lua_pop(L, 1);
		}

		//Callback
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Callback(IntPtr L)
		{
			// For obj:Callback(fn [, t, pos]), self must be a userdata registered in objs, or a
			// traceback error is raised. Any C# exception is turned into a Lua error carrying its
			// text.
			int lua_Args = LuaDLL.lua_gettop(L);
			string backMsg;
			try
			{
				IntPtr luaObjPtr = LuaDLL.lua_touserdata(L, 1);
				object tempValue = null;
				ECComponentMissilePath ins = null;
				if (objs.TryGetValue((long)luaObjPtr, out tempValue))
				{
					ins = objs[(long)luaObjPtr] as ECComponentMissilePath;
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}
				// luaL_ref pops the copy of slot 2 and anchors it in the registry, so the function
				// survives Lua collection. The returned index replaces the old ins.callback.
				LuaDLL.lua_pushvalue(L, 2);
				int refVar = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
				ins.callback = refVar;
				// With more than two arguments, slot 3 is read as a number and slot 4 as a
				// Vector3. For example, obj:Callback(fn, 2.5, pos) calls SetDst(2.5f, pos).
				if (lua_Args > 2)
				{
					UnityEngine.Vector3 dstPos = new UnityEngine.Vector3();
					double tempV0 = LuaDLL.lua_tonumber(L, 3);
					dstPos = LuaStatic.ReadVector3FromLua(L, 4);
					ins.SetDst((float)tempV0,dstPos);
				}
				return 1;
			}
			catch (Exception e)
			{
				backMsg = e.ToString();
			}
			LuaStatic.traceback(L, backMsg);
			LuaDLL.lua_error(L);
			return 1;
		}
	}
}
