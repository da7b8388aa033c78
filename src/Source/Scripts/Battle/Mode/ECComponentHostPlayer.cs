/*
 * Controls the locally steered ship on top of ECComponentPlayer. Awake finds main battery, torpedo
 * tube and secondary gun transforms by numbered child names, and Start pairs each main battery
 * with its fire laser indicator. Tick derives the camera yaw and the aim point Tposition from
 * whichever camera is active, then calls the base Tick. calculateAngTarget turns that camera state
 * into a hull-relative gun yaw and updates the laser and ready markers, using the delayUnReady and
 * gunlist entries selected by GunInfo.index. Destroylr sets a dead flag that stops the laser
 * updates, and the collision helpers predict where another ship crosses this ship's heading line.
 */
using System.Collections.Generic;
using UnityEngine;

public class ECComponentHostPlayer : ECComponentPlayer
{
    public Transform mainCameraTrans;
    private List<Vector3> points = new List<Vector3>();
    /// <summary>
    /// Set in onAwake, so it refers to the most recently awakened host player.
    /// </summary>
    public static ECComponentHostPlayer instance;
    private Vector3 dir = Vector3.zero;
    private LineRenderer lr;
    private ECComponentTorpedo componentTorpedo;
    private GameObject automoveGo;
    private ECAutoMoveLine automoveIndicator = null;
    /// <summary>
    /// Set only by Destroylr. Once true, SetFireLaserWidth does nothing and calculateAngTarget
    /// returns 0.
    /// </summary>
    private bool dead = false;

    private bool _lockGunRotate;
    /// <summary>
    /// Gun yaw relative to the hull, captured when lockGunRotate is assigned. It uses the same
    /// formula as the default result of calculateAngTarget.
    /// </summary>
    private float _lockedCamDir = 0f;
    /// <summary>
    /// Every assignment re-captures _lockedCamDir, including assigning false. Example: camera yaw
    /// 200 and hull yaw 30 give 200 - 30 - 90 = 80.
    /// </summary>
    public bool lockGunRotate
    {
        get { return _lockGunRotate; }
        set
        {
            _lockGunRotate = value;
            _lockedCamDir = _camEulerAngleY - this.transform.eulerAngles.y - 90;
        }
    }

    /// <summary>
    /// While locked, the getter returns the stored hull-relative angle instead of the camera yaw,
    /// but the setter still records the camera yaw. Unlocking therefore resumes from the latest
    /// camera value.
    /// </summary>
    public override float camEulerAngleY
    {
        get {
            if (_lockGunRotate)
                return _lockedCamDir;
            return _camEulerAngleY;
        }
        set {
            _camEulerAngleY = value;
        }
    }

