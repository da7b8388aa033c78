/*
 * Binds the Lua 5.1 C API and a native helper library, and lets C# delegates be called from Lua.
 * Each pushed delegate is appended to a list, and its list index becomes the native closure's id.
 * The native side calls Dispatch with that id, and Dispatch runs the delegate. Errors raised while
 * a callback runs are kept per thread as a registry reference and handed back to the native side
 * as -1 with the error value on top. Outside any callback, lua_error throws LuaException instead.
 * The table access wrappers call native helpers that report a failure as a nonzero result, and
 * they raise it through lua_error.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
    // Lua 5.1 from Debian's liblua5.1-0. C# functions reach Lua as C closures around the trampoline in
    // AngelicaMobile; an error raised by C# unwinds the managed frames up to Dispatch, is kept until the managed
    // frame has returned and then raised by the trampoline, so no longjmp ever crosses a managed frame.
    public static class LuaDLL
    {
        /// <summary>
        /// Shared library that resolves the direct Lua API imports below.
        /// </summary>
        const string LUALIB = "liblua5.1.so.0";
        /// <summary>
        /// Helper library that provides the wlua_ functions, including the closure trampoline and
        /// the protected table access.
        /// </summary>
        const string NATIVE = "AngelicaMobile";

        /// <summary>
        /// Standard Lua values: LUA_MULTRET asks lua_pcall for all results, and LUA_NOREF is what
        /// luaL_ref-based code uses for "no reference".
        /// </summary>
        public const int LUA_MULTRET = -1;
        public const int LUA_NOREF = -2;

        /// <summary>
        /// Every delegate handed to Lua, indexed by the id stored in its native closure; entries
        /// are only ever appended. Keeping them here also keeps the delegates alive, which matters
        /// for lua_atpanic's raw function pointer.
        /// </summary>
        static readonly List<lua_CFunction> functions = new List<lua_CFunction>();

        /// <summary>
        /// Number of Dispatch frames active on this thread; 0 means no C# callback is running, so
        /// lua_error throws LuaException instead of setting a pending error.
        /// </summary>
        [ThreadStatic] static int depth;
        /// <summary>
        /// True once the innermost running callback has an error waiting to be raised; pendingRef
        /// is the registry reference that holds the error value.
        /// </summary>
        [ThreadStatic] static bool pending;
        [ThreadStatic] static int pendingRef;

        /// <summary>
        /// Runs before any member of LuaDLL is used, so Dispatch is registered before any function
        /// can be pushed.
        /// </summary>
        static unsafe LuaDLL()
        {
            wlua_init((IntPtr)(delegate* unmanaged[Cdecl]<IntPtr, int, int>)&Dispatch);
        }

        /// <summary>
        /// Only native code can enter here, through the pointer given to wlua_init; the catch-all
        /// clause keeps managed exceptions from leaving this frame.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
        static int Dispatch(IntPtr L, int index)
        {
            // Saves the enclosing callback's error state so that a nested Lua-to-C# call starts
            // with no pending error and restores the outer state on return.
            bool outerPending = pending;
            int outerRef = pendingRef;
            pending = false;
            depth++;
            int n;
            try
            {
                // index is the id from the closure that lua_pushstdcallcfunction created; the
                // delegate returns its result count, as a C function does.
                n = functions[index](L);
            }
            catch (LuaErrorRaised)
            {
                // lua_error has already stored the error as pending, so the result count does not
                // matter.
                n = 0;
            }
            catch (Exception e)
            {
                // Any other exception becomes the pending error, carrying its full text and stack
                // trace; checkstack makes room for the one string.
                lua_checkstack(L, 1);
                lua_pushstring(L, e.ToString());
                SetPending(L);
                n = 0;
            }
            depth--;
            bool failed = pending;
            int err = pendingRef;
            pending = outerPending;
            pendingRef = outerRef;
            // On success the callback's results are returned as they are.
            if (!failed)
                return n;
            // Example: a callback that throws leaves its text in the registry at reference r; here
            // it is pushed, r is freed, and -1 tells the trampoline to raise it.
            lua_checkstack(L, 1);
            lua_rawgeti(L, LUA.LUA_REGISTRYINDEX, err);
            luaL_unref(L, LUA.LUA_REGISTRYINDEX, err);
            return -1;
        }

        // the value on top becomes the pending error of the running C# function (the first one wins), which it ends
        public static int lua_error(IntPtr L)
        {
            // The message is read before the value is popped or moved into the registry; it is
            // null when the value is not a string or a number.
            string message = lua_tostring(L, -1);
            if (depth == 0)
            {
                lua_settop(L, -2);
                throw new LuaException(message);
            }
            // Inside a callback, the error is recorded and the throw unwinds managed frames up to
            // Dispatch. The method never returns normally; the int result only allows "return
            // lua_error(L)".
            SetPending(L);
            throw new LuaErrorRaised(message);
        }

        static void SetPending(IntPtr L)
        {
            // A second error while one is pending is popped and dropped, so the first one wins.
            if (pending)
            {
                lua_settop(L, -2);
            }
            else
            {
                // luaL_ref pops the value from the stack and keeps it alive in the registry until
                // Dispatch unrefs it.
                pendingRef = luaL_ref(L, LUA.LUA_REGISTRYINDEX);
                pending = true;
            }
        }

        /// <summary>
        /// Marker for an error whose value is already pending; Dispatch catches it and pushes
        /// nothing further.
        /// </summary>
        sealed class LuaErrorRaised : Exception
        {
            public LuaErrorRaised(string message) : base(message)
            {
            }
        }

        public static int luaL_argerror(IntPtr L, int narg, string extramsg)
        {
            // The native helper pushes the formatted argument message, and lua_error raises it.
            wlua_pushargerror(L, narg, extramsg);
            return lua_error(L);
        }

        public static int luaL_typerror(IntPtr L, int narg, string tname)
        {
            // Example: narg 2 holding a table with tname "number" gives the message "number
            // expected, got table".
            return luaL_argerror(L, narg, tname + " expected, got " + luaL_typename(L, narg));
        }

        public static int luaL_error_dotnet(IntPtr L, string message)
        {
            // A null message is pushed as nil, so the raised exception's message is null.
            lua_pushstring(L, message);
            return lua_error(L);
        }

        public static void lua_call(IntPtr L, int nArgs, int nResults)
        {
            // lua_pcall with no handler keeps any Lua error from unwinding through this managed
            // frame. On a nonzero status the error value is on top, and lua_error re-raises it as
            // a LuaException or a pending error.
            if (lua_pcall(L, nArgs, nResults, 0) == 0)
                return;
            lua_error(L);
        }

        public static void lua_pushstdcallcfunction(IntPtr L, lua_CFunction function)
        {
            // The lock gives concurrent pushes distinct ids. Pushing the same delegate twice adds
            // two entries, for example ids 0 and 1.
            int index;
            lock (functions)
            {
                index = functions.Count;
                functions.Add(function);
            }
            wlua_pushfunction(L, index);
        }

        public static void lua_pushcfunction(IntPtr L, lua_CFunction function)
        {
            lua_pushstdcallcfunction(L, function);
        }

        /// <summary>
        /// The panic function is registered directly, not through Dispatch, so it is only stored in
        /// the list to keep it alive. The previous panic function returned by Lua is discarded.
        /// </summary>
        public static void lua_atpanic(IntPtr L, lua_CFunction panicf)
        {
            lock (functions)
                functions.Add(panicf);
            lua_atpanic(L, Marshal.GetFunctionPointerForDelegate(panicf));
        }

        public static IntPtr lua_runningthread(IntPtr L)
        {
            return wlua_runningthread(L);
        }

        public static void lua_getfield(IntPtr L, int idx, string k)
        {
            // The helper returns nonzero instead of raising inside Lua, for example when a
            // metamethod errors, and the value it leaves on top is raised through lua_error.
            if (wlua_getfield(L, idx, k) != 0)
            {
                lua_error(L);
                lua_pushnil(L);
            }
        }

        public static void lua_setfield(IntPtr L, int idx, string k)
        {
            // Same scheme as lua_getfield: a nonzero result from the helper is raised through
            // lua_error.
            if (wlua_setfield(L, idx, k) != 0)
                lua_error(L);
        }

        public static void lua_gettable(IntPtr L, int idx)
        {
            // Key on top, looked up in the table at idx; failure is raised through lua_error.
            if (wlua_gettable(L, idx) != 0)
            {
                lua_error(L);
                lua_pushnil(L);
            }
        }

        public static void lua_settable(IntPtr L, int idx)
        {
            // Key and value on top; failure is raised through lua_error.
            if (wlua_settable(L, idx) != 0)
                lua_error(L);
        }

        public static void lua_getglobal(IntPtr L, string name)
        {
            // LUA_GLOBALSINDEX is the Lua 5.1 pseudo-index of the globals table.
            lua_getfield(L, LuaIndexes.LUA_GLOBALSINDEX, name);
        }

        public static void lua_setglobal(IntPtr L, string name)
        {
            lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, name);
        }

        public static void lua_pop(IntPtr L, int n)
        {
            // Example: n = 2 sets the top to -3, dropping two values; n = 0 leaves the stack
            // unchanged.
            lua_settop(L, -n - 1);
        }

        public static void lua_newtable(IntPtr L)
        {
            // No array or hash slots are preallocated.
            lua_createtable(L, 0, 0);
        }

        public static bool lua_isnil(IntPtr L, int idx)
        {
            // An index above the top has type none, not nil, so this returns false for it.
            return lua_type(L, idx) == LuaTypes.LUA_TNIL;
        }

        public static bool lua_istable(IntPtr L, int idx)
        {
            return lua_type(L, idx) == LuaTypes.LUA_TTABLE;
        }

        public static bool lua_isfunction(IntPtr L, int idx)
        {
            return lua_type(L, idx) == LuaTypes.LUA_TFUNCTION;
        }

        public static bool lua_isboolean(IntPtr L, int idx)
        {
            return lua_type(L, idx) == LuaTypes.LUA_TBOOLEAN;
        }

        public static string luaL_typename(IntPtr L, int idx)
        {
            // lua_typename returns a static native string, for example "table", which is read as
            // UTF-8.
            return Marshal.PtrToStringUTF8(lua_typename(L, lua_type(L, idx)));
        }

        public static float lua_tofloat(IntPtr L, int idx)
        {
            // Narrows Lua's double to float, so large or precise values lose digits.
            return (float)lua_tonumber(L, idx);
        }

        public static int lua_tointeger(IntPtr L, int idx)
        {
            // lua_Integer is pointer-sized here; in an unchecked context the cast keeps the low 32
            // bits, so 4294967297 becomes 1.
            return (int)lua_tointeger_(L, idx);
        }

        public static void lua_pushinteger(IntPtr L, int n)
        {
            lua_pushinteger_(L, n);
        }

        public static int lua_objlen(IntPtr L, int idx)
        {
            return (int)lua_objlen_(L, idx);
        }

        public static IntPtr lua_newuserdata(IntPtr L, int size)
        {
            // The size is widened to size_t for the native call.
            return lua_newuserdata_(L, (nuint)size);
        }

        public static string lua_tostring(IntPtr L, int idx)
        {
            // Lua 5.1 converts a number at idx into a string in place, which matters during
            // lua_next. The explicit length keeps embedded zero bytes.
            nuint len;
            IntPtr str = lua_tolstring_(L, idx, out len);
            return str == IntPtr.Zero ? null : Marshal.PtrToStringUTF8(str, (int)len);
        }

        /// <summary>
        /// The pointer is only valid while the value stays on the Lua stack.
        /// </summary>
        public static IntPtr lua_tolstring(IntPtr L, int idx, out int len)
        {
            nuint n;
            IntPtr str = lua_tolstring_(L, idx, out n);
            len = (int)n;
            return str;
        }

        public static byte[] lua_tolstring(IntPtr L, int idx)
        {
            nuint len;
            IntPtr str = lua_tolstring_(L, idx, out len);
            if (str == IntPtr.Zero)
                return null;
            // Copying makes the bytes outlive the Lua value; the method returns null for values
            // that are neither strings nor numbers.
            byte[] bytes = new byte[(int)len];
            Marshal.Copy(str, bytes, 0, bytes.Length);
            return bytes;
        }

        public static void lua_pushstring(IntPtr L, string str)
        {
            // A null string becomes nil rather than an empty string.
            if (str == null)
            {
                lua_pushnil(L);
                return;
            }
            // The UTF-8 bytes are passed with an explicit length, so embedded zero characters
            // survive.
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            lua_pushlstring_(L, bytes, (nuint)bytes.Length);
        }

        public static void lua_pushlstring(IntPtr L, byte[] str, int len)
        {
            // Pushes the first len bytes of str.
            lua_pushlstring_(L, str, (nuint)len);
        }

        public static void lua_pushlstring(IntPtr L, byte[] str)
        {
            lua_pushlstring_(L, str, (nuint)str.Length);
        }

        public static int luaL_loadbuffer(IntPtr L, byte[] buff, int size, string name)
        {
            // name is the chunk name shown in error messages; 0 means the chunk compiled and was
            // pushed as a function.
            return luaL_loadbuffer_(L, buff, (nuint)size, name);
        }

        public static int luaL_loadbuffer(IntPtr L, IntPtr buff, int size, string name)
        {
            return luaL_loadbuffer_(L, buff, (nuint)size, name);
        }

        /// <summary>
        /// Helper entry points from NATIVE; those that touch tables return nonzero on a Lua error
        /// instead of raising it.
        /// </summary>
        [DllImport(NATIVE)] static extern void wlua_init(IntPtr dispatch);
        [DllImport(NATIVE)] static extern void wlua_pushfunction(IntPtr L, int index);
        [DllImport(NATIVE)] static extern IntPtr wlua_runningthread(IntPtr L);
        [DllImport(NATIVE)] static extern void wlua_pushargerror(IntPtr L, int narg, string extramsg);
        [DllImport(NATIVE)] static extern int wlua_getfield(IntPtr L, int idx, string k);
        [DllImport(NATIVE)] static extern int wlua_setfield(IntPtr L, int idx, string k);
        [DllImport(NATIVE)] static extern int wlua_gettable(IntPtr L, int idx);
        [DllImport(NATIVE)] static extern int wlua_settable(IntPtr L, int idx);

        /// <summary>
        /// Direct Lua imports; the private ones named with a trailing underscore are wrapped above
        /// to convert size_t and ptrdiff_t values to int.
        /// </summary>
        [DllImport(LUALIB)] public static extern IntPtr luaL_newstate();
        [DllImport(LUALIB)] public static extern void luaL_openlibs(IntPtr L);
        [DllImport(LUALIB)] public static extern void lua_close(IntPtr L);
        [DllImport(LUALIB)] static extern IntPtr lua_atpanic(IntPtr L, IntPtr panicf);
        [DllImport(LUALIB)] public static extern int lua_gettop(IntPtr L);
        [DllImport(LUALIB)] public static extern void lua_settop(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern void lua_pushvalue(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern void lua_remove(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern void lua_insert(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern void lua_replace(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern bool lua_checkstack(IntPtr L, int sz);
        [DllImport(LUALIB)] public static extern LuaTypes lua_type(IntPtr L, int idx);
        [DllImport(LUALIB)] static extern IntPtr lua_typename(IntPtr L, LuaTypes tp);
        [DllImport(LUALIB)] public static extern bool lua_isnumber(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern bool lua_isstring(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern bool lua_isuserdata(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern double lua_tonumber(IntPtr L, int idx);
        [DllImport(LUALIB, EntryPoint = "lua_tointeger")] static extern nint lua_tointeger_(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern bool lua_toboolean(IntPtr L, int idx);
        [DllImport(LUALIB, EntryPoint = "lua_tolstring")] static extern IntPtr lua_tolstring_(IntPtr L, int idx, out nuint len);
        [DllImport(LUALIB, EntryPoint = "lua_objlen")] static extern nuint lua_objlen_(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern IntPtr lua_touserdata(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern void lua_pushnil(IntPtr L);
        [DllImport(LUALIB)] public static extern void lua_pushnumber(IntPtr L, double n);
        [DllImport(LUALIB, EntryPoint = "lua_pushinteger")] static extern void lua_pushinteger_(IntPtr L, nint n);
        [DllImport(LUALIB, EntryPoint = "lua_pushlstring")] static extern void lua_pushlstring_(IntPtr L, byte[] s, nuint len);
        [DllImport(LUALIB)] public static extern void lua_pushboolean(IntPtr L, bool b);
        [DllImport(LUALIB)] public static extern void lua_pushlightuserdata(IntPtr L, IntPtr p);
        [DllImport(LUALIB)] public static extern void lua_rawget(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern void lua_rawgeti(IntPtr L, int idx, int n);
        [DllImport(LUALIB)] static extern void lua_createtable(IntPtr L, int narr, int nrec);
        [DllImport(LUALIB, EntryPoint = "lua_newuserdata")] static extern IntPtr lua_newuserdata_(IntPtr L, nuint size);
        [DllImport(LUALIB)] public static extern int lua_getmetatable(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern void lua_rawset(IntPtr L, int idx);
        [DllImport(LUALIB)] public static extern void lua_rawseti(IntPtr L, int idx, int n);
        [DllImport(LUALIB)] public static extern int lua_setmetatable(IntPtr L, int idx);
        /// <summary>
        /// errfunc 0 means no message handler, so the raw error value is left on top.
        /// </summary>
        [DllImport(LUALIB)] public static extern int lua_pcall(IntPtr L, int nargs, int nresults, int errfunc);
        [DllImport(LUALIB)] public static extern bool lua_next(IntPtr L, int idx);
        /// <summary>
        /// Pops the value on top and returns an integer reference to it in table t.
        /// </summary>
        [DllImport(LUALIB)] public static extern int luaL_ref(IntPtr L, int t);
        [DllImport(LUALIB)] public static extern void luaL_unref(IntPtr L, int t, int reference);
        [DllImport(LUALIB, EntryPoint = "luaL_loadbuffer")] static extern int luaL_loadbuffer_(IntPtr L, byte[] buff, nuint size, string name);
        [DllImport(LUALIB, EntryPoint = "luaL_loadbuffer")] static extern int luaL_loadbuffer_(IntPtr L, IntPtr buff, nuint size, string name);
    }
}
