/*
 * Waits continueTime seconds of game time and then finishes; on start it sends action and
 * continueTime to Lua.
 */
using System;
using UnityEngine;
using LuaInterface;

public class CGLuaEventContinue : CGLuaEvent {

    public int action;
    public float continueTime;
    
    protected float mContinueTime;

    protected override void PushDataToLua(IntPtr L)
    {
        LuaDLL.lua_pushnumber(L, action);
		LuaDLL.lua_setfield(L,-2,"action");
        LuaDLL.lua_pushnumber(L, continueTime);
		LuaDLL.lua_setfield(L,-2,"continueTime");
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        mContinueTime += Time.deltaTime;
        // A continueTime of zero or less finishes on the first update.
        if (mContinueTime >= continueTime)
        {
            Finish();
        }
    }
    public override string GetEventType()
    {
        return "CGLuaEventContinue";
    }
}