    private void Awake()
    {

        // The model is expected under the first child. With no child, none of the setup below
        // runs, including onAwake.
        mTrans = transform.GetChild(0);
        if (mTrans == null)
        {
            return;
        }
        // Main batteries are searched under the hull node, while torpedo tubes and secondary guns
        // are searched across the whole model.
        Transform root = mTrans.GetChild(0).FindChild("hull");
        // The search stops at the first missing number, so numbering must be contiguous from 01.
        // Example: main_battery01 to 03 present and 04 missing gives turrentCount 3.
        for (int i = 1; i <= maxGunsCount; i++)
        {
            string key = string.Format("main_battery{0:d2}_root", i, i);
            GameObject c = ECUnityHelper.FindChildRecursively(root.gameObject, key);
            if (c)
            {
                // index is zero-based and is used later to pick this gun's delayUnReady and
                // gunlist entries.
                guns.Add(new ECComponentPlayer.GunInfo() { gun = c.gameObject, gunTrans = c.gameObject.transform, index = i - 1, destroy = false });
                turrentCount++;
                delayUnReady.Add(0);
            }
            else
            {
                break;
            }
        }
        // Torpedo mounts use the same contiguous numbering rule, also capped at maxGunsCount.
        for (int i = 1; i <= maxGunsCount; i++)
        {
            string key = string.Format("torpedo_tubes{0:d2}_root", i, i);
            GameObject c = ECUnityHelper.FindChildRecursively(mTrans.gameObject, key);
            if (c)
            {
                ECComponentPlayer.GunInfo gi = new ECComponentPlayer.GunInfo();
                bool work = true;
                {
                    gi.gun = c.gameObject;
                    gi.gunTrans = c.gameObject.transform;
                    GameObject tubesGO = ECUnityHelper.FindChild(c, "tube");
                    if (tubesGO)
                    {
                        // Counting down means the first barrel found is the highest-numbered one,
                        // and that number sets the array length. Example: barrel01 to barrel03
                        // give an array of 3. A gap in the numbers leaves a null slot.
                        for (int j = 5; j >= 1; j--)
                        {
                            GameObject t = ECUnityHelper.FindChild(tubesGO, string.Format("barrel{0:d2}", j, j));
                            if (t)
                            {
                                if (gi.tubes == null)
                                {
                                    gi.tubes = new GameObject[j];
                                }
                                gi.tubes[j - 1] = t;
                            }
                        }
                    }
                }
                // torpedos and torpedosWork grow together, one entry per mount, and every entry
                // added here is marked as working.
                torpedos.Add(gi);
                torpedosWork.Add(work);
            }
            else
            {
                break;
            }
        }

        // Secondary guns allow up to 99 numbered mounts and likewise stop at the first gap.
        for (int i = 1; i <= 99; i++)
        {
            string key = string.Format("secondary_armament{0:d2}_root", i, i);
            GameObject c = ECUnityHelper.FindChildRecursively(mTrans.gameObject, key);

            if (c)
            {
                secguns.Add(new ECComponentPlayer.GunInfo() { gun = c.gameObject, gunTrans = c.gameObject.transform, index = i - 1, destroy = false });
                // delayUnReady gets one slot per main battery followed by one per secondary gun,
                // in discovery order.
                delayUnReady.Add(0);
            }
            else
            {
                break;
            }
        }

        // Each instance takes the next value of a shared counter. The counter resets to 0 once it
        // passes 100, so handed-out values run from 0 to 100.
        actionInterval = s_ActionInterval++;
        if (s_ActionInterval > 100)
        {
            s_ActionInterval = 0;
        }

        onAwake();
    }

    protected override void onAwake()
    {
        automoveIndicator = null;
        instance = this;
        // componentTorpedo stays null on ships without torpedo mounts. The Pitch helpers check for
        // that; Tick's torpedo mode and GetFireTorpedoIndex do not.
        if (torpedos.Count > 0)
        {
            componentTorpedo = this.transform.gameObject.AddComponent<ECComponentTorpedo>();
        }
        // The path LineRenderer starts hidden with two vertices. DrawPath later resizes it to the
        // point count.
        lr = this.transform.gameObject.AddComponent<LineRenderer>();
        lr.SetWidth(0.05f, 0.05f);
        lr.SetVertexCount(2);
        lr.enabled = false;
        InitAutomoveIndicator();
    }

    /// <summary>
    /// Per-turret indicator parts: the laser beam, its normal and cooldown marks, and the
    /// destination marks at the beam's end.
    /// </summary>
    public struct TurrentLaserInfo
    {
        public GameObject normalMark, cooldownMark;
        public Transform laserTrans;
        public Transform destNormalTrans, destCooldownTrans;
    }

    /// <summary>
    /// One list per main battery, in turret order. Each list holds either zero or one entry, and
    /// calculateAngTarget reads element 0, so it relies on a fire_laserN existing for every turret.
    /// </summary>
    public List<List<TurrentLaserInfo>> gunlist = new List<List<TurrentLaserInfo>>();
    public void Start()
    {
        aimCameraTrans = MainCamera.aimingCamera.transform;
        mainCameraTrans = MainCamera.controledCamera.transform;

        for (int i = 0; i < turrentCount; i++)
        {//gun laser indicator && dest indicator
            List<TurrentLaserInfo> lasers = new List<TurrentLaserInfo>();
            {
                string name = string.Format("fire_laser{0}", i + 1);
                GameObject l = ECUnityHelper.FindChildRecursively(this.gameObject, name);
                // A turret without a matching fire_laser still gets an empty list, which keeps
                // gunlist indices aligned with gun indices.
                if (l != null)
                {
                    TurrentLaserInfo info = new TurrentLaserInfo();
                    info.laserTrans = l.transform;
                    l.transform.localEulerAngles = Vector3.zero;
                    info.cooldownMark = ECUnityHelper.FindChildRecursively(l.gameObject, "cooldown");
                    info.normalMark = ECUnityHelper.FindChildRecursively(l.gameObject, "normal");
                    info.destNormalTrans = ECUnityHelper.FindChildRecursively(l.gameObject, "dest_normal").transform;
                    info.destCooldownTrans = ECUnityHelper.FindChildRecursively(l.gameObject, "dest_cooldown").transform;
                    // Indicators start in the cooldown state. calculateAngTarget switches them
                    // once a gun is ready.
                    info.destCooldownTrans.gameObject.SetActive(true);
                    info.destNormalTrans.gameObject.SetActive(false);
                    info.cooldownMark.SetActive(true);
                    info.normalMark.SetActive(false);
                    lasers.Add(info);
                }
            }
            gunlist.Add(lasers);
        }
    }

