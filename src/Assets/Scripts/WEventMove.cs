/*
 * Moves the main camera or a chosen transform along the points of a WPath, turning it as it goes
 * and setting the field of view when the driver is the camera. Progress is a percent from 0 to
 * 100. Each frame it advances by a speed sampled from the path's speed curve at the current
 * progress. The driver is then placed with iTween.PointOnPath, and the event finishes when the end
 * in its direction is reached. OnStart can first prepend the camera's current pose as an extra
 * path point, so the move starts from where the camera is.
 */
using UnityEngine;

namespace TALBELOR
{
    /// <summary>
    /// 沿路径移动:把一个对象放到任意的路径点
    /// </summary>
    public class WEventMove : WEvent
    {
        //. 沿路径移动,将一个对象放到任意的路径点，
        //    所有需要参数包含，MOVE的驱动方式，目标（如果是有目标的话），路径，
        //    移动驱动参数(可能包含速度，起点，速度控制点，加速点等），目标朝向


        //路径信息
        public Transform mPath;
        /// <summary>
        /// Chooses how the driver is turned: along the curve, by interpolated point orientations,
        /// or toward mTarget.
        /// </summary>
        public DIRTIONTYPE mDirType;
        public Transform mTarget; //路径的朝向目标
        public bool isCameraPosAdded;

        //驱动相关
        public DRIVERTYPE mDriverType = DRIVERTYPE.MAINCAMERA;
        /// <summary>
        /// Used only when mDriverType is GAMEOBJECT.
        /// </summary>
        public Transform mDriver;

        public enum DIRTIONTYPE
        {
            CURVE = 0,
            POINT = 1,
            TARGET = 2,
        }
        public enum DRIVERTYPE
        {
            MAINCAMERA = 0,
            GAMEOBJECT = 1,
        }
        //移动计算
        public float mPercent = 0f;
        /// <summary>
        /// Sign gives the direction; magnitude comes from the y of the path's speed curve.
        /// </summary>
        private float mSpeed = 0f;

        /// <summary>
        /// Skips the advance on the first update, so the driver is first placed exactly at the
        /// starting point.
        /// </summary>
        private bool firstly = true;

        public override string GetEventType()
        {
            return "Move";
        }

        protected override void OnStart()
        {
            base.OnStart();

            var path = mPath.GetComponent<WPath>();
            if (isCameraPosAdded)
            {
                Transform tr = Camera.main.transform;
                // Prepending the pose recalculates the path data, so it must happen before
                // BeginMove samples the speeds.
                path.AddInitPoint(tr.position, tr.forward, tr.up, Camera.main.fieldOfView);
            }
            BeginMove(true);
        }

        /// <summary>
        /// 开始移动，使用一个运动路线
        /// </summary>
        public void BeginMove(bool forward)
        {
            // The 0.01 only sets the sign; UpdateSpeed replaces it with the curve value at once.
            firstly = true;
            if (forward)
            {
                mPercent = 0f;
                mSpeed = 0.01f;


            }
            else
            {

                mPercent = 100f;
                mSpeed = -0.01f;
            }
            UpdateSpeed();
        }

        /// <summary>
        /// 每帧执行更新,一直到结束为止。
        /// </summary>
        protected override void OnUpdate()
        {
            if (mDrama == null) { return; }
            if (mDrama.isFinished)
            {
                return;
            }

            base.OnUpdate();

            if (IsFinish()) { return; }

            //计算当前的percent
            if (firstly)
            {
                firstly = false;
            }
            else
            {
                // A speed of 0.2 at 60 fps adds 0.2 × 100 / 60 ≈ 0.33 percent per frame.
                mPercent += (mSpeed * 100) * Time.deltaTime;
            }

            // Converted to a 0..1 fraction for iTween; for example, mPercent 104 gives factor 1.
            float factor = 0.01f * Mathf.Min(100f, Mathf.Max(mPercent, 0f));
            // If the path, points or driver are missing, the event stays running and tries again
            // next frame.
            if (!UpdateDriverPosition(factor)) { return; }

            bool finished = !UpdateSpeed();

            if (finished) { OnFinish(); }
        }

        /// <summary>
        /// 更新当前的速度，判断是否运动结束。
        /// </summary>
        /// <remarks>计算当前的点的速度位置。</remarks>
        private bool UpdateSpeed()
        {
            if (mPath == null)
            {
                Debug.LogError("path is null:" + gameObject.name);
                return false;
            }
            var path = mPath.GetComponent<WPath>();

            //如果正向并且添加到最大值的时候，速度为0
            if (mSpeed > 0 && mPercent >= 100f)
            {
                mSpeed = 0f;
                return false;
            }

            //如果逆向并且添加到最小值的时候，速度为0
            if (mSpeed < 0 && mPercent <= 0)
            {
                mSpeed = 0f;
                return false;
            }

            // Samples the speed curve at the same fraction of its length and reads the y of that
            // point as the new speed magnitude.
            Vector3 ptSpeed = iTween.PointOnPath(path.GetSpeeds(), mPercent / 100f);

            // A zero sample would stop all progress, so it is nudged to 0.01.
            if (ptSpeed.y == 0)
            {
                ptSpeed.y = 0.01f;
            }

            // Keeps the existing direction and applies the sampled magnitude.
            mSpeed = (mSpeed > 0 ? ptSpeed.y : -ptSpeed.y);

            return true;
        }

