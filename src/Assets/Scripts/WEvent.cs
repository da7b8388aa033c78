/*
 * Base class for the drama's timed events. An event that is not a pre event waits until the
 * drama's pre events have finished, then counts its delay. It then moves from NOSTART to RUNNING,
 * calling OnStart once and OnUpdate every frame until OnFinish sets FINISH. At Start an event
 * freezes the nearest enabled WEvents below it. A frozen event deactivates its GameObject on its
 * next Update, and the parent's OnFinish sets it back to NOSTART and reactivates it, chaining
 * events from parent to child. IsAllFinish reports completion of that whole chain.
 */
using UnityEngine;

using System.Collections.Generic;


namespace TALBELOR
{
    /// <summary>
    /// 事件核心基类。解耦编辑器和事件。
    /// </summary>
    public abstract class WEvent : MonoBehaviour
    {
        /// <summary>
        /// Seconds counted in mTotalTime, only while the event is past the gate and unfrozen,
        /// before OnStart runs.
        /// </summary>
        public float mDelayTime = 0f;

        protected bool m_isPreEvent = false;
        /// <summary>
        /// Null rather than empty when there are no nested events; FreezeNextEvent, OnFinish and
        /// IsAllFinish check for that.
        /// </summary>
        protected List<WEvent> childrenEvent;
        protected WDrama mDrama;              //剧情管理器
        protected float mTotalTime = 0f;

        public abstract string GetEventType();

        public enum STATUS
        {
            FREEZE = 0, //冻结状态不会执行OnUpdate
            NOSTART = 1,  //没开始
            RUNNING = 2,  //开始
            FINISH = 3,   //结束
        }
        protected STATUS mStatus = STATUS.NOSTART;
        
        /// <summary>
        /// 赋值剧情.
        /// </summary>
        public void SetDrama(WDrama drama)
        {
            mDrama = drama;
        }

        /// <summary>
        /// 设置是否属于创建阶段的事件.
        /// </summary>
        public void SetIsPreEvent(bool isPreEvent)
        {
            m_isPreEvent = isPreEvent;
        }
         
        /// <summary>
        /// Setup runs only in play mode.
        /// </summary>
        void Start()
        {
            if (Application.isPlaying)
            {
                // A drama handed over through SetDrama before Start is kept; otherwise the nearest
                // WDrama above is used.
                if (mDrama == null)
                {
                    mDrama = GetComponentInParent<WDrama>();
                }

                childrenEvent = new List<WEvent>();
                GatherManagedEvents(transform, childrenEvent);
                if (childrenEvent.Count == 0)
                {
                    childrenEvent = null;
                }

                mTotalTime = 0f;
                // A child's own Start leaves FREEZE in place, so the order in which parent and
                // child Start run gives the same result.
                FreezeNextEvent();
                OnStartImmediate();
                if(mStatus != STATUS.FREEZE)
                {
                    mStatus = STATUS.NOSTART;
                }
            }
        }

        private void GatherManagedEvents(Transform trans, List<WEvent> managedEvents)
        {
            // Unlike WDrama's version, this takes every enabled WEvent on a child. It descends
            // only through children whose WEvents are all missing or disabled.
            for (int i = 0; i < trans.childCount; ++i)
            {
                Transform child = trans.GetChild(i);
                if (!child.gameObject.activeSelf) { continue; }

                bool gathered = false;

                WEvent[] managed = child.GetComponents<WEvent>();
                foreach (WEvent evt in managed)
                {
                    if (evt != null && evt.enabled)
                    {
                        gathered = true;
                        managedEvents.Add(evt);
                    }
                }

                if (!gathered)
                {
                    GatherManagedEvents(child, managedEvents);
                }
            }
        }

        void Update()
        {
            // mDrama must be set by now, since every non-pre event queries it here.
            if (!m_isPreEvent && !mDrama.IsCreationEventsFinish()) { return; }
            if (Application.isPlaying && mStatus != STATUS.FINISH)
            {
                if (mStatus == STATUS.FREEZE)
                {
                    if (m_isPreEvent)
                    {
                        mStatus = STATUS.NOSTART;
                    }
                    else
                    {
                        // A frozen non-pre event deactivates itself, which stops its Update until
                        // a parent's OnFinish reactivates it.
                        gameObject.SetActive(false);
                        return;
                    }
                }

                // With mDelayTime 2 at 60 fps, OnStart fires after roughly 120 running frames.
                mTotalTime += Time.deltaTime;

                if (mTotalTime >= mDelayTime)
                {
                    if (mStatus == STATUS.NOSTART)
                    {
                        mStatus = STATUS.RUNNING;
                        OnStart();
                    }

                    OnUpdate();
                }
            }
        }

        /// <summary>
        /// Children are left untouched; WDrama.ResetRegisterEvents resets them separately.
        /// </summary>
        public void Reset()
        {
            mStatus = STATUS.NOSTART;
            mTotalTime = 0f;
        }

        public void ResetToFreezeStatus()
        {
            mStatus = STATUS.FREEZE;
            mTotalTime = 0f;
        }

        /// <summary>
        /// 冻结之后的事件状态.
        /// </summary>
        private void FreezeNextEvent()
        {
            if (childrenEvent == null) { return; }
            foreach (var evt in childrenEvent)
            {
                evt.mStatus = STATUS.FREEZE;
            }
        }

        /// <summary>
        /// 立刻开始事件。
        /// </summary>
        protected virtual void OnStartImmediate()
        {

        }

        /// <summary>
        /// 等有Drama的声明的时候，这个事件开始。
        /// </summary>
        protected virtual void OnStart()
        {
            // Overrides must call base.OnStart to be registered, which the drama's release and
            // restart rely on.
            if (mDrama != null)
            {
                mDrama.RegisterEvent(this);
            }
        }

        //每帧都会调用直到结束。
        protected virtual void OnUpdate()
        {
        }

        //当这个事件结束的时候
        protected virtual void OnFinish()
        {
            // The guard makes repeated Finish calls harmless, and it wakes children only once.
            if (mStatus == STATUS.FINISH) { return; }
            mStatus = STATUS.FINISH;
            if (childrenEvent != null)
            {
                foreach (var evt in childrenEvent)
                {
                    // Only frozen children are woken; running or finished ones are left alone.
                    if (evt.mStatus == STATUS.FREEZE)
                    {
                        evt.mStatus = STATUS.NOSTART;
                        evt.gameObject.SetActive(true);
                    }
                }
            }
        }

        public void Finish()
        {
            OnFinish();
        }

        public virtual bool IsFinish()
        {
            return mStatus == STATUS.FINISH;
        }

        /// <summary>
        /// Recursive: true only when this event and every nested event below it are finished.
        /// </summary>
        public bool IsAllFinish()
        {
            if (!IsFinish()) { return false; }
            if (childrenEvent != null)
            {
                foreach (var evt in childrenEvent)
                {
                    bool result = evt.IsAllFinish();
                    if (!result) { return false; }
                }
            }

            return true;
        }

        /// <summary>
        /// 释放分配资源，
        /// </summary>
        public virtual void ReleaseResource()
        {
            // Marking it finished stops further updates; subclasses add their own cleanup.
            mStatus = STATUS.FINISH;
        }

        void OnDrawGizmos()
        {
            Gizmos.color = Color.magenta;
            Gizmos.DrawWireCube(
                        transform.position,
                        new Vector3(1f, 1f, 1f)
                        );
        }
    }
}
