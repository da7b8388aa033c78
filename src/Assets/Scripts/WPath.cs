//=====================================================
// - Description:   这里是路径控制工具，但是它定义了很多种类的路径，只要
//                  我们需要，可以在实际中灵活转换。特点如下：
//                  1.支持FOV渐变
//                  2.支持面相转换
//                  3.支持镜头运动和镜头直接旋转或对准对象
//======================================================
using UnityEngine;
using System.Collections.Generic;

namespace TALBELOR
{
    /// <summary>
    /// 路径，主要是各种关键点的管理描述。
    /// </summary>
    public class WPath : MonoBehaviour
    {
        //可变信息数据
        public static float s_defaultFov = 60;    //在没有特殊说明的情况下的使用FOV,可以使用编辑器管理器动态修改，改变的镜头FOV

        //运行时计算信息数据
        private float[] mPointPercent = null;           //百分比数据，用于动态计算停留它Percent的位置

        //不要常量化，方便管理。因为订制的各种剧情和脚本执行的物理变化特效速度可以不一样。
        //另外，真实的坐标值，如果非要和速度一致，会造成夸张效果，所以这里使用归一化反应位移，通过速度参数转换后得到的位置反应大趋势就OK
        public float mInitSpeed = -1f;  //播放剧情中制定初始速度,如果非0的话，起始Tween时会较慢

        //编辑器信息
        //精简数据
        private List<Vector3> mChildrenPos = new List<Vector3>();        //纯位置
        private List<Vector3> mChildrenForward = new List<Vector3>();   //直接获取编辑器数据中的Vector3的forward
        private List<Vector3> mChildrenUp = new List<Vector3>();        //直接获取编辑器数据中的Vector3的up

        /// <summary>
        /// Entry i is the time to travel from point i-1 to point i; entry 0 is not used by the
        /// speed calculation.
        /// </summary>
        private List<float> mTimes = new List<float>();                             ///纯时间
        /// <summary>
        /// Entry i is the ramp length at the start of the segment leaving point i; a negative value
        /// means no ramp.
        /// </summary>
        private List<float> mChange2NextSpeedTimes = new List<float>();     //纯变速时间
        /// <summary>
        /// A negative value means s_defaultFov.
        /// </summary>
        private List<float> mPointFovData = new List<float>();                  //FOV,还是camFOV的vector3,这里是float

        //保存直接的整理后的速度函数去使用，减少计算量
        private List<Vector3> mSpeeds = new List<Vector3>();            //已经整理的Speeds,可以直接使用，每次begin Move之前做转换即可
        private List<Vector3> mPointFov = new List<Vector3>();         //已经整理好的FOVs，为了适应生命周期放到这里转换一次。
        /// <summary>
        /// One (percent, speed) key per point: the speed used to arrive at it. AddInitPoint reads
        /// these to time the inserted segment.
        /// </summary>
        private List<Vector3> mSpeedsAtPoint = new List<Vector3>();     //既有点的信息，关键点的信息

        [System.NonSerialized]
        private bool mInited = false;

        private Transform mTrans;

        /// <summary>
        /// Points are copied once here from the children as they are at that time; later changes
        /// need another InitPathPoints call.
        /// </summary>
        private void Awake()
        {
            mTrans = transform;
            if (!mInited)
            {
                mInited = true;
                InitPathPoints();
            }
        }

        // Update is called once per frame
        void Update()
        {
        }

        void OnDrawGizmos()
        {
        }

        /// <summary>
        /// 初始化路径
        /// </summary>
        public void InitPathPoints()
        {
            //清楚信息
            mChildrenPos.Clear();
            mChildrenForward.Clear();
            mChildrenUp.Clear();
            mTimes.Clear();
            mPointFovData.Clear();
            mChange2NextSpeedTimes.Clear();
            mPointPercent = null;
            mSpeeds.Clear();
            mPointFov.Clear();
            mSpeedsAtPoint.Clear();

            int cnt = transform.childCount;
            if (cnt == 0)
            {
                return;
            }
            //根据mTimes的数量来确定是多少个点，注意必须是Quaternion的Path
            for (int i = 0; i < cnt; i++)
            {
                // Each child becomes a point in sibling order, and a child without a WPathPoint
                // gets one with default values.
                Transform child = transform.GetChild(i);
                var ptInfo = child.GetComponent<WPathPoint>();
                if (ptInfo == null)
                {
                    ptInfo = child.gameObject.AddComponent<WPathPoint>();
                }
                //赋值,减少维护
                float t = ptInfo.mTime;
                mTimes.Add(t);
                //赋值点的相关信息
                mChildrenPos.Add(child.position);
                // World-space forward and up are stored for the POINT orientation mode.
                mChildrenForward.Add(child.forward);
                mChildrenUp.Add(child.up);

                mPointFovData.Add(ptInfo.mFov);
                mChange2NextSpeedTimes.Add(ptInfo.mTimeToNextSpeed); //每个点的变速时间，这个参数可以自由扩展修改
            }

            CalcData();
        }

        /// <summary>
        /// Needs at least two points. Percents must be computed first, because the speed step reads
        /// them.
        /// </summary>
        public void CalcData()
        {
            //如果需要计算各种数据,以上不变数据必须设置完成，才可以调用下面方法
            //依赖于Points的方法必须放在設置这两个方法之后
            if (mChildrenPos.Count < 2)
            {
                return;
            }
            RefreshPathPercent();
            RefreshPathSpeed();
            RefreshFovs();
        }