    /// <summary>
    /// Stores the caller's list reference rather than a copy, so later changes to that list show up
    /// in points.
    /// </summary>
    public void DrawPath(List<UnityEngine.Vector3> points)
    {
        lr.SetVertexCount(points.Count);
        for (int i = 0; i < points.Count; i++)
            lr.SetPosition(i, points[i]);

        this.points = points;
    }

    /// <summary>
    /// Loading is asynchronous. automoveGo and automoveIndicator stay null until the callback runs,
    /// and AutoMove and SetLineRenderWidth use them without a check.
    /// </summary>
    private void InitAutomoveIndicator()
    {
        if (automoveIndicator == null)
        {
            System.Action<Object> onLoaded = (Object o) =>
            {
                GameObject asset = o as GameObject;
                automoveGo = (GameObject)Object.Instantiate(asset, new Vector3(0, 0, 0), Quaternion.identity);
                automoveIndicator = automoveGo.GetComponent<ECAutoMoveLine>();
            };
            AssetUtility.ResourceManager.AsyncLoadResourceAndCleanUp("effects/ingame/automoveindicator.prefab.u3dext", false, false, onLoaded);
        }
    }

    /// <summary>
    /// An x above 1000 hides the indicator instead of moving it. Example: AutoMove(2000, 0) only
    /// deactivates it. Otherwise only the end point is set here, and Tick keeps the start point on
    /// the ship.
    /// </summary>
    public void AutoMove(float x, float z)
    {
        if(x > 1000)
        {
            automoveGo.SetActive(false);
            return;
        }
        automoveGo.SetActive(true);
        Vector3 start = this.transform.localPosition;
        automoveIndicator.SetEnd(x, z);
    }

    public void SetLineRenderWidth(float w)
    {
        automoveIndicator.SetLineWidth(w);
        // The indicator is lifted by ten times the width, capped at 1. Example: w 0.05 gives 0.5,
        // and w 0.2 gives 1.
        float tmp = w * 10;
        if (tmp > 1)
            tmp = 1;
        automoveGo.transform.localPosition = new Vector3(0, tmp, 0);
    }

    /// <summary>
    /// Only the z scale follows w, and y stays at 0.003. The struct copy holds GameObject
    /// references, so scaling through it still changes the real marks.
    /// </summary>
    public void SetFireLaserWidth(float w)
    {
        if (dead) return;
        for (int i = 0; i < gunlist.Count; i++)
        {
            TurrentLaserInfo info = gunlist[i][0];
            info.cooldownMark.transform.localScale = new Vector3(1, 0.003f, w);
            gunlist[i][0].normalMark.transform.localScale = new Vector3(1, 0.003f, w);
        }
    }

    public void PitchTorpedo(float delta)
    {
        if (componentTorpedo != null)
            componentTorpedo.Pitch(delta);
    }
    public void ResetPitchTorpedo()
    {
        if (componentTorpedo != null)
            componentTorpedo.ResetPitch();
    }
    public void ResetPitchTorpedoToCamera()
    {
        if (componentTorpedo != null)
            componentTorpedo.ResetPitchToCamera();
    }
    public void PitchTorpedoToCamera()
    {
        if (componentTorpedo != null)
            componentTorpedo.PitchTorpedoToCamera(attrTorpedoRotateSpeed);
    }

