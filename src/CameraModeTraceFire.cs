/*
 * Follows the object in MainCamera.targetTrace from five units behind its heading, orbiting it by
 * user yaw and pitch offsets and keeping at least 0.4 units of height. Once the target is null,
 * its parent is inactive or istrace is false, the camera stops following. A tShow countdown (2
 * seconds after Tween) then runs down, after which MainCamera is asked to return to orgMode.
 * Manual input only changes the offsets, which take effect the next time the target moves.
 */
using UnityEngine;

internal class CameraModeTraceFire : CameraMode
    {
        Vector3 lastPos;
        float rotY;
        float rotXZ = 10;
        float dist2Camera = 5;
        float camY = 2;
        float tShow;

        /// <summary>
        /// Once cleared, Update treats the target as gone until Init sets the flag again.
        /// </summary>
        public bool istrace = true;

        public CameraModeTraceFire()
        {
            mode = CameraModeType.TRACE_FIRE;
        }

        public override void Init()
        {
            istrace = true;
            target = MainCamera.targetTrace; //被跟踪物体

        }
        public override void TweenTo(CameraMode dst)
        {
            // Only a NORMAL destination is tweened; other destinations are switched to without a
            // tween.
            if (dst.mode==CameraModeType.NORMAL)
            {
                dst.Tween();
            }
        }
        public override void Tween()
        {
            // Resets the orbit offsets and the 2-second grace timer, and restores the default near
            // plane.
            rotY = 0;
            rotXZ = 10;
            tShow = 2;
            CurCam.nearClipPlane = MainCamera.nearClipPlaneDefault;
        }
        public override bool Update()
        {
            base.Update();
            if (target==null || target.transform.parent.gameObject.activeSelf==false || !istrace)
            {
                //目标不存在或目标隐身
                istrace = false;
                // Counts down by frame time. Once below zero, ChangeMode back to orgMode is
                // requested on each such frame.
                tShow -= Time.deltaTime;
                if (tShow<0)
                {
                    ECGame.Instance.MainCamera.ChangeMode(orgMode, 0);
                }
                return true;
            }
            Vector3 p = target.transform.position;

            // Skips placement while the target is still, so yaw and pitch changes show only once
            // it moves again.
            if (p == lastPos)
            {
                return true;
            }

            float degY = target.transform.eulerAngles.y;
            // Unit vector along the target's yaw in the XZ plane: yaw 90 gives (1, 0, 0), which
            // places the camera 5 units toward -x.
            Vector3 delta = new Vector3(Mathf.Sin(degY / 180 * Mathf.PI), 0, Mathf.Cos(degY / 180 * Mathf.PI));

            Vector3 pos = p - delta * dist2Camera;
            CurCam.transform.localPosition = pos;
            CurCam.transform.LookAt(target.transform);
            // Yaw orbits around world up first. Pitch then orbits around the camera's own right
            // axis, so it acts on the already yawed view.
            CurCam.transform.RotateAround(p, Vector3.up, rotY); //绕Y轴旋转
            CurCam.transform.RotateAround(p, CurCam.transform.right, rotXZ); //绕X轴旋转
            Vector3 delPos = CurCam.transform.position;
            // Lifts the camera back to y 0.4 in world space whenever the orbit takes it lower.
            if (delPos.y<0.4f)
            {
                delPos.y = 0.4f;
                CurCam.transform.position = delPos;
            }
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
            }
        }
    }
