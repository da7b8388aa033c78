/*
 * Cutscene event that sends targetId, offset and recoilTime to Lua. Recoil displaces the target at
 * once by its own arguments, not those fields, and each update eases it linearly back to its
 * original local position before finishing.
 */
using System;
using LuaInterface;
using UnityEngine;

public class CGLuaEventRecoil : CGLuaEvent
{
    public string targetId;
    public Vector3 offset = new Vector3(0f, 0f, -0.5f);
    public float recoilTime = 0.3f;

    protected Transform mTarget;
    protected Vector3 mOrigin;
    protected Vector3 mOffset;
    protected float mRecoilTime;
    protected float mTime;

    protected override void PushDataToLua(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, targetId);
        LuaDLL.lua_setfield(L, -2, "targetId");
        LuaStatic.WriteVector3ToLua(L, offset);
        LuaDLL.lua_setfield(L, -2, "offset");
        LuaDLL.lua_pushnumber(L, recoilTime);
        LuaDLL.lua_setfield(L, -2, "recoilTime");
    }

    // kicks the target back by offset (its own axes) and lets it return over time
    public void Recoil(GameObject target, Vector3 kick, float time)
    {
        mTarget = target == null ? null : target.transform;
        mOffset = kick;
        mRecoilTime = time;
        mTime = 0f;
        if (mTarget != null)
        {
            mOrigin = mTarget.localPosition;
            mTarget.localPosition = mOrigin + mTarget.localRotation * mOffset;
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
        float t = mRecoilTime > 0f ? Mathf.Clamp01(mTime / mRecoilTime) : 1f;
        // The offset is rotated by the current local rotation each frame; at t 0.5 half of it
        // remains, and a non-positive time snaps back in one update.
        mTarget.localPosition = mOrigin + mTarget.localRotation * mOffset * (1f - t);
        if (t >= 1f)
        {
            // Clearing the target stops later updates from moving it.
            mTarget = null;
            Finish();
        }
    }

    public override string GetEventType()
    {
        return "CGLuaEventRecoil";
    }
}
