/*
 * Draws a closed outline through a list of points with a LineRenderer and marks each point with a
 * small cube parented to this object, rebuilding both on every Draw call.
 */
using UnityEngine;
using System.Collections.Generic;

class WSPConvexRender : MonoBehaviour
{

    Vector3[] vs;
    int vLen;
    List<GameObject> gos;
    LineRenderer lr;

    float scale = 0.2f;
    void Awake()
    {
        gos = new List<GameObject>();
        lr = gameObject.AddComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Draw(List<Vector3> _vs)
    {
        vs = _vs.ToArray();
        updateDraw();

    }

    void updateDraw()
    {
        // Cubes from the previous Draw are destroyed first, so markers don't pile up across calls.
        for (int i = 0; i < gos.Count; i++)
        {
            GameObject.Destroy(gos[i]);
        }
        gos.Clear();

        // One extra vertex repeats the first point at the end, joining the last point back to the
        // first to close the loop.
        lr.SetVertexCount(vs.Length + 1);
        for (int i = 0; i < vs.Length; i++)
        {
            lr.SetPosition(i, vs[i]);
            //在顶点位置上放置一个立方体
            var _go = GameObject.CreatePrimitive(PrimitiveType.Cube);
            _go.transform.position = vs[i];
            _go.transform.localScale = new Vector3(scale, scale, scale);
            _go.transform.parent = transform;
            gos.Add(_go);
        }
        lr.SetPosition(vs.Length, vs[0]);
    }
}
