/*
 * Static helpers for game math and world queries: direction packing and unpacking, 8.8 fixed
 * point, horizontal direction vectors, a seconds clock, ground-height raycasts and a walkability
 * check along an arc. GetSupportPlaneHeight depends on the shared SupportPlaneRaycastMask, and the
 * arc check samples AutoMove.exp_GetPixel. The string helpers convert between strings and UTF-16
 * bytes.
 */
using System;
using System.Text;
using UnityEngine;

public class ECUtility
{
    // 浮点数比较容忍范围
    public const float FloatError = 0.001f;
    /// <summary>
    /// Zero matches no layer, so GetSupportPlaneHeight hits nothing and returns 0 until a mask is
    /// set.
    /// </summary>
    public static int SupportPlaneRaycastMask = 0;

    public static Vector3 DecompressDir(ushort dir0, ushort dir1)
    {
        // dir0 is the angle in the XZ plane and dir1 the angle from +Y, at about 182 units per
        // degree. e.g. dir1 = 16384 is roughly 90 degrees, which gives a horizontal unit vector.
        float fAngleA = Mathf.Deg2Rad * dir0 * (1.0f / 182.04445f);       // 360 / 65535
        float fAngleB = Mathf.Deg2Rad * dir1 * (1.0f / 182.04445f);

        Vector3 dir;

        float fMul = Mathf.Sin(fAngleB);
        dir.x = fMul * Mathf.Cos(fAngleA);
        dir.z = fMul * Mathf.Sin(fAngleA);
        dir.y = Mathf.Cos(fAngleB);

        return dir;
    }

    public static byte CompressDirH(float x, float z)
    {
        // Near x = 0 the direction lies along z: 64 steps of 1.40625 degrees is 90 degrees, and
        // 192 is 270.
        if (Mathf.Abs(x) < 0.00001f)
        {
            // 如果 x 特别小时
            return z > 0.0f ? (byte)64 : (byte)(256 - 64);
        }
        
        return (byte)(Mathf.Atan2(z, x) * Mathf.Rad2Deg * ( 1.0f / 1.40625f ));       // 360 / 256
    }

    public static Vector3 DecompressDirH(byte byDir)
    {
        float fAngle = (byDir) * 1.40625f * Mathf.Deg2Rad;
        return new Vector3(Mathf.Cos(fAngle), 0.0f, Mathf.Sin(fAngle));
    }

    // 压缩方向信息
    public static ushort CompressDirH2(float x, float z)
    {
        if (Mathf.Abs(x) < 0.00001f)
        {
            // 如果 x 特别小时
            return z > 0.0f ? (ushort)(16384) : (ushort)(16384 * 3);
        }

        // Casting through short wraps negative angles: -90 degrees gives -16384, which becomes
        // 49152, the same as the x = 0 case for negative z.
        return (ushort)((short)(Mathf.Atan2(z, x) * Mathf.Rad2Deg * (1.0f / 0.005493164f)));   // 360 / 65536
    }

    // 解压缩方向信息
    public static Vector3 DecompressDirH2(ushort nDir)
    {
        // e.g. 16384 * 0.005493164 is about 90 degrees, giving (0, 0, 1).
        float fAngle = Mathf.Deg2Rad * nDir * 0.005493164f;
        Vector3 v;

        v.x = Mathf.Cos(fAngle);
        v.z = Mathf.Sin(fAngle);
        v.y = 0.0f;

        return v;
    }

    public static short FLOATTOFIX8(float x)
    {
        // 8.8 fixed point with rounding: 1.5 gives 384.5, stored as 384, and FIX8TOFLOAT turns 384
        // back into 1.5.
        return (short)(x * 256 + 0.5f);
    }

    public static float FIX8TOFLOAT(short x)
    {
        return x / 256.0f;
    }

    /// 计算方向向量（忽略Ｙ轴）
    public static Vector3 DistH(Vector3 vFrom, Vector3 vTo)
    {
        // 不使用op除，减轻overheader
        Vector3 dir = vTo - vFrom;
        dir.y = 0.0f;
        return dir;
    }

    public static Vector3 DirH(Vector3 vFrom, Vector3 vTo)
    {
        // 不使用op除，减轻overheader
        Vector3 dir = vTo - vFrom;
        dir.y = 0.0f;
        // A zero offset normalizes to Vector3.zero, which the three-argument overload replaces
        // with vDef.
        return dir.normalized;
    }

    /// 计算方向向量（忽略Ｙ轴）
    /// @note from 和 to 最好都是三维体的中心点，不然很有可能结果不是你想要的
    static public Vector3 DirH(Vector3 vFrom, Vector3 vTo, Vector3 vDef)
    {
        Vector3 vDir = DirH(vFrom, vTo);

        if (vDir == Vector3.zero)
            return vDef;
        else
            return vDir;
    }

    /// 取得时间
	static public double GetTime()
	{
		// TickCount counts milliseconds since system start, so this returns seconds since start.
		return (System.Environment.TickCount) / 1000.0;
	}
    
    public static int supportplaneraycastmask
    {
        get
        {
            return SupportPlaneRaycastMask;
        }
        set
        {
            SupportPlaneRaycastMask = value;
        }
    }

	/// 取得一个位置的支撑面的高度.
    /// @note: 这里的位置超出了 Support 0xfc 的包围盒都是不定义的。
    /// fRadius如果大于 0 则为 shpere 扫描。
    public static float GetSupportPlaneHeight(Vector3 vPos, float fRadius = 0)
    {
        // The cast runs from vPos down y + 50 units, reaching 50 below the origin; e.g. y = 10
        // casts 60 units. A position below zero, or a miss, gives 0.
        if (vPos.y >= 0)
        {
            RaycastHit hitInfo;

            bool bHaveHit = false;
            
            if (fRadius != 0)
                bHaveHit = Physics.SphereCast(vPos, fRadius, Vector3.down, out hitInfo, vPos.y + 50.0f, SupportPlaneRaycastMask);
            else
                bHaveHit = Physics.Raycast(vPos, Vector3.down, out hitInfo, vPos.y + 50.0f, SupportPlaneRaycastMask);
                
            return bHaveHit ? hitInfo.point.y : 0;
        }
        else
        {
            return 0;
        }
    }
    
