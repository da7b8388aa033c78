/*
 * Holds one LuaState in a static field, reachable as wLua.L.
 */
using LuaInterface;

public static class wLua
{
    public static LuaState L;
}
