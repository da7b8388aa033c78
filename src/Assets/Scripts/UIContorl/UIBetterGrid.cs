/*
 * Lays out child transforms of a scroll view in a single row or column, end to end by their
 * UIWidget width or height, and can deactivate children that fall outside the clipped panel area.
 * Every add, remove and Reposition call rebuilds positions from list order, starting at the local
 * origin, so the order of mChildren is the display order. Reposition first finds the parent
 * UIPanel and its UIScrollView and takes the axis from the scroll movement. WrapContent then culls
 * against the panel corners, and it reruns whenever the panel's clip moves through the OnMove hook
 * set in Awake. Children passed in are parented to this transform, and the remove methods destroy
 * their game objects.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Grid controls a table of items, repositioning them as necessary.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Better Grid")]
public class UIBetterGrid : MonoBehaviour
{
    /// <summary>
    /// When true, Reposition measures child sizes and WrapContent toggles children active by
    /// visibility; when false, WrapContent returns at once and no child is hidden or shown.
    /// </summary>
    public bool cullContent = false;
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);
    public OnInitializeItem onInitializeItem;
    
    Transform mTrans;
    UIPanel mPanel;
    UIScrollView mScroll;
    /// <summary>
    /// Set by CacheScrollView from the scroll movement: true lays children out left to right along
    /// x, false lays them downward along negative y.
    /// </summary>
    bool mHorizontal = false;
    int mHeight = 0;
    int mWidth = 0;
    /// <summary>
    /// True only during Awake, so WrapContent calls UpdateItem for each child on that first pass
    /// alone.
    /// </summary>
    bool mFirstTime = true;
    /// <summary>
    /// Ordered list of managed children; an index here is the display slot used by
    /// ResetChildPositions, GetChild and DragToMakeVisible.
    /// </summary>
    BetterList<Transform> mChildren = new BetterList<Transform>();

    protected virtual void Awake()
    {
        // Order matters here: Reposition caches mPanel and mScroll, which WrapContent and the
        // lines below need. If caching fails, mScroll stays null and the clip hook is not
        // installed.
        Reposition();
        WrapContent();
        if (null != mScroll)
        {
            // Assigning replaces any onClipMove handler already on the panel, so every scroll of
            // the panel reruns the culling.
            mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
            mScroll.restrictWithinPanel = true;
        }
        mFirstTime = false;
    }

    protected virtual void OnDestroy()
    {
        mChildren.Clear();
    }

    /// <summary>
    /// Recalculate the position and optionally hide the elements that fall out of the panel's view.
    /// </summary>

    protected virtual void OnMove(UIPanel panel) { WrapContent();}


    public void Remove(Transform trans)
    {
        // Only a child currently in the list is destroyed; an unknown or destroyed transform
        // leaves the grid unchanged.
        if (trans && mChildren.Remove(trans))
        {
            Destroy(trans.gameObject);
            Reposition();
        }
    }

    public void RemoveAt(int index)
    {
        if (index >= 0 && index < mChildren.size)
        {
            Transform trans = mChildren[index];
            if (trans && trans.gameObject)
            {
                mChildren.RemoveAt(index);
                Destroy(trans.gameObject);
                Reposition();
            }
        }
    }

    public void RemoveAll()
    {
        foreach (Transform trans in mChildren)
        {
            if (trans && trans.gameObject)
            {
                Destroy(trans.gameObject);
            }
        }
        mChildren.Clear();
        Reposition();
    }
    /// <summary>
    /// Appends after the last child. With fresh false the caller must call Reposition itself, as
    /// AddChildList does once after a whole batch.
    /// </summary>
    public void AddChild(Transform child, bool fresh = true)
    {
        int count = mChildren.size;
        child.parent = transform;
        UpdateItemSize(child);
        if (count != 0)
        {
            if (mHorizontal)
            {
                // Provisional position just past the previous child: a previous child at x 100
                // with width 80 puts this one at x 180.
                Vector3 pos = mChildren[count - 1].localPosition;
                int Width = mChildren[count-1].GetComponent<UIWidget>().width;
                child.localPosition = new Vector3(pos.x + Width, pos.y, 0);
            }
            else
            {
                Vector3 pos = mChildren[count - 1].localPosition;
                int Height = mChildren[count-1].GetComponent<UIWidget>().height;
                child.localPosition = new Vector3(pos.x, pos.y - Height, 0);
            }
        }
        mChildren.Add(child);
        if (fresh)
        {
            Reposition();
        }
    }

    /// <summary>
    /// Places the new child one of its own widths left of, or one height above, the current first
    /// child, then inserts it at pos; it does not call Reposition.
    /// </summary>
    public void InsertChild(Transform child, int pos)
    {
        int count = mChildren.size;
        child.parent = transform;
        UpdateItemSize(child);
        if (count != 0)
        {
            if (mHorizontal)
            {
                Vector3 begpos = mChildren[0].localPosition;
                int Width = child.GetComponent<UIWidget>().width;
                child.localPosition = new Vector3(begpos.x - Width, begpos.y, 0);
            }
            else
            {
                Vector3 begpos = mChildren[0].localPosition;
                int Height = child.GetComponent<UIWidget>().height;
                child.localPosition = new Vector3(begpos.x, begpos.y + Height, 0);
            }
        }
        mChildren.Insert(pos, child);
    }

    public void AddChildList( Transform[] childs )
    {
        Debug.Log("AddChildList begTime:"+Time.realtimeSinceStartup);
        foreach( Transform child in childs )
        {
            AddChild(child,false);
        }
        Reposition();
        Debug.Log("AddChildList endTime:" + Time.realtimeSinceStartup);
    }

    public Transform GetChild(int index)
    {
        // Returns null for an out-of-range index instead of throwing.
        return index < 0 || index >= mChildren.size ? null : mChildren[index];
    }

    public int GetChildListCount()
    {
        return mChildren.size;
    }

    public int GetIndex(Transform trans) 
    { 
        return mChildren.IndexOf(trans);
    }

    /// <summary>
    /// Returns the live list itself, so a caller that reorders it changes the display order at the
    /// next Reposition.
    /// </summary>
    public BetterList<Transform> GetChildList()
    {
        return mChildren;
    }
    
    public void DragToMakeVisible(int index, float strength)
    {
        if(mScroll == null)
        {
            return;
        }

        if (index < 0 || index >= mChildren.size)
        {
            return;
        }

        Transform trans = mChildren[index];
        mScroll.DragToMakeVisible(trans, strength);
        return;
    }

    protected void UpdateItemSize(Transform trans)
    {

    }

    [ContextMenu("Execute")]
    public void Reposition()
    {
        if (!CacheScrollView())
            return;

        ResetChildPositions();

        // Size statistics are refreshed only for the active axis; the other axis keeps its earlier
        // values.
        if (cullContent)
        {
            if (mHorizontal)
            {
                CalcValidWidth();
            }
            else
            {
                CalcValidHeight();
            }
        }

        WrapContent();
    }

    // 游戏界面聊天面板需要自动滚动到最下面
    private System.Collections.IEnumerator updateAutoScroll()
    {
        // Waits for the end of the frame so that this frame's layout is in place before the view
        // is pinned to the bottom-left pivot; the second reset repeats it one frame later.
        yield return new WaitForEndOfFrame();
        mScroll.contentPivot = UIWidget.Pivot.BottomLeft;
        mScroll.ResetPosition();

        yield return new WaitForEndOfFrame();
        mScroll.ResetPosition();
        yield break;
    }

    public void AutoScrollDown()
    {

        // StartCoroutine cannot run on an inactive object, hence the activeSelf check.
        if (null != mScroll && gameObject.activeSelf)
        {
            StartCoroutine(updateAutoScroll());
        }
    }

    /// <summary>
    /// Cache the scroll view and return 'false' if the scroll view is not found.
    /// </summary>

    protected bool CacheScrollView()
    {
        mTrans = transform;
        // Searches this object and its parents for the nearest UIPanel; the scroll view must sit
        // on that same panel object.
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (mPanel == null) return false;
        mScroll = mPanel.GetComponent<UIScrollView>();
        if (mScroll == null) return false;
        if (mScroll.movement == UIScrollView.Movement.Horizontal)
        {
            mHorizontal = true;
        }
        else if (mScroll.movement == UIScrollView.Movement.Vertical)
        {
            mHorizontal = false;
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Immediately reposition all children.
    /// </summary>
    private void ResetChildPositions()
    {
        // Positions accumulate from the previous child: widths 50, 80 and 60 give x values of 0,
        // 50 and 130. The vertical layout subtracts heights from 0, and the cross axis is forced
        // to 0.
        for (int i = 0, imax = mChildren.size; i < imax; ++i)
        {
            Transform t = mChildren[i];
            if (mHorizontal)
            {
                if (i == 0)
                {
                    t.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    Vector3 pos = mChildren[i - 1].localPosition;
                    int partWidth = mChildren[i - 1].GetComponent<UIWidget>().width;
                    t.localPosition = new Vector3(pos.x + partWidth, 0f, 0f);
                }
            }
            else
            {
                if (i == 0)
                {
                    t.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    Vector3 pos = mChildren[i - 1].localPosition;
                    int partHeight = mChildren[i - 1].GetComponent<UIWidget>().height;
                    t.localPosition = new Vector3(0f, pos.y - partHeight, 0f);
                }
            }
        }
    }
    /// <summary>
    /// Largest and smallest child extents on the active axis; WrapContent pads the visible range
    /// with them.
    /// </summary>
    int mVerMax = 36;
    int mVerMin = 36;
    int mHorMax = 36;
    int mHorMin = 36;

    void CalcValidHeight()
    {
        mHeight = 0;
        // Min starts at 20 and max at 0, so min never exceeds 20: heights 30 and 40 give min 20
        // and max 40.
        mVerMin = 20;
        mVerMax = 0;
        for (int i = 0, imax = mChildren.size; i < imax; ++i)
        {
            Transform t = mChildren[i];
            int partHeight = t.GetComponent<UIWidget>().height;
            mHeight += partHeight;
            if (partHeight > mVerMax)
                mVerMax = partHeight;
            if (partHeight < mVerMin)
                mVerMin = partHeight;
        }
    }

    void CalcValidWidth()
    {
        mWidth = 0;
        mHorMin = 20;
        mHorMax = 0;
        for (int i = 0, imax = mChildren.size; i < imax; ++i)
        {
            Transform t = mChildren[i];
            int partWidth = t.GetComponent<UIWidget>().width;
            mWidth += partWidth;
            if (partWidth > mHorMax)
                mHorMax = partWidth;
            if (partWidth < mHorMin)
                mHorMin = partWidth;
        }
    }

    /// <summary>
    /// Wrap all content, repositioning all children as needed.
    /// </summary>
    void WrapContent()
    {
        // Needs mPanel from CacheScrollView, so nothing is culled before a successful Reposition.
        if (!mPanel) 
            return;

        if (!cullContent)
            return;

        float extents = mHeight * 0.5f;
        // Panel corners are converted into this grid's local space. Corner 0 is bottom-left and
        // corner 2 is top-right, so their midpoint is the view centre.
        Vector3[] corners = mPanel.worldCorners;
        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = corners[i];
            v = mTrans.InverseTransformPoint(v);
            corners[i] = v;
        }
        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
        if (mHorizontal)
        {
            // The range is padded by the smallest size on the low side and the largest on the high
            // side.
            float min = corners[0].x - mHorMin;
            float max = corners[2].x + mHorMax;
            for (int i = 0, imax = mChildren.size; i < imax; ++i)
            {
                Transform t = mChildren[i];
                Vector3 localPos = t.localPosition;

                float distance = localPos.x - center.x;

                if (mFirstTime)
                    UpdateItem(t, i);


                if (cullContent)
                {
                    // Shifts the child's offset from the centre by the panel's clip offset, less
                    // the grid's own local position, before the range test.
                    distance += mPanel.clipOffset.x - mTrans.localPosition.x;
                    // A child that is currently pressed keeps its active state, so it is never
                    // hidden in the middle of a press.
                    if (!UICamera.IsPressed(t.gameObject))
                        NGUITools.SetActive(t.gameObject, (distance > min && distance < max), false);
                }

            }
        }
        else
        {
            float min = corners[0].y - mVerMin;
            float max = corners[2].y + mVerMax;
            for (int i = 0, imax = mChildren.size; i < imax; ++i)
            {
                Transform t = mChildren[i];
                Vector3 localPos = t.localPosition;
                float distance = localPos.y - center.y;

                if (mFirstTime)
                    UpdateItem(t, i);


                if (cullContent)
                {
                    distance += mPanel.clipOffset.y - mTrans.localPosition.y;
                    if (!UICamera.IsPressed(t.gameObject))
                        NGUITools.SetActive(t.gameObject, (distance > min && distance < max), false);
                }

            }
        }
    }

    // Initialize the item
    protected virtual void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem != null)
        {
        }
    }
};