    // 取得一个位置的 Terrain 的高度.
    public static float GetTerrainHeight(Vector3 vPos, float fRadius = 0)
    {
        Vector3 vHigh = vPos;
        // Casts from a fixed height of 500 down 550 units on the Terrain layer only, so only
        // terrain between 500 and -50 is found.
        vHigh.y = 500.0f;

        RaycastHit hitInfo;

        int layerMask = new int();
        layerMask = LayerMask.GetMask("Terrain");
        bool bHaveHit = false;
        if (fRadius != 0)
            bHaveHit = Physics.SphereCast(vHigh, fRadius, Vector3.down, out hitInfo, vHigh.y + 50.0f, layerMask);
        else
            bHaveHit = Physics.Raycast(vHigh, Vector3.down, out hitInfo, vHigh.y + 50.0f, layerMask);
        return bHaveHit ? hitInfo.point.y : 0;
    }

    /// 取得从vStart到vEnd的弧线上的点(半径为到vAxis的距离)和是否阻挡
    public static bool CheckArcPointAvailable(Vector3 vStart, Vector3 vEnd, Vector3 vAxis)
    {
        // Works in the XZ plane: fR is the radius around vAxis and fMileage is the arc length,
        // about one unit per sample step.
        vStart.y = 0;
        vEnd.y = 0;
        vAxis.y = 0;

        //计算半径
        float fR = (vStart - vAxis).magnitude;

        //单位距离的弧度
        float fMilliARC = 1 / fR;

        //计算夹角
        float fAarc = Vector3.Angle(vStart - vAxis, vEnd - vAxis) * Mathf.Deg2Rad;

        //计算总长度
        float fMileage = fAarc / fMilliARC;
        // 计算每个点
        Vector3 vOldPos = vStart;
        
        Vector3 vNewStart = vStart - vAxis;
        Vector3 vNewEnd = vEnd - vAxis;

        Vector3 vCheckPoint;
        // Samples integer steps with t = i / arc length. e.g. radius 10 and 90 degrees give an arc
        // of 15.7, so i runs from 1 to 14.
        for (int i = 1; i < (int)fMileage; ++i)
        {
			vCheckPoint = Vector3.Slerp(vNewStart, vNewEnd, i / (fR * fAarc));
            vCheckPoint += vAxis;
            
            // Each step tests the grid cells it touches. A step within one cell tests it once. A
            // move along one axis also tests the two neighbours across that axis at both ends. A
            // diagonal move tests both corner cells between the old and new positions.
            if ((int)vCheckPoint.x == (int)vOldPos.x && (int)vCheckPoint.z == (int)vOldPos.z)
            {
                if (!AutoMove.exp_GetPixel(vCheckPoint.x, vCheckPoint.z))
                    return false;
            }
            else if ((int)vCheckPoint.x == (int)vOldPos.x)
            {
                if (!AutoMove.exp_GetPixel(vCheckPoint.x, vCheckPoint.z))
                    return false;

                if (!AutoMove.exp_GetPixel(vCheckPoint.x + 1, vCheckPoint.z))
                    return false;

                if (!AutoMove.exp_GetPixel(vCheckPoint.x - 1, vCheckPoint.z))
                    return false;

                if (!AutoMove.exp_GetPixel(vOldPos.x, vOldPos.z))
                    return false;

                if (!AutoMove.exp_GetPixel(vOldPos.x + 1, vOldPos.z))
                    return false;

                if (!AutoMove.exp_GetPixel(vOldPos.x - 1, vOldPos.z))
                    return false;
            }
            else if ((int)vCheckPoint.z == (int)vOldPos.z)
            {
                if (!AutoMove.exp_GetPixel(vCheckPoint.x, vCheckPoint.z))
                    return false;

                if (!AutoMove.exp_GetPixel(vCheckPoint.x, vCheckPoint.z + 1))
                    return false;

                if (!AutoMove.exp_GetPixel(vCheckPoint.x, vCheckPoint.z - 1))
                    return false;

                if (!AutoMove.exp_GetPixel(vOldPos.x, vOldPos.z))
                    return false;

                if (!AutoMove.exp_GetPixel(vOldPos.x, vOldPos.z + 1))
                    return false;

                if (!AutoMove.exp_GetPixel(vOldPos.x, vOldPos.z - 1))
                    return false;
            }
            else
            {
                if (!AutoMove.exp_GetPixel(vCheckPoint.x, vCheckPoint.z))
                    return false;

                if (!AutoMove.exp_GetPixel(vCheckPoint.x, vOldPos.z))
                    return false;

                if (!AutoMove.exp_GetPixel(vOldPos.x, vCheckPoint.z))
                    return false;

                if (!AutoMove.exp_GetPixel(vOldPos.x, vOldPos.z))
                    return false;
            }

            vOldPos = vCheckPoint;
        }

        return true;
    }

	public static byte[] Utf8ToUnicode(string str)
	{
		// Encoding.Unicode is UTF-16 little-endian, so each char of str becomes two bytes;
		// UnicodeToUtf8 reads them back.
		return Encoding.Unicode.GetBytes(str);
	}

	public static string UnicodeToUtf8(byte[] bytes)
	{
		return Encoding.Unicode.GetString(bytes);
	}
}