    /// <summary>
    /// Turns one secondary gun toward ship and reports true when it aimed this frame. target works
    /// as a per-frame claim: once it is true, later calls skip the rotation step.
    /// </summary>
    protected bool secGunShoot(ref ECComponentPlayer.GunInfo gun, float rotSpeed, ref ECComponentPlayer ship, ref bool target)
    {
        bool ret = false;
        bool bLeft = true;
        //calaculate distance between this and ship
        Vector3 objPosition = ship.transform.position;
        Vector3 selfPosition = this.transform.position;

        float maxDist = gun.maxDist;
        // Squared range and horizontal squared distance are compared, which avoids a square root.
        // Example: maxDist 50 gives a limit of 2500.
        maxDist = maxDist * maxDist;
        if ((objPosition.x - selfPosition.x) * (objPosition.x - selfPosition.x)
            + (objPosition.z - selfPosition.z) * (objPosition.z - selfPosition.z) < maxDist)
        {
            if (GamePhisics.exp_WSPhysicsShipsVisible(objPosition.x, objPosition.z, selfPosition.x, selfPosition.z) == false)
            {
                return false;
            }
            float objAng = calAng(selfPosition, objPosition);

            float gunAngMin = gun.rotAngMin;
            float gunAngMax = gun.rotAngMax;
            Vector3 gunAngle = gun.gunTrans.localEulerAngles;
            float gunAng = gunAngle.y;
            bool invalidRotationDirRight = true;
            // The gun's rotation direction counts as valid unless its current yaw is closer to
            // invalidAngMin than to invalidAngMax.
            if (angDist(gunAng, gun.invalidAngMin) < angDist(gunAng, gun.invalidAngMax))
                invalidRotationDirRight = false;
            // The target must lie inside the gun's arc, measured from rotAngMin, before the gun is
            // marked or turned.
            if (angDist(objAng, gunAngMin) <= angDist(gunAngMax, gunAngMin))
            {
                ship.CanBehitted = true; //can be shoot, but not hit
                //rotate
                if (target == false)
                {
                    // The turn direction depends on whether the target lies further along the arc
                    // from rotAngMin than the gun's current yaw.
                    if (angDist(objAng, gunAngMin) > angDist(gunAng, gunAngMin))
                    {
                        bLeft = true;
                    }
                    else
                    {
                        bLeft = false;
                    }

                    float delta = angDist(gunAng, objAng);
                    // angDist values are treated as wrapped, so a gap within 4 degrees on either
                    // side of 0/360 counts as ready.
                    gun.ready = (delta <= 4 || delta > 356) && invalidRotationDirRight;

                    float newGunAngle = gunAng;
                    float rotAngle = rotSpeed * Time.deltaTime;

                    float targetAngle = angDist(objAng, gunAng);
                    // Within 1 degree, the gun snaps straight onto the target instead of stepping.
                    if (targetAngle <= 1 || targetAngle > 359)
                    {
                        newGunAngle = objAng;
                        gunAngle.y = newGunAngle;
                        gun.gunTrans.localEulerAngles = gunAngle;
                        target = true;
                        ship.isHitted = true;
                        ret = true;
                        return ret;
                    }

                    // Each frame turns the gun by at most rotSpeed times deltaTime, and overshoot
                    // is clamped to the target. Example: rotSpeed 30 and deltaTime 0.1 allow 3
                    // degrees, so a 2-degree gap snaps to the target.
                    if (bLeft == true)
                    {
                        if (rotAngle > targetAngle)
                        {
                            newGunAngle = objAng;
                        }
                        else
                        {
                            newGunAngle += rotAngle;
                        }
                    }
                    else
                    {
                        // When turning the other way, the remaining gap is 360 minus targetAngle.
                        if (rotAngle > (360 - targetAngle))
                        {
                            newGunAngle = objAng;
                        }
                        else
                        {
                            newGunAngle -= rotAngle;
                        }
                    }
                    gunAngle.y = newGunAngle;
                    gun.gunTrans.localEulerAngles = gunAngle;
                    target = true;
                    ship.isHitted = true;
                    ret = true;
                }
            }
        }
        return ret;
    }

