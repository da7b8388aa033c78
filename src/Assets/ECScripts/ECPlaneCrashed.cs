/*
 * Moves a falling object along a fixed horizontal heading while it drops with growing speed. When
 * its local height reaches zero, it calls the Lua function referenced in the registry by callback
 * once and then clears the reference. Init must run first, because it caches the transform and
 * enables the motion; Reset and OnDisable stop it.
 */
using System;
using UnityEngine;
using LuaInterface;

[AddComponentMenu("Game/TorpedoModel")]
public class ECPlaneCrashed : MonoBehaviour
{
    private Transform mTrans;

    private Vector3 posStart;
    private Vector3 dirMove;
    /// <summary>
    /// Fall speed per second: it starts at 1 and grows by attrAce each second, so after one second
    /// of falling it is about 3.
    /// </summary>
    private float speedY = 1;
    private float attrAce = 2;
    private float angY;
    private float posY;
    public float speedX = 0;

    private bool init = false;

    /// <summary>
    /// Registry reference of the Lua function to run on impact; -2 means none.
    /// </summary>
    [HideInInspector]
    public int callback = -2;

    void Awake()
    {
    }

	// Use this for initialization
	void Start () 
    {
	
	}

    public void Init(Vector3 posStart, float angle, float speed)
    {
        this.posStart = posStart;
        speedX = speed;
        // angle is in radians, and the heading lies in the XZ plane, pre-scaled so it is a
        // velocity in units per second.
        dirMove = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
        dirMove *= speedX;
        init = true;
        mTrans = transform;
    }

    /// <summary>
    /// Setting callback back to -2 keeps Update from calling the function again, and speedY returns
    /// to its starting value.
    /// </summary>
    public void Reset()
    {
        LuaDLL.luaL_unref(wLua.L.L, (int)LuaIndexes.LUA_REGISTRYINDEX, callback);
        callback = -2;
        init = false;
        speedY = 1;
    }

    void Update()
    {
        if (!init)
            return;
        float dt = Time.deltaTime;

        Vector3 posTmp = mTrans.localPosition;
        Vector3 pos;
        // At or below zero the object stops moving; with no callback it simply stays there every
        // frame.
        if (posTmp.y <= 0)
        {
            if (callback != -2)
            {
                IntPtr l = wLua.L.L;
                LuaDLL.lua_rawgeti(l, (int)LuaIndexes.LUA_REGISTRYINDEX, callback); // 取得table中保存的function；（栈：function）
                LuaDLL.lua_pushvalue(l, -1); // 复制栈顶的值（栈：function, function）
                bool ok = wLua.L.PCallWithFunctionInfo(0, 0); // 调用function（栈：function）
                if (ok)
                {
                    LuaDLL.lua_pop(l, 1); // 弹出function（栈：）
                }
                else
                {
                    string str = LuaDLL.lua_tostring(l, -1);
                    LuaDLL.lua_pop(l, 2);
                    Debug.LogError(str); // debug.traceback（栈：msg, debug.traceback。因为调用的时候做了判断，目前debug.traceback不会有问题）
                }

                Reset();
            }
            return;
        }

        // With dt 0.02 and speedY 1, the object drops 0.02 this frame and speedY becomes 1.04.
        pos = posTmp + dirMove * dt;
        pos.y -= dt * speedY;
        speedY += dt * attrAce;
        mTrans.localPosition = pos;
    }

    void OnDestroy()
    {
    }

    void OnDisable()
    {
        init = false;
    }
}
