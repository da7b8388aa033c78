/*
 * Holds one asynchronously loaded effect prefab and a pool of its instances, and lends those
 * instances to FxOne objects. Touch binds an FxOne to this cache's play/stop and end handlers.
 * Plays that arrive while the asset is still loading are queued in m_deferGetFx, and the load
 * callback then replays, times or stops them. On play, an inactive pooled child is reused or the
 * prefab is instantiated under the FxOne; on stop, the instance is parented back here and
 * deactivated.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FxCache : MonoBehaviour
{
    public float mDuration = -1f;       // -1 means the fx's duration is unknown
    
    /// <summary>
    /// Stays true until the load callback runs; while it is set, OnPlay queues effects and OnStop
    /// unqueues them instead of touching instances.
    /// </summary>
    bool m_loading = true;
    List<FxOne> m_deferGetFx = new List<FxOne>();
    void OnDestroy()
    {
        m_destroy = true;
    }

    /// <summary>
    /// Stops every queued FxOne and marks the cache destroyed, so a later load callback stops
    /// effects instead of playing them. It loops over a copy, so handlers that remove entries from
    /// m_deferGetFx cannot disturb the loop.
    /// </summary>
    public void SetDestroy()
    {
        List<FxOne> fs = new List<FxOne>();

        fs.AddRange(m_deferGetFx);
        foreach(FxOne fx in fs)
        {
            fx.Stop();
        }

        m_deferGetFx.Clear();        
        m_destroy = true;
    }

    public string m_name;
    public int m_usedCount;
    [NonSerialized]
    public float lastReleaseTime;

    GameObject m_asset;
    bool m_destroy = false;

    Transform mTrans;

    void Awake()
    {
        mTrans = transform;
    }

    public void InitWithPrefab(string name)
    {
        m_name = name;

        System.Action<UnityEngine.Object> load = (asset) =>
        {
            m_asset = asset as GameObject;
            m_loading = false;

            List<FxOne> fs = new List<FxOne>();
            fs.AddRange(m_deferGetFx);

            // When the load fails or the cache is destroyed, all queued effects stop. Because
            // m_loading is already false, later Touch calls return false when there is no asset.
            if(asset == null || m_destroy)
            {
                foreach(FxOne fx in fs)
                {
                    fx.Stop();
                }
                m_deferGetFx.Clear();

                return;
            }

            FxDuration fd = m_asset.GetComponent<FxDuration>();
            if(fd != null)
            {
                mDuration = fd.duration;
            }

            foreach(FxOne fx in fs)
            {
                if (!fx.IsPlaying())
                {
                    fx.Stop();
                    continue;
                }

                // A per-effect duration takes precedence over the prefab's. For example, an effect
                // started at 3.0 s with duration 2 s plays at 4.5 s and is timed to stop 0.5 s
                // later, but at 5.5 s it is stopped at once. A negative duration plays with no
                // timer.
                float duration = fx.mDuration >= 0f ? fx.mDuration : mDuration;
                float endTime = fx.GetStartTime() + duration;

                if (duration >= 0f && endTime <= Time.time)
                {
                    fx.Stop();
                }
                else
                {
                    fx.PlayDo();
                    if (fx.mFx != null && FxCacheMan.Instance.RenderHide)
                        LuaInterface.LuaStatic.RenderHide(fx.mFx, true);

                    if (duration > 0f)
                    {
                        fx.SetInvoke(endTime - Time.time);
                    }
                }
            }
            m_deferGetFx.Clear();
        };

        AssetUtility.ResourceManager.AsyncLoadResourceAndCleanUp(name, false, false, load);


        
    }

    /// <summary>
    /// Called when a bound FxOne ends: unbinds it, drops it from the queue, and either returns it
    /// to FxCacheMan or removes it there when isDestroy is set.
    /// </summary>
    void OnFxLifeEndHandler(FxOne fxone,bool isDestroy)
    {
        this.m_usedCount--;
        fxone.SetEndHandler(null);
        fxone.SetPlayOrStopHandler(null);
        this.lastReleaseTime = Time.time;
        this.m_deferGetFx.Remove(fxone);
        if (!isDestroy)
            FxCacheMan.Instance.GiveBack(fxone);
        else
        {
            FxCacheMan.Instance.RemoveFx(fxone);
        }
    }

    public bool Touch(FxOne fxone)
    {
        fxone.mName = m_name;

        fxone.SetEndHandler(null);
        fxone.SetPlayOrStopHandler(null);

        // Refuses only when loading has finished with no asset; during loading it still binds, and
        // OnPlay queues the effect.
        if (!m_loading && m_asset == null)
            return false;

        this.m_usedCount++;
        fxone.SetEndHandler(this.OnFxLifeEndHandler);
        fxone.SetPlayOrStopHandler(this.FxEventHandler);
        
        return true;
    }

    void FxEventHandler(FxOne fxone,FXEVENT_ENUM fxevent)
    {
        if(fxevent == FXEVENT_ENUM.PLAY)
        {
            OnPlay(fxone);
        }
        else if(fxevent == FXEVENT_ENUM.STOP)
        {
            OnStop(fxone);
        }
    }

    void OnPlay(FxOne fxone)
    {
        if(m_loading)
        {
            m_deferGetFx.Add(fxone);
        }
        else
        {
            GameObject obj = null;

            // Reuses the first child, which OnStop left inactive under this cache; with no pooled
            // child, a new instance is made.
            if(mTrans.childCount > 0)
            {
                obj = mTrans.GetChild(0).gameObject;
                obj.SetActive(true);
            }
            else
            {
                obj = UnityEngine.Object.Instantiate(m_asset, fxone.transform.position, fxone.transform.rotation) as GameObject;
            }

            obj.transform.parent = fxone.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;

            fxone.mFx = obj;
            // The instance's own layer is saved so OnStop can restore it before the instance goes
            // back into the pool.
            fxone.mOldLayer = obj.gameObject.layer;

            if(fxone.gameObject.layer != 0)
            {
                LuaInterface.LuaStatic.SetLayer(obj, fxone.gameObject.layer, true);
            }

            if (FxCacheMan.Instance.RenderHide)
                LuaInterface.LuaStatic.RenderHide(obj, true);

            // An FxOne with no duration of its own takes the prefab's, which stays -1 when the
            // prefab has no FxDuration.
            if(fxone.mDuration < 0f)
            {
                fxone.mDuration = mDuration;

                fxone.SetInvoke(mDuration);
            }
        }
    }

    void OnStop(FxOne fxone)
    {
        if(m_loading)
        {
            m_deferGetFx.Remove(fxone);
        }
        else
        {
            if(fxone.mFx != null)
            {
                if(fxone.gameObject.layer != 0)
                {
                    LuaInterface.LuaStatic.SetLayer(fxone.mFx, fxone.mOldLayer, true);
                }

                // Reparenting under this cache puts the instance back in the pool for the next
                // OnPlay.
                fxone.mFx.transform.parent = mTrans;
                fxone.mFx.SetActive(false);
                fxone.mFx = null;
            }
        }
    }
};
