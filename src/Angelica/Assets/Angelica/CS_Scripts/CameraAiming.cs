/*
 * Drives an aiming camera around the target player. Each tick places MainCamera.aimingCamera on
 * the host's side of the target, tDist away horizontally, where tDist grows with the logarithm of
 * their separation. It raises the camera by dirAngTan times tDist, looks at the target, then
 * shifts it by a player-adjusted offset. Init must run while both Host and targetPlayer exist,
 * since it reads both. It seeds the offset and the last host-to-target direction.
 * ManualAdjustCamera moves the offset within limits that the dirAngTan setter derives from
 * distance. The final distance also sets the host's laser width.
 */
using UnityEngine;

public class CameraAiming {
    private MainCamera mc;

    /// <summary>
    /// Tangent of the camera's elevation. It is capped at 1, so the rise never exceeds the
    /// horizontal distance.
    /// </summary>
    private float _dirAngTan;
    /// <summary>
    /// Player-controlled shift along the camera's right (x) and up (y) vectors, applied after
    /// positioning.
    /// </summary>
    private Vector2 aimingOffset = new Vector2();

    private float aimingXMax = 15.0f;
    private float aimingYMax = 10.0f;
    private float aimingDist = 12.0f;

    private Vector2 lastHost2Target = new Vector2();

    public CameraAiming(MainCamera mc)
    {
        this.mc = mc;
    }

	public float dirAngTan {
		// Besides storing the tangent, it zeroes the offset and, when a target exists, rescales
		// the limits. tDist 6 gives limits of 4 sideways and 2 vertically.
		set {
			_dirAngTan = value;
			if(_dirAngTan > 1.0f)
				_dirAngTan = 1.0f;

			aimingOffset.x = 0.0f;
			aimingOffset.y = 0.0f;

			GameObject host = MainCamera.targetPlayer;

			if(host != null) {
				Vector3 in_pos = host.transform.localPosition;
				Vector3 h2t = MainCamera.Host.transform.localPosition - host.transform.localPosition;
				h2t.y = 0.0f;

				float tDist = aimingDist2CamDist(h2t.magnitude);

				aimingXMax = tDist / 1.5f;
				aimingYMax = tDist / 3.0f;
			}
		}
	}

    private float aimingDist2CamDist(float v)
    {
        float aimScale = MainCamera.aimingCameraDistScale;
        if (aimScale > 4.0f || aimScale < 0.5f)
        {
            aimScale = 2.0f;
        }
        return aimScale * Mathf.Log(v + 1.0f);
    }

    public void Init(float ang, float aimingHeight) {
		// The setter zeroes aimingOffset, so it must run before the height is restored below.
		dirAngTan = ang;

        aimingOffset.x = 0.0f;
        aimingOffset.y = aimingHeight;


        GameObject host = MainCamera.Host;
        Vector3 in_pos = MainCamera.targetPlayer.transform.localPosition;

        Vector3 h2t = host.transform.localPosition - in_pos;
        h2t.y = 0.0f;
        // Only the horizontal direction is kept, stored as x and z, for comparison in tick.
        h2t.Normalize();

        lastHost2Target.x = h2t.x;
        lastHost2Target.y = h2t.z;
    }	

    public bool Update()
    {
		return false;
    }