    protected override void Tick()
    {
        if (automoveGo && automoveGo.activeSelf)
        {
            // The indicator's start point is kept one unit to the ship's right every tick, while
            // the end point set by AutoMove stays where it is.
            Vector3 start = this.transform.localPosition + this.transform.right;
            automoveIndicator.SetStart(start.x, start.z);
        }

        if (MainCamera.gameCamMode == 2)
        {
            if (ECGame.Instance.MainCamera.TorpedoMode)
            {
                // In torpedo mode, the camera yaw follows the torpedo component's aim angle, which
                // is given in radians and converted here, and no aim point is used.
                camEulerAngleY = this.transform.eulerAngles.y + 90 - componentTorpedo.TorpedoAngDst() * Mathf.Rad2Deg;
                Tposition = Vector3.zero;
            }
            else
            {
                if (MainCamera.aimingTarget)
                {
                    camEulerAngleY = MainCamera.aimingCamera.transform.eulerAngles.y;
                    float x = MainCamera.aimingCamera.transform.eulerAngles.x;
                    if (x > 0 && x < 180)
                    {
                        Vector3 position = MainCamera.aimingCamera.transform.localPosition;
                        // Projects the camera ray onto the plane y = 0. With pitch x degrees
                        // looking down, forward has y equal to -sin(x), so travelling height /
                        // sin(x) along it drops exactly the height. Example: height 10 and pitch
                        // 30 give 20 units.
                        Tposition = MainCamera.aimingCamera.transform.forward * (position.y / Mathf.Sin(x * Mathf.Deg2Rad));
                        Tposition += position;
                    }
                    else
                    {
                        // When the camera is level or looking up, the ray never reaches the
                        // ground, so a fixed upward point is used instead.
                        Tposition = Vector3.up;
                    }
                }
                else if (MainCamera.targetPlayer)
                {
                    Tposition = MainCamera.targetPlayer.transform.position;
                }
                else
                {
                    // Same ground projection as above, but with the HUD game camera's yaw and the
                    // current camera's pitch.
                    camEulerAngleY = HUDFollowTarget.gameCamera.gameObject.transform.eulerAngles.y;

                    float y = MainCamera.CurCam.transform.eulerAngles.x;
                    if (y > 0 && y < 180)
                    {
                        Vector3 position = MainCamera.CurCam.transform.localPosition;
                        Tposition = MainCamera.CurCam.transform.forward * (position.y / Mathf.Sin(y * Mathf.Deg2Rad));
                        Tposition += position;
                    }
                    else
                    {
                        Tposition = Vector3.up;
                    }
                }
            }
        }
        // The base tick runs after camEulerAngleY and Tposition are refreshed, so it sees this
        // frame's values.
        base.Tick();
    }

