/*
 * Base for components that fly an object toward a target Transform or fixed point: Fly sets speed,
 * time limit, tolerance and an optional Lua callback reference, then Update calls the subclass's
 * OnMove each frame. Movement ends when OnMove returns false or the duration runs out. Child
 * objects then get a Stop message, and the callback, if set, is called once with the object and
 * the last OnMove result.
 */
using System;
using UnityEngine;
using LuaInterface;

public abstract class Motor : MonoBehaviour
{
    protected Vector3 from;
    protected Transform dest;
    public bool arrived = false;
    public float speed = 3f;
    public float duration = 4f;
    public float tolerance = 0.2f;

    /// <summary>
    /// -2 marks no pending Lua callback.
    /// </summary>
    private int callbackRef = -2;
    private Vector3 lastDestPos;

    private void Start()
    {
        this.OnStart();
    }

    protected virtual void OnStart()
    {
    }

    protected virtual void OnParamReady()
    {
    }

    // used to prevent target has been destroyed
    protected Vector3 GetDestPos()
    {
        // Keeps returning the last known position once the target Transform is destroyed, so the
        // flight can still end.
        if (dest == null)
        {
            return lastDestPos;
        }
        else
        {
            lastDestPos = dest.position;
            return lastDestPos;
        }
    }

    private void Update()
    {
        if (arrived)
        {
            return;
        }

        // Counts down frame time, so the flight ends after about duration seconds even if the
        // target is never reached.
        duration -= Time.deltaTime;
        bool shouldContinue = OnMove(Time.deltaTime);
        
        if (this.duration <= 0.0f || shouldContinue == false)
        {
            this.arrived = true;
            
            if (transform.childCount > 0)
            {
                // Children are collected first and then sent Stop, with no error when a child has
                // no Stop method.
                Transform[] temp = new Transform[transform.childCount];
                for (int i = 0; i < transform.childCount; i++)
                {
                    temp[i] = transform.GetChild(i);
                }

                foreach (Transform child in temp)
                {
                    child.gameObject.SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
                }
            }
            
            if(callbackRef != -2){
				IntPtr L = wLua.L.L;
				// The function is pushed and its registry reference released before calling, so it
				// runs once; it receives the GameObject and true only when time ran out while
				// OnMove still wanted to continue.
				LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
				LuaDLL.luaL_unref(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
				callbackRef = -2;
				LuaStatic.addGameObject2Lua(L, this.gameObject, "GameObject");
				LuaDLL.lua_pushboolean(L, shouldContinue);
				wLua.L.Call(2);
			}
        }
    }

    public void Fly(Vector3 _from, Transform _dest, float _speed, float _duration, float _tolerance, int cbref)
    {
    	from = _from;
        speed = _speed;
        duration = _duration;
        arrived = false;
        callbackRef = cbref;
        tolerance = _tolerance;

        dest = _dest;

        // With a null target the parameters are set but OnParamReady is not called and the last
        // position stays as it was.
        if (_dest == null)
        {
            Debug.LogError("Fly dest must be non-null or EC.Vector3");
            return;
        }

        lastDestPos = _dest.position;

        this.OnParamReady();
    }

    public void Fly(Vector3 _from, Vector3 destPos, float _speed, float _duration, float _tolerance, int cbref)
    {
    	from = _from;
        speed = _speed;
        duration = _duration;
        arrived = false;
        callbackRef = cbref;
        tolerance = _tolerance;

        dest = null;
        // A fixed point is stored as the last position with no target, so GetDestPos returns it.
        lastDestPos = destPos;

        this.OnParamReady();
    }

    protected abstract bool OnMove(float dt);
}
