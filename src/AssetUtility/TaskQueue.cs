/*
 * Runs work queued from any thread inside the Update of a hidden runner object. Actions go into a
 * locked queue and are drained each frame by RunActions; coroutines are started on the same
 * runner. The runner is created on first use, survives scene loads and serves every call on one
 * queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace AssetUtility {
    public sealed class TaskQueue {
        private readonly string m_name;
        private readonly Queue<Action> m_actions = new Queue<Action>();
        private TaskQueueRunner m_runner;

        /// <summary>
        /// Zero or negative means no cap; a positive value limits the actions run per frame, and
        /// the rest wait for later frames.
        /// </summary>
        public int ActionCountLimit { get; set; }

        public TaskQueue(string name) {
            m_name = name;
        }

        private TaskQueueRunner Runner {
            get {
                if (m_runner == null) {
                    GameObject go = new GameObject("TaskQueue_" + m_name);
                    Object.DontDestroyOnLoad(go);
                    m_runner = go.AddComponent<TaskQueueRunner>();
                    m_runner.queue = this;
                }
                return m_runner;
            }
        }

        public void AddActionInMainThread(Action action) {
            // Makes sure the runner exists, so something will drain the queue.
            m_runner = Runner;
            lock (m_actions) {
                m_actions.Enqueue(action);
            }
        }

        public void AddCoroutineInMainThread(IEnumerator coroutine) {
            // The coroutine starts at the next drain, not during this call.
            AddActionInMainThread(() => StartCoroutine(coroutine));
        }

        public Coroutine StartCoroutine(IEnumerator coroutine) {
            return Runner.StartCoroutine(coroutine);
        }

        internal void RunActions() {
            // The count is taken once, so actions queued while draining, also by the actions
            // themselves, wait for the next frame.
            int count;
            lock (m_actions) {
                count = m_actions.Count;
            }
            if (ActionCountLimit > 0) {
                count = Math.Min(count, ActionCountLimit);
            }
            for (int i = 0; i < count; i++) {
                Action action;
                // The lock covers only the dequeue, so other threads can enqueue while an action
                // runs.
                lock (m_actions) {
                    action = m_actions.Dequeue();
                }
                try {
                    action();
                } catch (Exception e) {
                    // The exception is logged and the remaining actions still run.
                    Debug.LogException(e);
                }
            }
        }
    }

    internal sealed class TaskQueueRunner : MonoBehaviour {
        internal TaskQueue queue;

        void Update() {
            queue.RunActions();
        }
    }
}
