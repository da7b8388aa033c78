/*
 * Bridges C# objects and a Lua state: it supplies native callbacks (print, warn, pcall, module
 * loader, dofile, loadfile, traceback helpers) and maps C# objects to one-byte Lua userdata whose
 * address is the key into objs. AddGameObject2Lua also records the reverse entry in luaObjs and
 * stores the userdata in a weak-valued registry table, so a repeated push returns the same
 * userdata while Lua still holds it. MakeObjectReferenceTable must run before any push or
 * registration, because it creates the four registry tables whose references every lookup reads.
 * Metatables are registered by type full name and found by walking base types. RemoveGameObject,
 * reached from the Lua-facing cache and GC callbacks, drops both dictionary entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using UnityEngine;

namespace LuaInterface
{
    public class LuaStatic
    {
	    /// <summary>
	    /// Reverse map from each object pushed by AddGameObject2Lua to its userdata address, so
	    /// FindAndPushUserData can find the cached userdata; RemoveGameObject clears it together
	    /// with objs.
	    /// </summary>
	    public readonly static Dictionary<object, IntPtr> luaObjs = new Dictionary<object, IntPtr>(ObjectRefEqualityComparer.Instance); //!!!pointers should alies with object id in gameobject dictionary! 
	    /// <summary>
	    /// Userdata address (as long) to C# object; filled by both addGameObject2Lua overloads and
	    /// AddGameObject2Lua, and read by GetObj, CheckObj and GetSelfFromLua.
	    /// </summary>
	    public readonly static Dictionary<long, object> objs = new Dictionary<long, object>();
		public readonly static Dictionary<long, string> objtracemap = new Dictionary<long, string>();
        
        /// <summary>
        /// Registry reference to the weak-valued table that maps a light userdata address to its
        /// full userdata; stays 0 until MakeObjectReferenceTable runs.
        /// </summary>
        public static int m_WakeTableReference = 0;
        /// <summary>
        /// Registry reference to the table mapping type full names to class tables from
        /// RegisterClassTable.
        /// </summary>
        public static int m_ClassTableReference = 0;
        /// <summary>
        /// Registry reference to the table mapping type full names to {__index = class table}.
        /// </summary>
        public static int m_ClassMetatableReference = 0;
        /// <summary>
        /// Registry reference to the table mapping type full names to userdata metatables, searched
        /// by SetUserdataMetaTable.
        /// </summary>
        public static int m_UserdataMetatableReference = 0;

        /// <summary>
        /// Root that loader joins to module paths not starting with "Configs".
        /// </summary>
        private static string m_strBaseDir;

        public static string BaseDir
        {
            get { return m_strBaseDir; }
            set { m_strBaseDir = value; }
        }

        /// <summary>
        /// Passes the UTF-8 byte count, not the character count, so "é" counts as 2; returns
        /// luaL_loadbuffer's status.
        /// </summary>
        public static int loadbuffer(IntPtr luaState, string buff, string name)
        {
            byte[] b = Encoding.UTF8.GetBytes(buff);
            return LuaDLL.luaL_loadbuffer(luaState, b, b.Length, name);
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int panic(IntPtr L)
        {
            // Turns an unprotected Lua error into a LuaException carrying the string on top of the
            // stack.
            string reason = string.Format("unprotected error in call to Lua API ({0})", LuaDLL.lua_tostring(L, -1));
            throw new LuaException(reason);
        }

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int errorFunc_traceback(IntPtr L)
		{
			// Message handler: a string message is replaced by debug.traceback(message, 2);
			// anything else, or a missing debug table or traceback function, leaves the message as
			// the single result.
			if (!LuaDLL.lua_isstring(L, 1))  /* 'message' not a string? */
				return 1;  /* keep it intact */
			LuaDLL.lua_getfield(L, (int)LuaIndexes.LUA_GLOBALSINDEX, "debug");
			if (!LuaDLL.lua_istable(L, -1))
			{
				LuaDLL.lua_pop(L, 1);
				return 1;
			}
			LuaDLL.lua_getfield(L, -1, "traceback");
			if (!LuaDLL.lua_isfunction(L, -1))
			{
				// Pops both the non-function value and the debug table, leaving the message on
				// top.
				LuaDLL.lua_pop(L, 2);
				return 1;
			}
			LuaDLL.lua_pushvalue(L, 1);  /* pass error message */
			LuaDLL.lua_pushinteger(L, 2);  /* skip this function and traceback */
			LuaDLL.lua_call(L, 2, 1);  /* call debug.traceback */
			return 1;
		}

        // push global weak reference table
        public static void MakeObjectReferenceTable(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "v");
            LuaDLL.lua_setfield(L, -2, "__mode");
            LuaDLL.lua_setmetatable(L, -2);
            m_WakeTableReference = LuaDLL.luaL_ref(L, (int)LuaIndexes.LUA_REGISTRYINDEX);

            LuaDLL.lua_newtable(L);
            m_ClassTableReference = LuaDLL.luaL_ref(L, (int)LuaIndexes.LUA_REGISTRYINDEX);

            LuaDLL.lua_newtable(L);
            m_ClassMetatableReference = LuaDLL.luaL_ref(L, (int)LuaIndexes.LUA_REGISTRYINDEX);

            LuaDLL.lua_newtable(L);
            m_UserdataMetatableReference = LuaDLL.luaL_ref(L, (int)LuaIndexes.LUA_REGISTRYINDEX);
        }

        /// <summary>
        /// Resolves the userdata at index through objs; an unknown address pushes a traceback and
        /// raises it as the Lua error, and a known object of the wrong type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static T GetSelfFromLua<T>(IntPtr L, int index)
		{
			IntPtr idd = LuaDLL.lua_touserdata(L, index);
			T t = default(T);
            object obj = null;
			if (objs.TryGetValue(idd.ToInt64(), out obj))
            {
                t = (T)obj;
            }
            else
            {
                LuaStatic.traceback(L, "Lua traceback:");
                LuaDLL.lua_error(L);
			}
			return t;
		}

        public static string GetTraceBack(IntPtr L, string err = "Lua traceback:")
        {
            // Saves the top and restores it after the call, so the stack is unchanged and only the
            // traceback string is returned.
            int top = LuaDLL.lua_gettop(L);
            LuaDLL.lua_checkstack(L, 3);
            LuaDLL.lua_getglobal(L, "debug");
            LuaDLL.lua_getfield(L, -1, "traceback");
            LuaDLL.lua_pushstring(L, err);
            LuaDLL.lua_pushnumber(L, 1); //in case GetTraceBack function to be called not at fault position, pass level as 1
            LuaDLL.lua_call(L, 2, 1);
            string s = LuaDLL.lua_tostring(L, -1);
            LuaDLL.lua_settop(L, top);
            return s;
        }

		/// <summary>
		/// Leaves exactly one string (the traceback) on the stack, with the debug table removed,
		/// and returns 1 so a C function can return it directly.
		/// </summary>
		public static int traceback(IntPtr L, string err = "Lua traceback:")
		{
			LuaDLL.lua_getglobal(L, "debug");
			LuaDLL.lua_getfield(L, -1, "traceback");
			LuaDLL.lua_remove(L, -2);
			LuaDLL.lua_pushstring(L, err);
			LuaDLL.lua_pushnumber(L, 1); //in case GetTraceBack function to be called not at fault position, pass level as 1
			LuaDLL.lua_call(L, 2, 1);
			return 1;
		}

        // dummy c function
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int dummyFunction(IntPtr L)
        {
            return 0;
        }

        // Print as Debug.Log in Unity
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int print(IntPtr L)
        {
            // Counts arguments before tostring is pushed, so indices 1..n stay the arguments while
            // tostring sits above them.
            int n = LuaDLL.lua_gettop(L);

            string s = string.Empty;

            LuaDLL.lua_getglobal(L, "tostring");

            for (int i = 1; i <= n; i++)
            {
                // Copies tostring because lua_call consumes the function it calls.
                LuaDLL.lua_pushvalue(L, -1);
                LuaDLL.lua_pushvalue(L, i);
                LuaDLL.lua_call(L, 1, 1);
                string lret = LuaDLL.lua_tostring(L, -1);
                // A null result is skipped but the tab is still added, so two arguments always
                // give one tab between their parts.
                if (lret == null)
                {
                    UnityEngine.Debug.LogError("lua print return null....  *******************************");
                }
                else
                    s += lret;
                if (i < n)
                {
                    s += "\t";
                }

                // Pops the converted string so tostring is back on top for the next argument;
                // tostring itself is discarded because the function returns 0.
                LuaDLL.lua_pop(L, 1);
            }
            UnityEngine.Debug.Log("LUA: " + s);
            return 0;
        }

        // Do not use pcall to hold exception from Lua which sometimes hide critical error and make script state inconsistent
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int pcall(IntPtr L)
        {
            // n counts the function at index 1 too, so it is called with n - 1 arguments.
            int n = LuaDLL.lua_gettop(L);

            // call function
            int ret = LuaDLL.lua_pcall(L, n - 1, (int)LuaIndexes.LUA_MULTRET, 0);
            // The function and its arguments are consumed, so top is the number of results, or 1
            // for the error message.
            int top = LuaDLL.lua_gettop(L);
            
            // insert function status at stack
            LuaDLL.lua_pushboolean(L, ret == 0);

            // swap result
            LuaDLL.lua_insert(L, 1);

            // Returns the status boolean plus every result; a function returning a and b gives top
            // 2 and returns 3 values: true, a, b. On failure it returns false and the raw message,
            // since no message handler is passed.
            return top + 1;
        }

        // Print as Debug.LogWarning in Unity
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int warn(IntPtr L)
        {
            // Same conversion as print, logged through Debug.LogWarning.
            int n = LuaDLL.lua_gettop(L);

            string s = string.Empty;

            LuaDLL.lua_getglobal(L, "tostring");

            for (int i = 1; i <= n; i++)
            {
                LuaDLL.lua_pushvalue(L, -1);
                LuaDLL.lua_pushvalue(L, i);
                LuaDLL.lua_call(L, 1, 1);
                string lret = LuaDLL.lua_tostring(L, -1);
                if (lret == null)
                {
                    UnityEngine.Debug.LogError("lua warn return null....  *******************************");
                }
                else
                    s += lret;
                if (i < n)
                {
                    s += "\t";
                }

                LuaDLL.lua_pop(L, 1);
            }

            UnityEngine.Debug.LogWarning("LUA: " + s);
            return 0;
        }

        // load external script 
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int loader(IntPtr L)
        {
			string fileName = string.Empty;
            // Module names use dots as separators, so "ui.main" becomes "ui/main.lua".
            fileName = LuaDLL.lua_tostring(L, 1);
            fileName = fileName.Replace('.', '/');
            fileName += ".lua";


            IntPtr buffer = IntPtr.Zero;
			string path;

            // Names starting with "Configs" are used as they stand; all others are joined to
            // BaseDir.
            if (fileName.StartsWith("Configs", StringComparison.Ordinal)) //config files is under StreamingAssets
            {
                path = fileName;
            }
            else
            {
                path = Path.Combine(m_strBaseDir, fileName);
            }

			try
			{
				int len;
				// The buffer is released in finally on every path, including a failed read where
				// it may still be IntPtr.Zero.
				bool result = AFileWrapper.af_ReadFileAllBytes(path, out buffer, out len);		
				if (!result)
				{		
					// On a failed read the message string is the single result instead of a chunk.
					LuaDLL.lua_pushstring(L, "loader failed to read file with path: " + path);
					return 1;
				}

				// The load status is not checked; either the compiled chunk or the error message
				// from luaL_loadbuffer is left on top, and either way one value is returned.
				LuaDLL.luaL_loadbuffer(L, buffer, len, "@" + fileName);
                return 1;
			}
			finally
			{
				AFileWrapper.exp_af_ReleaseFileBuffer(buffer);
			}
        }

		// load file whose path is at top of Lua stack
		private static int loadfileFromAssetsPath(IntPtr L, out string filePath)
		{
			IntPtr buffer = IntPtr.Zero;
			try
			{
				// The path comes from the stack top, not argument 1, and is used as given, without
				// BaseDir.
				string file = LuaDLL.lua_tostring(L, -1);
				filePath = file;

				// read buffer
				int len;
				bool result = AFileWrapper.af_ReadFileAllBytes(filePath, out buffer, out len);
				if (!result)
				{
					LuaDLL.lua_pushstring(L, "loadfileFromAssetsPath failed to read file with path: " + filePath);
					// Returns a status that callers compare with LUA_OK, with the message left on
					// top.
					return 3;
				}

				// Returns the load status, with the chunk or its error message on top.
				return LuaDLL.luaL_loadbuffer(L, buffer, len, "@" + file);
			}
			finally
			{
				AFileWrapper.exp_af_ReleaseFileBuffer(buffer);
			}		
		}

		// custom Lua dofile function
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int dofile(IntPtr L)
		{
			int n = LuaDLL.lua_gettop(L);

			// need at least one param
			if (n == 0)
			{
				// A call with no arguments raises an error instead of reading stdin.
				LuaDLL.lua_pushstring(L, "1 param expected, got 0");
				LuaDLL.lua_error(L);
				return 0;
			}

			// load buffer firstly
			LuaDLL.lua_pushvalue(L, 1);
			string filePath;
			// Loads from the copy of the path just pushed, leaving the original at index 1.
			bool result = (loadfileFromAssetsPath(L, out filePath) == (int)MonoLuaThreadStatus.LUA_OK);
			if (!result)
			{
				// Raises the message left on top by the failed load.
				LuaDLL.lua_error(L);
				return 0;
			}

			// remove file param
			LuaDLL.lua_replace(L, 1);
			// For n = 3 the stack is [path, a, b, pathcopy, chunk]; lua_replace moves the chunk
			// into index 1 giving [chunk, a, b, pathcopy], and this pop leaves [chunk, a, b].
			LuaDLL.lua_pop(L, 1);
			
			// call the function
			LuaDLL.lua_call(L, n - 1, (int)LuaIndexes.LUA_MULTRET);

			// Only the chunk's results remain after the call, so top is their count.
			return LuaDLL.lua_gettop(L);
		}

		// custom Lua loadfile function
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int loadfile(IntPtr L)
		{
			string filePath;
			// On success the chunk is the single result.
			if (loadfileFromAssetsPath(L, out filePath) == (int)MonoLuaThreadStatus.LUA_OK)
				return 1;

			// error description atop stack
			LuaDLL.lua_pushnil(L);
            // Pushes nil and a copy of the message so Lua receives nil, message.
            LuaDLL.lua_pushvalue(L, -2);
			return 2;
		}

        /// <summary>
        /// "." returns obj and ".." its parent or null; otherwise children are scanned in order by
        /// exact name, and with recursive each child's whole subtree is searched before the next
        /// sibling.
        /// </summary>
        public static GameObject FindChildDirect(GameObject obj, string childname, bool recursive)
        {
            if (childname == ".")
            {
                return obj;
            }
            if (childname == "..")
            {
                Transform parent = obj.transform.parent;
                return (parent == null) ? null : parent.gameObject;
            }

            for (int i = 0; i < obj.transform.childCount; i++)
            {
                Transform t = obj.transform.GetChild(i);
                GameObject g = t.gameObject;
                if (g.name == childname)
                {
                    return g;
                }
                if (recursive)
                {
                    GameObject child = FindChildDirect(g, childname, recursive);
                    if (child != null)
                    {
                        return child;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same depth-first order as FindChildDirect, but the first name starting with the prefix
        /// wins.
        /// </summary>
        public static GameObject FindChildByPrefix(GameObject obj, string childprefixname, bool recursive)
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                Transform t = obj.transform.GetChild(i);
                GameObject g = t.gameObject;
                if (g.name.StartsWith(childprefixname))
                {
                    return g;
                }
                if (recursive)
                {
                    GameObject child = FindChildByPrefix(g, childprefixname, recursive);
                    if (child != null)
                    {
                        return child;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Splits on "/": each leading segment must be a direct child, and only the last segment is
        /// searched recursively, so "a/b/c" finds a under obj, b under a, then c anywhere below b.
        /// A leading "/" returns null.
        /// </summary>
        public static GameObject FindChild(GameObject obj, string childname)
        {
            int i = childname.IndexOf("/");
            if (i == -1)
            {
                return FindChildDirect(obj, childname, true);
            }

            if (i == 0)
            {
                return null;
            }

            var s = childname.Substring(0, i);
            var go = FindChildDirect(obj, s, false);
            if (go == null)
            {
                return null;
            }

            return FindChild(go, childname.Substring(i + 1));
        }

        /// <summary>
        /// Sets obj's layer; with allChildren it recurses through the whole hierarchy.
        /// </summary>
        public static void SetLayer(GameObject obj, int layer, bool allChildren)
        {
            obj.layer = layer;
            if (allChildren)
            {
                for (int i = 0; i < obj.transform.childCount; i++)
                {
                    Transform t = obj.transform.GetChild(i);
                    GameObject g = t.gameObject;
                    SetLayer(g, layer, allChildren);
                }
            }

        }

        /// <summary>
        /// Each field is pushed and popped before the next read, so the stack ends unchanged and a
        /// negative index still points at the same table.
        /// </summary>
        public static Vector3 ReadVector3FromLua(IntPtr L, int index)
        {
            // assume the value at index is a table
            LuaDLL.lua_getfield(L, index, "x");
            float x = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            LuaDLL.lua_getfield(L, index, "y");
            float y = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            LuaDLL.lua_getfield(L, index, "z");
            float z = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Calls the global _Vector4Ctor_ with x, y, z, w under pcall; the status is ignored and
        /// one value, the result or an error message, is left on top.
        /// </summary>
        public static void WriteVector4ToLua(IntPtr L, Vector4 v)
        {
            LuaDLL.lua_getglobal(L, "_Vector4Ctor_");
            LuaDLL.lua_pushnumber(L, v.x);
            LuaDLL.lua_pushnumber(L, v.y);
            LuaDLL.lua_pushnumber(L, v.z);
            LuaDLL.lua_pushnumber(L, v.w);
            LuaDLL.lua_pcall(L, 4, 1, 0);
        }

        /// <summary>
        /// Reads fields x, y, z and w with the same push-then-pop pattern as ReadVector3FromLua.
        /// </summary>
        public static Vector4 ReadVector4FromLua(IntPtr L, int index)
        {
            // assume the value at index is a table
            LuaDLL.lua_getfield(L, index, "x");
            float x = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            LuaDLL.lua_getfield(L, index, "y");
            float y = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            LuaDLL.lua_getfield(L, index, "z");
            float z = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            LuaDLL.lua_getfield(L, index, "w");
            float w = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            return new Vector4(x, y, z, w);
        }

        /// <summary>
        /// Same as WriteVector4ToLua but with _Vector3Ctor_ and three numbers.
        /// </summary>
        public static void WriteVector3ToLua(IntPtr L, Vector3 v)
        {
            LuaDLL.lua_getglobal(L, "_Vector3Ctor_");
            LuaDLL.lua_pushnumber(L, v.x);
            LuaDLL.lua_pushnumber(L, v.y);
            LuaDLL.lua_pushnumber(L, v.z);
            LuaDLL.lua_pcall(L, 3, 1, 0);
        }

        /// <summary>
        /// Reads only fields x and y.
        /// </summary>
        public static Vector2 ReadVector2FromLua(IntPtr L, int index)
        {
            // assume the value at index is a table
            LuaDLL.lua_getfield(L, index, "x");
            float x = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            LuaDLL.lua_getfield(L, index, "y");
            float y = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            return new Vector2(x, y);
        }

        /// <summary>
        /// Calls _Vector2Ctor_ with x and y, leaving one value on top.
        /// </summary>
        public static void WriteVector2ToLua(IntPtr L, Vector2 v)
        {
            LuaDLL.lua_getglobal(L, "_Vector2Ctor_");
            LuaDLL.lua_pushnumber(L, v.x);
            LuaDLL.lua_pushnumber(L, v.y);
            LuaDLL.lua_pcall(L, 2, 1, 0);
        }

        /// <summary>
        /// Reads fields x, y, width and height, in that order.
        /// </summary>
        public static Rect ReadRectFromLua(IntPtr L, int index)
        {
            LuaDLL.lua_getfield(L, index, "x");
            float x = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            LuaDLL.lua_getfield(L, index, "y");
            float y = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            LuaDLL.lua_getfield(L, index, "width");
            float w = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            LuaDLL.lua_getfield(L, index, "height");
            float h = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            return new Rect(x, y, w, h);
        }

        /// <summary>
        /// Calls _RectCtor_ with x, y, width, height, leaving one value on top.
        /// </summary>
        public static void WriteRectToLua(IntPtr L, Rect v)
        {
            LuaDLL.lua_getglobal(L, "_RectCtor_");
            LuaDLL.lua_pushnumber(L, v.x);
            LuaDLL.lua_pushnumber(L, v.y);
            LuaDLL.lua_pushnumber(L, v.width);
            LuaDLL.lua_pushnumber(L, v.height);
            LuaDLL.lua_pcall(L, 4, 1, 0);
        }

        public static ArrayList ReadArrayListFromLua(IntPtr L, int index)
        {
            ArrayList param = new ArrayList();

            // Reads the table at the stack top; the index argument is not used.
            int len = LuaDLL.lua_objlen(L, -1);

            // The table is first pushed at the top of the stack.
            // The table keys start at 1
            for (int i = 0; i < len; ++i)
            {
                object lv = null;

                LuaDLL.lua_pushinteger(L, i + 1);
                // -2 is the table, because the integer key is now above it.
                LuaDLL.lua_gettable(L, -2);
                // Nil slots become null entries, so the list length always equals lua_objlen.
                if (!LuaDLL.lua_isnil(L, -1))
                {
                    lv = Funcs.GetObj(L, -1);
                }
                else
                    lv = null;
                LuaDLL.lua_pop(L, 1);

                param.Add(lv);
            }

            return param;
        }

        /// <summary>
        /// Leaves the new table on top; each element is pushed by Funcs.AddObj before its key.
        /// </summary>
        public static void WriteArrayListToLua(IntPtr L, ArrayList v)
        {
            LuaDLL.lua_newtable(L);

            for (int i = 0; i < v.Count; ++i)
            {
                object obj = v[i];
                Funcs.AddObj(L, obj);

                LuaDLL.lua_pushnumber(L, (i + 1));
                // Moves the key below the value, giving [table, key, value], so settable at -3
                // stores table[i + 1] = value.
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
        }

        /// <summary>
        /// Iterates the table at the stack top, as -2 after the nil push; the index argument is not
        /// used.
        /// </summary>
        public static Hashtable ReadHashtableFromLua(IntPtr L, int index)
        {
            Hashtable param = new Hashtable();

            LuaDLL.lua_pushnil(L);
            while (LuaDLL.lua_next(L, -2))
            {
                object lk = Funcs.GetObj(L, -2);
                object lv = Funcs.GetObj(L, -1);
                // Hashtable.Add throws if two Lua keys convert to equal C# keys or a key converts
                // to null.
                param.Add(lk, lv);
                // Pops only the value, leaving the key for lua_next to continue from.
                LuaDLL.lua_pop(L, 1);
            }

            return param;
        }

        /// <summary>
        /// Leaves the new table on top with one entry per pair whose key does not push as nil.
        /// </summary>
        public static void WriteHashtableToLua(IntPtr L, Hashtable v)
        {
            LuaDLL.lua_newtable(L);

            foreach (DictionaryEntry o in v)
            {
                Funcs.AddObj(L, o.Key);

                Funcs.AddObj(L, o.Value);

                if (!LuaDLL.lua_isnil(L, -2))
                {
                    LuaDLL.lua_settable(L, -3);
                }
                else
                {
                    // A key that pushes as nil cannot be stored, so the key and value are both
                    // popped and the pair is dropped.
                    LuaDLL.lua_pop(L, 2);
                }
            }
        }
       
        /// <summary>
        /// Checks obj first, then searches depth-first through children, matching the component by
        /// its type name.
        /// </summary>
        public static Component GetComponentInChildren(GameObject obj, string comname)
        {
            Component c = obj.GetComponent(comname);
            if (c != null)
            {
                return c;
            }

            for (int i = 0; i < obj.transform.childCount; i++)
            {
                Transform t = obj.transform.GetChild(i);
                GameObject g = t.gameObject;
                c = GetComponentInChildren(g, comname);
                if (c != null)
                {
                    return c;
                }
            }

            return null;
        }

        public static Component[] GetComponents(GameObject obj, string typename)
        {
            // Type.GetType needs an assembly-qualified name unless the type is in the calling
            // assembly or mscorlib.
            Type t = Type.GetType(typename);
            Component[] c = obj.GetComponents(t);
            return c;
        }

        public static Component[] GetComponentsInChildren(GameObject obj, string typename, bool includeInactive)
        {
            Type t = Type.GetType(typename);
            Component[] c = obj.GetComponentsInChildren(t, includeInactive);

            return c;
        }

        /// <summary>
        /// Pushes a fresh userdata on every call, with no reuse and no weak-table entry, and
        /// records it only in objs; the metatable is the global named by metatable, or none if that
        /// global is nil. Always returns 1.
        /// </summary>
        public static int addGameObject2Lua(IntPtr L, System.Object obj, string metatable)
        {
            if (obj == null)
            {
                LuaDLL.lua_pushnil(L);
                return 1;
            }

            // create a user datum
            IntPtr pUd = LuaDLL.lua_newuserdata(L, sizeof(byte)); // to keep size as least as 1 in memory
            // The address, not the stored byte, identifies the object in objs.
            Marshal.WriteByte(pUd, 1);  // only mark first byte

            objs[pUd.ToInt64()] = obj;

            // user meta table
            LuaDLL.lua_getglobal(L, metatable);

            if (LuaDLL.lua_isnil(L, -1))
                LuaDLL.lua_pop(L, 1);
            else
                LuaDLL.lua_setmetatable(L, -2);
            return 1;
        }

        public static int addGameObject2Lua(IntPtr L, System.Object obj)
        {
            // Uses the short type name as the global metatable name.
            return addGameObject2Lua(L, obj, obj == null ? string.Empty : obj.GetType().Name);
        }

        private static bool FindAndPushUserData(IntPtr L, System.Object obj)
        {
            IntPtr pUd;
            // Only objects pushed by AddGameObject2Lua have a cached address.
            if (luaObjs.TryGetValue(obj, out pUd)) //find cache pUd
            {
                LuaDLL.lua_rawgeti(L, (int)LuaIndexes.LUA_REGISTRYINDEX, m_WakeTableReference);
                LuaDLL.lua_pushlightuserdata(L, pUd);
                // Indexes the weak table by the light userdata address to get the full userdata.
                LuaDLL.lua_rawget(L, -2);
                LuaDLL.lua_remove(L, -2);

                // A miss pops the lookup result, so the stack is unchanged when false is returned.
                if (LuaDLL.lua_isuserdata(L, -1))
                    return true;
                else
                    LuaDLL.lua_pop(L, 1);

                return false;
            }
            return false;
        }

        /// <summary>
        /// Pushes a new one-byte userdata and returns its address, which becomes the objs key.
        /// </summary>
        private static IntPtr pushNewUserdataToLua(IntPtr L, System.Object obj)
        {
            // create a new object user datum
            IntPtr pUd = LuaDLL.lua_newuserdata(L, sizeof(byte)); // to keep size as least as 1 in memory
            Marshal.WriteByte(pUd, 1);  // only mark the first byte
            return pUd;
        }

        //pUd is normal object user data
		private static void SetUserdataMetaTable(IntPtr L, System.Object obj, IntPtr pUd)
        {
            // Walks from the object's type through its base types; the first type with a
            // registered userdata metatable wins, so an unregistered subclass gets its base's
            // metatable. It throws once the chain reaches null.
            Type t = obj.GetType();

            do
            {
                GetUserdataMetatable(L, t);

                if (!LuaDLL.lua_isnil(L, -1))
                {
                    LuaDLL.lua_setmetatable(L, -2);
                    return;
                }
                else
                    LuaDLL.lua_pop(L, 1);

                t = t.BaseType;
            } while (t != null);

            throw new Exception("SetUserdataMetaTable failed to find registered type with: " + obj.GetType().FullName);
        }

        // Class table and metatable support
        public static void RegisterClassTable(IntPtr L, Type type)
        {
            // Expects the caller's table on top and leaves it there.
            if (!LuaDLL.lua_istable(L, -1))
            {
                LuaDLL.luaL_error_dotnet(L, "Lua state does not contain metatable!");
            }

            // insert class table
            LuaDLL.lua_rawgeti(L, (int)LuaIndexes.LUA_REGISTRYINDEX, m_ClassTableReference); // 1 push class table
            LuaDLL.lua_pushvalue(L, -2);    // 2 push current meta table
            LuaDLL.lua_setfield(L, -2, type.FullName);  // 1
            LuaDLL.lua_pop(L, 1); // 0

            // insert class metatable
            LuaDLL.lua_rawgeti(L, (int)LuaIndexes.LUA_REGISTRYINDEX, m_ClassMetatableReference); // 1
            // Builds {__index = caller's table}; -3 is the caller's table, since the registry
            // table and the new table sit above it.
            LuaDLL.lua_newtable(L); // 2
            LuaDLL.lua_pushvalue(L, -3);    // 3
            LuaDLL.lua_setfield(L, -2, "__index"); // 2

            LuaDLL.lua_setfield(L, -2, type.FullName); // 1
            LuaDLL.lua_pop(L, 1); // 0
        }

        public static void RegisterUserdataMetatable(IntPtr L, Type type)
        {
            // Stores the caller's table under the type's full name and leaves it on the stack; a
            // second registration for the same name overwrites the first.
            if (!LuaDLL.lua_istable(L, -1))
            {
                LuaDLL.luaL_error_dotnet(L, "Lua state does not contain metatable!");
            }

            // insert metatable
            LuaDLL.lua_rawgeti(L, (int)LuaIndexes.LUA_REGISTRYINDEX, m_UserdataMetatableReference); // 1
            LuaDLL.lua_pushvalue(L, -2);    // 2
            LuaDLL.lua_setfield(L, -2, type.FullName);  // 1
            LuaDLL.lua_pop(L, 1); // 0
        }

        /// <summary>
        /// Always pushes exactly one value: the class table or nil.
        /// </summary>
        public static void GetClassTable(IntPtr L, Type type)
        {
            LuaDLL.lua_rawgeti(L, (int)LuaIndexes.LUA_REGISTRYINDEX, m_ClassTableReference);
            LuaDLL.lua_pushstring(L, type.FullName);
            LuaDLL.lua_rawget(L, -2);
            LuaDLL.lua_remove(L, -2);
        }

        public static bool GetClassMetatable(IntPtr L, Type type)
        {
            if (type == null)
            {
                return false;
            }
            // The search starts at the base type, not at type itself; for Derived : Base it checks
            // Base, then object.
            type = type.BaseType;

            LuaDLL.lua_rawgeti(L, (int)LuaIndexes.LUA_REGISTRYINDEX, m_ClassMetatableReference);
            while (type != null)
            {
                LuaDLL.lua_pushstring(L, type.FullName);
                LuaDLL.lua_rawget(L, -2);
                if (LuaDLL.lua_istable(L, -1))
                {
                    // remove class metable
                    LuaDLL.lua_remove(L, -2);
                    // Returns true with the found metatable alone on top; on false nothing is left
                    // pushed, including when type is null.
                    return true;
                }
                else
                {
                    LuaDLL.lua_pop(L, 1);
                }

                type = type.BaseType;
            }

            // pop class metatable
            LuaDLL.lua_pop(L, 1);
            return false;
        }

        /// <summary>
        /// Looks up the exact full name only and pushes the table or nil.
        /// </summary>
        public static void GetUserdataMetatable(IntPtr L, Type type)
        {
            LuaDLL.lua_rawgeti(L, (int)LuaIndexes.LUA_REGISTRYINDEX, m_UserdataMetatableReference);
            LuaDLL.lua_pushstring(L, type.FullName);
            LuaDLL.lua_rawget(L, -2);
            LuaDLL.lua_remove(L, -2);
        }

        public static int AddGameObject2Lua(IntPtr L, System.Object obj)
        {
			// Equals(null) also catches destroyed UnityEngine.Object instances, which are pushed
			// as nil.
			if (obj == null || obj.Equals(null)) // e.g UnityEngine.Object.null and you will see it will transfer to NULL in Lua
            {
                LuaDLL.lua_pushnil(L);
                return 1;
            }

            if (FindAndPushUserData(L, obj))
                return 1;

            // not found! create a new user data
            IntPtr pUd = pushNewUserdataToLua(L, obj);
            objs[pUd.ToInt64()] = obj;
            luaObjs[obj] = pUd;

            // add into lua wake table
            LuaDLL.lua_rawgeti(L, (int)LuaIndexes.LUA_REGISTRYINDEX, m_WakeTableReference); // 1
            LuaDLL.lua_pushlightuserdata(L, pUd); // 2
            LuaDLL.lua_pushvalue(L, -3); // 3
            LuaDLL.lua_rawset(L, -3);               // 1
            LuaDLL.lua_pop(L, 1);

            // Must run after the weak-table step, with the new userdata back on top for
            // lua_setmetatable.
            SetUserdataMetaTable(L, obj, pUd);
            return 1;
        }

        public static void RemoveGameObjectOnGC(IntPtr idptr)
        {
            RemoveGameObject(idptr);
        }

        /// <summary>
        /// Removes the address from objs and its object from luaObjs; an unknown address is
        /// ignored.
        /// </summary>
        public static void RemoveGameObject(IntPtr idptr)
        {
            long id = idptr.ToInt64();
            object r;
            if (objs.TryGetValue(id, out r))
            {
                objs.Remove(id);
                luaObjs.Remove(r);
            }
        }

        public static Component GetComponentInChildren(GameObject obj, System.Type t)
        {
            // Includes inactive objects, and the result starts with obj's own components.
            Component[] lt = obj.GetComponentsInChildren(t, true);

            if (lt.Length != 0)
            {
                return lt[0];
            }
            return null;
        }

        public static void RenderHide(GameObject go, bool hide)
        {
            // Without includeInactive, only renderers on active objects are toggled.
            Renderer[] rs = go.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in rs)
            {
                r.enabled = !hide;
            }
        }

        public static bool GetObj(IntPtr idptr, out System.Object obj)
        {
            return objs.TryGetValue(idptr.ToInt64(), out obj);
        }

        // validate and convert lua userdata back into calling convention we like
        public static T CheckObj<T>(IntPtr L, int index) where T : class
        {
            // Nil is reported as "<type> expected, got nil".
            if (LuaDLL.lua_isnil(L, index))
            {
                LuaDLL.luaL_argerror(L, index, string.Format("{0} expected, got nil", typeof(T).FullName));
                return null;
            }

            System.Object obj = null;
            T ret = null;

            if (GetObj(LuaDLL.lua_touserdata(L, index), out obj))
            {
                if (obj == null) // ? not rigorous about lua_isnil
                    return null;

                // 'as' also accepts subclasses; a wrong type reports both names, such as
                // "UnityEngine.Transform expected, got UnityEngine.GameObject".
                ret = obj as T;
                if (ret != null)
                    return ret;

                LuaDLL.luaL_argerror(L, index, string.Format("{0} expected, got {1}", typeof(T).FullName, obj.GetType().FullName));
                return null;
            }

            // Reached for userdata not in objs and for non-userdata values, whose lua_touserdata
            // address is zero.
            LuaDLL.luaL_argerror(L, index, string.Format("{0} expected, got {1}", typeof(T).FullName, "invalid userdata"));
            return null;
        }

        /// <summary>
        /// Variant for any T, including value types: it tests with 'is', and result stays
        /// default(T) on every failure.
        /// </summary>
        public static void CheckObj<T>(IntPtr L, int index, out T result)
        {
            result = default(T);

            if (LuaDLL.lua_isnil(L, index))
            {
                LuaDLL.luaL_argerror(L, index, string.Format("{0} expected, got nil", typeof(T).FullName));
                return;
            }

            System.Object obj = null;

            if (GetObj(LuaDLL.lua_touserdata(L, index), out obj))
            {
                if (obj == null)
                    return;

                if (obj is T)
                {
                    result = (T)obj;
                    return;
                }

                LuaDLL.luaL_argerror(L, index, string.Format("{0} expected, got {1}", typeof(T).FullName, obj.GetType().FullName));
                return;
            }
            
            LuaDLL.luaL_argerror(L, index, string.Format("{0} expected, got {1}", typeof(T).FullName, "invalid userdata"));
        }

        public static void CheckFunction(IntPtr L, int index)
        {
            // Raises a type error naming "function" when the value is not a function.
            if(!LuaDLL.lua_isfunction(L, index))
            {
                LuaDLL.luaL_typerror(L, index, "function");
                return;
            }
        }

      [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int removeGameObjectFrameCache(IntPtr L)
        {

            // Drops the userdata given as argument 1 from both maps; the Lua value itself is
            // untouched.
            IntPtr pUd = LuaDLL.lua_touserdata(L, 1);

            RemoveGameObject(pUd);

            return 0;
        }

        // function to watch gameobject created by lua frame cache
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GameObjectGC(IntPtr L)
        {
            // Receives the userdata as argument 1 and drops its entries, so objs no longer keeps
            // the object reachable.
            IntPtr pUd = LuaDLL.lua_touserdata(L, 1);

            RemoveGameObjectOnGC(pUd);

            return 0;
        }

        // Debug
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Debug_GetObjectCount(IntPtr L)
        {
            // Push the object count
            LuaDLL.lua_pushinteger(L, objs.Count);

            // Return the number of results
            return 1;
        }

        // Debug
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Debug_LogError(IntPtr L)
        {
            // Non-string arguments are ignored; numbers pass lua_isstring and are logged.
            if (LuaDLL.lua_isstring(L, 1))
            {
                UnityEngine.Debug.LogError("LuaError: " + LuaDLL.lua_tostring(L, 1));
            }

            // Return the number of results
            return 0;
        }

        // Debug
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Debug_LogWarning(IntPtr L)
        {
            // Same rule as Debug_LogError, logged as a warning.
            if (LuaDLL.lua_isstring(L, 1))
            {
                UnityEngine.Debug.LogWarning("LuaWarning: " + LuaDLL.lua_tostring(L, 1));
            }

            // Return the number of results
            return 0;
        }

        // Debug
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Debug_LogInfo(IntPtr L)
        {
            // Same rule, logged at info level with an "[info] " prefix.
            if (LuaDLL.lua_isstring(L, 1))
            {
                UnityEngine.Debug.Log("[info] " + LuaDLL.lua_tostring(L, 1));
            }

            // Return the number of results
            return 0;
        }
    }

}