        //刷新百分比数组，数组大小会自动增长，避免Array溢出
        private void RefreshPathPercent()
        {
            mPointPercent = null;
            int cnt = mChildrenPos.Count;
            if (cnt >= 2)
            {
                mPointPercent = new float[cnt];
                // This overload fills mPointPercent with one value per point, which
                // RefreshPathSpeed reads as each point's position along the path.
                iTween.PathLength(mChildrenPos.ToArray(), mPointPercent);
            }
        }

        private void RefreshFovs()
        {
            mPointFov.Clear();
            for (int i = 0; i < mPointFovData.Count; i++)
            {
                // With the default of 60, mFov -1 becomes (60, 0, 0), while mFov 45 becomes (45,
                // 0, 0).
                mPointFov.Add(new Vector3((mPointFovData[i] >= 0 ? mPointFovData[i] : s_defaultFov), 0, 0));
            }
        }

        private void RefreshPathSpeed()
        {
            // Builds the curve as (percent, speed, 0) keys. A placeholder first key is followed by
            // two keys per segment: one where the constant speed starts and one at the segment
            // end.
            mSpeeds.Clear();
            mSpeeds.Add(Vector3.zero);

            mSpeedsAtPoint.Clear();
            mSpeedsAtPoint.Add(Vector3.zero);

            float[] speedChange = GetChange2NextSpeedTimes();
            for (int i = 1; i < mChildrenPos.Count; i++)
            {
                float thisPercent = GetPointPercent(i);
                float lastPercent = GetPointPercent(i - 1);
                float interval = GetTime(i);


                // Example: lastPercent 0.2, thisPercent 0.6 and time 2 give speed 0.2; a ramp of
                // 0.5 puts the first key at 0.2 + 0.4 × 0.5 / 2 = 0.3.
                float speed = (thisPercent - lastPercent) / interval;
                //每个时间段都分配一个加速区和游泳定速区
                if (speedChange[i - 1] >= 0f)
                {
                    mSpeeds.Add(new Vector3(lastPercent + (thisPercent - lastPercent) * speedChange[i - 1] / interval, speed, 0));
                }
                else
                {
                    // Without a ramp, the constant speed starts right at the segment's start.
                    mSpeeds.Add(new Vector3(lastPercent, speed, 0));
                }
                mSpeeds.Add(new Vector3(thisPercent, speed, 0));


                //加入点绝对速度
                mSpeedsAtPoint.Add(new Vector3(thisPercent, speed, 0));
            }

            // With the default mInitSpeed of -1, the first key copies the second, so the move
            // starts at the first segment's speed; otherwise it starts at mInitSpeed plus 0.01.
            if (mInitSpeed < 0f && mChildrenPos.Count > 0)
            {
                mSpeeds[0] = mSpeeds[1];
            }
            else
            {
                mSpeeds[0] = new Vector3(0, mInitSpeed + 0.01f, 0);
            }

            mSpeedsAtPoint[0] = mSpeeds[0];
        }


        /// <summary>
        /// This and the other List-backed getters build a new array on each call.
        /// </summary>
        public Vector3[] GetPointsPos()
        {
            return mChildrenPos.ToArray();
        }


        public Vector3[] GetPointsForward()
        {
            return mChildrenForward.ToArray();
        }



        public Vector3[] GetPointsUp()
        {
            return mChildrenUp.ToArray();
        }


        public Vector3[] GetSpeeds()
        {
            return mSpeeds.ToArray();
        }

        public float[] GetPointPercents()
        {
            // Returns the stored array itself, which is null until CalcData has run with two or
            // more points.
            return mPointPercent;
        }


        private float[] GetChange2NextSpeedTimes()
        {
            return mChange2NextSpeedTimes.ToArray();
        }

        public Vector3[] GetFovs()
        {
            return mPointFov.ToArray();
        }

        public float GetPointPercent(int ptindex)
        {
            return mPointPercent[ptindex];
        }

        public float GetTime(int ptindex)
        {
            return mTimes[ptindex];
        }

        public Vector3[] GetSpeedAtPoints()
        {
            return mSpeedsAtPoint.ToArray();
        }

        /// <summary>
        /// 这个方法是用来添加一个点，不过这个点一般用来转换归一化的
        /// </summary>
        public void AddInitPoint(Vector3 pos, Vector3 forward, Vector3 up, float fov)
        {
            // Prepends a point with zero time and zero ramp, then recalculates so the percents
            // include it.
            mChildrenPos.Insert(0, pos);
            mChildrenForward.Insert(0, forward);
            mChildrenUp.Insert(0, up);

            mTimes.Insert(0, 0);
            mChange2NextSpeedTimes.Insert(0, 0);
            mPointFovData.Insert(0, fov);
            CalcData();

            // Needs the old first segment at index 2 to borrow a speed from.
            if (mChildrenPos.Count < 3)
            {
                return;
            }
            // The new segment is timed to match the old first segment's speed; for example,
            // percent 0.3 at point 1 and speed 0.15 at point 2 give 2 seconds.
            float interval = (GetPointPercents()[1] / (GetSpeedAtPoints()[2]).y);
            mTimes[1] = interval;

            // Recalculates with the new time so the speed keys reflect it.
            CalcData();
           
        }
    }
}
