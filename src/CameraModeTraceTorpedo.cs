/*
 * Follows the torpedo in MainCamera.targetTrace, placing the camera five units back along a
 * direction derived from the target's yaw and orbiting it by user yaw and pitch offsets. If the
 * target is already missing or its parent inactive, Tween sends MainCamera straight back to
 * orgMode. Update instead waits tShow seconds after the target disappears before doing so. Pitch
 * is kept at 0.8 degrees or more, yaw is unlimited, and there is no height floor.
 */
using UnityEngine;

internal class CameraModeTraceTorpedo : CameraMode
    {
        Vector3 lastPos;
        float rotY;
        float rotXZ = 10;
        float dist2Camera = 5;
        float camY = 2;
        float tShow;

        public CameraModeTraceTorpedo()
        {
            mode = CameraModeType.TRACE_TORPEDO;
        }

        public override void Init()
        {
            target = MainCamera.targetTrace; //被跟踪物体

        }
        /// <summary>
        /// Only a NORMAL destination is tweened, with torpedoMode held false during dst.Tween and
        /// restored afterwards.
        /// </summary>
        public override void TweenTo(CameraMode dst)
        {
            if (dst.mode == CameraModeType.NORMAL)
            {
                bool bTorpedoMode = ((CameraModeNormal)dst).torpedoMode;
                ((CameraModeNormal)dst).torpedoMode = false;

                dst.Tween();

                ((CameraModeNormal)dst).torpedoMode = bTorpedoMode;
            }
        }
        public override void Tween()
        {
            // Returns immediately with no grace period, because Tween runs right after Init has
            // read the target.
            if (target == null || target.transform.parent.gameObject.activeSelf == false)
            {
                ECGame.Instance.MainCamera.ChangeMode(orgMode, 0);
                return;
            }
            rotY = 0;
            rotXZ = 10;
            // Seeding lastPos with the current position makes Update skip placement until the
            // target first moves.
            lastPos = target.transform.position;
            tShow = 2;
        }
        public override bool Update()
        {
            base.Update();
            if (target == null || target.transform.parent.gameObject.activeSelf == false)
            {
                //目标不存在或目标隐身
                tShow -= Time.deltaTime;
                // Once tShow falls below zero, ChangeMode to orgMode is requested on each such
                // frame.
                if (tShow < 0)
                {
                    ECGame.Instance.MainCamera.ChangeMode(orgMode, 0);
                }
                return true;
            }
            Vector3 p = target.transform.position;

            if (p == lastPos)
            {
                return true;
            }

            float degY = target.transform.eulerAngles.y;
            // Unlike the fire camera's (sin, 0, cos), this direction is (cos, 0, -sin): yaw 0
            // gives (1, 0, 0) and yaw 90 gives (0, 0, -1).
            Vector3 delta = new Vector3(Mathf.Cos(degY / 180 * Mathf.PI), 0, -Mathf.Sin(degY / 180 * Mathf.PI));

            Vector3 pos = p - delta * dist2Camera;
            CurCam.transform.localPosition = pos;
            CurCam.transform.LookAt(target.transform);
            // Same order as the fire camera: yaw around world up first, then pitch around the
            // camera's right axis.
            CurCam.transform.RotateAround(p, Vector3.up, rotY); //绕Y轴旋转
            CurCam.transform.RotateAround(p, CurCam.transform.right, rotXZ); //绕X轴旋转

            lastPos = p;

            return false;
        }
        public override void ManualAdjustCamera(string type, float delta)
        {
            if (type == "yaw")
            {
                rotY -= delta;
            }
            else if (type == "pitch")
            {
                rotXZ -= delta;

                // The floor applies only to pitch; rotY accumulates without limit.
                if (rotXZ < 0.8f) rotXZ = 0.8f;
            }
            
        }
    }
