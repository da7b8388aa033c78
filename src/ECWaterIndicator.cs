/*
 * Draws a strip along the segment from (x1, z1) to (x2, z2) and rebuilds it every frame so it
 * rides the water surface. The strip has five cross-sections spaced a quarter of the length apart.
 * Each section gives a left and a right vertex lineWidth from the centre line, raised by height
 * plus the Gerstner offset at that point.
 */
using UnityEngine;

public class ECWaterIndicator : MonoBehaviour
{
    Mesh m;

    public float x1 = 10;
    public float z1 = 0;

    public float x2 = 20;
    public float z2 = 0;

    Vector3[] vertices = new Vector3[10];
    /// <summary>
    /// Each group of six indices joins two consecutive vertex pairs into a quad; for example 0,1,2
    /// and 2,1,3 join the first two sections.
    /// </summary>
    int[] triangles = new int[24]{0, 1, 2, 2, 1, 3, 2, 3, 4, 4, 3, 5, 4, 5, 6, 6, 5, 7, 6, 7, 8, 8, 7, 9};

    public float height = 0.1f;
    float lineWidth = 0.3f;

    void Awake()
    {
        m = new Mesh();
        m.vertices = vertices;
        m.triangles = triangles;
        GetComponent<MeshFilter>().mesh = m;
    }

    /// <summary>
    /// The parameters shadow the fields of the same names, and Update passes those fields in.
    /// </summary>
    public void ShowIndicator(float x1, float z1, float x2, float z2)
    {
        Vector3 vec0 = new Vector3(x1, height, z1);
        Vector3 vec1 = new Vector3(x2, height, z2);

        // direction of the indictor line
        Vector3 dir = vec1 - vec0;
        // If both points coincide, len is 0, dir normalizes to zero, and all ten vertices collapse
        // to two points.
        float len = dir.magnitude;
        dir.Normalize();

        // poi direction
        Vector3 poiDir = dir;
        // Turns dir 90 degrees in the XZ plane; for example (1, 0, 0) becomes (0, 0, 1).
        poiDir.x = -dir.z;
        poiDir.z = dir.x;

        Vector3 st = vec0;
        for (int i = 0; i < 5; i++)
        {
            vertices[i * 2] = st - poiDir * lineWidth;
            vertices[i * 2].y = vertices[i * 2].y + WaterHeight.GetGerstnerOffset(vertices[i * 2].x, vertices[i * 2].z).y;

            vertices[i * 2 + 1] = st + poiDir * lineWidth;
            vertices[i * 2 + 1].y = vertices[i * 2 + 1].y + WaterHeight.GetGerstnerOffset(vertices[i * 2 + 1].x, vertices[i * 2 + 1].z).y;

            // Advances by a quarter of the length, so the fifth section lands on the end point.
            st += dir * len / 4;
        }

        m.Clear();
        m.vertices = vertices;
        m.triangles = triangles;
    }

    void Update()
    {
        ShowIndicator(x1, z1, x2, z2);
    }
}
