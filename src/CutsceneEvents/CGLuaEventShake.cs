/*
 * Cutscene event that sends targetId, amplitude and shakeTime to Lua. Shake records the target's
 * local position, and each update jitters it by a random per-axis offset that fades linearly. The
 * origin is restored when time runs out or resources are released.
 */
using System;
using LuaInterface;
using UnityEngine;

public class CGLuaEventShake : CGLuaEvent
{
    public string targetId;
    public Vector3 amplitude = new Vector3(0.2f, 0.2f, 0.2f);
    public float shakeTime = 0.5f;

    protected Transform mTarget;
    protected Vector3 mOrigin;
    protected Vector3 mAmplitude;
    protected float mShakeTime;
    protected float mTime;

    protected override void PushDataToLua(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, targetId);
        LuaDLL.lua_setfield(L, -2, "targetId");
        LuaStatic.WriteVector3ToLua(L, amplitude);
        LuaDLL.lua_setfield(L, -2, "amplitude");
        LuaDLL.lua_pushnumber(L, shakeTime);
        LuaDLL.lua_setfield(L, -2, "shakeTime");
    }

    public void Shake(GameObject target, Vector3 amp, float time)
    {
        // Restoring any current target first keeps a second Shake from capturing an already
        // displaced origin.
        StopShake();
        mTarget = target == null ? null : target.transform;
        mAmplitude = amp;
        mShakeTime = time;
        mTime = 0f;
        if (mTarget != null)
        {
            mOrigin = mTarget.localPosition;
        }
    }

    void StopShake()
    {
        if (mTarget != null)
        {
            mTarget.localPosition = mOrigin;
        }
        mTarget = null;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (mTarget == null)
        {
            return;
        }
        mTime += Time.deltaTime;
        // A non-positive shakeTime ends on the first update, which also keeps the fade from
        // dividing by zero.
        if (mTime >= mShakeTime)
        {
            StopShake();
            Finish();
            return;
        }
        // With shakeTime 0.5 and 0.25 s gone, fade is 0.5, so x stays within ±0.1 for amplitude
        // 0.2.
        float fade = 1f - mTime / mShakeTime;
        mTarget.localPosition = mOrigin + new Vector3(
            UnityEngine.Random.Range(-1f, 1f) * mAmplitude.x,
            UnityEngine.Random.Range(-1f, 1f) * mAmplitude.y,
            UnityEngine.Random.Range(-1f, 1f) * mAmplitude.z) * fade;
    }

    public override void ReleaseResource()
    {
        StopShake();
        base.ReleaseResource();
    }

    public override string GetEventType()
    {
        return "CGLuaEventShake";
    }
}
