/*
 * Manages one sequence of WEvent components placed below it. At Start it sorts them into pre
 * events and managed child events. Pre events are CGLuaEventCreatePlayer components, plus every
 * enabled WEvent on an active direct child, and WEvent.Update holds back every other event until
 * they finish. Managed child events are the ones IsFinish uses to judge completion. Events add
 * themselves to the full list when they start and share objects through a string-keyed registry.
 * RestartDrama resets each registered event according to its group, and ReleaseResource releases
 * them and clears the registry.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TALBELOR
{
    /// <summary>
    /// 整个剧情的管理器,所有的剧情都需要从这里开始。
    /// </summary>
    public class WDrama : MonoBehaviour
    {
        /// <summary>
        /// Gate list: a non-pre event does not update while any of these reports unfinished.
        /// </summary>
        private List<WEvent> mPreEvents = new List<WEvent>(); //放置再OnStart的事件，生成用的对象
        /// <summary>
        /// Filled through RegisterEvent, which WEvent.OnStart calls, so it holds events that have
        /// actually started.
        /// </summary>
        private List<WEvent> mAllEvents = new List<WEvent>();//所有事件
        /// <summary>
        /// The first WEvent found down each active branch, if enabled; IsFinish asks each for
        /// IsAllFinish, which also covers the events nested under them.
        /// </summary>
        private List<WEvent> mChildEvents = new List<WEvent>();//子事件，不包括OnStart的事件，为了判断结束

        /// <summary>
        /// Read by events through GetUnityObject; RegisterObject overwrites an existing id.
        /// </summary>
        public readonly Dictionary<string, Object> objs = new Dictionary<string, Object>();
        private string m_identity;
        [System.NonSerialized]
        public bool isFinished = false;
        /// <summary>
        /// Set true at Start when no pre events were found.
        /// </summary>
        protected bool createEventsFinished = false;

        public string identity
        {
            get { return m_identity; }
            set { m_identity = value; }
        }

        private void Awake()
        {
            // The identity defaults to the GameObject's name.
            identity = gameObject.name;
        }

        

        /// <summary>
        /// 剧情的初始化，主要是递归获取所有的事件。
        /// </summary>
        void Start()
        {

            mAllEvents.Clear();
            mChildEvents.Clear();

            //取得前置事件
            var creaactionEvents = transform.GetComponents<CGLuaEventCreatePlayer>();
            // Creation events on the drama's own object are marked as pre events so their own
            // Update skips the gate.
            foreach (var evt in creaactionEvents)
            {
                mPreEvents.Add(evt);
                evt.SetIsPreEvent(true);
            }
            // Deeper CGLuaEventCreatePlayer events are gathered from the rest of the hierarchy.
            GatherPreEvents(transform, mPreEvents);

            //取得从OnStart下沉的Event
            for (int i = 0; i < transform.childCount; ++i)
            {
                Transform trans = transform.GetChild(i);
                if (!trans.gameObject.activeSelf) { continue; }

                WEvent evt = trans.GetComponent<WEvent>();
                if (evt == null || !evt.enabled) { continue; }
                mPreEvents.Add(evt);
                evt.SetIsPreEvent(true);
            }

            if (mPreEvents.Count == 0)
            {
                createEventsFinished = true;
            }

            // The direct children just marked as pre events are found again here, so IsFinish
            // waits for them too.
            GatherManagedEvents(transform, mChildEvents);
        }

        /// <summary>
        /// 聚拢一些event，这些event可以生成一些对象。
        /// </summary>
        /// 递归获取所有的子节点事件，以及隔代的事件。
        private void GatherPreEvents(Transform trans, List<WEvent> creationEvents)
        {
            // Recurses into each active child before checking the child itself, so deeper events
            // are added first. The exact type comparison skips subclasses of
            // CGLuaEventCreatePlayer.
            for (int i = 0; i < trans.childCount; ++i)
            {
                Transform child = trans.GetChild(i);
                if (!child.gameObject.activeSelf) { continue; }

                GatherPreEvents(child, creationEvents);

                WEvent evt = child.GetComponent<WEvent>();
                if (evt == null) { continue; }
                if (!evt.enabled) { continue; }
                System.Type createType =  evt.GetType();
                if (!(typeof(CGLuaEventCreatePlayer) == createType)) { continue; }
                creationEvents.Add(evt);
                evt.SetIsPreEvent(true);
            }
        }

        private void GatherManagedEvents(Transform trans, List<WEvent> managedEvents)
        {
         
            // Descends only through objects without a WEvent. A disabled WEvent ends its branch
            // without being added.
            for (int i = 0; i < trans.childCount; ++i)
            {
                Transform child = trans.GetChild(i);
                if (!child.gameObject.activeSelf) { continue; }

                WEvent evt = child.GetComponent<WEvent>();
                if (evt == null)
                {
                    GatherManagedEvents(child, managedEvents);
                    continue;
                }

                if (!evt.enabled) { continue; }
                managedEvents.Add(evt);
                
            }
        }

        void Update()
        {
            OnUpdate();
        }

        protected virtual void OnUpdate()
        {
        }

        /// <summary>
        /// An empty list counts as finished, so a drama with no pre events never blocks its events.
        /// </summary>
        public bool IsCreationEventsFinish()
        {
            foreach (var evt in mPreEvents)
            {
                if (!evt.IsFinish())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// An empty mChildEvents also returns true.
        /// </summary>
        public bool IsFinish()
        {
            foreach (var evt in mChildEvents)
            {
                if (!evt.IsAllFinish())
                {
                    return false;
                }
            }

            return true;
        }


        public void RegisterEvent(WEvent wevent)
        {
            mAllEvents.Add(wevent);
        }

        public void UnRegisterEvent(WEvent wevent)
        {
            mAllEvents.Remove(wevent);
        }

        /// <summary>
        /// 注册对象，用于事件中获取对象。
        /// </summary>
        public void RegisterObject(string id, UnityEngine.Object go)
        {
            objs[id] = go;
        }

        public void UnRegisterObject(string id)
        {
            objs.Remove(id);
        }

        public UnityEngine.Object GetUnityObject(string name)
        {
            Object o;
            if (objs.TryGetValue(name, out o))
            {
                return o;
            }

            return null;
        }

        /// <summary>
        /// 释放生成的资源。剧情管理器、事件、以及GameObject都释放了，这些会依赖是否为场景剧情，以及生成的对象等。
        /// </summary>
        public void ReleaseResource()
        {
            // Walks backwards, so events are released in reverse order of registration.
            int count = mAllEvents.Count;
            for (int i = count -1; i >= 0;i--)
            {
                var evt = mAllEvents[i];
                evt.ReleaseResource();
            }
            mAllEvents.Clear();

            objs.Clear();
        }

        /// <summary>
        /// 重新开始播放剧情。
        /// </summary>
        public void RestartDrama()
        {
            isFinished = false;

            ResetRegisterEvents();
        }

        public void ResetRegisterEvents()
        {
            // Started events outside both groups, such as nested ones, go back to FREEZE, so they
            // hide themselves until their parent finishes again. Managed children return to
            // NOSTART.
            foreach (var evt in mAllEvents)
            {
                if (!mPreEvents.Contains(evt))
                {
                    if (mChildEvents.Contains(evt))
                    {
                        evt.Reset();
                    }
                    else
                    {
                        evt.ResetToFreezeStatus();
                    }
                }
            }

            // Pre events are reset and then finished at once. They don't run again, the gate opens
            // immediately, and their frozen children wake.
            foreach (var evt in mPreEvents)
            {
                evt.Reset();
                evt.Finish();
            }
        }

    }


}