    /// <summary>
    /// Returns the gun yaw relative to the hull and updates the laser for that gun. Torpedoes,
    /// locked rotation and camera modes other than 2 all use the camera yaw minus hull yaw minus
    /// 90.
    /// </summary>
    protected override float calculateAngTarget(ref ECComponentPlayer.GunInfo gun, bool isTorpedo)
    {
        if (dead) return 0.0f;
        float gunAngRet = camEulerAngleY - this.transform.eulerAngles.y - 90;
        if (_lockGunRotate)
        {
            gunAngRet = _lockedCamDir;

            if (!isTorpedo)
            {
                // delayUnReady holds the ready display for two more calls after readiness drops.
                // Ready sets it to 3, then later calls count 2, then 1, and hiding starts at 0.
                bool readyfinal = gun.ready && gun.coolDown <= 0;
                if (readyfinal)
                    delayUnReady[gun.index] = 3;
                else
                    delayUnReady[gun.index]--;
                bool show_ready = readyfinal || delayUnReady[gun.index] > 0;
                gunlist[gun.index][0].destCooldownTrans.gameObject.SetActive(!show_ready);
                gunlist[gun.index][0].destNormalTrans.gameObject.SetActive(show_ready);
                gunlist[gun.index][0].cooldownMark.SetActive(!show_ready);
                gunlist[gun.index][0].normalMark.SetActive(show_ready);
                // Only the parent's yaw is kept, so the beam stays level however the turret
                // pitches.
                var ang = gunlist[gun.index][0].laserTrans.parent.eulerAngles;
                ang.x = 0; ang.z = 0;
                gunlist[gun.index][0].laserTrans.eulerAngles = ang;
            }
            return gunAngRet;
        }
        if (isTorpedo) return gunAngRet;

        if (MainCamera.gameCamMode != 2)
        {
            return gunAngRet;
        }

        if (gun.destroy == false)
        {
            float distmax = this.distmax;
            Vector3 point = Vector3.zero;
            Vector3 camPos = Vector3.zero;
            Vector3 camForward = Vector3.zero;
            // Aim point from the aiming camera: where its ray meets the ground, or distmax ahead
            // when it is not looking down.
            if (MainCamera.aimingCamera.gameObject.activeInHierarchy)
            {
                camPos = aimCameraTrans.localPosition;
                camForward = aimCameraTrans.forward;
                float l = distmax;
                if (camForward.y < -1e-6f)
                {
                    // Horizontal distance to where the ray hits y = 0. Example: height 15 with
                    // forward (0.8, -0.6, 0) gives 15 × 0.8 / 0.6 = 20.
                    l = camPos.y * Mathf.Sqrt(camForward.x * camForward.x + camForward.z * camForward.z) / Mathf.Abs(camForward.y);
                }
                camForward.y = 0;
                camForward.Normalize();
                camPos.y = 0;
                camPos += camForward * l;

                point = camPos;

            }
            else if (MainCamera.gameCamMode == 2 && !ECGame.Instance.MainCamera.TorpedoMode
                && !MainCamera.aimingTarget && !ECGame.Instance.MainCamera.MainAimingMode && MainCamera.targetPlayer)
            {
                point = MainCamera.targetPlayer.transform.position;
            }

            else
            {
                camPos = mainCameraTrans.localPosition;
                camForward = mainCameraTrans.forward;
                Vector3 camEuler = MainCamera.CurCam.transform.eulerAngles;
                float x = camEuler.x;

                float l = 0;
                if (camForward.y >= -1e-6f)
                {
                    l = distmax;
                }
                else
                {
                    l = camPos.y * Mathf.Sqrt(camForward.x * camForward.x + camForward.z * camForward.z) / Mathf.Abs(camForward.y);
                }
                camForward.y = 0;
                camForward.Normalize();
                camPos.y = 0;
                camPos += camForward * l;

                Vector3 delta = camPos - this.transform.localPosition;
                // An aim point within 10 units of the ship is replaced by a point 10 units ahead
                // along the camera's flattened forward.
                if (delta.magnitude > 10)
                {
                    point = camPos;
                }
                else
                {
                    point = this.transform.localPosition + camForward * 10;
                }
            }


            Vector3 v = (camPos - gun.gunTrans.position);
            v.y = 0;

            // Measured from the laser's parent, so the returned yaw and the beam length both start
            // at the turret's laser mount.
            Vector3 tmp = point - this.gunlist[gun.index][0].laserTrans.parent.transform.position;

            float dist = 0.0f;
            dist = tmp.magnitude;
            // Converts the world heading to a hull-relative yaw. Example: a target along +x gives
            // 360 minus hull yaw, and one along +z gives 270 minus hull yaw.
            gunAngRet = 360 - Mathf.Atan2(tmp.z, tmp.x) * 180.0f / Mathf.PI - this.transform.eulerAngles.y;

            bool readyfinal = gun.ready && gun.coolDown <= 0;
            if (readyfinal)
                delayUnReady[gun.index] = 3;
            else
                delayUnReady[gun.index]--;
            bool show_ready = readyfinal || delayUnReady[gun.index] > 0;

            gunlist[gun.index][0].destCooldownTrans.gameObject.SetActive(!show_ready);
            gunlist[gun.index][0].destNormalTrans.gameObject.SetActive(show_ready);

            gunlist[gun.index][0].cooldownMark.SetActive(!show_ready);
            gunlist[gun.index][0].normalMark.SetActive(show_ready);
            // A zero, NaN or too-long distance falls back to distmax, which also keeps the 1 /
            // dist scaling below finite.
            if (dist == 0 || float.IsNaN(dist) || dist > distmax)
                dist = distmax;
            gunlist[gun.index][0].laserTrans.localScale = new Vector3(dist, 1, 1);
            // The beam's x scale is the distance, so the end marks get the inverse scale to keep
            // their own size.
            gunlist[gun.index][0].destNormalTrans.localScale = new Vector3(1 / dist, 1, 1);
            gunlist[gun.index][0].destCooldownTrans.localScale = new Vector3(1 / dist, 1, 1);
            var ang = gunlist[gun.index][0].laserTrans.parent.eulerAngles;
            ang.x = 0; ang.z = 0;
            gunlist[gun.index][0].laserTrans.eulerAngles = ang;
        }
        else
        {
            // A destroyed gun only hides its laser and returns the yaw computed above.
            gunlist[gun.index][0].laserTrans.gameObject.SetActive(false);
        }
        return gunAngRet;
    }
    /// <summary>
    /// Returns the currently selected tube when it is both ready and cooled down, otherwise -1.
    /// </summary>
    protected override int GetFireTorpedoIndex()
    {
        int index = componentTorpedo.curSelIndex;
        GunInfo gun = torpedos[index];
        if (gun.ready)
        {
            if (torpedos[index].coolDown <= 0)
            {
                return index;
            }

        }
        return -1;
    }

