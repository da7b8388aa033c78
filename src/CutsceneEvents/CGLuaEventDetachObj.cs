/*
 * Cutscene event that detaches the object found by objId in the drama from its parent and moves it
 * along the path on mPath over moveTime seconds, orienting it by the path's interpolated forward
 * and up vectors. It finishes once the path end is reached, or at once if the object, the path or
 * its points are missing.
 */
using System;
using LuaInterface;
using TALBELOR;
using UnityEngine;

public class CGLuaEventDetachObj : CGLuaEvent
{
    public string objId;
    public Transform mPath;
    public float moveTime = 1.0f;

    protected Transform mObj;
    protected float mMoveTime;

    protected override void PushDataToLua(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, objId);
        // -2 is the table under the pushed value; setfield pops the value, so the table is back at
        // -2 for the next pair.
        LuaDLL.lua_setfield(L, -2, "objId");
        LuaDLL.lua_pushnumber(L, moveTime);
        LuaDLL.lua_setfield(L, -2, "moveTime");
    }

    // the detached object starts the path where it stands
    public void SetPathInitPoint(Vector3 pos, Vector3 forward, Vector3 up)
    {
        WPath path = mPath == null ? null : mPath.GetComponent<WPath>();
        if (path != null)
        {
            path.AddInitPoint(pos, forward, up, WPath.s_defaultFov);
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        mMoveTime = 0f;
        mObj = null;
        UnityEngine.Object o = mDrama == null ? null : mDrama.GetUnityObject(objId);
        if (o is GameObject)
        {
            mObj = ((GameObject)o).transform;
        }
        else if (o is Component)
        {
            mObj = ((Component)o).transform;
        }
        if (mObj != null)
        {
            mObj.parent = null;
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        WPath path = mPath == null ? null : mPath.GetComponent<WPath>();
        Vector3[] points = path == null ? null : path.GetPointsPos();
        if (mObj == null || points == null || points.Length < 2)
        {
            Finish();
            return;
        }
        mMoveTime += Time.deltaTime;
        // With moveTime 2, after 0.5 s t is 0.25; a non-positive moveTime jumps straight to the
        // end.
        float t = moveTime > 0f ? Mathf.Clamp01(mMoveTime / moveTime) : 1f;
        mObj.position = iTween.PointOnPath(points, t);
        mObj.rotation = Quaternion.LookRotation(iTween.PointOnPath(path.GetPointsForward(), t), iTween.PointOnPath(path.GetPointsUp(), t));
        if (t >= 1f)
        {
            Finish();
        }
    }

    public override string GetEventType()
    {
        return "CGLuaEventDetachObj";
    }
}