    public void tick(float dt)
    {
        GameObject host = MainCamera.targetPlayer;
        if (host != null)
        {
            GameObject myHost = MainCamera.Host;
            Camera distCam = MainCamera.aimingCamera;
            Vector3 in_pos = host.transform.localPosition;

            Vector3 h2t = myHost.transform.localPosition - host.transform.localPosition;
            h2t.y = 0.0f;
            float tDist = aimingDist2CamDist(h2t.magnitude);
            h2t.Normalize();

            if (MainCamera.gameCamMode == 2)
            {
                // The 2D cross product of the old and new directions is the sine of the turn,
                // close to the angle in radians for small turns. It is applied as yaw in degrees,
                // and the stored direction updates only when there was a turn.
                float crsHost2Target = lastHost2Target.x * h2t.z - lastHost2Target.y * h2t.x;
                if (Mathf.Abs(crsHost2Target) > 0.0f) {
                    ECGame.Instance.MainCamera.doManualAdjustCamera("yaw", crsHost2Target * Mathf.Rad2Deg, Vector2.zero, Vector2.zero);
                    lastHost2Target.x = h2t.x;
                    lastHost2Target.y = h2t.z;
                }
            }

            // Horizontal offset of length tDist, then a height of dirAngTan times tDist. tDist 6
            // with tangent 0.5 puts the camera 3 units up.
            h2t *= tDist;

			h2t.y = _dirAngTan * tDist;
                
          
            distCam.transform.localPosition = in_pos + h2t;
            distCam.transform.LookAt(in_pos);

            Vector3 camPos = distCam.transform.localPosition;


            camPos += aimingOffset.x * distCam.transform.right;

            // Non-negative offsets just lift the camera along its up vector.
            if (aimingOffset.y >= 0.0f)
            {
                camPos += aimingOffset.y * distCam.transform.up;
                distCam.transform.localPosition = camPos;
            }
            else
            {
                // Negative offsets intersect the ray through the bottom-center of the view with
                // the plane y = 0. Its viewport depth gives maxDistSqr, the lowest lift allowed.
                Ray camRayInEyeCenter = distCam.ViewportPointToRay(new Vector3(0.5f, 0.0f, 0.0f));
                Vector3 camCenterLowPos = camRayInEyeCenter.origin - camRayInEyeCenter.direction * camRayInEyeCenter.origin.y / camRayInEyeCenter.direction.y;
                Vector3 in_pv = distCam.WorldToViewportPoint(camCenterLowPos);


                float camDist = distCam.transform.localPosition.y / distCam.transform.up.y;
                float maxDistSqr = ((camDist * (0.2f - in_pv.z) / in_pv.z) / 2.0f);


                if (aimingOffset.y > maxDistSqr)
                {
                    camPos += aimingOffset.y * distCam.transform.up;
                    distCam.transform.localPosition = camPos;
                }
                else
                {
                    camPos += maxDistSqr * distCam.transform.up;
                    distCam.transform.localPosition = camPos;

                    // needDownPitch is zero or negative, so the X rotation is positive and tilts
                    // the view down. An excess of -0.4 becomes a 2 degree rotation.
                    float needDownPitch = aimingOffset.y - maxDistSqr;
                    distCam.transform.Rotate(new Vector3(-needDownPitch * 5.0f, 0.0f, 0.0f), Space.Self);
                }
            }

            ECComponentHostPlayer lp = myHost.GetComponent<ECComponentHostPlayer>();
            if (lp)
            {
                float dist = (in_pos - distCam.transform.localPosition).magnitude;
                // Laser width grows with camera-to-target distance at 1/800 per unit.
                lp.SetFireLaserWidth(dist / 800.0f);
            }
        }
    }

    public void ManualAdjustCamera(string type, float delta)
    {
        // Yaw subtracts and pitch adds delta times a coefficient over 15, clamped to ±aimingXMax
        // or ±aimingYMax. With delta 30 and coefficient 1 the offset moves by 2. Other type
        // strings are ignored.
        if (type == "yaw")
        {
            aimingOffset.x -= delta * MainCamera.aimingCameraMoveCoeffX / 15.0f;
            if (aimingOffset.x > aimingXMax)
            {
                aimingOffset.x = aimingXMax;
            }
            else if (aimingOffset.x < -aimingXMax)
            {
                aimingOffset.x = -aimingXMax;
            }
        }
        else if (type == "pitch")
        {
            aimingOffset.y += delta * MainCamera.aimingCameraMoveCoeffZ / 15.0f;
            if (aimingOffset.y > aimingYMax)
            {
                aimingOffset.y = aimingYMax;
            }
            else if (aimingOffset.y < -aimingYMax)
            {
                aimingOffset.y = -aimingYMax;
            }
        }
    }
}
