/*
 * Plays the events under another GameObject: at start it hands each of them this event's drama,
 * then finishes once each of them reports IsFinish.
 */
using UnityEngine;
namespace TALBELOR
{
    /// <summary>
    /// 任务剧情中演播其它剧情，子节点会播放，只有子节点播放完毕本身才会结束
    /// </summary>
    public class WEventPlayOther : WEvent
    {
        public GameObject eventObj;
        public WEvent[] mEvents;
        protected override void OnStart()
        {
            // Only active objects are searched, and only when this event starts.
            mEvents = eventObj.GetComponentsInChildren<WEvent>(false);

            foreach (WEvent e in mEvents)
            {
                e.SetDrama(mDrama);
            }
        }
        protected override void OnUpdate()
        {
            if (mEvents != null)
            {
                foreach (WEvent e in mEvents)
                {
                    if (!e.IsFinish())
                    {
                        return;
                    }
                }
                OnFinish();
            }
        }


        public override string GetEventType()
        {
            return "WEventPlayOther";
        }

    }
}
