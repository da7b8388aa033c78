/*
 * Drives an overhead camera that looks straight down (pitch 90) from height deltaY above the point
 * (deltaX, deltaZ), and pans, zooms and clamps it on manual input. Tween sets the end pose for the
 * base tween. When the previous mode was PLANE, that pose comes from the current camera; otherwise
 * it comes from the host's position. ManualAdjustCamera, ChangePos and SetCameraPos all rewrite
 * the same deltaX/Y/Z fields, so each pan or zoom starts from whichever of them ran last. A click
 * casts a ray onto the y = 0 plane and passes the hit x and z to the Lua global OnClickGround.
 */
using UnityEngine;

internal class CameraModeTopView : CameraMode
    {
        private float deltaX;
        private float deltaZ;

        private ECComponentHostPlayer hostplayer;
        /// <summary>
        /// Camera height. Zoom keeps it within 12 to 100, but ChangePos and SetCameraPos store any
        /// value. Line and laser widths are derived from it.
        /// </summary>
        private float deltaY = 30;
        /// <summary>
        /// Half-extent of the pan range on x and z, before ManualAdjustCamera subtracts a view
        /// margin from it.
        /// </summary>
        private float mapSize = 520;

        public CameraModeTopView()
        {
            mode = CameraModeType.TOPVIEW;
        }

        public override void TweenTo(CameraMode dst)
        {
            // When there is no host, or the host lacks the player component, nothing is restored
            // and dst is not tweened.
            if (Host == null) return;
            hostplayer = Host.GetComponent<ECComponentHostPlayer>();
            if (hostplayer == null) {
                return;
            }

            hostplayer.SetLineRenderWidth(0.02f);

            // Returning to NORMAL restores the default near plane and a far plane of 800,
            // replacing the 2 and 200 that Update sets.
            if (dst.mode == CameraModeType.NORMAL) {
                CurCam.nearClipPlane = MainCamera.nearClipPlaneDefault;
                CurCam.farClipPlane = 800;

                // torpedoMode is cleared only while dst.Tween runs, so that tween behaves as if
                // torpedo mode were off; the saved flag is put back afterwards.
                bool bTorpedoMode = false;
                if (dst.mode == CameraModeType.NORMAL) {
                    bTorpedoMode = ((CameraModeNormal)dst).torpedoMode;

                    ((CameraModeNormal)dst).torpedoMode = false;
                }

                dst.Tween();

                if (dst.mode == CameraModeType.NORMAL) {
                    ((CameraModeNormal)dst).torpedoMode = bTorpedoMode;
                }
            }
            else if (dst.mode == CameraModeType.PLANE)
            {
                // A PLANE destination is tweened without clip-plane changes. Any other destination
                // is not tweened at all.
                dst.Tween();
            }
        }

        public override void Tween()
        {
            // orgMode is written by the source mode's TweenTo, as CameraPlane does. Coming from
            // PLANE, the pose keeps the camera's current x and z; otherwise the camera centres
            // over the host.
            if (orgMode == (int)CameraModeType.PLANE)
            {
                deltaX = CurCam.transform.localPosition.x;
                deltaZ = CurCam.transform.localPosition.z;
                tweenPosEnd.Set(deltaX, deltaY, deltaZ);
                tweenAngEnd.Set(90, 0, 0);
                tweenFovEnd = CurCam.fieldOfView;
            }
            else
            {
                hostplayer = Host.GetComponent<ECComponentHostPlayer>();
                // Widths follow height: at deltaY 30 the line width is 0.1 and the laser width is
                // 0.2.
                hostplayer.SetLineRenderWidth(deltaY / 300);
                hostplayer.SetFireLaserWidth(deltaY / 150);
                Vector3 pos = Host.transform.localPosition;
                deltaX = pos.x;
                deltaZ = pos.z;
                tweenPosEnd.Set(deltaX, deltaY, deltaZ);
                tweenAngEnd.Set(90, 0, 0);
                tweenFovEnd = CurCam.fieldOfView;
            }
            base.Tween();
        }

        public override bool Update()
        {
            base.Update();

            // Planes change only after the tween ends, and only while the near plane is below 1.
            // Once it is set to 2, the check stops this from repeating every frame.
            if (!tweening&&CurCam.nearClipPlane < 1.0f) {
                CurCam.nearClipPlane = 2;
                CurCam.farClipPlane = 200;
            }

            return false;
        }

        /// <summary>
        /// Animates to the given point through the base tween, whereas SetCameraPos jumps there at
        /// once. Both replace deltaY with y and skip the zoom clamp.
        /// </summary>
        public void ChangePos(float x, float y, float z)
        {
            deltaX = x;
            deltaY = y;
            deltaZ = z;

            tweenPosEnd.Set(x, y, z);
            tweenAngEnd.Set(90, 0, 0);
            tweenFovEnd = CurCam.fieldOfView;
            base.Tween();
        }

        public void SetCameraPos(float x, float y, float z) {
            deltaX = x;
            deltaY = y;
            deltaZ = z;

            Vector3 topPos = new Vector3(deltaX, deltaY, deltaZ);
            CurCam.transform.localPosition = topPos;
        }

        public override void ManualAdjustCamera(string type, float delta, Vector2 p1, Vector2 p2)
        {
            if (type == "yaw")
            {
                Matrix4x4 m = CurCam.projectionMatrix;
                // The margin shrinks the pan range as the camera rises. With deltaY 30 and m11
                // about 1.732 (a 60 degree field of view), limitd = 520 - 25.98 = 494.02.
                float limitd = mapSize - deltaY * m.m11 / 2;

                // Pan speed scales with height: delta 4 at deltaY 30 moves x by 1.
                deltaX += delta * deltaY / 120;
                if (deltaX > limitd)
                    deltaX = limitd;
                else if (deltaX < -limitd)
                    deltaX = -limitd;

                Vector3 topPos = new Vector3(deltaX, deltaY, deltaZ);
                CurCam.transform.localPosition = topPos;
            }
            else if (type == "pitch")
            {
                Matrix4x4 m = CurCam.projectionMatrix;
                float limitd = mapSize - deltaY * m.m00 / 2;

                // Pitch moves z against the sign of delta and at twice yaw's rate: delta 2 at
                // deltaY 30 moves z by -1.
                deltaZ -= delta * deltaY / 60;
                if (deltaZ > limitd)
                    deltaZ = limitd;
                else if (deltaZ < -limitd)
                    deltaZ = -limitd;

                Vector3 topPos = new Vector3(deltaX, deltaY, deltaZ);
                CurCam.transform.localPosition = topPos;
            }
            else if (type == "zoom")
            {
                // A negative delta raises the camera and a positive one lowers it. Delta -8
                // multiplies deltaY by 1.5 (30 to 45), capped at 100. Delta 8 divides it by 1.5
                // (30 to 20), floored at 12.
                if (delta < 0)
                {
                    deltaY *= (1 - delta / 16);
                    if (deltaY > 100)
                        deltaY = 100;
                }
                else
                {
                    deltaY /= (1 + delta / 16);
                    if (deltaY < 12)
                        deltaY = 12;
                }
                Vector3 topPos = new Vector3(deltaX, deltaY, deltaZ);
                CurCam.transform.localPosition = topPos;
                // Widths are refreshed after each zoom so they stay in proportion to the new
                // height.
                hostplayer = Host.GetComponent<ECComponentHostPlayer>();
                hostplayer.SetLineRenderWidth(deltaY / 300);
                hostplayer.SetFireLaserWidth(deltaY / 150);
            }
            else if (type == "click") {
                hostplayer = Host.GetComponent<ECComponentHostPlayer>();
                hostplayer.SetLineRenderWidth(deltaY / 300);

                // Ray through the touch point p1 in screen pixels; p2 is not used here.
                Ray ray = CurCam.ScreenPointToRay(new Vector3(p1.x, p1.y, 0));

                // Distance along the ray at which y reaches 0: origin y 30 with direction y -0.5
                // gives dist 60.
                float dist = -ray.origin.y / ray.direction.y;

                float x = ray.origin.x + dist * ray.direction.x;
                float z = ray.origin.z + dist * ray.direction.z;

                // Calls the Lua global OnClickGround with the ground x and z as its two arguments.
                LuaInterface.LuaDLL.lua_getglobal(wLua.L.L, "OnClickGround");
                LuaInterface.LuaDLL.lua_pushnumber(wLua.L.L, x);
                LuaInterface.LuaDLL.lua_pushnumber(wLua.L.L, z);
                wLua.L.Call(2);
            }
        }
    }
