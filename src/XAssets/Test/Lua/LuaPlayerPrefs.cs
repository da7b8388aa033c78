/*
 * Forwards Unity's PlayerPrefs key-value storage to Lua. Each callback reads its key from argument
 * 1 and any value or default from argument 2 without a type check, calls the matching PlayerPrefs
 * method and pushes its result, if any. Register gathers the callbacks into the global method
 * table mtPlayerPrefs, plus a wrapper mtpPlayerPrefs whose __index points at it. SetMtLink must
 * follow and publishes the global PlayerPrefs table via createcstable.
 */
namespace LuaInterface
{
	using System.Collections.Generic;

	public class LuaPlayerPrefs
	{
		
		public LuaPlayerPrefs() {}

		public static readonly Dictionary<long, object> objs = LuaStatic.objs; 


		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetInt(System.IntPtr L)
		{


			string key = null;             
			key = LuaDLL.lua_tostring(L, 1);


			int value = 0;             
			value = LuaDLL.lua_tointeger(L, 2);

			UnityEngine.PlayerPrefs.SetInt( key, value);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetInt(System.IntPtr L)
		{


			string key = null;             
			key = LuaDLL.lua_tostring(L, 1);


			int defaultValue = 0;             
			// PlayerPrefs.GetInt returns defaultValue only when the key is absent; e.g.
			// GetInt("level", 1) yields 1 until SetInt("level", 3) runs, then 3.
			defaultValue = LuaDLL.lua_tointeger(L, 2);

			int retval;
			retval = UnityEngine.PlayerPrefs.GetInt( key, defaultValue);
			LuaDLL.lua_pushinteger(L, retval);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetInt_2(System.IntPtr L)
		{
			string key = null;
			key = LuaDLL.lua_tostring(L, 1);

			int retval;
			// The one-argument overload returns 0 for an absent key, so a stored 0 and a missing
			// key look the same; HasKey tells them apart.
			retval = UnityEngine.PlayerPrefs.GetInt( key);
			LuaDLL.lua_pushinteger(L, retval);
			return 1;

		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetFloat(System.IntPtr L)
		{


			string key = null;             
			key = LuaDLL.lua_tostring(L, 1);


			float value = 0f;            
			// lua_tonumber gives a double that is narrowed to float before storage, so 0.1 comes
			// back from GetFloat as roughly 0.100000001.
			value = (float)LuaDLL.lua_tonumber(L, 2);

			UnityEngine.PlayerPrefs.SetFloat( key, (float) value);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetFloat(System.IntPtr L)
		{


			string key = null;             
			key = LuaDLL.lua_tostring(L, 1);


			float defaultValue = 0f;            
			defaultValue = (float)LuaDLL.lua_tonumber(L, 2);

			float retval;
			retval = UnityEngine.PlayerPrefs.GetFloat( key, (float) defaultValue);
			LuaDLL.lua_pushnumber(L, retval);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetFloat_2(System.IntPtr L)
		{
			string key = null;
			key = LuaDLL.lua_tostring(L, 1);

			float retval;
			// Returns 0 for an absent key, as GetInt_2 does.
			retval = UnityEngine.PlayerPrefs.GetFloat( key);
			LuaDLL.lua_pushnumber(L, retval);
			return 1;

		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetString(System.IntPtr L)
		{


			string key = null;             
			key = LuaDLL.lua_tostring(L, 1);


			string value = null;             
			value = LuaDLL.lua_tostring(L, 2);

			UnityEngine.PlayerPrefs.SetString( key, value);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetString(System.IntPtr L)
		{


			string key = null;             
			key = LuaDLL.lua_tostring(L, 1);


			string defaultValue = null;             
			defaultValue = LuaDLL.lua_tostring(L, 2);

			string retval;
			retval = UnityEngine.PlayerPrefs.GetString( key, defaultValue);
			LuaDLL.lua_pushstring(L, retval);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetString_2(System.IntPtr L)
		{
			string key = null;
			key = LuaDLL.lua_tostring(L, 1);

			string retval;
			// The one-argument overload returns an empty string for an absent key.
			retval = UnityEngine.PlayerPrefs.GetString( key);
			LuaDLL.lua_pushstring(L, retval);
			return 1;

		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int HasKey(System.IntPtr L)
		{


			string key = null;             
			key = LuaDLL.lua_tostring(L, 1);

			bool retval;
			retval = UnityEngine.PlayerPrefs.HasKey( key);
			LuaDLL.lua_pushboolean(L, retval);
			return 1;

		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int DeleteKey(System.IntPtr L)
		{


			string key = null;             
			key = LuaDLL.lua_tostring(L, 1);

			UnityEngine.PlayerPrefs.DeleteKey( key);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int DeleteAll(System.IntPtr L)
		{
			// Removes every key, not only ones written from Lua.
			UnityEngine.PlayerPrefs.DeleteAll();
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Save(System.IntPtr L)
		{
			// Writes pending changes to storage now; otherwise Unity writes them when the
			// application quits normally.
			UnityEngine.PlayerPrefs.Save();
			return 0;
		}


		public static void Register(System.IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, SetInt);
			LuaDLL.lua_setfield(L, -2, "SetInt");
			LuaDLL.lua_pushstdcallcfunction(L, GetInt);
			LuaDLL.lua_setfield(L, -2, "GetInt");
			// The one-argument overloads are exposed under their own _2 names, so Lua chooses an
			// overload by name, not by argument count.
			LuaDLL.lua_pushstdcallcfunction(L, GetInt_2);
			LuaDLL.lua_setfield(L, -2, "GetInt_2");
			LuaDLL.lua_pushstdcallcfunction(L, SetFloat);
			LuaDLL.lua_setfield(L, -2, "SetFloat");
			LuaDLL.lua_pushstdcallcfunction(L, GetFloat);
			LuaDLL.lua_setfield(L, -2, "GetFloat");
			LuaDLL.lua_pushstdcallcfunction(L, GetFloat_2);
			LuaDLL.lua_setfield(L, -2, "GetFloat_2");
			LuaDLL.lua_pushstdcallcfunction(L, SetString);
			LuaDLL.lua_setfield(L, -2, "SetString");
			LuaDLL.lua_pushstdcallcfunction(L, GetString);
			LuaDLL.lua_setfield(L, -2, "GetString");
			LuaDLL.lua_pushstdcallcfunction(L, GetString_2);
			LuaDLL.lua_setfield(L, -2, "GetString_2");
			LuaDLL.lua_pushstdcallcfunction(L, HasKey);
			LuaDLL.lua_setfield(L, -2, "HasKey");
			LuaDLL.lua_pushstdcallcfunction(L, DeleteKey);
			LuaDLL.lua_setfield(L, -2, "DeleteKey");
			LuaDLL.lua_pushstdcallcfunction(L, DeleteAll);
			LuaDLL.lua_setfield(L, -2, "DeleteAll");
			LuaDLL.lua_pushstdcallcfunction(L, Save);
			LuaDLL.lua_setfield(L, -2, "Save");


		    
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			
			// Same stack sequence as the other bindings: the table is duplicated into
			// mtPlayerPrefs, wrapped as __index of mtpPlayerPrefs and popped, leaving the stack
			// unchanged.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtPlayerPrefs");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");

			LuaDLL.lua_setglobal(L, "mtpPlayerPrefs");

			LuaDLL.lua_pop(L, 1);
		}
		
		/// <summary>
		/// Reads mtPlayerPrefs, so Register must already have run; unlike the renderer binding, it
		/// gives the method table no metatable of its own.
		/// </summary>
		public static void SetMtLink(System.IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtPlayerPrefs");

			LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_pushstring(L, "PlayerPrefs");
			LuaDLL.lua_setfield(L, -2, "name");
			
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
		    
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// The three pushvalue(-4) calls pass the method table, the name/__gc table and the
			// empty table to createcstable in that order. The empty table then becomes the
			// metatable of the table stored as PlayerPrefs.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			
			LuaDLL.lua_setglobal(L, "PlayerPrefs");
			
			LuaDLL.lua_pop(L, 1);


		}

	}


}