        void OnDrawGizmos()
        {
        }

        /// <summary>
        /// 获取要移动的驱动对象
        /// </summary>
        private Transform ResolveDirver()
        {
            // Returns null when there is no main camera, which skips movement for that frame.
            if (mDriverType == DRIVERTYPE.MAINCAMERA)
            {
                if (Camera.main == null) { return null; }
                return Camera.main.transform;
            }
            return mDriver;
        }

        /// <summary>
        /// 更新移动对象的位置
        /// </summary>
        private bool UpdateDriverPosition(float percent)
        {
            if (mPath == null) { return false; }
            WPath path = mPath.GetComponent<WPath>();
            Vector3[] points = path.GetPointsPos();

            if (points.Length < 2) { return false; }

            //get driver
            Transform driver = ResolveDirver();
            if (driver == null) { return false; }

            Vector3 position = iTween.PointOnPath(points, percent);

            driver.position = position;

            UpdateDriverOrientation(driver, percent);

            return true;
        }

        private void UpdateDriverOrientation(Transform driver, float percent)
        {
            // With TARGET selected but no mTarget, the driver keeps its current rotation. The
            // camera FOV below is updated in every mode.
            if (mDirType == DIRTIONTYPE.CURVE)
            {
                UpdateDriverOrientationByCurver(driver, percent);
            }

            //使用目标，效果很不错，镜头会直接观察目标，如果结合Ease动画，效果较好
            else if (mDirType == DIRTIONTYPE.TARGET && mTarget != null)
            {
                UpdateDriverOrientationByTarget(driver, mTarget);
            }

            //使用路径关键点的变化以及镜头朝向，如果镜像不想对准任何物体，可以通过点的变化属性，如朝向相关制定转动动画
            else if (mDirType == DIRTIONTYPE.POINT)
            {
                UpdateDriverOrientationByPtTransform(driver, percent);
            }

            if (mDriverType == DRIVERTYPE.MAINCAMERA)
            {
                UpdateCameraFov(percent);
            }

        }

        /// <summary>
        /// 更新镜头朝向：使镜头朝向点的朝向
        /// </summary>

        private void UpdateDriverOrientationByPtTransform(Transform driver, float percent)
        {
            WPath path = mPath.GetComponent<WPath>();

            Vector3[] positions = path.GetPointsPos();
            Vector3[] forwards = path.GetPointsForward();

            Vector3[] ups = path.GetPointsUp();



            if (positions.Length < 2) { return; }

            Vector3[] faces = new Vector3[positions.Length];
            for (int i = 0; i < positions.Length; i++)
            {
                faces[i] = forwards[i];
            }
            Vector3[] upVectors = new Vector3[positions.Length];
            for (int i = 0; i < positions.Length; i++)
            {
                upVectors[i] = ups[i];
            }


            // Up and forward are interpolated separately over the per-point vectors and normalized
            // before LookRotation.
            Vector3 u = iTween.PointOnPath(upVectors, percent);
            Vector3 up = u.normalized;

            Vector3 face = iTween.PointOnPath(faces, percent).normalized;



            //目前的驱动是镜头或者物体，但是有个矫正另外一个方法，目前不能使用Slerp,因为效果很奇怪，可能跟数学上的插值定义以及lerp
            //和slerp的函数原型设置有关。目前使用的是左边改右边的方式矫正
            Quaternion look = Quaternion.LookRotation(face, up);


            driver.transform.rotation = look;
        }

        /// <summary>
        /// 更新镜头的朝向：按路径的朝向进行朝向
        /// </summary>
        private void UpdateDriverOrientationByCurver(Transform driver, float percent)
        {
            WPath path = mPath.GetComponent<WPath>();
            Vector3[] points = path.GetPointsPos();
            //路径不做修正
            driver.LookAt(iTween.PointOnPath(points, percent + 0.05f));
        }

        /// <summary>
        /// 更新镜头朝向：使镜头默认朝向目标
        /// </summary>
        private void UpdateDriverOrientationByTarget(Transform driver, Transform target)
        {
            driver.LookAt(target.position);
        }

        /// <summary>
        /// 更新FOV
        /// </summary>
        private void UpdateCameraFov(float percent)
        {
            WPath path = mPath.GetComponent<WPath>();
            // FOVs are stored in the x of each vector so the same path interpolation can blend
            // them.
            Vector3 ptFov = iTween.PointOnPath(path.GetFovs(), percent);

            // Camera.main is non-null here, because UpdateDriverPosition returned early otherwise.
            Camera.main.fieldOfView = ptFov.x;
        }
    }
}
