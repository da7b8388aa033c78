/*
 * Constants matching Lua C API values: type tags, the OK thread status, the no-reference marker
 * and the registry pseudo-index.
 */
namespace LuaInterface
{
    public enum LuaTypes
    {
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
    }

    public enum MonoLuaThreadStatus
    {
        LUA_OK = 0,
    }

    public static class LUA
    {
        public const int LUA_NOREF = -2;
        public const int LUA_REGISTRYINDEX = -10000;
    }
}
