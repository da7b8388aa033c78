/*
 * Cutscene event that passes targetId, aniName and loop to Lua and counts its own frame time,
 * finishing once that reaches the end time handed to SetEndTime.
 */
using System;
using LuaInterface;
using UnityEngine;

public class CGLuaEventPlayAni : CGLuaEvent
{
    public string targetId;
    public string aniName;
    public bool loop = false;

    protected float mEndTime = -1f;
    protected float mPlayTime;

    protected override void PushDataToLua(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, targetId);
        LuaDLL.lua_setfield(L, -2, "targetId");
        LuaDLL.lua_pushstring(L, aniName);
        LuaDLL.lua_setfield(L, -2, "aniName");
        LuaDLL.lua_pushboolean(L, loop);
        LuaDLL.lua_setfield(L, -2, "loop");
    }

    protected override void OnStart()
    {
        // Cleared on every start so a restart does not reuse an earlier end time; -1 marks it
        // unset.
        mEndTime = -1f;
        mPlayTime = 0f;
        base.OnStart();
    }

    // the event ends when it has run this long; until it is told, it waits
    public void SetEndTime(float endTime)
    {
        mEndTime = endTime;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        mPlayTime += Time.deltaTime;
        // End time 1.5 with 0.5 s frames finishes on the third update.
        if (mEndTime >= 0f && mPlayTime >= mEndTime)
        {
            Finish();
        }
    }

    public override string GetEventType()
    {
        return "CGLuaEventPlayAni";
    }
}
