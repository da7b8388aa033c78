/*
 * Per-point settings that WPath reads: segment time, ramp length and FOV (negative for the
 * default), drawn as a magenta sphere gizmo.
 */
using UnityEngine;

namespace TALBELOR
{
    /// <summary>
    /// 路径上的点，最主要的方法是设置数据
    /// </summary>
    public class WPathPoint : MonoBehaviour
    {
        public float mTime = 1f;    //每段时间
        //图表会有加速或减速
        public float mTimeToNextSpeed = 0;

        public float mFov = -1f;

        [HideInInspector]
        public int index;

        void OnDrawGizmos()
        {

            Gizmos.color = Color.magenta;
            Gizmos.DrawWireSphere(transform.position, 0.25f);
        }
    }
}
