/*
 * Managed signatures for Lua C API callbacks, plus thread status codes. Delegates marked
 * UnmanagedFunctionPointer with Cdecl match the C calling convention, so they can be marshaled to
 * native code as function pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace LuaInterface
{
    /// <summary>
    /// Status codes start at 1; zero has no named member in this enum.
    /// </summary>
    public enum LuaThreadStatus
    {
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5,
    }

    public delegate IntPtr lua_Alloc(IntPtr ud, IntPtr ptr, uint osize, uint nsize);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int lua_CFunction(IntPtr L);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void lua_Hook(IntPtr L, IntPtr ar);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate IntPtr lua_Reader(IntPtr L, IntPtr data, out uint size);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate IntPtr lua_Writer(IntPtr L, IntPtr p, uint sz, IntPtr ud);
}
