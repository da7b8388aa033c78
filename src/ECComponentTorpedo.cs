/*
 * Builds and redraws a flat mesh under the host ship each frame while the camera's torpedo mode is
 * on, showing torpedo firing arcs and the current aim wedges. BuildData runs on enable and
 * whenever taf changes. It finds the tube objects, splits them by side, sorts them by host-local
 * x, and precomputes arc points on circles of radius r1 and r2 plus dashed edge lines. Update then
 * clears the shared vertex, UV and triangle lists and appends the back, front and middle sectors
 * of both sides, the selected aim wedge and the target intercept wedge. It copies the result into
 * the mesh, where U picks a column of the material per element. Aiming state lives in fireDelta
 * and angTarget, changed through Pitch and the reset methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ECComponentTorpedo : MonoBehaviour
{
    /// <summary>
    /// Shared per-frame buffers. Every Build* method appends here and offsets its triangle indices
    /// by the vertex count it finds on entry. Unity requires the uv array to match the vertex
    /// count, so listUV must end each frame with exactly one entry per vertex.
    /// </summary>
    private List<Vector3> listVertice = new List<Vector3>();
    private List<Vector2> listUV = new List<Vector2>();
    private List<int> listTriangle = new List<int>();

    //扇形圆弧角度
    private float vOfDegree = 5; 

    //小圆半径
    private float r1 = 2f;
    //大圆半径
    private float r2 = 5 + 3;
    //外圈圆半径
    private float r3 = 8 + 16;

    //线宽
    private float lineWidth = 0.01f;
    //扇形区域高度
    private float planeHeight = 0.05f;
    //靠近舰艇的透明度
    private float alphaNearest = 0.3f;
    //远离舰艇的透明度
    private float alphaFar;

    //左舷鱼雷射击角度（行进方向双侧均为包含0°的角度）
    private float angleLeftBow = 20f;
    /// <summary>
    /// The four sector angles are only starting values. BuildData overwrites them from the first
    /// and last sorted tube on each side, and the middle sectors sweep between them.
    /// </summary>
    private float angleLeftStern = 60f;

    //右舷鱼雷射击角度
    private float angleRightBow = 60f;
    private float angleRightStern = 20f;

    #region 其他数据结构
    //鱼雷位置信息（相对于舰船的本地x坐标）
    private List<float> torpedosPosLeft = new List<float>();
    /// <summary>
    /// After BuildData these lists hold each tube's host-local x on that side, sorted largest
    /// first. They stay parallel to leftTorpedosIndex and rightTorpedosIndex, which hold the
    /// matching index into hostComponent.torpedos; a tube of type 3 appears on both sides.
    /// </summary>
    private List<float> torpedosPosRight = new List<float>();
    #endregion

    #region Mesh data   
    //扇形中右舷发射点对应的由内（半径为r1）及外圆环（半径为r2）部分弧线上的对应坐标点。按照左下点、左上点、右下点、右上点排列
    /* 示例
     （index）<==============
     1  m_r1  m_r2  (size - 1)
     0  m_r1  m_r2  (size - 2)
      
     */
    private Vector3[] pInArcR1Left;
    /// <summary>
    /// Each arc array holds two points per sorted tube. Entry 2i lies on the tube's angle2 bound
    /// (90+angle2+taf degrees on the left, -90-angle2-taf on the right) and entry 2i+1 on its
    /// angle1 bound, each cut on the r1 or r2 circle around that side's sector center.
    /// </summary>
    private Vector3[] pInArcR2Left;
    /// <summary>
    /// Interpolated r1 arc points, three per slot and (n-1)*2*3 in all. Slot k covers the arc
    /// between entries k and k+2 of the r1 array, so even slots join the angle2 bounds of
    /// neighbouring tubes and odd slots join their angle1 bounds.
    /// </summary>
    private Vector3[] pInArcR1LeftInter;
    private Vector3[] pInArcR1Right;
    private Vector3[] pInArcR2Right;
    private Vector3[] pInArcR1RightInter;

    //反转相关数据，方便调用
    private List<int> leftTorpedosIndex = new List<int>();
    private List<int> rightTorpedosIndex = new List<int>(); 
    #endregion

    //鱼雷发射中心位置
    private Vector3 sectorCenterLeft = new Vector3(0, 0.01f, 0);
    /// <summary>
    /// BuildData replaces both centers. Here x is the midpoint of that side's tube span and y is
    /// planeHeight. z is half the span divided by tan of the stern angle, negative on the left and
    /// positive on the right.
    /// </summary>
    private Vector3 sectorCenterRight = new Vector3(0, 0.01f, 0);

    /// <summary>
    /// Dashed edge strips prepared by BuildData, four vertices per dash. Line1 starts at the first
    /// tube's r1 crossing along its angle1 ray, and Line2 at the last tube's crossing along its
    /// angle2 ray.
    /// </summary>
    private List<Vector3> listArcLeftLine1 = new List<Vector3>();
    private List<Vector3> listArcLeftLine2 = new List<Vector3>();
    private List<Vector3> listArcRightLine1 = new List<Vector3>();
    private List<Vector3> listArcRightLine2 = new List<Vector3>();

    /// <summary>
    /// Created in Awake; Update rewrites the filter's mesh every enabled frame.
    /// </summary>
    MeshFilter mf;
    MeshRenderer mr;

    /// <summary>
    /// Degrees. UpdateTorpedoAngleOffset eases it toward hostComponent.attrTorpedoAngleOffset at
    /// tafTweenSpeed, and every change triggers a full BuildData.
    /// </summary>
    float taf = 0;          //Calibrate the torpedo firing direction. x degree offset starboard.
    float tafTweenSpeed = 20;//上述校正的Tween速度 度/ 秒

    /// <summary>
    /// Stays false until the first enabled Update runs Init. It is cleared whenever torpedo mode
    /// turns off, so the geometry is rebuilt on the next enable.
    /// </summary>
    private bool init = false;
    GameObject _hostPlayer = null;
    /// <summary>
    /// Lazily finds the object named HostPlayer and, as a side effect, caches its ECComponentPlayer
    /// in hostComponent. The setter stores only the object, so hostComponent is filled only through
    /// the lookup path.
    /// </summary>
    public GameObject Host
    {
        get
        {
            if (_hostPlayer == null)
            {
                _hostPlayer = GameObject.Find("HostPlayer");
                // The bool conversion is Unity's existence test, false for a missing or destroyed
                // object.
                if ((bool)_hostPlayer)
                {
                    hostComponent = _hostPlayer.GetComponent<ECComponentPlayer>();
                }
            }
            return _hostPlayer;
        }

        set
        {
            this._hostPlayer = value;
        }
    }
    ECComponentPlayer hostComponent;

    /// <summary>
    /// Selects how TorpedoAngDst combines angles: 0 adds angTarget to fireDelta, and any other
    /// value uses fireDelta alone.
    /// </summary>
    public int t_Mode = 1; // 鱼雷发射模式 0 锁定 1 瞄准
    private Vector3 fireTarget = new Vector3();

    /// <summary>
    /// Time.time of the last BuildTarget pass. Zero means no pass yet, in which case BuildTarget
    /// only records the time.
    /// </summary>
    private float lastTime = 0;

    /// <summary>
    /// Seeds taf directly with the host's current offset, so UpdateTorpedoAngleOffset finds nothing
    /// to ease on the first frame, then builds all geometry. It needs hostComponent, which Update
    /// has set by reading Host first.
    /// </summary>
    void Init()
    {
        taf = hostComponent.attrTorpedoAngleOffset;
        BuildData();
    }
    
    /// <summary>
    /// 根据射界分成两部分
    /// </summary>
    void BuildData()
    {
        // All four lists are rebuilt from scratch, so calling this again after taf changes does
        // not accumulate tubes.
        torpedosPosLeft.Clear();
        torpedosPosRight.Clear();
        leftTorpedosIndex.Clear();
        rightTorpedosIndex.Clear();

        Transform modelRoot = transform.GetChild(0);
        // Probes tube roots numbered 01 to 19 by name under this object's first child, e.g. i = 3
        // looks for "torpedo_tubes03_root". The search stops at the first missing number, so later
        // tubes are found only if numbering has no gaps. Tube i maps to hostComponent.torpedos[i -
        // 1].
        for (int i = 1; i < 20; ++i)
        {
            string rootObjName = string.Format("torpedo_tubes{0:d2}_root", i, i);
            GameObject root_L0 = ECUnityHelper.FindChildRecursively(modelRoot.gameObject, rootObjName);
            if (root_L0)
            {
                ECComponentPlayer.GunInfo gl = hostComponent.torpedos[i - 1];
                // Only the tube's x in the host's local frame is kept; it places the tube along
                // the hull.
                var worldtolocal = Host.transform.worldToLocalMatrix;
                var v = worldtolocal.MultiplyPoint3x4(root_L0.transform.position);
                // topedoType 1 puts the tube on the left list, 2 on the right and 3 on both; any
                // other value leaves it out.
                if (gl.topedoType == 1 || gl.topedoType == 3)
                {
                    torpedosPosLeft.Add(v.x);
                    leftTorpedosIndex.Add(i - 1);
                }
                if (gl.topedoType == 2 || gl.topedoType == 3)
                {
                    torpedosPosRight.Add(v.x);
                    rightTorpedosIndex.Add(i - 1);
                }
            }
            else
                break;
        }

        // With either side empty nothing further is built and the arc arrays keep their previous
        // contents; Update then hides the renderer.
        if (torpedosPosLeft.Count == 0 || torpedosPosRight.Count == 0)
            return;

        //按位置从大到小排序
        for (int i = 0; i < torpedosPosLeft.Count; ++i)
        {
            // Exchange sort, descending by x. Each swap also moves the matching torpedos index, so
            // position 0 ends as the tube with the largest x. Example: x = [-1, 3, 1] becomes [3,
            // 1, -1].
            for (int j = i + 1; j < torpedosPosLeft.Count; ++j)
            {
                if (torpedosPosLeft[j] > torpedosPosLeft[i])
                {
                    //index
                    int tmpIndex = leftTorpedosIndex[j];
                    leftTorpedosIndex[j] = leftTorpedosIndex[i];
                    leftTorpedosIndex[i] = tmpIndex;
                    //posLeft
                    float tmpF = torpedosPosLeft[j];
                    torpedosPosLeft[j] = torpedosPosLeft[i];
                    torpedosPosLeft[i] = tmpF;
                }
            }
        }
        // The bow angle comes from the largest-x tube's topedofireAngle1 and the stern angle from
        // the smallest-x tube's topedofireAngle2.
        float minLeftOffset = torpedosPosLeft[torpedosPosLeft.Count - 1];
        float maxLeftOffset = torpedosPosLeft[0];
        angleLeftBow = hostComponent.torpedos[leftTorpedosIndex[0]].topedofireAngle1;
        angleLeftStern = hostComponent.torpedos[leftTorpedosIndex[leftTorpedosIndex.Count - 1]].topedofireAngle2;

        for (int i = 0; i < torpedosPosRight.Count; ++i)
        {
            for (int j = i + 1; j < torpedosPosRight.Count; ++j)
            {
                if (torpedosPosRight[j] > torpedosPosRight[i])
                {
                    //index
                    int tmpIndex = rightTorpedosIndex[j];
                    rightTorpedosIndex[j] = rightTorpedosIndex[i];
                    rightTorpedosIndex[i] = tmpIndex;
                    //posRight
                    float tmpF = torpedosPosRight[j];
                    torpedosPosRight[j] = torpedosPosRight[i];
                    torpedosPosRight[i] = tmpF;
                }
            }
        }
        float minRightOffset = torpedosPosRight[torpedosPosRight.Count - 1];
        float maxRightOffset = torpedosPosRight[0];
        angleRightBow = hostComponent.torpedos[rightTorpedosIndex[0]].topedofireAngle1;
        angleRightStern = hostComponent.torpedos[rightTorpedosIndex[rightTorpedosIndex.Count - 1]].topedofireAngle2;

        float leftLength = (maxLeftOffset - minLeftOffset) / 2f;    //是左舷鱼雷射击点X值之间的距离的一半
        float rightLength = (maxRightOffset - minRightOffset) / 2f;

        //根据射界的交点作为发射点
        sectorCenterLeft.x = (maxLeftOffset + minLeftOffset) / 2f;
        sectorCenterLeft.y = planeHeight;
        // Example: with tubes at x = 3 and -1, the half span is 2 and the center x is 1. With a
        // stern angle of 45°, tan is 1 and the left center sits at z = -2; the right center uses
        // the same formula with positive sign.
        sectorCenterLeft.z = -leftLength / Mathf.Tan(angleLeftStern * Mathf.Deg2Rad);

        sectorCenterRight.x = (maxRightOffset + minRightOffset) / 2f;
        sectorCenterRight.y = planeHeight;
        sectorCenterRight.z = rightLength / Mathf.Tan(angleRightStern * Mathf.Deg2Rad);

        //左舷点在Arc（r1为半径的圆）上的对应点坐标，按照发射顺序排列
        pInArcR1Left = new Vector3[torpedosPosLeft.Count * 2];
        //左舷点在Arc（r2为半径的圆）上的对应点坐标，按照发射顺序排列
        pInArcR2Left = new Vector3[torpedosPosLeft.Count * 2];

        // Both bound rays of each tube start at (x, planeHeight, 0) and are cut by circles around
        // the left center. On the left, 90° points along +z: subtracting angle1 turns the ray
        // toward +x and adding angle2 turns it toward -x. taf widens both bounds by the same
        // amount.
        for (int i = 0; i < torpedosPosLeft.Count; ++i)
        {
            ECComponentPlayer.GunInfo tmpGunInfo = hostComponent.torpedos[leftTorpedosIndex[i]];
            float angle1 = tmpGunInfo.topedofireAngle1;
            ECComponentPlayer.GunInfo tmpGunInfo1 = hostComponent.torpedos[leftTorpedosIndex[i]];
            float angle2 = tmpGunInfo1.topedofireAngle2;

            pInArcR1Left[2 * i] = LineInterCircle(new Vector3(torpedosPosLeft[i], planeHeight, 0), (90f + angle2 + taf) * Mathf.Deg2Rad,
                sectorCenterLeft, r1);
            pInArcR1Left[2 * i + 1] = LineInterCircle(new Vector3(torpedosPosLeft[i], planeHeight, 0), (90f - angle1 - taf) * Mathf.Deg2Rad,
                sectorCenterLeft, r1);

            pInArcR2Left[2 * i] = LineInterCircle(new Vector3(torpedosPosLeft[i], planeHeight, 0), (90f + angle2 + taf) * Mathf.Deg2Rad,
                sectorCenterLeft, r2);
            pInArcR2Left[2 * i + 1] = LineInterCircle(new Vector3(torpedosPosLeft[i], planeHeight, 0), (90f - angle1 - taf) * Mathf.Deg2Rad,
                sectorCenterLeft, r2);
        }

        #region Mesh左舷点在Arc（r1为半径的圆）及R2圆上形成的扇形区，内环部分 计算插值
        //左舷内环部分在相邻两点之间插值3个Arc弧线上点坐标
        pInArcR1LeftInter = new Vector3[(torpedosPosLeft.Count - 1) * 2 * 3];
        // The angle of each r1 point around the center comes from Atan2(z, x), in radians.
        float[] sectorStartAngleArrayLeft = new float[torpedosPosLeft.Count * 2];
        for (int i = 0; i < torpedosPosLeft.Count * 2; ++i)
        {
            sectorStartAngleArrayLeft[i] = Mathf.Atan2(pInArcR1Left[i].z - sectorCenterLeft.z, pInArcR1Left[i].x - sectorCenterLeft.x);
        }
        for (int i = 0; i < 2 * torpedosPosLeft.Count - 2; ++i)
        {
            // A quarter of the plain angle difference between entries i and i+2; the points for j
            // = 1..3 sit at 1/4, 1/2 and 3/4 of that arc. Example: angles 1.0 and 2.0 rad give a
            // step of 0.25 and points at 1.25, 1.5 and 1.75.
            float av1 = (sectorStartAngleArrayLeft[i + 2] - sectorStartAngleArrayLeft[i]) / 4;
            for (int j = 1; j < 4; ++j)
            {
                float x = Mathf.Cos(sectorStartAngleArrayLeft[i] + av1 * j);
                float y = Mathf.Sin(sectorStartAngleArrayLeft[i] + av1 * j);
                // Stored at i*3 + j - 1, so slot i owns three consecutive entries, all at the
                // center's height (planeHeight).
                pInArcR1LeftInter[i * 3 + j - 1] = sectorCenterLeft + new Vector3(r1 * x, 0, r1 * y);
            }
        }
        #endregion

        #region Mesh右舷点在Arc（r1为半径的圆）及R2圆上形成的扇形区，内环部分 顶点坐标获取
        //右舷点在Arc（r1为半径的圆）上的对应点坐标，按照发射顺序排列
        pInArcR1Right = new Vector3[torpedosPosRight.Count * 2];
        //右舷点在Arc（r2为半径的圆）上的对应点坐标，按照发射顺序排列
        pInArcR2Right = new Vector3[torpedosPosRight.Count * 2];
        // Same construction as the left side, mirrored about the x axis. Here -90° points along
        // -z, and adding angle1 again turns the ray toward +x while subtracting angle2 turns it
        // toward -x.
        for (int i = 0; i < torpedosPosRight.Count; ++i)
        {
            ECComponentPlayer.GunInfo tmpGunInfo = hostComponent.torpedos[rightTorpedosIndex[i]];
            float angle1 = tmpGunInfo.topedofireAngle1;
            ECComponentPlayer.GunInfo tmpGunInfo1 = hostComponent.torpedos[rightTorpedosIndex[i]];
            float angle2 = tmpGunInfo1.topedofireAngle2;

            pInArcR1Right[2 * i] = LineInterCircle(new Vector3(torpedosPosRight[i], planeHeight, 0), (-90f - angle2 - taf) * Mathf.Deg2Rad,
                sectorCenterRight, r1);
            pInArcR1Right[2 * i + 1] = LineInterCircle(new Vector3(torpedosPosRight[i], planeHeight, 0), (-90f + angle1 + taf) * Mathf.Deg2Rad,
                sectorCenterRight, r1);

            pInArcR2Right[2 * i] = LineInterCircle(new Vector3(torpedosPosRight[i], planeHeight, 0), (-90f - angle2 - taf) * Mathf.Deg2Rad,
                sectorCenterRight, r2);
            pInArcR2Right[2 * i + 1] = LineInterCircle(new Vector3(torpedosPosRight[i], planeHeight, 0), (-90f + angle1 + taf) * Mathf.Deg2Rad,
                sectorCenterRight, r2);
        }
        #endregion 

        #region Mesh右舷点在Arc（r1为半径的圆）及R2圆上形成的扇形区，内环部分 插值
        //右舷内环部分在相邻两点之间插值3个Arc弧线上点坐标
        pInArcR1RightInter = new Vector3[(torpedosPosRight.Count - 1) * 2 * 3];
        float[] sectorStartAngleArrayRight = new float[torpedosPosRight.Count * 2];
        for (int i = 0; i < torpedosPosRight.Count * 2; ++i)
        {
            // Same three-point interpolation as the left side, around the right center.
            sectorStartAngleArrayRight[i] = Mathf.Atan2(pInArcR1Right[i].z - sectorCenterRight.z, pInArcR1Right[i].x - sectorCenterRight.x);
        }
        for (int i = 0; i < 2 * torpedosPosRight.Count - 2; ++i)
        {
            float av1 = (sectorStartAngleArrayRight[i + 2] - sectorStartAngleArrayRight[i]) / 4;
            for (int j = 1; j < 4; ++j)
            {
                float x = Mathf.Cos(sectorStartAngleArrayRight[i] + av1 * j);
                float y = Mathf.Sin(sectorStartAngleArrayRight[i] + av1 * j);
                pInArcR1RightInter[i * 3 + j - 1] = sectorCenterRight + new Vector3(r1 * x, 0, r1 * y);
            }
        }
        #endregion

        #region 绘制从圆心为起点的左舷最大角度的射击线
        //鱼雷左舷舰艇稍靠近艏艉线的发射点射击的角度的线
        float bowAngle = (90f - hostComponent.torpedos[leftTorpedosIndex[0]].topedofireAngle1) * Mathf.Deg2Rad;
        // The bow edge ray uses 90 - angle1 of the first tube without taf, so it lies taf degrees
        // inside the sector bound whenever taf is nonzero. bowP = (sin, 0, -cos) is the unit
        // perpendicular that gives each dash its width of lineWidth.
        float bowCosv = Mathf.Cos(bowAngle), bowSinv = Mathf.Sin(bowAngle);
        Vector3 bowLInterPos = LineInterCircle(new Vector3(torpedosPosLeft[0], planeHeight, 0), bowAngle, sectorCenterLeft, r1);
        Vector3 bowP = new Vector3(bowSinv, 0, -bowCosv);
        listArcLeftLine1.Clear();

        //小圆到大圆的弧线等分点
        float step = 0.3f;
        // A dash is placed every step = 0.3 units along the ray from the r1 crossing, up to r2 -
        // r1 = 6 units. Each dash runs from arcR - 0.18 to arcR, leaving 0.12-unit gaps.
        for (float arcR = step; arcR < r2 - r1; arcR += step)
        {
            // p1 and p2 are the near and far ends moved by +half width, and p3 and p4 the same
            // ends moved by -half width. The Build* methods rely on this order when they emit each
            // dash's two triangles.
            Vector3 p1 = new Vector3((bowLInterPos.x + (arcR - step * 0.6f) * bowCosv), planeHeight, (bowLInterPos.z + (arcR - step * 0.6f) * bowSinv))
                + bowP * lineWidth / 2;
            Vector3 p2 = new Vector3(bowLInterPos.x + arcR * bowCosv, planeHeight, bowLInterPos.z + arcR * bowSinv)
                + bowP * lineWidth / 2;
            Vector3 p3 = new Vector3((bowLInterPos.x + (arcR - step * 0.6f) * bowCosv), planeHeight, (bowLInterPos.z + (arcR - step * 0.6f) * bowSinv))
                - bowP * lineWidth / 2;
            Vector3 p4 = new Vector3(bowLInterPos.x + arcR * bowCosv, planeHeight, bowLInterPos.z + arcR * bowSinv)
                - bowP * lineWidth / 2;

            listArcLeftLine1.Add(p1);
            listArcLeftLine1.Add(p2);
            listArcLeftLine1.Add(p3);
            listArcLeftLine1.Add(p4);
        }

        //鱼雷左舷舰艇稍靠近艏艉线的发射点射击的角度的线
        float sternAngle = (90f + hostComponent.torpedos[leftTorpedosIndex[torpedosPosLeft.Count - 1]].topedofireAngle2) * Mathf.Deg2Rad;
        // The stern ray uses 90 + angle2 of the last tube, again without taf. sternP = (-sin, 0,
        // cos) is the perpendicular facing opposite to bowP's convention.
        float sternCosv = Mathf.Cos(sternAngle), sternSinv = Mathf.Sin(sternAngle);
        Vector3 sternLInterPos = LineInterCircle(new Vector3(torpedosPosLeft[torpedosPosLeft.Count - 1], planeHeight, 0), sternAngle, sectorCenterLeft, r1);
        Vector3 sternP = new Vector3(-sternSinv, 0, sternCosv);
        listArcLeftLine2.Clear();

        //小圆到大圆的弧线等分点
        for (float arcR = step; arcR < r2 - r1; arcR += step)
        {
            Vector3 p1 = new Vector3((sternLInterPos.x + (arcR - step * 0.6f) * sternCosv), planeHeight, (sternLInterPos.z + (arcR - step * 0.6f) * sternSinv))
                + sternP * lineWidth / 2;
            Vector3 p2 = new Vector3(sternLInterPos.x + arcR * sternCosv, planeHeight, sternLInterPos.z + arcR * sternSinv)
                + sternP * lineWidth / 2;
            Vector3 p3 = new Vector3((sternLInterPos.x + (arcR - step * 0.6f) * sternCosv), planeHeight, (sternLInterPos.z + (arcR - step * 0.6f) * sternSinv))
                - sternP * lineWidth / 2;
            Vector3 p4 = new Vector3(sternLInterPos.x + arcR * sternCosv, planeHeight, sternLInterPos.z + arcR * sternSinv)
                - sternP * lineWidth / 2;

            listArcLeftLine2.Add(p1);
            listArcLeftLine2.Add(p2);
            listArcLeftLine2.Add(p3);
            listArcLeftLine2.Add(p4);
        }
        #endregion

        #region 右舷：绘制从圆心为起点的右舷最大角度的射击线
        //鱼雷右舷舰艇稍靠近艏艉线的发射点射击的角度的线
        bowAngle = (-90f + hostComponent.torpedos[rightTorpedosIndex[0]].topedofireAngle1) * Mathf.Deg2Rad;
        // The right-side rays use -90 + angle1 and -90 - angle2, reusing the left side's local
        // variables.
        bowCosv = Mathf.Cos(bowAngle);
        bowSinv = Mathf.Sin(bowAngle);
        bowLInterPos = LineInterCircle(new Vector3(torpedosPosRight[0], planeHeight, 0), bowAngle, sectorCenterRight, r1);
        bowP = new Vector3(bowSinv, 0, -bowCosv);
        listArcRightLine1.Clear();

        //小圆到大圆的弧线等分点
        for (float arcR = 0.5f; arcR < r2 - r1; arcR += 0.5f)
        {
            // The right side uses a fixed 0.5 spacing with 0.3-long dashes instead of step. arcR
            // runs 0.5 to 5.5, so each right line has exactly 11 dashes.
            Vector3 p1 = new Vector3((bowLInterPos.x + (arcR - 0.3f) * bowCosv), planeHeight, (bowLInterPos.z + (arcR - 0.3f) * bowSinv))
                + bowP * lineWidth / 2;
            Vector3 p2 = new Vector3(bowLInterPos.x + arcR * bowCosv, planeHeight, bowLInterPos.z + arcR * bowSinv)
                + bowP * lineWidth / 2;
            Vector3 p3 = new Vector3((bowLInterPos.x + (arcR - 0.3f) * bowCosv), planeHeight, (bowLInterPos.z + (arcR - 0.3f) * bowSinv))
                - bowP * lineWidth / 2;
            Vector3 p4 = new Vector3(bowLInterPos.x + arcR * bowCosv, planeHeight, bowLInterPos.z + arcR * bowSinv)
                - bowP * lineWidth / 2;

            listArcRightLine1.Add(p1);
            listArcRightLine1.Add(p2);
            listArcRightLine1.Add(p3);
            listArcRightLine1.Add(p4);
        }

        //鱼雷右舷舰艇稍靠近艏艉线的发射点射击的角度的线
        sternAngle = (-90f - hostComponent.torpedos[rightTorpedosIndex[torpedosPosRight.Count - 1]].topedofireAngle2) * Mathf.Deg2Rad;
        sternCosv = Mathf.Cos(sternAngle);
        sternSinv = Mathf.Sin(sternAngle);
        sternLInterPos = LineInterCircle(new Vector3(torpedosPosRight[torpedosPosRight.Count - 1], planeHeight, 0), sternAngle, sectorCenterRight, r1);
        sternP = new Vector3(-sternSinv, 0, sternCosv);
        listArcRightLine2.Clear();

        //小圆到大圆的弧线等分点
        for (float arcR = 0.5f; arcR < r2 - r1; arcR += 0.5f)
        {
            Vector3 p1 = new Vector3((sternLInterPos.x + (arcR - 0.3f) * sternCosv), planeHeight, (sternLInterPos.z + (arcR - 0.3f) * sternSinv))
                + sternP * lineWidth / 2;
            Vector3 p2 = new Vector3(sternLInterPos.x + arcR * sternCosv, planeHeight, sternLInterPos.z + arcR * sternSinv)
                + sternP * lineWidth / 2;
            Vector3 p3 = new Vector3((sternLInterPos.x + (arcR - 0.3f) * sternCosv), planeHeight, (sternLInterPos.z + (arcR - 0.3f) * sternSinv))
                - sternP * lineWidth / 2;
            Vector3 p4 = new Vector3(sternLInterPos.x + arcR * sternCosv, planeHeight, sternLInterPos.z + arcR * sternSinv)
                - sternP * lineWidth / 2;

            listArcRightLine2.Add(p1);
            listArcRightLine2.Add(p2);
            listArcRightLine2.Add(p3);
            listArcRightLine2.Add(p4);
        }
        #endregion
    }

    /// <summary>
    ///线与圆的交点,当线的角度与圆只有一个交点时不是本方法的重点处理对象，本方法是对于线与圆有两个球交点的时候处理的
    /// </summary>
    /// <param name="linePoint">线起点</param>
    /// <param name="lineAngRad">线的角度（弧度）</param>
    /// <param name="circleCenter">圆心</param>
    /// <param name="circleR">圆半径</param>
    /// <returns></returns>
    private Vector3 LineInterCircle(Vector3 linePoint, float lineAngRad, Vector3 circleCenter, float circleR)
    {
        Vector3 result = new Vector3();
        result.y = planeHeight;

        // Offset of the line start from the circle center in the xz plane. y is ignored and the
        // result is forced to planeHeight.
        float constP1 = linePoint.x - circleCenter.x;
        float constP2 = linePoint.z - circleCenter.z;

        // With unit direction u = (cos, sin), c1 is the center's perpendicular distance from the
        // line (a 2D cross product) and c2 is the offset's projection onto u.
        float c1 = constP1 * Mathf.Sin(lineAngRad) - constP2 * Mathf.Cos(lineAngRad);
        float c2 = constP1 * Mathf.Cos(lineAngRad) + constP2 * Mathf.Sin(lineAngRad);


        // c3 = sqrt(R² - c1²) - c2 is the larger root of |offset + t·u| = R, the crossing reached
        // going forward along u. Example: starting at the center with R = 2 gives c1 = c2 = 0 and
        // c3 = 2. If c1 exceeds R, the root's argument is negative and Mathf.Sqrt returns NaN.
        float c3 = Mathf.Sqrt((circleR * circleR - c1 * c1)) - c2;

        result.x = linePoint.x + c3 * Mathf.Cos(lineAngRad);
        result.y = planeHeight;
        result.z = linePoint.z + c3 * Mathf.Sin(lineAngRad);

        return result;
    }

    void Awake()
    {
        // The filter and renderer are created here and the renderer starts disabled. Update
        // enables it only while torpedo mode is on and both sides have tubes.
        mf = this.transform.gameObject.AddComponent<MeshFilter>();
        mr = this.transform.gameObject.AddComponent<MeshRenderer>();
        
        UnityEngine.Object material_skill = AssetUtility.ResourceManager.LoadResource("effects/materials/topedo.mat.u3dext");
        // The loaded material is instantiated before assignment, giving this renderer its own
        // copy.
        mr.material = UnityEngine.Object.Instantiate(material_skill) as Material;

        mf.mesh = new Mesh();
        mr.enabled = false;
    }

    #region 绘制各个射界

    /// <summary>
    /// 摄像机后左边射界
    /// </summary>
    private void BuildSectorAreaShipFrontLeft()
    {
        //快速找到射界前边满足条件的船
        int len = leftTorpedosIndex.Count;
        // curIndex becomes the first sorted position, counting from the largest-x tube, whose tube
        // CanFire; len means none can.
        int curIndex = len;     //defalut值为len表示射界右边都不满足条件
        for (int i = 0; i < len; ++i)
        {
            if (hostComponent.torpedos[leftTorpedosIndex[i]].CanFire())
            {
                curIndex = i;
                break;
            }
        }

        int curLen = listVertice.Count;
        // One ring segment per gap between neighbouring tubes i and i+1, n - 1 in all. Gaps before
        // curIndex use U = 1.5 and the rest 0.5. Example: if the third tube is the first that can
        // fire, curIndex = 2 and gaps 0 and 1 get 1.5.
        for (int i = 0; i < torpedosPosLeft.Count - 1; ++i)
        {
            float uf = 0.5f;
            //射界后边满足条件的船
            if (i < curIndex)
            {
                uf = 1.5f;
            }

            // Vertex layout per gap: 0 and 1 are the r2 angle1-bound points of tubes i and i+1,
            // and 2 is tube i's r1 point. 3 to 5 are the interpolated points of odd slot 2i+1, and
            // 6 is tube i+1's r1 point. After the triangle 0-2-1, every triangle fans from vertex
            // 1, filling the band between the arcs.
            curLen = listVertice.Count;
            //靠近船体的外环最下边的点
            listVertice.Add(pInArcR2Left[i * 2 + 1]);
            // Outer vertices take V = alphaFar and inner ones alphaNearest. alphaFar is never
            // assigned in this class, so it is 0.
            listUV.Add(new Vector2(uf, alphaFar));
            //靠近船体的外环最上边的点
            listVertice.Add(pInArcR2Left[i * 2 + 3]);
            listUV.Add(new Vector2(uf, alphaFar));
            //r1右下舷点坐标
            listVertice.Add(pInArcR1Left[i * 2 + 1]);
            listUV.Add(new Vector2(uf, alphaNearest));

            //右反转
            listTriangle.Add(curLen);
            listTriangle.Add(curLen + 2);
            listTriangle.Add(curLen + 1);

            //r1右舷中间区域右下部分
            for (int j = 0; j < 3; ++j)
            {
                // Triangle j joins vertex 1, r1 vertex 2 + j and the vertex just added at 3 + j.
                listVertice.Add(pInArcR1LeftInter[((i * 2 + 1) * 3 + j)]);
                listUV.Add(new Vector2(uf, alphaNearest));
                //右反转
                listTriangle.Add(curLen + 1);
                listTriangle.Add(curLen + 2 + j);
                listTriangle.Add(curLen + 3 + j);
            }

            //r1舷点右上方坐标
            listVertice.Add(pInArcR1Left[i * 2 + 3]);
            listUV.Add(new Vector2(uf, alphaNearest));
            //左反转
            listTriangle.Add(curLen + 1);
            listTriangle.Add(curLen + 5);
            listTriangle.Add(curLen + 6);

            //绘制左边线  计算出左下和左上
            curLen = listVertice.Count;
            // Edge strip along the inner arc. Five r1 points are each paired with a copy moved
            // lineWidth toward -z, giving ten vertices and four two-triangle quads, all with V =
            // 1. The last quad (6 to 9) is emitted after the loop because it needs the final pair.
            listVertice.Add(pInArcR1Left[i * 2 + 1]);
            listUV.Add(new Vector2(uf, 1));
            Vector3 p11 = pInArcR1Left[i * 2 + 1];
            p11.z -= lineWidth;
            listVertice.Add(p11);
            listUV.Add(new Vector2(uf, 1));

            for (int j = 0; j < 3; ++j)
            {
                listVertice.Add(pInArcR1LeftInter[((i * 2 + 1) * 3 + j)]);
                listUV.Add(new Vector2(uf, 1));
                Vector3 p12 = pInArcR1LeftInter[((i * 2 + 1) * 3 + j)];
                p12.z -= lineWidth;
                listVertice.Add(p12);
                listUV.Add(new Vector2(uf, 1));
                //0 1 2  2 1 3
                //1 2 3  3 2 4
                listTriangle.Add(curLen + j * 2);
                listTriangle.Add(curLen + j * 2 + 1);
                listTriangle.Add(curLen + j * 2 + 2);
                listTriangle.Add(curLen + j * 2 + 2);
                listTriangle.Add(curLen + j * 2 + 1);
                listTriangle.Add(curLen + j * 2 + 3);
            }

            listVertice.Add(pInArcR1Left[i * 2 + 3]);
            listUV.Add(new Vector2(uf, 1));
            Vector3 p13 = pInArcR1Left[i * 2 + 3];
            p13.z -= lineWidth;
            listVertice.Add(p13);
            listUV.Add(new Vector2(uf, 1));

            //0 1 2  2 1 3
            //1 2 3  3 2 4
            listTriangle.Add(curLen + 6);
            listTriangle.Add(curLen + 7);
            listTriangle.Add(curLen + 8);
            listTriangle.Add(curLen + 8);
            listTriangle.Add(curLen + 7);
            listTriangle.Add(curLen + 9);
        }
        #region 绘制 艏部射线以及从艏部发出的射线  左边
        // Head line at the first tube's angle1 bound (arc entry 1): a quad from r1 to r2 whose far
        // end is shifted three line widths in -z, so it widens outward. U is 1.5 when curIndex >
        // 0, meaning the first tube cannot fire.
        float startUV = 0.5f;
        //绘制靠近舰艇的那条线：头部线
        if (0 < curIndex)
        {
            startUV = 1.5f;
        }

        // The triangles are added before their four vertices; the indices are fixed by curLen, so
        // exactly four vertices must follow.
        curLen = listVertice.Count;
        listTriangle.Add(curLen);
        listTriangle.Add(curLen + 2);
        listTriangle.Add(curLen + 1);

        listTriangle.Add(curLen + 2);
        listTriangle.Add(curLen + 3);
        listTriangle.Add(curLen + 1);

        Vector3 pm = pInArcR1Left[1];
        pm.z -= lineWidth;
        Vector3 pt = pInArcR2Left[1];
        pt.z -= lineWidth * 3;

        listVertice.Add(pm);
        listVertice.Add(pt);
        listVertice.Add(pInArcR1Left[1]);
        listVertice.Add(pInArcR2Left[1]);

        listUV.Add(new Vector2(startUV, 1.5f));
        listUV.Add(new Vector2(startUV, 0));
        listUV.Add(new Vector2(startUV, 1.5f));
        listUV.Add(new Vector2(startUV, 0));

        //绘制最近的和二次线：头部线 左边线
        startUV = 3.5f;
        if (0 < curIndex)
        {
            startUV = 4.5f;
        }
        // One quad per dash of listArcLeftLine1. V fades linearly from 2·alphaNearest = 0.6: dash
        // i runs from 0.6 - 0.45·i/count2 to 0.6 - 0.45·(i+1)/count2, ending at 0.15. U is 3.5, or
        // 4.5 when the first tube cannot fire.
        int count2 = listArcLeftLine1.Count / 4;
        for (int i = 0; i < count2; ++i)
        {
            curLen = listVertice.Count;
            listVertice.Add(listArcLeftLine1[i * 4]);
            listVertice.Add(listArcLeftLine1[i * 4 + 1]);
            listVertice.Add(listArcLeftLine1[i * 4 + 2]);
            listVertice.Add(listArcLeftLine1[i * 4 + 3]);

            listTriangle.Add(curLen);
            listTriangle.Add(curLen + 2);
            listTriangle.Add(curLen + 1);

            listTriangle.Add(curLen + 2);
            listTriangle.Add(curLen + 3);
            listTriangle.Add(curLen + 1);

            float uv1 = alphaNearest * 2 - alphaNearest * 3 * i / count2 / 2;
            float uv2 = alphaNearest * 2 - alphaNearest * 3 * (i + 1) / count2 / 2;
            listUV.Add(new Vector2(startUV, uv1));
            listUV.Add(new Vector2(startUV, uv2));
            listUV.Add(new Vector2(startUV, uv1));
            listUV.Add(new Vector2(startUV, uv2));
        }
        #endregion
    }


    /// <summary>
    /// 摄像机后右边射界
    /// </summary>
    private void BuildSectorAreaShipFrontRight()
    {
        //快速找到射界前边满足条件的船
        int len = rightTorpedosIndex.Count;
        int curIndex = len;     //defalut值为len表示射界右边都不满足条件
        for (int i = 0; i < len; ++i)
        {
            if (hostComponent.torpedos[rightTorpedosIndex[i]].CanFire())
            {
                curIndex = i;
                break;
            }
        }

        // Mirror of the front left build, using the right arrays. Triangle winding is reversed to
        // match the mirror about x, and the edge strip is offset +lineWidth in z.
        int curLen = listVertice.Count;
        for (int i = 0; i < torpedosPosRight.Count - 1; ++i)
        {
            float uf = 0.5f;
            //射界后边满足条件的船
            if (i < curIndex)
            {
                uf = 1.5f;
            }
            curLen = listVertice.Count;
            //靠近船体的外环最下边的点
            listVertice.Add(pInArcR2Right[i * 2 + 1]);
            listUV.Add(new Vector2(uf, alphaFar));
            //靠近船体的外环最上边的点
            listVertice.Add(pInArcR2Right[i * 2 + 3]);
            listUV.Add(new Vector2(uf, alphaFar));
            //r1右下舷点坐标
            listVertice.Add(pInArcR1Right[i * 2 + 1]);
            listUV.Add(new Vector2(uf, alphaNearest));


            listTriangle.Add(curLen);
            listTriangle.Add(curLen + 1);
            listTriangle.Add(curLen + 2);



            //r1右舷中间区域右下部分
            for (int j = 0; j < 3; ++j)
            {
                listVertice.Add(pInArcR1RightInter[((i * 2 + 1) * 3 + j)]);
                listUV.Add(new Vector2(uf, alphaNearest));
                //右反转
                listTriangle.Add(curLen + 1);
                listTriangle.Add(curLen + 3 + j);
                listTriangle.Add(curLen + 2 + j);
            }

            //r1舷点右上方坐标
            listVertice.Add(pInArcR1Right[i * 2 + 3]);
            listUV.Add(new Vector2(uf, alphaNearest));
            //左反转
            listTriangle.Add(curLen + 1);
            listTriangle.Add(curLen + 6);
            listTriangle.Add(curLen + 5);

            //绘制右边线  计算出右下和右上
            curLen = listVertice.Count;
            listVertice.Add(pInArcR1Right[i * 2 + 1]);
            listUV.Add(new Vector2(uf, 1));
            Vector3 p11 = pInArcR1Right[i * 2 + 1];
            p11.z += lineWidth;
            listVertice.Add(p11);
            listUV.Add(new Vector2(uf, 1));

            //0 1 2  2 1 3
            //1 2 3  3 2 4
            for (int j = 0; j < 3; ++j)
            {
                listVertice.Add(pInArcR1RightInter[((i * 2 + 1) * 3 + j)]);
                listUV.Add(new Vector2(uf, 1));
                Vector3 p12 = pInArcR1RightInter[((i * 2 + 1) * 3 + j)];
                p12.z += lineWidth;
                listVertice.Add(p12);
                listUV.Add(new Vector2(uf, 1));
                //0 1 2  2 1 3
                //1 2 3  3 2 4
                listTriangle.Add(curLen + j * 2);
                listTriangle.Add(curLen + j * 2 + 2);
                listTriangle.Add(curLen + j * 2 + 1);
                listTriangle.Add(curLen + j * 2 + 2);
                listTriangle.Add(curLen + j * 2 + 3);
                listTriangle.Add(curLen + j * 2 + 1);
            }

            listVertice.Add(pInArcR1Right[i * 2 + 3]);
            listUV.Add(new Vector2(uf, 1));
            Vector3 p13 = pInArcR1Right[i * 2 + 3];
            p13.z += lineWidth;
            listVertice.Add(p13);
            listUV.Add(new Vector2(uf, 1));

            listTriangle.Add(curLen + 6);
            listTriangle.Add(curLen + 8);
            listTriangle.Add(curLen + 7);
            listTriangle.Add(curLen + 8);
            listTriangle.Add(curLen + 9);
            listTriangle.Add(curLen + 7);
        }

        #region 绘制 艏部射线以及从艏部发出的射线  右边
        // Head quad at the first right tube's angle1 bound (entry 1), widening three line widths
        // in +z toward r2.
        float startUV = 0.5f;
        //绘制靠近舰艇的那条线：头部线
        if (0 < curIndex)
        {
            startUV = 1.5f;
        }

        curLen = listVertice.Count;

        listTriangle.Add(curLen);
        listTriangle.Add(curLen + 1);
        listTriangle.Add(curLen + 2);

        listTriangle.Add(curLen + 2);
        listTriangle.Add(curLen + 1);
        listTriangle.Add(curLen + 3);

        Vector3 pm = pInArcR1Right[1];
        pm.z += lineWidth;
        Vector3 pt = pInArcR2Right[1];
        pt.z += lineWidth * 3;

        listVertice.Add(pm);
        listVertice.Add(pt);
        listVertice.Add(pInArcR1Right[1]);
        listVertice.Add(pInArcR2Right[1]);

        listUV.Add(new Vector2(startUV, 1.5f));
        listUV.Add(new Vector2(startUV, 0));
        listUV.Add(new Vector2(startUV, 1.5f));
        listUV.Add(new Vector2(startUV, 0));

        //绘制最近的和二次线：头部线 右边线
        startUV = 3.5f;
        if (0 < curIndex)
        {
            startUV = 4.5f;
        }

        // Dashes come from listArcRightLine1, the 11-dash right bow line, with the same
        // 0.6-to-0.15 V fade.
        int count2 = listArcRightLine1.Count / 4;
        for (int i = 0; i < count2; ++i)
        {
            curLen = listVertice.Count;
            listVertice.Add(listArcRightLine1[i * 4]);
            listVertice.Add(listArcRightLine1[i * 4 + 1]);
            listVertice.Add(listArcRightLine1[i * 4 + 2]);
            listVertice.Add(listArcRightLine1[i * 4 + 3]);

            listTriangle.Add(curLen);
            listTriangle.Add(curLen + 2);
            listTriangle.Add(curLen + 1);

            listTriangle.Add(curLen + 2);
            listTriangle.Add(curLen + 3);
            listTriangle.Add(curLen + 1);

            float uv1 = alphaNearest * 2 - alphaNearest * 3 * i / count2 / 2;
            float uv2 = alphaNearest * 2 - alphaNearest * 3 * (i + 1) / count2 / 2;
            listUV.Add(new Vector2(startUV, uv1));
            listUV.Add(new Vector2(startUV, uv2));
            listUV.Add(new Vector2(startUV, uv1));
            listUV.Add(new Vector2(startUV, uv2));
        }
        #endregion
    }

    /// <summary>
    /// 摄像机前左边射界
    /// </summary>
    private void BuildSectorAreaShipBackLeft()
    {
        //快速找到射界前边满足条件的船
        int len = leftTorpedosIndex.Count;
        int curIndex = len;     //defalut值为len表示射界右边都不满足条件
        // Searches from the smallest-x end. curIndex becomes how many positions the last fireable
        // tube sits from the end, or len if none can fire. Example: n = 4 with the last fireable
        // tube at position 2 gives curIndex = 1.
        for (int i = len - 1; i >= 0; --i)
        {
            if (hostComponent.torpedos[leftTorpedosIndex[i]].CanFire())
            {
                curIndex = (len - 1) - i;
                break;
            }
        }

        int curLen = listVertice.Count;
        for (int i = 0; i < torpedosPosLeft.Count - 1; ++i)
        {
            // Gap i gets U = 1.5 when (n - 1) - i <= curIndex. Continuing n = 4, curIndex = 1:
            // gaps 0, 1 and 2 give 3, 2 and 1, so only gap 2 is marked. With curIndex = len every
            // gap is marked, and with curIndex = 0 none is.
            float uf = 0.5f;
            //射界后边满足条件的船
            if ((torpedosPosLeft.Count - 1) - i <= curIndex)
            {
                uf = 1.5f;
            }

            // Same fan layout as the front build, but on the angle2-bound entries 2i and 2i+2 and
            // the even interpolation slot 2i.
            curLen = listVertice.Count;
            //靠近船体的外环最下边的点
            listVertice.Add(pInArcR2Left[i * 2]);
            listUV.Add(new Vector2(uf, alphaFar));
            //靠近船体的外环最上边的点
            listVertice.Add(pInArcR2Left[i * 2 + 2]);
            listUV.Add(new Vector2(uf, alphaFar));
            //r1左下舷点坐标
            listVertice.Add(pInArcR1Left[i * 2]);
            listUV.Add(new Vector2(uf, alphaNearest));

            //右反转
            listTriangle.Add(curLen);
            listTriangle.Add(curLen + 2);
            listTriangle.Add(curLen + 1);

            //r1左舷中间区域右下部分
            for (int j = 0; j < 3; ++j)
            {
                listVertice.Add(pInArcR1LeftInter[((i * 2) * 3 + j)]);
                listUV.Add(new Vector2(uf, alphaNearest));
                //右反转
                listTriangle.Add(curLen + 1);
                listTriangle.Add(curLen + 2 + j);
                listTriangle.Add(curLen + 3 + j);
            }

            //r1舷点右上方坐标
            listVertice.Add(pInArcR1Left[i * 2 + 2]);
            listUV.Add(new Vector2(uf, alphaNearest));
            //左反转
            listTriangle.Add(curLen + 1);
            listTriangle.Add(curLen + 5);
            listTriangle.Add(curLen + 6);

            //绘制左边线  计算出左下和左上
            curLen = listVertice.Count;
            listVertice.Add(pInArcR1Left[i * 2]);
            listUV.Add(new Vector2(uf, 1));
            Vector3 p11 = pInArcR1Left[(i) * 2];
            p11.z -= lineWidth;
            listVertice.Add(p11);
            listUV.Add(new Vector2(uf, 1));

            //0 1 2  2 1 3
            //1 2 3  3 2 4
            for (int j = 0; j < 3; ++j)
            {
                listVertice.Add(pInArcR1LeftInter[((i * 2) * 3 + j)]);
                listUV.Add(new Vector2(uf, 1));
                Vector3 p12 = pInArcR1LeftInter[((i * 2) * 3 + j)];
                p12.z -= lineWidth;
                listVertice.Add(p12);
                listUV.Add(new Vector2(uf, 1));
                //0 1 2  2 1 3
                //1 2 3  3 2 4
                listTriangle.Add(curLen + j * 2);
                listTriangle.Add(curLen + j * 2 + 1);
                listTriangle.Add(curLen + j * 2 + 2);
                listTriangle.Add(curLen + j * 2 + 2);
                listTriangle.Add(curLen + j * 2 + 1);
                listTriangle.Add(curLen + j * 2 + 3);
            }

            listVertice.Add(pInArcR1Left[i * 2 + 2]);
            listUV.Add(new Vector2(uf, 1));
            Vector3 p13 = pInArcR1Left[i * 2 + 2];
            p13.z -= lineWidth;
            listVertice.Add(p13);
            listUV.Add(new Vector2(uf, 1));

            //0 1 2  2 1 3
            //1 2 3  3 2 4
            listTriangle.Add(curLen + 6);
            listTriangle.Add(curLen + 7);
            listTriangle.Add(curLen + 8);
            listTriangle.Add(curLen + 8);
            listTriangle.Add(curLen + 7);
            listTriangle.Add(curLen + 9);
        }

        #region 绘制 艏部射线以及从艏部发出的射线  左边
        float startUV = 0.5f;
        //绘制靠近舰艇的那条线：头部线
        if (0 < curIndex)
        {
            startUV = 1.5f;
        }

        // Head quad at the last left tube's angle2 bound, entry (n - 1) * 2. startUV is 1.5 when
        // curIndex > 0, meaning the last tube cannot fire or no tube can.
        curLen = listVertice.Count;

        listTriangle.Add(curLen);
        listTriangle.Add(curLen + 1);
        listTriangle.Add(curLen + 2);

        listTriangle.Add(curLen + 2);
        listTriangle.Add(curLen + 1);
        listTriangle.Add(curLen + 3);

        Vector3 pm = pInArcR1Left[(torpedosPosLeft.Count - 1) * 2];
        pm.z -= lineWidth;
        Vector3 pt = pInArcR2Left[(torpedosPosLeft.Count - 1) * 2];
        pt.z -= lineWidth * 3;

        listVertice.Add(pm);
        listVertice.Add(pt);
        listVertice.Add(pInArcR1Left[(torpedosPosLeft.Count - 1) * 2]);
        listVertice.Add(pInArcR2Left[(torpedosPosLeft.Count - 1) * 2]);

        listUV.Add(new Vector2(startUV, 1.5f));
        listUV.Add(new Vector2(startUV, 0));
        listUV.Add(new Vector2(startUV, 1.5f));
        listUV.Add(new Vector2(startUV, 0));

        //绘制最近的和二次线：头部线 左边线
        startUV = 3.5f;
        if (0 < curIndex)
        {
            startUV = 4.5f;
        }
        // Dashes from listArcLeftLine2, which starts at the last tube's r1 crossing along its
        // stern ray.
        int count2 = listArcLeftLine2.Count / 4;
        for (int i = 0; i < count2; ++i)
        {
            curLen = listVertice.Count;
            listVertice.Add(listArcLeftLine2[i * 4]);
            listVertice.Add(listArcLeftLine2[i * 4 + 1]);
            listVertice.Add(listArcLeftLine2[i * 4 + 2]);
            listVertice.Add(listArcLeftLine2[i * 4 + 3]);

            listTriangle.Add(curLen);
            listTriangle.Add(curLen + 1);
            listTriangle.Add(curLen + 2);

            listTriangle.Add(curLen + 2);
            listTriangle.Add(curLen + 1);
            listTriangle.Add(curLen + 3);

            float uv1 = alphaNearest * 2 - alphaNearest * 3 * i / count2 / 2;
            float uv2 = alphaNearest * 2 - alphaNearest * 3 * (i + 1) / count2 / 2;
            listUV.Add(new Vector2(startUV, uv1));
            listUV.Add(new Vector2(startUV, uv2));
            listUV.Add(new Vector2(startUV, uv1));
            listUV.Add(new Vector2(startUV, uv2));
        }
        #endregion
    }

    /// <summary>
    /// 摄像机前右边射界
    /// </summary>
    private void BuildSectorAreaShipBackRight()
    {
        //快速找到射界前边满足条件的船
        int len = rightTorpedosIndex.Count;
        int curIndex = len;     //defalut值为len表示射界右边都不满足条件
        // Same end-first search as the left back build, over the right tubes.
        for (int i = len - 1; i >= 0; --i)
        {
            if (hostComponent.torpedos[rightTorpedosIndex[i]].CanFire())
            {
                curIndex = (len - 1) - i;
                break;
            }
        }

        int curLen = listVertice.Count;
        for (int i = 0; i < torpedosPosRight.Count - 1; ++i)
        {
            float uf = 0.5f;
            //射界后边满足条件的船
            if ((torpedosPosRight.Count - 1) - i <= curIndex)
            {
                uf = 1.5f;
            }
            // Mirror of the left back fan, with reversed winding and a +lineWidth edge offset.
            curLen = listVertice.Count;
            //靠近船体的外环最下边的点
            listVertice.Add(pInArcR2Right[i * 2]);
            listUV.Add(new Vector2(uf, alphaFar));
            //靠近船体的外环最上边的点
            listVertice.Add(pInArcR2Right[i * 2 + 2]);
            listUV.Add(new Vector2(uf, alphaFar));
            //r1左下舷点坐标
            listVertice.Add(pInArcR1Right[i * 2]);
            listUV.Add(new Vector2(uf, alphaNearest));

            listTriangle.Add(curLen);
            listTriangle.Add(curLen + 1);
            listTriangle.Add(curLen + 2);



            //r1右舷中间区域右下部分
            for (int j = 0; j < 3; ++j)
            {
                // i * 2 * 3 + j is the same index as (i * 2) * 3 + j used below; both read even
                // slot 2i.
                listVertice.Add(pInArcR1RightInter[(i * 2 * 3 + j)]);
                listUV.Add(new Vector2(uf, alphaNearest));
                //右反转
                listTriangle.Add(curLen + 1);
                listTriangle.Add(curLen + 3 + j);
                listTriangle.Add(curLen + 2 + j);
            }

            //r1舷点右上方坐标
            listVertice.Add(pInArcR1Right[i * 2 + 2]);
            listUV.Add(new Vector2(uf, alphaNearest));
            //左反转
            listTriangle.Add(curLen + 1);
            listTriangle.Add(curLen + 6);
            listTriangle.Add(curLen + 5);

            //绘制右边线  计算出右下和右上
            curLen = listVertice.Count;
            listVertice.Add(pInArcR1Right[i * 2]);
            listUV.Add(new Vector2(uf, 1));
            Vector3 p11 = pInArcR1Right[i * 2];
            p11.z += lineWidth;
            listVertice.Add(p11);
            listUV.Add(new Vector2(uf, 1));

            //0 1 2  2 1 3
            //1 2 3  3 2 4
            for (int j = 0; j < 3; ++j)
            {
                listVertice.Add(pInArcR1RightInter[((i * 2) * 3 + j)]);
                listUV.Add(new Vector2(uf, 1));
                Vector3 p12 = pInArcR1RightInter[((i * 2) * 3 + j)];
                p12.z += lineWidth;
                listVertice.Add(p12);
                listUV.Add(new Vector2(uf, 1));
                listTriangle.Add(curLen + j * 2);
                listTriangle.Add(curLen + j * 2 + 2);
                listTriangle.Add(curLen + j * 2 + 1);
                listTriangle.Add(curLen + j * 2 + 2);
                listTriangle.Add(curLen + j * 2 + 3);
                listTriangle.Add(curLen + j * 2 + 1);
            }

            listVertice.Add(pInArcR1Right[i * 2 + 2]);
            listUV.Add(new Vector2(uf, 1));
            Vector3 p13 = pInArcR1Right[i * 2 + 2];
            p13.z += lineWidth;
            listVertice.Add(p13);
            listUV.Add(new Vector2(uf, 1));

            listTriangle.Add(curLen + 6);
            listTriangle.Add(curLen + 8);
            listTriangle.Add(curLen + 7);
            listTriangle.Add(curLen + 8);
            listTriangle.Add(curLen + 9);
            listTriangle.Add(curLen + 7);
        }

        #region 绘制 艏部射线以及从艏部发出的射线  右边
        float startUV = 0.5f;
        //绘制靠近舰艇的那条线：头部线
        if (0 < curIndex)
        {
            startUV = 1.5f;
        }

        curLen = listVertice.Count;
        listTriangle.Add(curLen);
        listTriangle.Add(curLen + 2);
        listTriangle.Add(curLen + 1);

        listTriangle.Add(curLen + 2);
        listTriangle.Add(curLen + 3);
        listTriangle.Add(curLen + 1);

        // Head quad at the last right tube's angle2 bound, shifted toward +z.
        Vector3 pm = pInArcR1Right[(torpedosPosRight.Count - 1) * 2];
        pm.z += lineWidth;
        Vector3 pt = pInArcR2Right[(torpedosPosRight.Count - 1) * 2];
        pt.z += lineWidth * 3;

        listVertice.Add(pm);
        listVertice.Add(pt);
        listVertice.Add(pInArcR1Right[(torpedosPosRight.Count - 1) * 2]);
        listVertice.Add(pInArcR2Right[(torpedosPosRight.Count - 1) * 2]);

        listUV.Add(new Vector2(startUV, 1.5f));
        listUV.Add(new Vector2(startUV, 0));
        listUV.Add(new Vector2(startUV, 1.5f));
        listUV.Add(new Vector2(startUV, 0));

        //绘制最近的和二次线：头部线 右边线
        startUV = 3.5f;
        if (0 < curIndex)
        {
            startUV = 4.5f;
        }
        // Dashes from listArcRightLine2, again 11 of them.
        int count2 = listArcRightLine2.Count / 4;
        for (int i = 0; i < count2; ++i)
        {
            curLen = listVertice.Count;
            listVertice.Add(listArcRightLine2[i * 4]);
            listVertice.Add(listArcRightLine2[i * 4 + 1]);
            listVertice.Add(listArcRightLine2[i * 4 + 2]);
            listVertice.Add(listArcRightLine2[i * 4 + 3]);

            listTriangle.Add(curLen);
            listTriangle.Add(curLen + 1);
            listTriangle.Add(curLen + 2);

            listTriangle.Add(curLen + 2);
            listTriangle.Add(curLen + 1);
            listTriangle.Add(curLen + 3);

            float uv1 = alphaNearest * 2 - alphaNearest * 3 * i / count2 / 2;
            float uv2 = alphaNearest * 2 - alphaNearest * 3 * (i + 1) / count2 / 2;
            listUV.Add(new Vector2(startUV, uv1));
            listUV.Add(new Vector2(startUV, uv2));
            listUV.Add(new Vector2(startUV, uv1));
            listUV.Add(new Vector2(startUV, uv2));
        }
        #endregion
    }


    //同一发射点处的两种uv
    /// <summary>
    ///     摄像机左中间射界
    /// </summary>
    private void BuildSectorAreaShipMiddleLeft()
    {
        int len = leftTorpedosIndex.Count;
        // If any tube can fire, the whole middle sector switches to U = 0.5; otherwise it keeps
        // 1.5. The loop direction does not change the result.
        float startUV = 1.5f;
        for (int i = len - 1; i >= 0; --i)
        {
            if (hostComponent.torpedos[leftTorpedosIndex[i]].CanFire())
            {
                startUV = 0.5f;
                break;
            }
        }
                
        // The first vertex added (cur) is the r2 point of entry 2n - 1, the last tube's angle1
        // bound. pre is the r2 point of entry 0, the first tube's angle2 bound. tarCur and tarEnd
        // are the matching r1 points, where the arc starts and finishes.
        int curMarkIndex = listVertice.Count;
        //sectorCenterLeft r1 -> r2
        listVertice.Add(pInArcR2Left[2 * torpedosPosLeft.Count - 1]);
        listUV.Add(new Vector2(startUV, alphaFar));
        listVertice.Add(pInArcR2Left[0]);
        listUV.Add(new Vector2(startUV, alphaFar));

        Vector3 tarCur = pInArcR1Left[2 * torpedosPosLeft.Count - 1];
        // Collects the r1 arc points in order for the edge strip drawn after the sweep.
        List<Vector3> arrayVerticle = new List<Vector3>();
        listVertice.Add(tarCur);
        arrayVerticle.Add(tarCur);
        listUV.Add(new Vector2(startUV, alphaNearest));
        Vector3 tarEnd = pInArcR1Left[0];

        Vector3 curV3;
        int cur = curMarkIndex;
        int pre = curMarkIndex + 1;

        bool isFirst = true;
        // Sweeps r1 circle points from 90 - angleLeftBow to 90 + angleLeftStern + vOfDegree in 5°
        // steps. The extra step lets the sweep pass tarEnd and reach the closing branch. Example:
        // bow 20 and stern 60 give f = 70, 75, ..., 155.
        for (float f = 90 - angleLeftBow; f <= (90 + angleLeftStern + vOfDegree); f += vOfDegree)
        {
            /*
             1. between(top, bot)               continue
             2. <bot                            1.break 2.continue(not draw left)
             3. >top                            1.break 2.continue(not draw right
             */
            curV3 = sectorCenterLeft;
            curV3.x += r1 * Mathf.Cos(f * Mathf.Deg2Rad);
            curV3.z += r1 * Mathf.Sin(f * Mathf.Deg2Rad);

            // Points whose x is still above tarCur's are skipped. The first point whose x falls
            // below tarEnd's is replaced by tarEnd itself, which closes the fan and ends the
            // sweep.
            if (curV3.x > tarCur.x)
                continue;
            else if (curV3.x < tarEnd.x)
            {
                // Closing triangle (pre, previous, tarEnd). If the sweep never reached 90°, the
                // triangle (pre, cur, previous) is added too, so the two outer vertices are still
                // joined.
                curMarkIndex = listVertice.Count;
                listTriangle.Add(pre);
                listTriangle.Add(curMarkIndex - 1);
                listTriangle.Add(curMarkIndex);
                if (isFirst)
                {
                    listTriangle.Add(pre);
                    listTriangle.Add(cur);
                    listTriangle.Add(curMarkIndex - 1);
                }
                 
                listVertice.Add(tarEnd);
                arrayVerticle.Add(tarEnd);
                listUV.Add(new Vector2(startUV, alphaNearest));
                break;
            }
            else
            {
                curMarkIndex = listVertice.Count;
                listVertice.Add(curV3);
                arrayVerticle.Add(curV3);
                listUV.Add(new Vector2(startUV, alphaNearest));
                // Below 90° the fan pivots on cur; from 90° on it pivots on pre. At the first
                // point with f >= 90, both a bridge triangle (pre, cur, previous) and the normal
                // triangle are added, then isFirst is cleared so this happens once.
                if (f >= 90 && isFirst != false)
                {
                    isFirst = false;
                    listTriangle.Add(pre);
                    listTriangle.Add(cur);
                    listTriangle.Add(curMarkIndex - 1);

                    listTriangle.Add(pre);
                    listTriangle.Add(curMarkIndex - 1);
                    listTriangle.Add(curMarkIndex);
                    continue;
                }
                else if (f < 90)
                {
                    listTriangle.Add(cur);
                }
                else
                {
                    listTriangle.Add(pre);
                }
                listTriangle.Add(curMarkIndex - 1);
                listTriangle.Add(curMarkIndex);
            }
        }

        //绘制内圈封闭边缘                

        for (int i = 0; i < arrayVerticle.Count - 1; ++i)
        {
            // Edge strip along arrayVerticle, with copies shifted -lineWidth in z. Each
            // iteration's second triangle references the pair appended by the next iteration, so
            // the pair added after the loop completes the last quad.
            curMarkIndex = listVertice.Count;
            //sectorCenterLeft r1 -> r1 - lineW
            Vector3 tmpV3 = arrayVerticle[i];
            tmpV3.z -= lineWidth;      //del line width
            listVertice.Add(arrayVerticle[i]);
            listVertice.Add(tmpV3);
            listUV.Add(new Vector2(startUV, 1));
            listUV.Add(new Vector2(startUV, 1));

            listTriangle.Add(curMarkIndex);
            listTriangle.Add(curMarkIndex + 1);
            listTriangle.Add(curMarkIndex + 2);
            listTriangle.Add(curMarkIndex + 2);
            listTriangle.Add(curMarkIndex + 1);
            listTriangle.Add(curMarkIndex + 3);
        }
        Vector3 tmpV31 = arrayVerticle[arrayVerticle.Count - 1];
        tmpV31.z -= lineWidth;      //del line width
        listVertice.Add(arrayVerticle[arrayVerticle.Count - 1]);
        listVertice.Add(tmpV31);
        listUV.Add(new Vector2(startUV, 1));
        listUV.Add(new Vector2(startUV, 1));
    }


    /// <summary>
    ///     摄像机右中间射界
    /// </summary>
    private void BuildSectorAreaShipMiddleRight()
    {
        int len = rightTorpedosIndex.Count;
        float startUV = 1.5f;
        for (int i = len - 1; i >= 0; --i)
        {
            if (hostComponent.torpedos[rightTorpedosIndex[i]].CanFire())
            {
                startUV = 0.5f;
                break;
            }
        }

        int curMarkIndex = listVertice.Count;
        //sectorCenterLeft r1 -> r2
        listVertice.Add(pInArcR2Right[2 * torpedosPosRight.Count - 1]);
        listUV.Add(new Vector2(startUV, alphaFar));
        listVertice.Add(pInArcR2Right[0]);
        listUV.Add(new Vector2(startUV, alphaFar));

        var arrayVerticle = new List<Vector3>();
        Vector3 tarCur = pInArcR1Right[2 * torpedosPosRight.Count - 1];
        listVertice.Add(tarCur);
        arrayVerticle.Add(tarCur);
        listUV.Add(new Vector2(startUV, alphaNearest));
        Vector3 tarEnd = pInArcR1Right[0];

        int cur = curMarkIndex;
        int pre = curMarkIndex + 1;
        bool isFirst = true;
        Vector3 curV3;
        // Sweeps downward from -90 + angleRightBow to -90 - angleRightStern - vOfDegree. The x
        // tests match the left side, and the fan switches from cur to pre once f reaches -90.
        // Winding is reversed relative to the left.
        for (float f = -90 + angleRightBow; f >= -90 - angleRightStern - vOfDegree; f -= vOfDegree)
        {
            /*
             1. between(top, bot)               continue
             2. <bot                            1.break 2.continue(not draw left)
             3. >top                            1.break 2.continue(not draw right
             */
            curV3 = sectorCenterRight;
            curV3.x += r1 * Mathf.Cos(f * Mathf.Deg2Rad);
            curV3.z += r1 * Mathf.Sin(f * Mathf.Deg2Rad);
            if (curV3.x > tarCur.x)
                continue;
            else if (curV3.x < tarEnd.x)
            {
                curMarkIndex = listVertice.Count;
                listTriangle.Add(pre);
                listTriangle.Add(curMarkIndex);
                listTriangle.Add(curMarkIndex - 1);
                if (isFirst)
                {
                    listTriangle.Add(cur);
                    listTriangle.Add(pre);
                    listTriangle.Add(curMarkIndex - 1);
                }

                listVertice.Add(tarEnd);
                arrayVerticle.Add(tarEnd);
                listUV.Add(new Vector2(startUV, alphaNearest));
                
                break;
            }
            else
            {
                curMarkIndex = listVertice.Count;
                listVertice.Add(curV3);
                arrayVerticle.Add(curV3);
                listUV.Add(new Vector2(startUV, alphaNearest));
                if (f <= -90 && isFirst != false)
                {
                    isFirst = false;
                    listTriangle.Add(cur);
                    listTriangle.Add(pre);
                    listTriangle.Add(curMarkIndex - 1);

                    listTriangle.Add(pre);
                    listTriangle.Add(curMarkIndex);
                    listTriangle.Add(curMarkIndex - 1);
                    continue;
                }
                else if (f > -90)
                {
                    listTriangle.Add(cur);
                }
                else
                {
                    listTriangle.Add(pre);
                }
                listTriangle.Add(curMarkIndex);
                listTriangle.Add(curMarkIndex - 1);
            }
        }


        for (int i = 0; i < arrayVerticle.Count - 1; ++i)
        {
            curMarkIndex = listVertice.Count;
            //sectorCenterLeft r1 -> r1 - lineW
            Vector3 tmpV3 = arrayVerticle[i];
            // The copy is offset +lineWidth in z here, opposite to the left side.
            tmpV3.z += lineWidth;      //del line width
            listVertice.Add(arrayVerticle[i]);
            listVertice.Add(tmpV3);
            listUV.Add(new Vector2(startUV, 1));
            listUV.Add(new Vector2(startUV, 1));

            listTriangle.Add(curMarkIndex);
            listTriangle.Add(curMarkIndex + 2);
            listTriangle.Add(curMarkIndex + 1);
            listTriangle.Add(curMarkIndex + 2);
            listTriangle.Add(curMarkIndex + 3);
            listTriangle.Add(curMarkIndex + 1);
        }
        Vector3 tmpV31 = arrayVerticle[arrayVerticle.Count - 1];
        tmpV31.z += lineWidth;      //del line width
        listVertice.Add(arrayVerticle[arrayVerticle.Count - 1]);
        listVertice.Add(tmpV31);
        listUV.Add(new Vector2(startUV, 1));
        listUV.Add(new Vector2(startUV, 1));
    }


    #endregion 

    /// <summary>
    /// Returns a1 - a2 wrapped into [0, 360) by adding or removing whole turns. Examples:
    /// angDist(-30, 0) = 330 and angDist(400, 0) = 40.
    /// </summary>
    private float angDist(float a1, float a2)
    {
        float d = a1 - a2;
        while (d < .0f)
            d += 360f;

        while (d >= 360.0f)
            d -= 360f;

        return d;
    }

    //设置鱼雷的发射瞄准位置
    /// <summary>
    /// 根据绝对角度计算应该瞄准的点
    /// </summary>
    /// <param name="deltaAng">绝对角度（度），0~180为左舷，其余为右舷</param>
    /// <param name="index">输出鱼雷发射index</param>
    /// <returns></returns>
    private float CalcDeltaByDeltaAngle(float deltaAng, ref int index)
    {
        //左
        if (deltaAng >= 0f && deltaAng <= 180f)
        {
            // The left aim band runs from tmpBow = 90 - first tube's angle1 to tmpStern = 90 +
            // last tube's angle2. Angles outside it clamp to the end tube on that side.
            float tmpBow = 90f - hostComponent.torpedos[leftTorpedosIndex[0]].topedofireAngle1;
            int leftIndex = leftTorpedosIndex[leftTorpedosIndex.Count - 1];
            float tmpStern = 90f + hostComponent.torpedos[leftIndex].topedofireAngle2;

            if (deltaAng < tmpBow)
            {
                index = leftTorpedosIndex[0];
                return torpedosPosLeft[0];
            }
            else if (deltaAng > tmpStern)
            {
                index = leftIndex;
                return torpedosPosLeft[torpedosPosLeft.Count - 1];
            }

            //求出总共射击角度
            float totalAngle = tmpStern - tmpBow;
            // The band is split into n equal steps, and the step number picks a sorted tube.
            // Example: bow 20, stern 60 and n = 4 give 70 to 150 in steps of 20, so 115° selects
            // position (115 - 70) / 20 = 2.
            float angleStep = totalAngle / torpedosPosLeft.Count;
            //求出当前发射点
            int curIndex = (int)((deltaAng - tmpBow) / angleStep);
            ECComponentPlayer.GunInfo gi = hostComponent.torpedos[leftTorpedosIndex[curIndex]];
            if (gi.CanFire())
            {
                index = leftTorpedosIndex[curIndex];
                return torpedosPosLeft[curIndex];
            }
            else
            {
                // If that tube cannot fire, neighbours are tried at growing distance, the lower
                // position first at each distance. If none can fire, the original choice is
                // returned. The return value is the tube's host-local x, and index receives its
                // torpedos index.
                int lIndex = curIndex - 1, rIndex = curIndex + 1;
                for (; lIndex >= 0 || rIndex < torpedosPosLeft.Count; --lIndex, ++rIndex)
                {
                    if (lIndex >= 0)
                    {
                        ECComponentPlayer.GunInfo gi2 = hostComponent.torpedos[leftTorpedosIndex[lIndex]];
                        if (gi2.CanFire())
                        {
                            index = leftTorpedosIndex[lIndex];
                            return torpedosPosLeft[lIndex];
                        }
                    }

                    if (rIndex < torpedosPosLeft.Count)
                    {
                        ECComponentPlayer.GunInfo gi2 = hostComponent.torpedos[leftTorpedosIndex[rIndex]];
                        if (gi2.CanFire())
                        {
                            index = leftTorpedosIndex[rIndex];
                            return torpedosPosLeft[rIndex];
                        }
                    }
                }
                index = leftTorpedosIndex[curIndex];
                return torpedosPosLeft[curIndex];
            }
        }
        else//右
        {
            // In the right band, tmpBow = 270 + first tube's angle1 is the upper limit and
            // tmpStern = 270 - last tube's angle2 the lower; positions count down from tmpBow.
            // Example: angle1 = 60, angle2 = 20 and n = 4 give 330 down to 250 in steps of 20, so
            // 300° selects position 1.
            float tmpBow = 270f + hostComponent.torpedos[rightTorpedosIndex[0]].topedofireAngle1;
            int rightIndex = rightTorpedosIndex[rightTorpedosIndex.Count - 1];
            float tmpStern = 270f - hostComponent.torpedos[rightIndex].topedofireAngle2;

            if (deltaAng > tmpBow)
            {
                index = rightTorpedosIndex[0];
                return torpedosPosRight[0];
            }
            else if (deltaAng < tmpStern)
            {
                index = rightIndex;
                return torpedosPosRight[torpedosPosRight.Count - 1];
            }

            float totalAngle = tmpBow - tmpStern;
            float angleStep = totalAngle / torpedosPosRight.Count;
            int curIndex = (int)((tmpBow - deltaAng) / angleStep);
            ECComponentPlayer.GunInfo gi = hostComponent.torpedos[rightTorpedosIndex[curIndex]];
            if (gi.CanFire())
            {
                index = rightTorpedosIndex[curIndex];
                return torpedosPosRight[curIndex];
            }
            else
            {
                int lIndex = curIndex - 1, rIndex = curIndex + 1;
                for (; lIndex >= 0 || rIndex < torpedosPosRight.Count; --lIndex, ++rIndex)
                {
                    if (lIndex >= 0)
                    {
                        var gi2 = hostComponent.torpedos[rightTorpedosIndex[lIndex]];
                        if (gi2.CanFire())
                        {
                            index = rightTorpedosIndex[lIndex];
                            return torpedosPosRight[lIndex];
                        }
                    }

                    if (rIndex < torpedosPosRight.Count)
                    {
                        var gi2 = hostComponent.torpedos[rightTorpedosIndex[rIndex]];
                        if (gi2.CanFire())
                        {
                            index = rightTorpedosIndex[rIndex];
                            return torpedosPosRight[rIndex];
                        }
                    }
                }
                index = rightTorpedosIndex[curIndex];
                return torpedosPosRight[curIndex];
            }
        }
    }

    private void BuildCurSel()
    {
        // Turns the current aim (radians from TorpedoAngDst) into degrees wrapped to [0, 360),
        // using 57.29578 degrees per radian. It picks the tube for that bearing and stores its
        // torpedos index in curSelIndex.
        int gunIdx = 0;
        float tmpDelta = angDist(TorpedoAngDst() * 57.29578f, 0);
        float gunDelta = CalcDeltaByDeltaAngle(tmpDelta, ref gunIdx);
        curSelIndex = gunIdx;

        // U is 3.5 when the chosen tube is ready and CanFire, else 4.5. The wedge itself is drawn
        // at the unwrapped radian angle.
        float t = 4.5f;
        ECComponentPlayer.GunInfo gi = hostComponent.torpedos[gunIdx];
        if (gi.ready && hostComponent.torpedos[gunIdx].CanFire())
        {
            t = 3.5f;
        }
        DrawTorpedo(gunDelta, TorpedoAngDst(), t);
    }
    //鱼雷射线发射点
    public int curSelIndex = 0;
    /// <summary>
    /// 绘制鱼雷射线偏移
    /// </summary>
    /// <param name="torpedoDelta">炮位偏移量</param>
    /// <param name="angle">射击角度</param>
    /// <param name="u">uv映射U值</param>
    private void DrawTorpedo(float torpedoDelta, float angle, float u)
    {
        // lineWidth is narrowed to 70% for this wedge and restored at the end. The restore keeps
        // the field from shrinking every time this runs.
        float backLineWidth = lineWidth;
        lineWidth *= .7f;

        // The geometry is built around the origin in the direction angle (radians, 0 along +x),
        // then slid along x by torpedoDelta, so the wedge starts at the selected tube's x.
        Vector3[] worldPos = new Vector3[18];
        float curCamAngle = angle;
        float cosv = Mathf.Cos(curCamAngle), sinv = Mathf.Sin(curCamAngle);

        // Inner edge: at radius r1 * 0.65 = 1.3 the two rays sit ±curV to the side, where curV =
        // radius · tan(taf), so both rays leave the origin at ±taf degrees. Points 4, 5, 7 and 8
        // are the inner corners of the two border strips, one line width wider and further in.
        float curRadius = r1 * .65f;
        float curV = curRadius * Mathf.Tan(taf * Mathf.Deg2Rad);
        worldPos[0] = new Vector3(curRadius * cosv - curV * sinv, planeHeight, curRadius * sinv + curV * cosv);
        worldPos[1] = new Vector3(curRadius * cosv + curV * sinv, planeHeight, curRadius * sinv - curV * cosv);
        worldPos[5] = new Vector3(curRadius * cosv - (curV + lineWidth) * sinv, planeHeight, curRadius * sinv + (curV + lineWidth) * cosv);
        worldPos[4] = new Vector3((curRadius - lineWidth) * cosv - (curV + lineWidth) * sinv
            , planeHeight, (curRadius - lineWidth) * sinv + (curV + lineWidth) * cosv);
        worldPos[8] = new Vector3(curRadius * cosv + (curV + lineWidth) * sinv, planeHeight, curRadius * sinv - (curV + lineWidth) * cosv);
        worldPos[7] = new Vector3((curRadius - lineWidth) * cosv + (curV + lineWidth) * sinv
            , planeHeight, (curRadius - lineWidth) * sinv - (curV + lineWidth) * cosv);

        //2
        curRadius = r3;
        // Outer edge at r3 = 24. With taf = 5°, tan is about 0.0875, so the rays lie about 2.1
        // units either side of the center line. Points 6 and 9 flare past them for the border
        // strips.
        curV = curRadius * Mathf.Tan(taf * Mathf.Deg2Rad);
        worldPos[2] = new Vector3(curRadius * cosv - curV * sinv, planeHeight, curRadius * sinv + curV * cosv);
        worldPos[3] = new Vector3(curRadius * cosv + curV * sinv, planeHeight, curRadius * sinv - curV * cosv);
        worldPos[6] = new Vector3(curRadius * cosv - (curV + lineWidth * 10) * sinv, planeHeight, curRadius * sinv + (curV + lineWidth * 3) * cosv);
        worldPos[9] = new Vector3(curRadius * cosv + (curV + lineWidth * 10) * sinv, planeHeight, curRadius * sinv - (curV + lineWidth * 3) * cosv);

        //10 11 12 13 准星
        curRadius = r1 * .4f;
        // Center crosshair quad 10-13. It runs from r1 * 0.4 to r1 * 1.05, and its half-width
        // doubles from lineWidth/4 to lineWidth/2.
        curV = lineWidth / 4;
        worldPos[10] = new Vector3(curRadius * cosv - curV * sinv, planeHeight, curRadius * sinv + curV * cosv);
        worldPos[11] = new Vector3(curRadius * cosv + curV * sinv, planeHeight, curRadius * sinv - curV * cosv);
        curRadius = r1 * 1.05f;
        curV *= 2;
        worldPos[12] = new Vector3(curRadius * cosv - curV * sinv, planeHeight, curRadius * sinv + curV * cosv);
        worldPos[13] = new Vector3(curRadius * cosv + curV * sinv, planeHeight, curRadius * sinv - curV * cosv);

        //14 15 鱼雷轨迹线
        worldPos[14] = worldPos[0];
        worldPos[15] = worldPos[2];

        //16 17 鱼雷轨迹线
        worldPos[16] = worldPos[1];
        worldPos[17] = worldPos[3];

        for (int i = 0; i < 18; ++i)
            worldPos[i].x += torpedoDelta;

        int curLen = listVertice.Count;
        for (int i = 0; i < 18; ++i)
            listVertice.Add(worldPos[i]);

        // Exactly 18 UVs in vertex order: 4 for the fill, 10 for the borders and crosshair, and 4
        // for the trajectory copies.
        listUV.Add(new Vector2(u, .5f));
        listUV.Add(new Vector2(u, .5f));
        listUV.Add(new Vector2(u, 0f));
        listUV.Add(new Vector2(u, 0f));

        listUV.Add(new Vector2(u, 1));
        listUV.Add(new Vector2(u, 1));
        listUV.Add(new Vector2(u, 0));
        listUV.Add(new Vector2(u, 1));
        listUV.Add(new Vector2(u, 1));
        listUV.Add(new Vector2(u, 0));
        listUV.Add(new Vector2(u, 2));
        listUV.Add(new Vector2(u, 2));
        listUV.Add(new Vector2(u, 0));
        listUV.Add(new Vector2(u, 0));

        //轨迹
        listUV.Add(new Vector2(u, 1f));
        listUV.Add(new Vector2(u, 0f));
        listUV.Add(new Vector2(u, 1f));
        listUV.Add(new Vector2(u, 0f));

        // Triangles: 0-3 fill the space between the rays; 14/5/6 with 14/6/15 and 16/17/8 with
        // 17/9/8 are the two border strips; 4/5/7/8 is the band across the inner end; 10-13 is the
        // crosshair.
        listTriangle.Add(curLen);          //0-1-2
        listTriangle.Add(curLen + 2);
        listTriangle.Add(curLen + 1);

        listTriangle.Add(curLen + 1);      //1-2-3
        listTriangle.Add(curLen + 2);
        listTriangle.Add(curLen + 3);

        listTriangle.Add(curLen + 14);
        listTriangle.Add(curLen + 6);
        listTriangle.Add(curLen + 15);

        listTriangle.Add(curLen + 14);
        listTriangle.Add(curLen + 5);
        listTriangle.Add(curLen + 6);

        listTriangle.Add(curLen + 16);
        listTriangle.Add(curLen + 17);
        listTriangle.Add(curLen + 8);

        listTriangle.Add(curLen + 17);
        listTriangle.Add(curLen + 9);
        listTriangle.Add(curLen + 8);

        listTriangle.Add(curLen + 4);
        listTriangle.Add(curLen + 5);
        listTriangle.Add(curLen + 7);

        listTriangle.Add(curLen + 7);
        listTriangle.Add(curLen + 5);
        listTriangle.Add(curLen + 8);

        //准星
        listTriangle.Add(curLen + 10);
        listTriangle.Add(curLen + 12);
        listTriangle.Add(curLen + 11);

        listTriangle.Add(curLen + 11);
        listTriangle.Add(curLen + 12);
        listTriangle.Add(curLen + 13);

        lineWidth = backLineWidth;
    }




    private void BuildTarget()
    {
        //如果目标为空，直接返回
        GameObject go = MainCamera.targetPlayer;
        // Without a camera target nothing is drawn, and angTarget keeps its last value.
        if (go == null)
            return;

        Vector3 recentO = go.transform.localPosition;
        float now = Time.time;
        // The first call only stores the time, so the target wedge appears from the next frame on.
        if (lastTime == 0.0f)
        {
            lastTime = now;
            return;
        }
        ECComponentPlayer comp = go.GetComponent<ECComponentPlayer>();


        //鱼雷速度
        float speedRate = (hostComponent.attrTorpedoSpeed * hostComponent.attrTorpedoSpeed) - (comp.speed * comp.speed);
        Vector3 line = recentO - Host.transform.localPosition;

        // The target's velocity is taken along its transform.right, scaled by its speed.
        Vector3 dir = go.transform.right;
        dir.Normalize();
        dir *= comp.speed;
        //是个一元二次方程 aX2+bX+C=0
        float b = -2 * Vector3.Dot(line, dir);
        float c = -line.magnitude * line.magnitude;
        //求解时间
        float a = (Mathf.Sqrt(b * b - 4 * speedRate * c) - b) / speedRate / 2;

        // The target's predicted position after time a.
        Vector3 destination = recentO + dir * a;

        Vector3 line2 = destination - Host.transform.localPosition;
        // Bearing from the host in the xz plane, in degrees from +x toward +z.
        float targetAngle = (float)Math.Atan2(line2.z, line2.x) * Mathf.Rad2Deg;

        // angDist(targetAngle, -yaw) adds the host's yaw and wraps the result to [0, 360), the
        // convention CalcDeltaByDeltaAngle expects.
        float aimAngle = angDist(targetAngle, -Host.transform.localEulerAngles.y);

        int gunIdx = 0;
        float gunDelta = CalcDeltaByDeltaAngle(aimAngle, ref gunIdx);
        // angTarget is stored in radians; in mode 0, TorpedoAngDst adds it to fireDelta.
        angTarget = aimAngle * Mathf.Deg2Rad;

        DrawTorpedo(gunDelta, angTarget, 2.5f);
        lastTime = now;
    }

    public bool Enabled()
    {
        // Reports the same camera flag that Update uses to show or hide the mesh.
        return ECGame.Instance.MainCamera.TorpedoMode;
    }

    private void Update()
    {
        // Nothing happens until the HostPlayer object exists; reading Host here also fills
        // hostComponent.
        if (Host == null)
            return;
        bool enable = ECGame.Instance.MainCamera.TorpedoMode;
        mr.enabled = enable;
        if (!enable)
        {
            // Turning torpedo mode off forces Init and a full BuildData on the next enable.
            init = false;
            return;
        }

        if (!init)
        {
            Init();
            init = true;
        }

        // While taf is easing, the arcs are rebuilt every frame.
        if (UpdateTorpedoAngleOffset()) BuildData();

        // Both sides need at least one tube; otherwise the mesh is left as it was and hidden.
        if (torpedosPosLeft.Count == 0 || torpedosPosRight.Count == 0)
        {
            mr.enabled = false;
            return;
        }


        // The shared lists are emptied once here. Each Build* call below appends and computes its
        // triangle indices from the current count, so their order only decides where each part
        // lands in the buffers.
        listVertice.Clear();
        listUV.Clear();
        listTriangle.Clear();

        BuildSectorAreaShipBackLeft();
        BuildSectorAreaShipBackRight();

        BuildSectorAreaShipFrontLeft();
        BuildSectorAreaShipFrontRight();

        BuildSectorAreaShipMiddleLeft();
        BuildSectorAreaShipMiddleRight();

        BuildCurSel();
        BuildTarget();

        //Mesh
        Vector3[] vector3s = new Vector3[listVertice.Count];

        // The list contents are copied into arrays for the Mesh setters.
        for (int i = 0; i < listVertice.Count; i++)
        {
            vector3s[i] = listVertice[i];
        }
        Vector2[] vector2s = new Vector2[listUV.Count];

        for (int i = 0; i < listUV.Count; i++)
        {
            vector2s[i] = listUV[i];
        }
        int[] ints = new int[listTriangle.Count];

        for (int i = 0; i < listTriangle.Count; i++)
        {
            ints[i] = listTriangle[i];
        }
        Mesh m_Mesh = mf.mesh;
        // Clear comes first so the old triangle indices cannot refer past the new vertex array;
        // triangles are assigned last for the same reason.
        m_Mesh.Clear();
        m_Mesh.vertices = vector3s;
        m_Mesh.uv = vector2s;
        m_Mesh.triangles = ints;
    }

    //发射瞄准和发射模式下的角度
    //锁定模式为0
    private float angTarget = 0;

    //鱼雷发射模式为瞄准下的角度，发射模式为锁定时的微偏角度
    private float fireDelta = 0;

    public float TorpedoAngDst()
    {
        // Radians. Mode 0 aims at angTarget plus the fine offset fireDelta; other modes use
        // fireDelta alone.
        if (t_Mode == 0)
            return angTarget + fireDelta;
        else
            return fireDelta;
    }

    public void Pitch(float delta)
    {
        // Beyond ±1 the change grows with the square of delta while keeping its sign; inside that
        // range it is linear. Both branches give 1/15 at delta = 1. Example: delta 3 adds 0.6 rad
        // and delta 0.5 adds about 0.033 rad.
        if (delta < -1.0f || delta > 1.0f)
        {
            fireDelta += delta * Mathf.Abs(delta) / 15;
        }
        else
        {
            fireDelta += delta / 15;
        }
    }

    public void ResetPitch()
    {
        // angTarget is untouched, so mode 0 then aims straight at the last computed target.
        fireDelta = 0.0f;
    }

    public void ResetPitchToCamera()
    {
        Vector3 camEulerAngle = MainCamera.controledCamera.transform.eulerAngles;
        // Camera yaw minus 90°, taken modulo 360 and converted to radians. C# % keeps the sign, so
        // the value can be negative.
        float camAngle = (camEulerAngle.y - 90) % 360 * Mathf.Deg2Rad;
        if (MainCamera.targetPlayer != null)
        {
            //计算调整之后鱼雷executor angle
            BuildTarget();
            // BuildTarget refreshes angTarget first. It also appends the target wedge to the
            // shared lists, which the next Update clears.
            if (t_Mode == 0)
            {
                fireDelta = 0.0f;
            }
            else
            {
                fireDelta = transform.eulerAngles.y * Mathf.Deg2Rad - camAngle;
            }
        }
        else
        {
            // Without a target, angTarget is zeroed and fireDelta alone aligns the aim with the
            // camera.
            angTarget = 0;
            fireDelta = transform.eulerAngles.y * Mathf.Deg2Rad - camAngle;
        }
    }

    public void PitchTorpedoToCamera(float attrTorpedoRotateSpeed)
    {
        // Maximum turn for this frame in degrees; the argument is treated as degrees per second.
        float distance = attrTorpedoRotateSpeed * Time.deltaTime;

        Vector3 camEulerAngle = MainCamera.controledCamera.transform.eulerAngles;
        // Camera yaw minus 90°, folded into [-180, 180].
        float camAngle = (camEulerAngle.y - 90) % 360;
        if (camAngle < -180.0f) camAngle += 360;
        if (camAngle > 180.0f) camAngle -= 360;

        Vector3 PCEulerAngle = transform.eulerAngles;
        // Signed gap in degrees between the camera-derived bearing and the current aim. If it is
        // within one frame's turn, fireDelta is set to hit the bearing exactly, subtracting
        // angTarget in mode 0, so TorpedoAngDst equals it.
        float deltaAngle = Mathf.DeltaAngle(PCEulerAngle.y - camAngle, TorpedoAngDst() * 57.29578f);
        if (Mathf.Abs(deltaAngle) < distance)
        {
            if (t_Mode == 0)
                fireDelta = (transform.eulerAngles.y - camAngle) * Mathf.Deg2Rad - angTarget;
            else
                fireDelta = (transform.eulerAngles.y - camAngle) * Mathf.Deg2Rad;
            return;
        }

        // Otherwise fireDelta moves one frame step toward the camera. The sign of DeltaAngle
        // between the aimed yaw and camAngle picks the direction.
        float objAngle = transform.eulerAngles.y - TorpedoAngDst() * 57.29578f;
        float directAngle = Mathf.DeltaAngle(objAngle, camAngle);
        if (directAngle < 0.0f)
        {
            fireDelta += distance * Mathf.Deg2Rad;
        }
        else
        {
            fireDelta -= distance * Mathf.Deg2Rad;
        }
    }

    private bool UpdateTorpedoAngleOffset()
    {
        // Moves taf toward the host's offset at tafTweenSpeed degrees per second, clamping at the
        // target. It returns true whenever the two differed on entry, including the frame it
        // lands. Example: at 20°/s and 0.02 s per frame the step is 0.4°, so going from 0 to 2
        // takes five frames.
        if (taf != hostComponent.attrTorpedoAngleOffset)
        {
            if (taf < hostComponent.attrTorpedoAngleOffset)
            {
                taf += tafTweenSpeed * Time.deltaTime;
                if (taf > hostComponent.attrTorpedoAngleOffset)
                    taf = hostComponent.attrTorpedoAngleOffset;
            }
            else
            {
                taf -= tafTweenSpeed * Time.deltaTime;
                if (taf < hostComponent.attrTorpedoAngleOffset)
                    taf = hostComponent.attrTorpedoAngleOffset;
            }

            return true;
        }

        return false;
    }
}
