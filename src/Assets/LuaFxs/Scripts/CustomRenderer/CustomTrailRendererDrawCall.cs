/*
 * Gathers the geometry that every trail sharing a material name writes during the frame, and draws
 * it as one dynamic mesh. RegisterDrawCall makes or reuses one instance per material name under a
 * shared root object. Trails append to the public buffers in Update. In LateUpdate, which runs
 * after every Update, the instance first draws fading-out trail lists, then copies the buffers
 * into the mesh and empties them for the next frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomTrailRendererDrawCall : MonoBehaviour
{
    /// <summary>
    /// Parent object for all draw call objects, created the first time one is needed.
    /// </summary>
    static Transform goRoot;

    MeshRenderer mRenderer;
    MeshFilter mFilter;
    Mesh mMesh;

    /// <summary>
    /// Number of indices used last frame, so leftover indices beyond this frame's count can be
    /// blanked.
    /// </summary>
    int lastIndexCount;

    BufferList<Vector3> mVerts = new BufferList<Vector3>();
    BufferList<Vector2> mUVs = new BufferList<Vector2>();
    BufferList<Color32> mColors = new BufferList<Color32>();
    BufferList<int> mIndices = new BufferList<int>();

    public BufferList<Vector3> verts { get { return mVerts; } }
    public BufferList<Vector2> uvs { get { return mUVs; } }
    public BufferList<Color32> colors { get { return mColors; } }
    public BufferList<int> indices { get { return mIndices; } }

    #region --- create draw call ---
    /// <summary>
    /// Keyed by material name, so materials with the same name share the first one's draw call and
    /// material.
    /// </summary>
    static Dictionary<string, CustomTrailRendererDrawCall> mDrawCalls = new Dictionary<string, CustomTrailRendererDrawCall>();

    void SetCapacity(int cap)
    {
        mVerts.SetCapacity(cap);
        mUVs.SetCapacity(cap);
        mColors.SetCapacity(cap);
        mIndices.SetCapacity(cap * 3);
    }

    public static CustomTrailRendererDrawCall RegisterDrawCall(Material mat)
    {
        CustomTrailRendererDrawCall ret;
        // A destroyed instance compares equal to null in Unity, so it is replaced rather than
        // returned.
        if (mDrawCalls.TryGetValue(mat.name, out ret) && ret != null)
        {
            return ret;
        }
        if (goRoot == null)
        {
            goRoot = new GameObject("TrailRendererDrawCallRoot").transform;
        }
        GameObject go = new GameObject(mat.name);
        go.transform.parent = goRoot;
        ret = go.AddComponent<CustomTrailRendererDrawCall>();
        ret.SetCapacity(2048);
        ret.mRenderer = go.AddComponent<MeshRenderer>();
        ret.mRenderer.castShadows = false;
        ret.mRenderer.receiveShadows = false;
        ret.mFilter = go.AddComponent<MeshFilter>();

        ret.mRenderer.sharedMaterial = mat;
        ret.mMesh = new Mesh();
        ret.mMesh.MarkDynamic();
        // Very large bounds keep Unity from culling the mesh, since the vertices can be anywhere
        // in the world.
        ret.mMesh.bounds = new Bounds(Vector3.zero, new Vector3(100000000f, 100000000f, 100000000f));

        ret.mFilter.mesh = ret.mMesh;

        mDrawCalls[mat.name] = ret;

        return ret;
    }
    #endregion

    #region --- fade out ---
    public struct FADE_OUT_INFO
    {
        public CustomTrailRenderer renderer;
        public LinkedList<CustomTrailRenderer.TRAIL_DATA> trailData;
    }
    LinkedList<FADE_OUT_INFO> fadeOutTrailData = new LinkedList<FADE_OUT_INFO>();
    public void AddFadeOutTrailData(CustomTrailRenderer renderer, LinkedList<CustomTrailRenderer.TRAIL_DATA> trailData)
    {
        FADE_OUT_INFO fo = new FADE_OUT_INFO();
        fo.renderer = renderer;
        fo.trailData = trailData;

        fadeOutTrailData.AddLast(fo);
    }

    void UpdateFadeOut()
    {
        if (fadeOutTrailData.Count == 0)
        {
            return;
        }
        // Fade-out runs at four times frame time before each trail's own scale is applied.
        float dt = Time.deltaTime * 4f;
        LinkedListNode<FADE_OUT_INFO> node = fadeOutTrailData.First;
        while (node != null)
        {
            FADE_OUT_INFO fo = node.Value;
            // The next node is taken first because the current one may be removed.
            LinkedListNode<FADE_OUT_INFO> _node = node.Next;
            if (CustomTrailRenderer.DrawFadeOut(fo.renderer, fo.trailData, this, dt) == false)
            {
                fadeOutTrailData.Remove(node);
            }
            node = _node;
        }

    }
    #endregion

    /// <summary>
    /// Runs after trails have written this frame's geometry; vertex buffers are emptied every
    /// frame, indices only when they were used.
    /// </summary>
    void LateUpdate()
    {
        UpdateFadeOut();

        int newIndexCount = mIndices.Count;
        if (newIndexCount == 0)
        {
            // Nothing was drawn this frame, so the renderer is hidden rather than the mesh
            // rebuilt.
            mRenderer.enabled = false;
        }
        else
        {
            if (mRenderer.enabled == false)
            {
                mRenderer.enabled = true;
            }
            mMesh.Clear();

            mMesh.vertices = mVerts.ToArray();
            mMesh.uv = mUVs.ToArray();
            mMesh.colors32 = mColors.ToArray();

            // fill up empty indices
            if (lastIndexCount > newIndexCount)
            {
                // Slots used last frame but not this frame are set to index 0, so they form
                // degenerate triangles instead of reusing old indices.
                mIndices.SetValue(0, newIndexCount, lastIndexCount - newIndexCount);
            }

            mMesh.triangles = mIndices.ToArray();

            mIndices.Clear();
        }

        lastIndexCount = newIndexCount;
        mVerts.Clear();
        mUVs.Clear();
        mColors.Clear();

    }
}
