/*
 * Third-person camera that tracks MainCamera.targetPlane from a stored offset in local coordinates
 * and looks at it every frame once the tween ends. Tween finds its end pose by briefly moving the
 * camera to the offset position, recording that pose, then restoring the camera so the base tween
 * animates from where it was. Manual yaw and pitch orbit the camera around the target and
 * re-derive the offset from the new position. Zoom rescales the offset's length between 2 and 30,
 * and the camera follows on the next Update.
 */
using UnityEngine;

internal class CameraPlane : CameraMode
    {
        float rotY;
        float rotXZ = 10;

        /// <summary>
        /// Limits are in degrees as measured by curPitchAngle, where 0 is level and -90 is straight
        /// down.
        /// </summary>
        protected float pitchAngleMin = -80;
        protected float pitchAngleMax = 1;

        /// <summary>
        /// Camera position relative to the target. Yaw and pitch rewrite it and zoom rescales it.
        /// </summary>
        Vector3 _targetOffset = new Vector3(-2, 0, 2);

        public CameraPlane()
        {
            
        }

        /* 初始化摄像机 */
        public override void Init()
        {
            target = MainCamera.targetPlane;
            mode = CameraModeType.PLANE;
            MainCamera.controledCamera.nearClipPlane = MainCamera.nearClipPlaneDefault;
        }

        /* 从切换到下一个摄像机时调用，用于设置当前参数，使其能平滑切换 */
        public override void TweenTo(CameraMode dst)
        {
            // Stamps PLANE as the destination's orgMode before its Tween runs, which is how top
            // view knows to start from this camera's pose.
            dst.orgMode = (int)this.mode;
            dst.Tween();
        }

        public override void Tween()
        {
            base.Tween();

            // The live pose is saved because the end pose is found by moving the camera itself.
            Vector3 orgAng = CurCam.transform.localEulerAngles;
            Vector3 orgPos = CurCam.transform.localPosition;

            target = MainCamera.targetPlane; //锁定的物体

            Vector3 targetPos = target.transform.localPosition; //记下目标物体坐标 
            CurCam.transform.localPosition = targetPos + _targetOffset; //把摄像机放过去一开始设定的位置
            CurCam.transform.LookAt(target.transform); //看着目标物体
            tweenPosEnd = CurCam.transform.localPosition;
            tweenAngEnd = CurCam.transform.localEulerAngles;
            tweenFovEnd = 60f;

            // Restoring leaves the tween to move the camera from its old pose to the recorded end
            // pose.
            CurCam.transform.localPosition = orgPos; //还原
            CurCam.transform.localEulerAngles = orgAng; //还原

            base.Tween();
        }

        /* 每帧调用 */
        public override bool Update()
        {
            base.Update();

            // Returns true during the tween or when there is no target, and false once it has
            // placed the camera.
            if (tweening)
            {
                return true;
            }

            if (target == null) return true;

            Vector3 targetPos = target.transform.localPosition; //记下目标物体坐标 
            Vector3 camPos = targetPos + _targetOffset; //把摄像机放过去一开始设定的位置
            CurCam.transform.localPosition = camPos; //把摄像机放过去一开始设定的位置

            Vector3 curPos = CurCam.transform.localPosition;

            CurCam.transform.LookAt(target.transform); //看着目标物体

            return false;
        }

        private float curPitchAngle() {
            Transform camtrans = MainCamera.CurCam.gameObject.transform;
            // 0 when looking level and -90 straight down. Forward 45 degrees below the horizon
            // gives 45 - 90 = -45.
            return Vector3.Angle(camtrans.forward, -Vector3.up) - 90;
        }

        public override void ManualAdjustCamera(string type, float delta)
        {
            Transform camtrans = MainCamera.CurCam.gameObject.transform;
            if (type == "yaw")
            {
                camtrans.RotateAround(target.transform.localPosition, Vector3.up, -delta);
                _targetOffset = camtrans.position - target.transform.localPosition;
            }
            else if (type == "pitch")
            {
                float curpa = curPitchAngle();

                // Refuses to move further once at a limit; otherwise delta is trimmed to land
                // exactly on the limit. At -75 with delta -10 and a minimum of -80, delta becomes
                // -5.
                if (curpa <= pitchAngleMin && delta < 0)
                    return;
                if (curpa >= pitchAngleMax && delta > 0)
                    return;
                if (curpa + delta > pitchAngleMax) // max limit
                    delta = pitchAngleMax - curpa;
                else if (curpa + delta < pitchAngleMin)// min limit
                    delta = pitchAngleMin - curpa;

                // The orbit uses -delta around the camera's right axis. Any roll it introduces is
                // zeroed just after.
                CurCam.transform.RotateAround(target.transform.localPosition, CurCam.transform.right, -delta);
                Vector3 la = CurCam.transform.localEulerAngles;
                la.z = 0;
                CurCam.transform.localEulerAngles = la;

                _targetOffset = camtrans.position - target.transform.localPosition;
            }
            else if (type == "zoom")
            {
                // Keeps the direction and sets the length to the old length minus delta, clamped
                // to 2..30. The initial length 2.83 with delta -5 gives 7.83.
                float len = _targetOffset.magnitude;
                float newVal = len - delta;
                if (newVal < 2) newVal = 2;
                else if (newVal > 30) newVal = 30;

                _targetOffset.Normalize();
                _targetOffset *= newVal;
            }
        }
    }
