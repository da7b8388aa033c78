/*
 * Cutscene event that sends targetId, angles and rotateTime to Lua. Rotate captures the target's
 * local rotation and a goal turned by the given euler angles, and updates interpolate between
 * them, finishing at the goal.
 */
using System;
using LuaInterface;
using UnityEngine;

public class CGLuaEventRotate : CGLuaEvent
{
    public string targetId;
    public Vector3 angles;
    public float rotateTime = 1.0f;

    protected Transform mTarget;
    protected Quaternion mFrom;
    protected Quaternion mTo;
    protected float mRotateTime;
    protected float mTime;

    protected override void PushDataToLua(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, targetId);
        LuaDLL.lua_setfield(L, -2, "targetId");
        LuaStatic.WriteVector3ToLua(L, angles);
        LuaDLL.lua_setfield(L, -2, "angles");
        LuaDLL.lua_pushnumber(L, rotateTime);
        LuaDLL.lua_setfield(L, -2, "rotateTime");
    }

    // turns the target by euler angles (its own axes) over time
    public void Rotate(GameObject target, Vector3 euler, float time)
    {
        mTarget = target == null ? null : target.transform;
        mRotateTime = time;
        mTime = 0f;
        if (mTarget != null)
        {
            mFrom = mTarget.localRotation;
            mTo = mFrom * Quaternion.Euler(euler);
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (mTarget == null)
        {
            return;
        }
        mTime += Time.deltaTime;
        float t = mRotateTime > 0f ? Mathf.Clamp01(mTime / mRotateTime) : 1f;
        // Slerp keeps an even angular pace, so a 90-degree turn over 1 s is at 45 degrees after
        // 0.5 s; it takes the shorter way, so turns past 180 degrees go the other way round.
        mTarget.localRotation = Quaternion.Slerp(mFrom, mTo, t);
        if (t >= 1f)
        {
            mTarget = null;
            Finish();
        }
    }

    public override string GetEventType()
    {
        return "CGLuaEventRotate";
    }
}
