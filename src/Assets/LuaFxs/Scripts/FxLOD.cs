/*
 * Switches parts of an effect on or off by LOD threshold and keeps its particle systems and custom
 * trails in step. allKeyGameObjects and priorities are parallel arrays: an object is active when
 * its priority is at most the current threshold. Awake collects the child particle systems and
 * trails, TurnEnable sets the enabled state and threshold and records which are active, and
 * SwitchThreshold then only turns on or off the objects between the old and new thresholds.
 * Systems that become active are cleared and replayed, and those that become inactive are stopped
 * and cleared.
 */
using UnityEngine;

public class FxLOD : MonoBehaviour
{
    public GameObject[] allKeyGameObjects;
    public int[] generation;
    public int[] priorities;
    public int costLevel;

    bool mEnable;
    /// <summary>
    /// Threshold applied by the last TurnEnable or SwitchThreshold; -1 until TurnEnable runs.
    /// </summary>
    int mThresholdCur = -1;

    [System.NonSerialized]
    [HideInInspector]
    public ParticleSystem[] particleSystems;
    /// <summary>
    /// Whether each particle system was active in the hierarchy when last checked, so
    /// SwitchThreshold only restarts or stops those whose state changed.
    /// </summary>
    bool[] lastActive;

    [System.NonSerialized]
    [HideInInspector]
    public CustomTrailRenderer[] trailRenderers;
    bool[] lastActiveTrailRenderers;

    void Awake()
    {
        particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
        lastActive = new bool[particleSystems.Length];

        trailRenderers = gameObject.GetComponentsInChildren<CustomTrailRenderer>();
        lastActiveTrailRenderers = new bool[trailRenderers.Length];
    }

    /// <summary>
    /// A negative threshold means the global LOD level from FxCacheMan.lodLevel is used.
    /// </summary>
    public void TurnEnable(bool enable, int threshold = -1)
    {
        try
        {
            if (threshold < 0)
            {
                threshold = FxCacheMan.lodLevel;
            }

            mEnable = enable;
            mThresholdCur = threshold;

            #region --- enable visual effect ---
            if (enable)
            {
                for (int i = 0; i < allKeyGameObjects.Length; ++i)
                {
                    allKeyGameObjects[i].gameObject.SetActive(priorities[i] <= threshold);
                }
            }
						else
						{
								for(int i=0; i < allKeyGameObjects.Length; ++i)
								{
										allKeyGameObjects[i].gameObject.SetActive(false);
								}
						}
            #endregion

            #region --- cache particleSystems and trailRenderers active info ---
            if (enable)
            {
                for (int i = 0; i < particleSystems.Length; ++i)
                {
                    // Clearing before Play restarts each active system from empty instead of
                    // continuing old particles.
                    lastActive[i] = particleSystems[i].gameObject.activeInHierarchy;
                    if (lastActive[i])
                    {
                        // clear particle system
                        particleSystems[i].Clear(false);
                        particleSystems[i].Play(false);
                    }
                }

                for (int i = 0; i < trailRenderers.Length; ++i)
                {
                    lastActiveTrailRenderers[i] = trailRenderers[i].gameObject.activeInHierarchy;
                }
            }
            else
            {
                for (int i = 0; i < particleSystems.Length; ++i)
                {
                    particleSystems[i].Stop(false);
                    particleSystems[i].Clear(false);
                }

                for (int i = 0; i < trailRenderers.Length; ++i)
                {
                    // With fade-out on, this hands the trail's current samples to its draw call to
                    // fade rather than dropping them.
                    trailRenderers[i].Clear();
                }
            }
            #endregion
        }
        catch (System.Exception)
        {

            // On any failure a game status string from the Lua global GetGameStat and a Lua
            // debug.traceback are collected; the new exception carries only these two strings.
            System.IntPtr l = wLua.L.L;
            string mWaring = string.Empty;
            LuaInterface.LuaDLL.lua_getglobal(wLua.L.L, "GetGameStat");
            LuaInterface.LuaDLL.lua_call(wLua.L.L, 0, 1);
            mWaring = LuaInterface.LuaDLL.lua_tostring(wLua.L.L, -1);
            LuaInterface.LuaDLL.lua_pop(l, 1);
            string traceback = string.Empty;
            LuaInterface.LuaDLL.lua_getfield(l, (int)LuaInterface.LuaIndexes.LUA_GLOBALSINDEX, "debug");
            if (!LuaInterface.LuaDLL.lua_istable(l, -1))
            {
                LuaInterface.LuaDLL.lua_pop(l, 1);
            }
            else
            {
                LuaInterface.LuaDLL.lua_getfield(l, -1, "traceback");
                if (!LuaInterface.LuaDLL.lua_isfunction(l, -1))
                {
                    LuaInterface.LuaDLL.lua_pop(l, 2);
                }
                else
                {
                    LuaInterface.LuaDLL.lua_pushstring(l, "Exception");
                    LuaInterface.LuaDLL.lua_pushinteger(l, 2);
                    // traceback is called with the message "Exception" and level 2, and the string
                    // it returns is read and popped.
                    LuaInterface.LuaDLL.lua_call(l, 2, 1);
                    traceback = LuaInterface.LuaDLL.lua_tostring(l, -1);
                    LuaInterface.LuaDLL.lua_pop(l, 1);
                }
            }
            throw new System.Exception(mWaring + "\r" + traceback); 
        }
    }

