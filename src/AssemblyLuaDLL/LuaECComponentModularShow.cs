/*
 * Exposes ECComponentModularShow to Lua. CreateModular and CreateModularInitSelect take the
 * component from slot 1 plus scalar arguments and a Lua array of numbers. Each calls the component
 * and returns its list of strings as a new 1-based Lua array. Register and SetMtLink follow the
 * same two-step setup as the missile-path binding, publishing mtECComponentModularShow,
 * mtpECComponentModularShow and the global ECComponentModularShow. SetMtLink needs
 * mtpMonoBehaviour to be set already.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	/// <summary>
	/// Export ECComponentModularShow to Lua
	/// </summary>
	public class LuaECComponentModularShow
	{
		public LuaECComponentModularShow() {}

		/// <summary>
		/// Alias of the shared LuaStatic.objs dictionary; get_isnil uses it to map userdata
		/// addresses to components.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int CreateModular(IntPtr L)
		{
			ECComponentModularShow obj = Funcs.GetObj(L, 1) as ECComponentModularShow;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg0 = null;
			arg0 = LuaDLL.lua_tostring(L, 2);
			float[] arg1 = null;
			List<float> tempArg1 = new List<float>();
			// lua_gettable(L, -2) indexes the value just below the pushed key, which is the slot-3
			// table only when that table is the last argument. For example, obj:CreateModular("x",
			// {1.5, 2}) gives len 2 and arg1 = {1.5f, 2f}; non-number entries read as 0.
			int len = LuaDLL.lua_objlen(L, 3);
			for (int i = 0; i < len; i++)
			{
				float tempValArg1 = 0;
				LuaDLL.lua_pushinteger(L, (int)i + 1);
				LuaDLL.lua_gettable(L, -2);
				tempValArg1 = (float)LuaDLL.lua_tonumber(L, -1);
				LuaDLL.lua_pop(L, 1);
				tempArg1.Add(tempValArg1);
			}
			arg1 = tempArg1.ToArray();
			List<string> backList = obj.CreateModular(arg0, arg1);
			int count = 0;
			// Each string is pushed, then its 1-based index, and lua_insert puts the key below the
			// value. lua_settable(L, -3) then stores t[count] = string, so a list "a", "b" becomes
			// {"a", "b"}, and an empty list returns an empty table.
			LuaDLL.lua_newtable(L);
			foreach(string var in backList)
			{
				LuaDLL.lua_pushstring(L, var);
				count++;
				LuaDLL.lua_pushnumber(L, count);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int CreateModularInitSelect(IntPtr L)
		{
			ECComponentModularShow obj = Funcs.GetObj(L, 1) as ECComponentModularShow;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg0 = null;
			arg0 = LuaDLL.lua_tostring(L, 2);
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 3);
			bool arg2 = false;
			// lua_toboolean follows Lua truth: only nil and false give false, and 0 gives true.
			arg2 = LuaDLL.lua_toboolean(L, 4);
			bool arg3 = false;
			arg3 = LuaDLL.lua_toboolean(L, 5);
			float[] arg4 = null;
			List<float> tempArg4 = new List<float>();
			// Same indexing rule as CreateModular: lookups use the stack top rather than slot 6,
			// so the number array must be the sixth and last argument.
			int len = LuaDLL.lua_objlen(L, 6);
			for (int i = 0; i < len; i++)
			{
				float tempValArg4 = 0;
				LuaDLL.lua_pushinteger(L, (int)i + 1);
				LuaDLL.lua_gettable(L, -2);
				tempValArg4 = (float)LuaDLL.lua_tonumber(L, -1);
				LuaDLL.lua_pop(L, 1);
				tempArg4.Add(tempValArg4);
			}
			arg4 = tempArg4.ToArray();
			List<string> backList = obj.CreateModularInitSelect(arg0, arg1, arg2, arg3, arg4);
			int count = 0;
			LuaDLL.lua_newtable(L);
			foreach(string var in backList)
			{
				LuaDLL.lua_pushstring(L, var);
				count++;
				LuaDLL.lua_pushnumber(L, count);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}

		//get_isnil
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Yields true for an address missing from objs or a destroyed component, without
			// raising an error.
			IntPtr fieldVarArg = LuaDLL.lua_touserdata(L, 1);
			ECComponentModularShow obj = null;
			object retVar = null;
			if (objs.TryGetValue((long)fieldVarArg, out retVar))
			{
				obj = (ECComponentModularShow)retVar;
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
			// Only the two create methods, get_isnil and unbind are registered here; no Callback
			// entry exists for this class.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(CreateModular));
			LuaDLL.lua_setfield(L, -2, "CreateModular");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(CreateModularInitSelect));
			LuaDLL.lua_setfield(L, -2, "CreateModularInitSelect");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtECComponentModularShow");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpECComponentModularShow");
			LuaDLL.lua_pop(L, 1);
		}

		//set meta link to parent
		public static void SetMtLink(IntPtr L)
		{
			// Same chaining as the missile-path binding: missed lookups fall through to
			// mtpMonoBehaviour, and createcstable receives the method, name/__gc and empty tables.
			LuaDLL.lua_getglobal(L, "mtECComponentModularShow");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "ECComponentModularShow");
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
			LuaDLL.lua_setglobal(L, "ECComponentModularShow");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