    /// <summary>
    /// Puts the ship into the dead state: the path line is hidden, laser updates stop, and deltaPos
    /// and deltaDeg are cleared.
    /// </summary>
    public void Destroylr()
    {
        lr.enabled = false;
        dead = true;
        deltaPos = Vector3.zero;
        deltaDeg = 0;
    }

    /// <summary>
    /// Removes the components added in onAwake and the indicator instantiated by the asynchronous
    /// load.
    /// </summary>
    private void OnDestroy()
    {
        Object.Destroy(componentTorpedo);
        Object.Destroy(lr);
        Object.Destroy(automoveGo);
    }

    /// <summary>
    /// Heading unit vector from local yaw. Yaw 0 gives (1, 0, 0), and yaw 90 gives (0, 0, -1). The
    /// result is written into the shared dir field.
    /// </summary>
    private Vector3 Dir()
    {
        float rad = this.transform.localEulerAngles.y * Mathf.Deg2Rad;
        dir.x = Mathf.Cos(rad);
        dir.z = -Mathf.Sin(rad);
        return dir;
    }

    //return 0        current
    //       1        not current
    //       2        can attack
    //       3        parallel (no attack)
    public int TestCollisionWarning(Vector3 pos, Vector3 dir, float v)
    {
        // Predicts the moment the other ship, at pos moving along dir at speed v, lies on this
        // ship's heading line. It then compares both predicted positions at that moment.
        Vector3 playerDir = Dir();
        float playerV = speed;
        Vector3 playerPos = this.transform.position;
        float playerW = attrWidth * 2;

        // b1 and b2 are the z and x components of the other ship's velocity relative to this ship.
        // a1 and a3 are its current z and x offsets.
        float b1 = v * dir.z - playerV * playerDir.z;
        float a1 = pos.z - playerPos.z;
        float a2 = playerDir.z;
        float b2 = v * dir.x - playerV * playerDir.x;
        float a3 = pos.x - playerPos.x;
        float a4 = playerDir.x;
        // Zero when the relative velocity runs parallel to this ship's heading, so the offset
        // never crosses the heading line.
        float div = a2 * b2 - a4 * b1;
        if (div != 0.0f)
        {
            // Solves for the time when the cross product of the relative offset with the heading
            // becomes zero, that is, when the offset lies along the heading line.
            float t = (a1 * a4 - a3 * a2) / div;
            if (t <= 0)
                return 1; //collision has passed
                          //AI position
            Vector3 p1 = pos + dir * (t * v);
            //player position
            Vector3 p2 = playerPos + playerDir * (t * playerV);
            // playerW is twice attrWidth, so the threshold equals attrWidth squared. Example:
            // attrWidth 3 gives 9.
            if ((p1 - p2).magnitude < playerW * playerW / 4)
                return 0;
            return 2;
        }
        else
            return 3; //parallel

    }

    //alarm level by distance  
    public int AlarmLevel(Vector3 goPos, Vector3 goDir, float v, float alarmMaxDistance)
    {
        //distance between this ship and goShip
        Vector3 distVec = this.transform.position - goPos;
        // Horizontal squared distance compared with the squared alarm range. Example: range 100
        // gives 10000, and a ship 80 away gives 6400, so the test proceeds.
        float dist = distVec.x * distVec.x + distVec.z * distVec.z;
        float alarmmax2 = alarmMaxDistance * alarmMaxDistance;
        float delta = dist - alarmmax2;
        if (delta > 0)
            return 0;
        // Maps the collision test to alarm levels. A predicted collision gives 11 and a crossing
        // gives 2. A crossing already passed, or parallel motion, gives 1.
        int testResult = TestCollisionWarning(goPos, goDir, v);
        if (testResult == 0)
            return 11;
        if (testResult == 2)
            return 2;
        else
            return 1;
    }
}
