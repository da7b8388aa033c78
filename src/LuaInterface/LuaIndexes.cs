/*
 * Helper that installs C functions into a global Lua table, plus Lua reference and pseudo-index
 * constants.
 */
namespace LuaInterface
{
using System;

public struct LuaL_Reg
{
    string name;
    lua_CFunction func;
    public LuaL_Reg(string _name, lua_CFunction _func)
    {
        name = _name;
        func = _func;
    }

    /// <summary>
    /// Adds each function to the existing global table, or to a new table that then becomes that
    /// global; a later entry with a repeated name replaces the earlier one.
    /// </summary>
    public static void LuaL_SetFuncs(IntPtr L, string package, LuaL_Reg[] funcs)
    {
        bool isInLib = true;
        LuaDLL.lua_getglobal(L, package);   //L: _G["package"]
        if (LuaDLL.lua_isnil(L, -1))
        {
            isInLib = false;
            LuaDLL.lua_pop(L, 1);
            LuaDLL.lua_newtable(L);
        }
        for (int i = 0; i < funcs.Length; i++)
        {
            LuaDLL.lua_pushcfunction(L, funcs[i].func);
            LuaDLL.lua_setfield(L, -2, funcs[i].name);
        }
        if (!isInLib)
            LuaDLL.lua_setglobal(L, package);
        else
            LuaDLL.lua_pop(L, 1);
    }
}

public sealed class LUAREF
{
	public const int LUA_NOREF = -2;
	public const int LUA_REFNIL = -1;

}



public sealed class LuaIndexes
{
    /// <summary>
    /// Lua 5.1 pseudo-indices that address the registry, the running function's environment and the
    /// globals table instead of stack slots.
    /// </summary>
    public const int LUA_REGISTRYINDEX = -10000;
    public const int LUA_ENVIRONINDEX = -10001;
    public const int LUA_GLOBALSINDEX = -10002;
    public const int LUA_MULTRET = -1;
}
}
