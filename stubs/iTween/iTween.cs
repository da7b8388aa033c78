// Stands in for iTween: the Catmull-Rom path maths (PathLength, PointOnPath) that the cutscene paths use.
using System;
using UnityEngine;

public class iTween
{
    const int SmoothPerSection = 20;

    /// <summary>
    /// Unity's iTween PathLength takes only the path; pointPercents, when given, gets the fraction
    /// of the length reached at each input point, e.g. 0, 0.4, 1 for three points whose first span
    /// is 40% of the total.
    /// </summary>
    public static float PathLength(Vector3[] path, float[] pointPercents)
    {
        Vector3[] vector3s = PathControlPointGenerator(path);
        int sections = path.Length - 1;
        float[] lengths = new float[path.Length];
        float pathLength = 0;
        Vector3 prevPt = Interp(vector3s, 0);
        for (int s = 0; s < sections; s++)
        {
            for (int i = 1; i <= SmoothPerSection; i++)
            {
                float pm = (s + (float)i / SmoothPerSection) / sections;
                Vector3 currPt = Interp(vector3s, pm);
                pathLength += Vector3.Distance(prevPt, currPt);
                prevPt = currPt;
            }
            lengths[s + 1] = pathLength;
        }
        if (pointPercents != null)
        {
            for (int i = 0; i < pointPercents.Length && i < lengths.Length; i++)
            {
                pointPercents[i] = pathLength > 0 ? lengths[i] / pathLength : (float)i / sections;
            }
        }
        return pathLength;
    }

    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        return Interp(PathControlPointGenerator(path), percent);
    }

    private static Vector3[] PathControlPointGenerator(Vector3[] path)
    {
        Vector3[] vector3s = new Vector3[path.Length + 2];
        Array.Copy(path, 0, vector3s, 1, path.Length);
        vector3s[0] = vector3s[1] + (vector3s[1] - vector3s[2]);
        vector3s[vector3s.Length - 1] = vector3s[vector3s.Length - 2] + (vector3s[vector3s.Length - 2] - vector3s[vector3s.Length - 3]);
        if (vector3s[1] == vector3s[vector3s.Length - 2])
        {
            vector3s[0] = vector3s[vector3s.Length - 3];
            vector3s[vector3s.Length - 1] = vector3s[2];
        }
        return vector3s;
    }

    private static Vector3 Interp(Vector3[] pts, float t)
    {
        int numSections = pts.Length - 3;
        int currPt = Math.Min((int)Math.Floor(t * numSections), numSections - 1);
        float u = t * numSections - currPt;
        Vector3 a = pts[currPt];
        Vector3 b = pts[currPt + 1];
        Vector3 c = pts[currPt + 2];
        Vector3 d = pts[currPt + 3];
        return .5f * (
            (-a + 3f * b - 3f * c + d) * (u * u * u)
            + (2f * a - 5f * b + 4f * c - d) * (u * u)
            + (-a + c) * u
            + 2f * b
        );
    }
}
