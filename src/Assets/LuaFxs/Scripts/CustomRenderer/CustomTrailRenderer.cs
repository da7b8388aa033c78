/*
 * Builds a camera-facing ribbon behind a moving object and writes its geometry into a shared
 * per-material draw call each frame. Awake registers the draw call and takes a pooled sample list.
 * Each Update then ages and expires samples, adds a new sample once the object has moved far
 * enough (LOD-scaled by camera distance), and optionally draws a head quad. It appends the strip's
 * vertices, UVs, colours and triangle indices to the draw call's buffers, which the draw call
 * turns into one mesh in LateUpdate. Clear hands a live list to the draw call to fade out, and
 * DrawFadeOut keeps drawing it until it is used up, after which it goes back to static pools
 * shared by every instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomTrailRenderer : MonoBehaviour
{
    /// <summary>
    /// Awake only sets the trail up when this is non-null, and the draw call it joins is looked up
    /// by this material's name.
    /// </summary>
    public Material material;
    public float startWidth;
    public float endWidth;
    /// <summary>
    /// Lifetime in seconds given to each new sample; Awake skips setup unless this is above 0.
    /// </summary>
    public float time = 1f;
    /// <summary>
    /// startV goes on every v1 edge vertex and endV on every v2 edge vertex, for the trail and for
    /// the head.
    /// </summary>
    public float startV;
    public float endV = 1f;
    public Gradient color;
    /// <summary>
    /// Minimum world distance between samples before LOD scaling; change it through SetMinVertDist
    /// so squareVertDist stays in step.
    /// </summary>
    public float minVertDist;
    public bool fadeOut = true;
    /// <summary>
    /// Extra speed-up for aging samples while a cleared trail fades out.
    /// </summary>
    public float fadeOutTimeScale = 4f;
    /// <summary>
    /// Length of the head quad along the object's forward axis; 0 or less draws no head.
    /// </summary>
    public float headWidth;
    /// <summary>
    /// u at the tail end of the head; trail samples get u from this value at the newest sample up
    /// to 1 at the oldest.
    /// </summary>
    public float headEndU;

    /// <summary>
    /// One camera shared by all trails, used for culling, ribbon facing and LOD.
    /// </summary>
    static Camera curCam;
    static Transform curCamTrans;

    #region --- cache LOD info ---
    static float minLODDist = 10f;
    static float maxLODDist = 50f;
    static float minLODFov = 10f;
    static float minVertDistMultiplier = 5f;
    /// <summary>
    /// With the defaults this is (5 - 1) / (50 - 10) = 0.1, so the spacing multiplier grows by 0.1
    /// per unit of camera distance past 10.
    /// </summary>
    static float _lodDistCo = (CustomTrailRenderer.minVertDistMultiplier - 1f)/(CustomTrailRenderer.maxLODDist - CustomTrailRenderer.minLODDist);
    /// <summary>
    /// Sets the camera used by every trail; Awake only falls back to Camera.main when none has been
    /// set.
    /// </summary>
    public static void SetCurrentCamera(Camera cam)
    {
        CustomTrailRenderer.curCam = cam;
        CustomTrailRenderer.curCamTrans = cam.transform;
    }
    /// <summary>
    /// Recomputes the slope as well, so minimum and maximum distance must differ or the slope is
    /// not finite.
    /// </summary>
    public static void SetLodInfo( float _minLODDist, float _maxLODDist, float _minLODFov, float _minVertDistMultiplier)
    {
        CustomTrailRenderer.minLODDist = _minLODDist;
        CustomTrailRenderer.maxLODDist = _maxLODDist;
        CustomTrailRenderer.minLODFov = _minLODFov;
        CustomTrailRenderer.minVertDistMultiplier = _minVertDistMultiplier;
        CustomTrailRenderer._lodDistCo = (CustomTrailRenderer.minVertDistMultiplier - 1f) / (CustomTrailRenderer.maxLODDist - CustomTrailRenderer.minLODDist);
    }
    #endregion


    /// <summary>
    /// Samples in time order: First is the oldest, Last the newest.
    /// </summary>
    LinkedList<TRAIL_DATA> trailData;
    CustomTrailRendererDrawCall drawcall;

    bool isInit;
    /// <summary>
    /// Squared copy of minVertDist so the spacing test can use sqrMagnitude without a square root.
    /// </summary>
    float squareVertDist;
    float reverseHeadEndU;
    Transform goTran;

    /// <summary>
    /// While above 0, Update skips sampling and counts it down; Clear sets it back to 0.
    /// </summary>
    int updateInterval;


    #region --- create cache ---
    /// <summary>
    /// One sampled point of the ribbon and the two edge vertices built from it.
    /// </summary>
    public class TRAIL_DATA
    {
        public Vector3 pos;  // wold space position
        /// <summary>
        /// Side direction of the ribbon at this point, across both the movement and the view ray.
        /// </summary>
        public Vector3 up;

        /// <summary>
        /// life_remain is the seconds left before expiry; seg_len is the distance to the next newer
        /// sample, 0 for the newest.
        /// </summary>
        public float life_remain;
        public float seg_len;
        public Vector3 v1;
        public Vector3 v2;
        public float u;

        public Color32 color;

        /// <summary>
        /// False until up has been computed; the first sample of a trail has no direction until a
        /// second sample exists.
        /// </summary>
        public bool isReady;
    }

    /// <summary>
    /// Pools shared by all instances: expired or cleared nodes, and used-up fade-out lists, go here
    /// for reuse.
    /// </summary>
    static List<LinkedListNode<TRAIL_DATA>> trail_data_cache = new List<LinkedListNode<TRAIL_DATA>>();
    static List<LinkedList<TRAIL_DATA>> trail_data_list_cache = new List<LinkedList<TRAIL_DATA>>();
    /// <summary>
    /// Reuses the last pooled node if any, else makes one; a pooled node keeps its old values, so
    /// callers overwrite the fields they rely on.
    /// </summary>
    static LinkedListNode<TRAIL_DATA> CreateTrailDataNode()
    {
        int idx = trail_data_cache.Count - 1;
        LinkedListNode<TRAIL_DATA> ret;
        if (idx >= 0)
        {
            ret = trail_data_cache[idx];
            trail_data_cache.RemoveAt(idx);
        }
        else
        {
            ret = new LinkedListNode<TRAIL_DATA>(new TRAIL_DATA());
        }
        return ret;
    }

    static LinkedList<TRAIL_DATA> CreateTrailDataList()
    {
        int idx = trail_data_list_cache.Count - 1;
        LinkedList<TRAIL_DATA> ret;
        if (idx >= 0)
        {
            ret = trail_data_list_cache[idx];
            trail_data_list_cache.RemoveAt(idx);
        }
        else
        {
            ret = new LinkedList<TRAIL_DATA>();
        }
        return ret;
    }
    #endregion

    /// <summary>
    /// Keeps the squared distance in step, e.g. 0.5 gives 0.25.
    /// </summary>
    public void SetMinVertDist(float _minVertDist)
    {
        minVertDist = _minVertDist;
        squareVertDist = minVertDist * minVertDist;
    }

    /// <summary>
    /// With fade-out enabled the current samples keep being drawn by the draw call until they
    /// expire; otherwise they go back to the pool at once.
    /// </summary>
    public void Clear(bool isDestroy = false)
    {
        if (fadeOut && isInit)
        {
            // move data to fade out
            drawcall.AddFadeOutTrailData(this, trailData);
            if (!isDestroy)
            {
                // The old list now belongs to the draw call's fade-out set, so this trail needs a
                // new one.
                trailData = CreateTrailDataList();
            }
            else
            {
                trailData = null;
            }
        }
        else if (trailData != null)
        {
            // free to cache
            var node = trailData.First;
            // The list object itself is kept and emptied; only its nodes go back to the pool.
            while (node != null)
            {
                trail_data_cache.Add(node);
                node = node.Next;
            }
            trailData.Clear();
        }

        updateInterval = 0;
    }

    /// <summary>
    /// Called by the draw call each LateUpdate for a cleared trail: returns true while the list
    /// should stay in the fade-out set, and false once it is used up and has been returned to the
    /// list pool.
    /// </summary>
    public static bool DrawFadeOut(CustomTrailRenderer cusTrailRenderer, LinkedList<TRAIL_DATA> trailData, CustomTrailRendererDrawCall drawcall, float dt)
    {
        // The caller already scales dt by 4, so with the default scale of 4 a 0.02 s frame takes
        // 0.32 s off each sample.
        dt *= cusTrailRenderer.fadeOutTimeScale;

        // remove expired data
        LinkedListNode<TRAIL_DATA> node = trailData.First;
        float totalLen = 0;
        bool first_one_removed = false;

        // This relies on older samples expiring first, so the expiring node is always at the front
        // and removing First removes the one being checked.
        while (node != null)
        {
            TRAIL_DATA td = node.Value;
            node = node.Next;

            float life_remain = td.life_remain - dt;
            if(life_remain <= 0f)
            {
                trail_data_cache.Add(trailData.First);
                trailData.RemoveFirst();
                first_one_removed = true;
            }
            else
            {
                td.life_remain = life_remain;
                totalLen += td.seg_len;
            }
        }

        // Two samples are needed for one segment; with one or none left the list is finished.
        if (trailData.Count > 1)
        {
            // check rendering area
            var p1 = curCam.WorldToViewportPoint(trailData.First.Value.pos);
            var p2 = curCam.WorldToViewportPoint(trailData.Last.Value.pos);
            // Skipped when both ends are behind the camera or off the same edge of the viewport,
            // but the list is still kept for later frames.
            if (p1.z < 0 && p2.z < 0)
            {
                return true;
            }
            if (p1.x < 0 && p2.x < 0)
            {
                return true;
            }
            if (p1.x > 1 && p2.x > 1)
            {
                return true;
            }
            if (p1.y < 0 && p2.y < 0)
            {
                return true;
            }
            if (p1.y > 1 && p2.y > 1)
            {
                return true;
            }

            // rendering previous data to fade out
            node = trailData.Last;

            BufferList<int> indices = drawcall.indices;
            int vert_cnt = drawcall.verts.Count;

            float dist_co = 0;

            BufferList<Vector3> cur_verts = drawcall.verts;
            BufferList<Vector2> cur_uvs = drawcall.uvs;
            BufferList<Color32> cur_colors = drawcall.colors;
            while (true)
            {
                TRAIL_DATA td = node.Value;
                // u, colour and width depend on position along the trail, so they are only
                // recomputed once a sample has expired and the lengths changed.
                if (first_one_removed)
                {
                    dist_co += td.seg_len;
                    cusTrailRenderer.UpdateTrailData(td, dist_co / totalLen);
                }
                AddDataToDrawCall(cur_verts, cur_uvs, cur_colors,
                    td, cusTrailRenderer.startV, cusTrailRenderer.endV);

                node = node.Previous;
                if (node != null)
                {
                    // create tri
                    indices.Add(vert_cnt);
                    indices.Add(vert_cnt + 2);
                    indices.Add(vert_cnt + 1);
                    indices.Add(vert_cnt + 1);
                    indices.Add(vert_cnt + 2);
                    indices.Add(vert_cnt + 3);

                    vert_cnt += 2;
                }
                else
                {
                    break;
                }
            }

            return true;
        }
        else
        {
            // The last sample goes to the node pool and the empty list to the list pool before
            // returning false.
            if (trailData.Count > 0)
            {
                trail_data_cache.Add(trailData.First);
                trailData.RemoveFirst();
            }
            trail_data_list_cache.Add(trailData);
            return false;
        }
    }

    /// <summary>
    /// Appends the sample's two edge vertices with matching UVs and the same colour on both.
    /// </summary>
    static void AddDataToDrawCall(BufferList<Vector3> verts, BufferList<Vector2> uvs, BufferList<Color32> colors,
        TRAIL_DATA td, float startV, float endV)
    {
        verts.Add(td.v1);
        verts.Add(td.v2);

        Vector2 uv = new Vector2(td.u, startV);
        uvs.Add(uv);
        uv.y = endV;
        uvs.Add(uv);

        colors.Add(td.color);
        colors.Add(td.color);
    }

    /// <summary>
    /// If the camera, lifetime, widths or material are missing, isInit stays false and Update and
    /// Clear do nothing beyond resetting.
    /// </summary>
    void Awake()
    {
        if (CustomTrailRenderer.curCam == null && Camera.main != null)
        {
            CustomTrailRenderer.curCam = Camera.main;
            CustomTrailRenderer.curCamTrans = CustomTrailRenderer.curCam.transform;
        }
        if (CustomTrailRenderer.curCam != null && this.time > 0f &&
            this.startWidth > 0f && this.endWidth > 0f && this.material != null)
        {
            drawcall = CustomTrailRendererDrawCall.RegisterDrawCall(this.material);

            squareVertDist = minVertDist * minVertDist;
            reverseHeadEndU = 1f - headEndU;
            goTran = gameObject.transform;

            trailData = CreateTrailDataList();

            isInit = true;
        }
    }

    #region --- update ---
    /// <summary>
    /// co is 0 at the newest sample and 1 at the oldest; with headEndU 0.2 and co 0.5, u = 0.2 +
    /// 0.5 * 0.8 = 0.6.
    /// </summary>
    void UpdateTrailData(TRAIL_DATA td, float co)
    {
        float leftco = 1 - co;

        td.u = headEndU + (co * reverseHeadEndU);
        td.color = color.Evaluate(co);

        // Width goes linearly from startWidth to endWidth; startWidth 2, endWidth 0 and co 0.25
        // give half width 0.75.
        var halfw = (startWidth * leftco + endWidth * co) * 0.5f;
        var offset = halfw * td.up;
        td.v1 = td.pos + offset;
        td.v2 = td.pos - offset;
    }

    void Update()
    {
        if (isInit == false)
        {
            return;
        }

        float dt = Time.deltaTime;
        float totalLen = 0;
        bool first_one_removed = false;

        // remove expired data
        LinkedListNode<TRAIL_DATA> node = trailData.First;
        while (node != null)
        {
            TRAIL_DATA td = node.Value;
            node = node.Next;

            float life_remain = td.life_remain - dt;
            if(life_remain <= 0f)
            {
                trail_data_cache.Add(trailData.First);
                trailData.RemoveFirst();
                first_one_removed = true;
            }
            else
            {
                td.life_remain = life_remain;
                totalLen += td.seg_len;
            }
        }

        // Sampling is paused while updateInterval counts down; an empty list gets its first sample
        // at the object's position.
        if(updateInterval > 0)
        {
            --updateInterval;
        }
        else if (trailData.Count == 0)
        {
            // add first data
            node = CreateTrailDataNode();
            TRAIL_DATA td = node.Value;
            // No up vector is possible from one point, so this sample waits for the next one.
            td.isReady = false;
            td.life_remain = time;
            td.pos = goTran.position;
            td.seg_len = 0;
            trailData.AddLast(node);
        }
        else
        {
            // compare with last data
            TRAIL_DATA td1 = trailData.Last.Value;

            Vector3 pos2 = goTran.position;
            Vector3 curVertVec = pos2 - td1.pos;
            
            // check if can create new trail data in this frame
            float sqrMag = curVertVec.sqrMagnitude;
            // A new sample needs at least minVertDist of movement, and possibly more after the LOD
            // check.
            if(sqrMag > squareVertDist)
            {
                Vector3 curCamPos = CustomTrailRenderer.curCamTrans.position;
                Vector3 vertViewDir = pos2 - curCamPos;

                // correct square min vert distance by camera fov and distance
                float dist1 = Mathf.Sqrt(sqrMag);
                bool isAddTrainData = true;
                // Past minLODDist and with a wide enough field of view, the needed spacing is
                // multiplied by up to minVertDistMultiplier.
                if (CustomTrailRenderer.curCam.fieldOfView > CustomTrailRenderer.minLODFov)
                {
                    float sqrDist = vertViewDir.magnitude;
                    float d1 = sqrDist - CustomTrailRenderer.minLODDist;
                    if (d1 > 0f)
                    {
                        // max 5 co
                        float co1 = d1 * CustomTrailRenderer._lodDistCo + 1f;
                        if (co1 > CustomTrailRenderer.minVertDistMultiplier)
                        {
                            co1 = CustomTrailRenderer.minVertDistMultiplier;
                        }
                        if (dist1 < minVertDist * co1)
                        {
                            isAddTrainData = false;
                        }
                    }
                }

                if (isAddTrainData)
                {
                    // Segment lengths change, so the drawing pass must recompute u, colour and
                    // width for every sample.
                    first_one_removed = true;

                    node = CreateTrailDataNode();
                    TRAIL_DATA td2 = node.Value;
                    this.trailData.AddLast(node);

                    td2.isReady = true;
                    td2.life_remain = time;
                    td2.pos = pos2;
                    td2.seg_len = 0;

                    // calc up vector
                    Vector3 upVec = Vector3.Cross(curVertVec, vertViewDir).normalized;
                    td2.up = upVec;

                    // calc up vector for td1
                    if (td1.isReady == false)
                    {
                        // calc last segment up vector
                        td1.isReady = true;
                        vertViewDir = td1.pos - curCamPos;
                        upVec = Vector3.Cross(curVertVec, vertViewDir).normalized;
                        td1.up = upVec;
                    }
                    // The previous newest sample now has a length, which is also added to this
                    // frame's total.
                    td1.seg_len = dist1;
                    totalLen += td1.seg_len;
                }
                else
                {
                    // update last data
                    float halfw = startWidth * 0.5f;
                    Vector3 offset = halfw * td1.up;
                    td1.v1 = pos2 + offset;
                    td1.v2 = pos2 - offset;
                }
            }
            else
            {
                // update last data
                float halfw = startWidth * 0.5f;
                Vector3 offset = halfw * td1.up;
                td1.v1 = pos2 + offset;
                td1.v2 = pos2 - offset;
            }
        }

        // The head is a quad of width startWidth centred on the object and reaching headWidth / 2
        // forward and back.
        if (headWidth > 0f)
        {
            BufferList<int> indices = drawcall.indices;
            int vert_cnt = drawcall.verts.Count;

            BufferList<Vector3> cur_verts = drawcall.verts;
            BufferList<Vector2> cur_uvs = drawcall.uvs;
            BufferList<Color32> cur_colors = drawcall.colors;

            Vector3 samplePos = goTran.position;
            Vector3 viewDir = (samplePos - curCamTrans.position).normalized;
            Vector3 forward = goTran.forward;
            // Near 1 when the object's forward points straight along the view ray.
            float dotVal = Mathf.Abs(Vector3.Dot(viewDir, forward));
            Vector3 upVec = Vector3.Cross(forward, viewDir).normalized;

            float halfw = startWidth * 0.5f;
            Vector3 offset = halfw * upVec;
            Vector3 v1 = samplePos + offset;
            Vector3 v2 = samplePos - offset;

            Vector3 h = 0.5f*headWidth*forward;
            Color32 c =  new Color32(255, 255, 255, 255);

            // Front pair then back pair; u runs from 0 at the front to headEndU at the back.
            cur_verts.Add(v1+h);
            cur_verts.Add(v2+h);
            cur_verts.Add(v1-h);
            cur_verts.Add(v2-h);

            cur_uvs.Add(new Vector2(0f, startV));
            cur_uvs.Add(new Vector2(0f, endV));
            cur_uvs.Add(new Vector2(headEndU, startV));
            cur_uvs.Add(new Vector2(headEndU, endV));

            cur_colors.Add(c);
            cur_colors.Add(c);
            cur_colors.Add(c);
            cur_colors.Add(c);

            indices.Add(vert_cnt);
            indices.Add(vert_cnt + 2);
            indices.Add(vert_cnt + 1);
            indices.Add(vert_cnt + 1);
            indices.Add(vert_cnt + 2);
            indices.Add(vert_cnt + 3);
            // When the head is the first geometry in the shared buffers this frame, the index
            // slots after its six indices are set to 0, as the draw call does for stale indices.
            if(vert_cnt == 0)
            {
                indices.SetValue(0, 6, indices.buffer.Length-6);
            }

            vert_cnt += 4;

            // draw a square if head vert close to screen
            if (dotVal >= 0.999f)
            {
                Vector3 upVecHoriz = Vector3.Cross(upVec, viewDir).normalized;

                Vector3 v3 = halfw * upVec;
                Vector3 v4 = halfw * upVecHoriz;
                
                cur_verts.Add(samplePos+v4);
                cur_verts.Add(samplePos-v3);
                cur_verts.Add(samplePos-v4);
                cur_verts.Add(samplePos+v3);

                cur_uvs.Add(new Vector2(0f, startV));
                cur_uvs.Add(new Vector2(0f, endV));
                cur_uvs.Add(new Vector2(headEndU, endV));
                cur_uvs.Add(new Vector2(headEndU, startV));

                cur_colors.Add(c);
                cur_colors.Add(c);
                cur_colors.Add(c);
                cur_colors.Add(c);

                indices.Add(vert_cnt);
                indices.Add(vert_cnt + 1);
                indices.Add(vert_cnt + 2);
                indices.Add(vert_cnt);
                indices.Add(vert_cnt + 2);
                indices.Add(vert_cnt + 3);
            }
        }

        // check rendering area
        if (trailData.Count > 1)
        {
            var p1 = curCam.WorldToViewportPoint(trailData.First.Value.pos);
            var p2 = curCam.WorldToViewportPoint(trailData.Last.Value.pos);
            if (p1.z < 0 && p2.z < 0)
            {
                return;
            }
            if (p1.x < 0 && p2.x < 0)
            {
                return;
            }
            if (p1.x > 1 && p2.x > 1)
            {
                return;
            }
            if (p1.y < 0 && p2.y < 0)
            {
                return;
            }
            if (p1.y > 1 && p2.y > 1)
            {
                return;
            }

            // Builds the strip newest to oldest, as in DrawFadeOut.
            node = trailData.Last;

            BufferList<int> indices = drawcall.indices;
            int vert_cnt = drawcall.verts.Count;

            float dist_co = 0;
                
            BufferList<Vector3> cur_verts = drawcall.verts;
            BufferList<Vector2> cur_uvs = drawcall.uvs;
            BufferList<Color32> cur_colors = drawcall.colors;
            while (true)
            {
                TRAIL_DATA td = node.Value;
                if (first_one_removed)
                {
                    dist_co += td.seg_len;
                    UpdateTrailData(td, dist_co / totalLen);
                }
                AddDataToDrawCall(cur_verts, cur_uvs, cur_colors, td, this.startV, this.endV);

                node = node.Previous;
                if (node != null)
                {
                    // create tri
                    indices.Add(vert_cnt);
                    indices.Add(vert_cnt + 2);
                    indices.Add(vert_cnt + 1);
                    indices.Add(vert_cnt + 1);
                    indices.Add(vert_cnt + 2);
                    indices.Add(vert_cnt + 3);

                    vert_cnt += 2;
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// With fade-out the remaining samples go to the draw call and this trail drops its list;
    /// isInit is cleared afterwards so Clear still sees the initialised state.
    /// </summary>
    void OnDestroy()
    {
        Clear(true);
        isInit = false;
    }
    #endregion
}
