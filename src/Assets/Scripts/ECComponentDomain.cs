/*
 * Draws a flat disc of radius r as a triangle-fan mesh, coloured with one vertex colour and given
 * a material picked by camp, and shows it only while MainCamera.gameCamMode is 5. SetDomainInfo
 * redraws at once, while Update redraws once on each entry into mode 5 and hides the renderer in
 * any other mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECComponentDomain : MonoBehaviour
{
    public Vector3 center = Vector3.zero;
    public Color color = Color.gray;
    public float r;
    public int camp = 1;
    public float buoySpace = 1f;
    public Material noCamp;
    public Material enemyCamp;
    public Material friendCamp;

    /// <summary>
    /// Scratch buffers shared by every DrawDomain call and cleared at the start of each rebuild.
    /// </summary>
    private List<Vector3> vertices = new List<Vector3>();
    private List<int> triangles = new List<int>();
    private List<Color> colors = new List<Color>();
    private Mesh m;
    /// <summary>
    /// Set once mode 5 has been drawn, and cleared on leaving mode 5 so the next entry redraws.
    /// </summary>
    private bool topviewDrawed;

    void Awake()
    {
        // Placeholder quad; DrawDomain clears and refills this same Mesh, so the MeshFilter keeps
        // showing it.
        m = new Mesh();
        m.vertices = new Vector3[4];
        m.uv = new Vector2[4];
        int[] triangles = new int[] { 0, 1, 2, 0, 2, 3 };
        m.triangles = triangles;
        GetComponent<MeshFilter>().mesh = m;
    }

    void DrawDomain()
    {
        if(r==0 || MainCamera.gameCamMode!=5)
        {
            GetComponent<MeshRenderer>().enabled = false;
            return;
        }
        else
            GetComponent<MeshRenderer>().enabled = true;
        vertices.Clear();
        triangles.Clear();
        colors.Clear();
        // Rim points sit about buoySpace apart along the circumference: r = 10 and buoySpace = 1
        // give ceil(62.83) = 63 rim points plus the centre vertex.
        int num = (int)Mathf.Ceil(Mathf.PI * 2 * r / buoySpace);
        Vector3 pos0 = new Vector3(0,0,r);
        vertices.Add(center);
        for (int i=0; i<num; i++)
        {
            float lerp = Mathf.PI * 2 * i / num;
            Vector3 pos = new Vector3(r * Mathf.Sin(lerp), 0, r * Mathf.Cos(lerp));
            vertices.Add(pos);
            // Count is read after Add, so the new point is index-1, and each rim point after the
            // first makes a triangle with the centre and the previous point.
            int index = vertices.Count;
            if (index >= 3)
            {
                triangles.Add(0);
                triangles.Add(index - 2);
                triangles.Add(index - 1);
            }
        }
        int tempNum = vertices.Count;
        // The closing triangle joins the last rim point back to the first.
        triangles.Add(0);
        triangles.Add(tempNum - 1);
        triangles.Add(1);

        for (int i=0; i<tempNum; i++)
        {
            colors.Add(color);
        }

        // camp 0 uses noCamp, 1 uses friendCamp, and any other value uses enemyCamp.
        if (camp == 0)
        {
            GetComponent<MeshRenderer>().material = noCamp;
        }
        else if (camp == 1)
        {
            GetComponent<MeshRenderer>().material = friendCamp;
        }
        else
            GetComponent<MeshRenderer>().material = enemyCamp;

        m.Clear();
        m.vertices = vertices.ToArray();
        m.triangles = triangles.ToArray();
        m.colors = colors.ToArray();
        m.RecalculateNormals();
    }

    public void SetDomainInfo(float radius, int campKind)
    {
        r = radius;
        camp = campKind;
        DrawDomain();
    }

    void Update()
    {
        if(MainCamera.gameCamMode==5)
        {
            if(!topviewDrawed)
            {
                topviewDrawed = true;
                DrawDomain();
            }
            return;
        }
        topviewDrawed = false;
        GetComponent<MeshRenderer>().enabled = false;
    }
}