    /// <summary>
    /// Does nothing while disabled or when the threshold is unchanged, and relies on TurnEnable
    /// having filled the active flags.
    /// </summary>
    public void SwitchThreshold(int threshold = 10)
    {
        if (mEnable == false || threshold == mThresholdCur)
        {
            return;
        }

        if (threshold > mThresholdCur)
        {
            #region --- enable visual effect ---
            for (int i = 0; i < allKeyGameObjects.Length; ++i)
            {
                // Raising from 2 to 5 turns on objects with priority 3, 4 or 5; lower ones are
                // already on.
                if (priorities[i] > mThresholdCur && priorities[i] <= threshold)
                {
                    allKeyGameObjects[i].gameObject.SetActive(true);
                }
            }

            for (int i = 0; i < particleSystems.Length; ++i)
            {
                // Only systems that have just become active in the hierarchy are restarted.
                if (lastActive[i] == false && particleSystems[i].gameObject.activeInHierarchy)
                {
                    lastActive[i] = true;
                    // clear particle system
                    particleSystems[i].Clear(false);
                    particleSystems[i].Play(false);
                }
            }

            for (int i = 0; i < trailRenderers.Length; ++i)
            {
                if (lastActiveTrailRenderers[i] == false && trailRenderers[i].gameObject.activeInHierarchy)
                {
                    lastActiveTrailRenderers[i] = true;
                }
            }
            #endregion
        }
        else
        {
            #region --- disable visual effect ---
            for (int i = 0; i < allKeyGameObjects.Length; ++i)
            {
                // Lowering from 5 to 2 turns off objects with priority 3, 4 or 5.
                if (priorities[i] > threshold && priorities[i] <= mThresholdCur)
                {
                    allKeyGameObjects[i].gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < particleSystems.Length; ++i)
            {
                if (lastActive[i] == true && particleSystems[i].gameObject.activeInHierarchy == false)
                {
                    lastActive[i] = false;
                    particleSystems[i].Stop(false);
                    particleSystems[i].Clear(false);
                }
            }

            for (int i = 0; i < trailRenderers.Length; ++i)
            {
                if (lastActiveTrailRenderers[i] == true && trailRenderers[i].gameObject.activeInHierarchy == false)
                {
                    lastActiveTrailRenderers[i] = false;
                    // Trails whose objects were just hidden are cleared, which fades them out when
                    // fade-out is on.
                    trailRenderers[i].Clear();
                }
            }
            #endregion
        }

        mThresholdCur = threshold;
    }
}
