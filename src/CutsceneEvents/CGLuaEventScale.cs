/*
 * Cutscene event that sends targetId, toScale and scaleTime to Lua. Scale records the target's
 * local scale and its own arguments, and updates blend linearly toward a uniform scale, finishing
 * when it is reached.
 */
using System;
using LuaInterface;
using UnityEngine;

public class CGLuaEventScale : CGLuaEvent
{
    public string targetId;
    public float toScale = 1.0f;
    public float scaleTime = 1.0f;

    protected Transform mTarget;
    protected Vector3 mFrom;
    protected float mToScale;
    protected float mScaleTime;
    protected float mTime;

    protected override void PushDataToLua(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, targetId);
        LuaDLL.lua_setfield(L, -2, "targetId");
        LuaDLL.lua_pushnumber(L, toScale);
        LuaDLL.lua_setfield(L, -2, "toScale");
        LuaDLL.lua_pushnumber(L, scaleTime);
        LuaDLL.lua_setfield(L, -2, "scaleTime");
    }

    public void Scale(GameObject target, float scale, float time)
    {
        mTarget = target == null ? null : target.transform;
        mToScale = scale;
        mScaleTime = time;
        mTime = 0f;
        if (mTarget != null)
        {
            mFrom = mTarget.localScale;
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
        float t = mScaleTime > 0f ? Mathf.Clamp01(mTime / mScaleTime) : 1f;
        // The goal is uniform on all axes: from (1,2,1) toward 3 at t 0.5 gives (2,2.5,2); a
        // non-positive time applies it in one update.
        mTarget.localScale = Vector3.Lerp(mFrom, Vector3.one * mToScale, t);
        if (t >= 1f)
        {
            // Clearing the target stops later updates from touching it.
            mTarget = null;
            Finish();
        }
    }

    public override string GetEventType()
    {
        return "CGLuaEventScale";
    }
}
