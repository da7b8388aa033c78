/// <summary>
/// It's the class used to genenrate ship bound
/// </summary>
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("Game/ShipBoundGen")]
public class ECShipBoundGen : MonoBehaviour
{
    public string saveDir;

    public float meshWidth = 0.02f;


    /// <summary>
    /// Holds every distinct waterline point that init collects across the hull parts.
    /// </summary>
    public List<Vector3> ps = new List<Vector3>();

    /// <summary>
    /// Holds the waterline points with z &lt;= 0, sorted by x and then pruned.
    /// </summary>
    public List<Vector3> ps1 = new List<Vector3>();

    /// <summary>
    /// Holds the waterline points with z &gt; 0, sorted by x and then pruned.
    /// </summary>
    public List<Vector3> ps2 = new List<Vector3>();


    float collineThrehold = 0.99999f;

    /// <summary>
    /// Points closer than this distance are treated as the same point by pointsColPoint.
    /// </summary>
    public float colPointThrehold = 0.02f;

    // bow 
    public float frontCutPercent = 0.1f;

    // aft
    public float backCutPercent = 0.1f;


    /// <summary>
    /// Cuts up to nine hull meshes with the y = 0 plane and turns the cut into two x-sorted
    /// outlines, ps1 for z &lt;= 0 and ps2 for z &gt; 0. Parts are looked up by name; for example m
    /// = 2, n = 3 gives "part02_hull/part02_hull_03", and missing parts are skipped.
    /// </summary>
    public void init()
    {
        ps.Clear();

        // process hull
        for (int m = 1; m <= 3; m++)
        {
            for (int n = 1; n <= 3; n++)
            {
                // find model part
                string name = string.Format("part{0:d2}_hull/part{1:d2}_hull_{2:d2}", m, m, n);
                Transform tranf = transform.FindChild(name);
                if (tranf == null)
                {
                    continue;
                }

                // find mesh
                MeshFilter mi = tranf.GetComponent<MeshFilter>();
                Mesh mesh = mi.sharedMesh;
    
                // temp cal
                List<Vector3> temps = new List<Vector3>();
                temps.Clear();

                // use the current version, I must change ship to origin model

                // step 1, rotate ship
                Vector3 pos = new Vector3();
                Vector3[] ms = mesh.vertices;
                // Rotates each vertex about y by this object's local yaw; for example, at 90
                // degrees the vertex (1, 0, 0) becomes (0, 0, -1).
                float cos = Mathf.Cos(this.transform.localEulerAngles.y * Mathf.Deg2Rad);
                float sin = Mathf.Sin(this.transform.localEulerAngles.y * Mathf.Deg2Rad);
                for (int i = 0; i < ms.Length; i++)
                {
                    pos = ms[i];
                    ms[i].y = pos.y;
                    ms[i].x = pos.x * cos + pos.z * sin;
                    ms[i].z = -pos.x * sin + pos.z * cos;
                }

                // step 2, cut the mesh with 0 plan
                int[] indices = mesh.triangles;
                int count = 0;


                // Triangles lying entirely above or entirely below the plane are skipped. Every
                // other triangle contributes its vertices that lie exactly on y = 0, plus one
                // crossing point for each edge whose ends have opposite signs.
                for (int i = 0; i < indices.Length; )
                {
                    // find the 3 points
                    Vector3 p0 = ms[indices[i++]];
                    Vector3 p1 = ms[indices[i++]];
                    Vector3 p2 = ms[indices[i++]];

                    // test height
                    if (p0.y > 0 && p1.y > 0 && p2.y > 0)
                    {
                        // not intersect
                        continue;
                    }
                    else if (p0.y < 0 && p1.y < 0 && p2.y < 0)
                    {
                        // not intersect
                        continue;
                    }
                    else
                    {
                        // means intersect
                        if (p0.y == 0 && p1.y == 0)
                        {
                            // An edge lying in the plane contributes both of its end points.
                            temps.Add(p0);
                            temps.Add(p1);
                        }
                        else if (p0.y == 0 && p1.y == 0 && p2.y == 0)
                        {
                            // come from a mistake
                            continue;
                        }
                        else if (p1.y == 0 && p2.y == 0)
                        {
                            temps.Add(p1);
                            temps.Add(p2);
                        }
                        else if (p0.y == 0 && p2.y == 0)
                        {
                            temps.Add(p0);
                            temps.Add(p2);
                        }
                        else
                        {
                            // add initial points
                            if (p0.y == 0)
                            {
                                temps.Add(p0);
                            }

                            if (p1.y == 0)
                            {
                                temps.Add(p1);
                            }

                            if (p2.y == 0)
                            {
                                temps.Add(p2);
                            }

                            count = 0;

                            // add intersect points
                            if ((p0.y * p1.y) < 0)
                            {
                                Vector3 dir = p1 - p0;
                                // Interpolates along the edge to y = 0; for example p0.y = -1 and
                                // p1.y = 3 give p0 + dir * 0.25.
                                Vector3 temp = p0 - dir * p0.y / (p1.y - p0.y);
                                temps.Add(temp);
                                count++;
                            }

                            if ((p1.y * p2.y) < 0)
                            {
                                Vector3 dir = p2 - p1;
                                Vector3 temp = p1 - dir * p1.y / (p2.y - p1.y);
                                temps.Add(temp);
                                count++;
                            }

                            if ((p0.y * p2.y) <0)
                            {
                                Vector3 dir = p2 - p0;
                                Vector3 temp = p0 - dir * p0.y / (p2.y - p0.y);
                                temps.Add(temp);
                                count++;
                            }

                            if (count == 3)
                            {
                                Debug.LogError("error happen: add num " + count + p0.y + "," + p1.y + "," + p2.y);
                            }
                        }
                    }

                }

                // A part yielding fewer than two cut points is left out.
                if (temps.Count < 2)
                {
                    continue;
                }

                // step 4, cal pos
                ps.Add(temps[0]);
                // temps[0] is added without a proximity check; each later point is appended only
                // if no point already in ps lies within colPointThrehold of it.
                for (int i = 1; i < temps.Count; i++)
                {
                    int j = 0;
                    for (j = 0; j < ps.Count; j++)
                    {
                        // test col
                        if (pointsColPoint(temps[i], ps[j]))
                        {
                            break;
                        }
                    }

                    if (j == ps.Count)
                    {
                        ps.Add(temps[i]);
                    }
                }

                // temps[1] is appended once more after the loop, without the proximity check.
                ps.Add(temps[1]);
            }
        }



        // step 3, sort the initial points
        ps1.Clear();
        ps2.Clear();
        // Splits the points by the sign of z: z > 0 goes to ps2, and everything else, including z
        // = 0, goes to ps1.
        for (int i = 0; i < ps.Count; i++)
        {
            Vector3 dir = ps[i];
            if (dir.z > 0)
            {
                ps2.Add(ps[i]);
            }
            else
            {
                ps1.Add(ps[i]);
            }
        }

        // Comparison orders by x only, so the order among points with equal x is not defined.
        ps1.Sort(Comparison);
        ps2.Sort(Comparison);

        // Whichever side starts at the smaller x lends its first point to the other, so both
        // outlines begin at the same point; the ends are matched the same way at the largest x.
        // Both lists must be non-empty here, or indexing throws.
        Vector3 st = ps1[0];
        if (st.x < ps2[0].x)
        {
            ps2.Insert(0, ps1[0]);
        }
        else
        {
            ps1.Insert(0, ps2[0]);
        }

        {
            Vector3 ed = ps1[ps1.Count - 1];
            if (ed.x > ps2[ps2.Count - 1].x)
            {
                ps2.Add(ps1[ps1.Count - 1]);
            }
            else
            {
                ps1.Add(ps2[ps2.Count - 1]);
            }
        }

        // remove collide point
        for (int i = 1; i < ps1.Count - 1; i++)
        {
            // Drops a point lying within colPointThrehold of its predecessor; the loop bounds keep
            // the first and last points.
            if (pointsColPoint(ps1[i - 1], ps1[i]))
            {
                ps1.RemoveAt(i);
            }
        }

        for (int i = 1; i < ps2.Count - 1; i++)
        {
            if (pointsColPoint(ps2[i - 1], ps2[i]))
            {
                ps2.RemoveAt(i);
            }
        }


        // Removes ps1 points where the turn from dir1 to dir2 has d1 <= 0; for example dir1 = (1,
        // 0, 0) and dir2 = (0, 0, 1) give d1 = 1 and the point stays. After a removal the loop
        // steps back and keeps removing earlier points until d1 turns positive or it reaches the
        // start.
        Vector3 dir1 = ps1[1] - ps1[0];
        for (int i = 1; i < ps1.Count - 1; i++)
        {
            Vector3 dir2 = ps1[i + 1] - ps1[i];

            float d1 = dir1.x * dir2.z - dir1.z * dir2.x;
            if (d1 <= 0)
            {
                ps1.RemoveAt(i);
                i--;
                do 
                {
                    if (i < 1)
                    {
                        break;
                    }

                    dir1 = ps1[i] - ps1[i-1];
                    dir2 = ps1[i+1] - ps1[i];
                    d1 = dir1.x * dir2.z - dir1.z * dir2.x;

                    if (d1 > 0)
                    {
                        break;
                    }

                    ps1.RemoveAt(i);
                    i--;
                } while (i > 1);

                // The direction is recomputed from the point now at i, so the next check uses its
                // current neighbours.
                dir1 = ps1[i + 1] - ps1[i];
            }
            else
            {
                dir1 = dir2;
            }
        }

        // ps2 uses the mirrored test and removes points whose d1 is zero or positive.
        dir1 = ps2[1] - ps2[0];
        for (int i = 1; i < ps2.Count - 1; i++)
        {
            Vector3 dir2 = ps2[i + 1] - ps2[i];

            float d1 = dir1.x * dir2.z - dir1.z * dir2.x;

            if (d1 >= 0)
            {
                ps2.RemoveAt(i);
                i--;
                do 
                {
                    if (i < 1)
                    {
                        break;
                    }

                    dir1 = ps2[i] - ps2[i-1];
                    dir2 = ps2[i+1] - ps2[i];
                    d1 = dir1.x * dir2.z - dir1.z * dir2.x;
    
                    if (d1 < 0)
                    {
                        break;
                    }

                    ps2.RemoveAt(i);
                    i--;
                } while (i > 1);

                dir1 = ps2[i + 1] - ps2[i];
            }
            else
            {
                dir1 = dir2;
            }
        }
        
    }


    /// <summary>
    /// Orders points by x alone and ignores y and z.
    /// </summary>
    static int Comparison(Vector3 a, Vector3 b)
    {
        if (a.x < b.x)
        {
            return -1;
        }
        else if (a.x > b.x)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    //--------------------------------------------------------
    // utility methods

    bool pointsColPoint(Vector3 v0, Vector3 v1)
    {
        // Compares the full 3D distance with colPointThrehold; with 0.02, points 0.01 apart count
        // as one point.
        return (v1 - v0).magnitude < colPointThrehold;
    }

    bool pointsColline(Vector3 v0, Vector3 v1, Vector3 v2)
    {
        Vector3 d01 = v1 - v0;
        d01.Normalize();

        Vector3 d02 = v2 - v0;
        d02.Normalize();

        float d = Vector3.Dot(d01, d02);

        if (d > collineThrehold || d < -collineThrehold)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
