/*
 * Asks Lua to change settings of the effect named by fxId. Each flag is always sent, but
 * emissionRate and loop are written only when their flag is set, so Lua sees nil for them
 * otherwise.
 */
using System;
using UnityEngine;
using LuaInterface;

public class CGLuaEventChangeFxConfig : CGLuaEvent 
{
    public string fxId;

    public bool bChangeEmissionRate;
    public float emissionRate;

    public bool bChangeLoop;
    public bool loop;

	protected override void PushDataToLua(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, fxId);
        LuaDLL.lua_setfield(L, -2, "fxId");

        LuaDLL.lua_pushboolean(L, bChangeEmissionRate);
        LuaDLL.lua_setfield(L, -2, "bChangeEmissionRate");
        if (bChangeEmissionRate)
        {
            LuaDLL.lua_pushnumber(L, emissionRate);
            LuaDLL.lua_setfield(L, -2, "emissionRate");
        }
        LuaDLL.lua_pushboolean(L, bChangeLoop);
        LuaDLL.lua_setfield(L, -2, "bChangeLoop");
        if (bChangeLoop)
        {
			LuaDLL.lua_pushboolean(L, loop);
            LuaDLL.lua_setfield(L, -2, "loop");
        }
	}
    public override string GetEventType()
    {
        return "CGLuaEventChangeFxConfig";
    }
}
