/*
 * Orbits a camera around MainCamera.previewTarget, with distance limits, pitch limits and a
 * skipped yaw range copied from MainCamera's preview statics by SetCamaraParams. Init loads those
 * values and places the camera at distDefault, turned degOffset around the target and tilted by
 * degBirdView, then records that relative position as _targetOffset. Tween re-reads the statics
 * and animates to target plus offset. After that, Update holds that offset in world space while
 * looking at the target. Manual yaw, pitch and zoom edit the offset; ManualAdjustCamera reads
 * target, so Init or Tween must have run before it.
 */
using UnityEngine;

internal class CameraPreview : CameraMode
    {
        /// <summary>
        /// Distances and angles in degrees copied from MainCamera by SetCamaraParams; the pitch
        /// limits are stored negated and swapped.
        /// </summary>
        protected float distMin;
        protected float distMax;
        protected float distDefault;
        protected float degOffset;
        protected float degBirdView;
        protected float yawAngleSkipStart;
        protected float yawAngleSkipEnd;
        protected float pitchAngleMin;
        protected float pitchAngleMax;

        /// <summary>
        /// World-space offset from the target to the camera. Init and every yaw or pitch step
        /// overwrite it.
        /// </summary>
        Vector3 _targetOffset = new Vector3(-2, 0, 2);


        public CameraPreview()
        {

        }

        /* 初始化摄像机 */
        public override void Init()
        {
            mode = CameraModeType.PREVIEW;
            MainCamera.controledCamera.nearClipPlane = MainCamera.nearClipPlaneDefault;

            // Parameters must be loaded first, because OffsetValueUpdate reads target, distDefault
            // and both angles.
            SetCamaraParams();
            OffsetValueUpdate(degOffset, degBirdView);
        }

        /* 从切换到下一个摄像机时调用，用于设置当前参数，使其能平滑切换 */
        public override void TweenTo(CameraMode dst)
        {
            dst.orgMode = (int)this.mode;
            dst.Tween();
        }

        public override void Tween()
        {
            base.Tween();

            Vector3 orgAng = CurCam.transform.localEulerAngles;
            // Works with world position, where CameraPlane uses local position.
            Vector3 orgPos = CurCam.transform.position;

            SetCamaraParams();

            Vector3 targetPos = target.transform.position; //记下目标物体坐标 
            CurCam.transform.position = targetPos + _targetOffset; //把摄像机放过去一开始设定的位置
            CurCam.transform.LookAt(target.transform); //看着目标物体
            tweenPosEnd = CurCam.transform.position;
            tweenAngEnd = CurCam.transform.localEulerAngles;
            tweenFovEnd = 60f;

            CurCam.transform.position = orgPos; //还原
            CurCam.transform.localEulerAngles = orgAng; //还原

            base.Tween();
        }

        /* 每帧调用 */
        public override bool Update()
        {
            base.Update();

            if (tweening)
            {
                return true;
            }

            if (target == null) return true;

            Vector3 targetPos = target.transform.position; //记下目标物体坐标 
            Vector3 camPos = targetPos + _targetOffset; //把摄像机放过去一开始设定的位置
            CurCam.transform.position = camPos; //把摄像机放过去一开始设定的位置

            CurCam.transform.LookAt(target.transform); //看着目标物体

            return false;
        }

        private float curPitchAngle()
        {
            Transform camtrans = CurCam.transform;
            return Vector3.Angle(camtrans.forward, -Vector3.up) - 90;
        }

        private float curYawAngle() {
            Transform camtrans = CurCam.transform;
            // Unsigned angle between the camera's right and world back, plus 90, so it lies from
            // 90 to 270. Right along +x gives 90 + 90 = 180, and headings mirrored across the z
            // axis give the same value.
            return Vector3.Angle(camtrans.right, -Vector3.forward) + 90;
        }

        public override void ManualAdjustCamera(string type, float delta)
        {
            Transform camtrans = CurCam.transform;
            Transform targetTrans = target.transform;

            if (type == "yaw")
            {
                float curya = curYawAngle();
                // A step landing strictly inside the skip range is stretched to the range's far
                // edge in its direction. With a range of 150..210, current 140 and delta 20, the
                // target 160 is inside, so delta becomes 70.
                if (curya + delta < yawAngleSkipEnd && curya + delta > yawAngleSkipStart)
                    delta = delta > 0 ? yawAngleSkipEnd - curya : yawAngleSkipStart - curya;

                // LookAt first so the orbit starts from a pose aimed at the target; the offset is
                // then read back from the orbited position.
                camtrans.LookAt(targetTrans);
                camtrans.RotateAround(targetTrans.position, Vector3.up, -delta);
                _targetOffset = camtrans.position - targetTrans.position;
            }
            else if (type == "pitch")
            {
                float curpa = curPitchAngle();

                // Same clamp as CameraPlane uses, but with limits taken from the preview statics.
                if (curpa <= pitchAngleMin && delta < 0)
                    return;
                if (curpa >= pitchAngleMax && delta > 0)
                    return;
                if (curpa + delta > pitchAngleMax) // max limit
                    delta = pitchAngleMax - curpa;
                else if (curpa + delta < pitchAngleMin)// min limit
                    delta = pitchAngleMin - curpa;

                camtrans.LookAt(targetTrans);
                camtrans.RotateAround(targetTrans.position, camtrans.right, -delta);
                Vector3 la = camtrans.localEulerAngles;
                la.z = 0;
                camtrans.localEulerAngles = la;

                _targetOffset = camtrans.position - targetTrans.position;
            }
            else if (type == "zoom")
            {
                // The length is clamped to distMin..distMax. Only the offset changes here; the
                // next Update moves the camera.
                camtrans.LookAt(targetTrans);
                float len = _targetOffset.magnitude;
                float newVal = len - delta;
                if (newVal < distMin)
                    newVal = distMin;
                else if (newVal > distMax)
                    newVal = distMax;

                _targetOffset.Normalize();
                _targetOffset *= newVal;
            }
        }

        private void SetCamaraParams() {
            target = MainCamera.previewTarget; //锁定的物体
            distMin = MainCamera.prviewOffsetMin;
            distMax = MainCamera.prviewOffsetMax;
            distDefault = MainCamera.prviewOffsetDefault;
            degOffset = MainCamera.previewDegOffset;
            degBirdView = MainCamera.previewdegCamView;
            yawAngleSkipEnd = MainCamera.previewYawAngleSkipEnd;
            yawAngleSkipStart = MainCamera.previewYawAngleSkipStart;
            // Negated and swapped to match curPitchAngle, where looking down is negative. A
            // preview min of 10 and max of 60 become -60..-10.
            pitchAngleMin = -MainCamera.previewPitchAngleMax;
            pitchAngleMax = -MainCamera.previewPitchAngleMin;
        }

        private void OffsetValueUpdate(float degY, float degX) 
        {
            Transform camtrans = CurCam.transform;
            Transform targetTrans = target.transform;

            Vector3 pos = targetTrans.position;

            // Offset on a horizontal circle of radius distDefault: degY 0 puts the camera on the
            // target's -z side, degY 90 on its +x side.
            _targetOffset.x = distDefault * Mathf.Sin(degY * Mathf.Deg2Rad);
            _targetOffset.y = 0;
            _targetOffset.z = -distDefault * Mathf.Cos(degY * Mathf.Deg2Rad);

            camtrans.position = pos + _targetOffset;
            camtrans.LookAt(target.transform);
            // Tilts around the camera's right axis by degX, then stores the resulting relative
            // position as the offset.
            camtrans.RotateAround(pos, camtrans.right, degX);
            _targetOffset = camtrans.position - target.transform.position;
        }
    }
