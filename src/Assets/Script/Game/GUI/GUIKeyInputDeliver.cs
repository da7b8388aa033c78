/*
 * Relays NGUI widget callbacks from the GameObject it sits on to C# subscribers, passing along the
 * widget that fired. Awake looks up each supported component on the same object and hooks a
 * private relay method onto its callback. Each relay then invokes the matching private delegate,
 * which the public events add handlers to and remove them from. A relay with no subscribers does
 * nothing.
 */
using UnityEngine;

/// <summary>
/// 关键字监听分发
/// </summary>
public class GUIKeyInputDeliver : MonoBehaviour {
    public delegate void KeyDeliverHandler(UIInput textControl);
    public delegate void ToggleDeliverHandler(UIToggle toggle);
    public delegate void ToggleExDeliverHandler(UIToggleEx toggle);
    public delegate void ProgressBarDeliverHandler(UIProgressBar progressBar);
    public delegate void PopupListDeliverHandler(UIPopupList list);
    public delegate void SpringPanelDeliverHandler(SpringPanel spring, int type, Vector3 pos);
    public delegate void TweenerDeliverHandler(UITweener tweener);
    public delegate void PlayerTweenDeliverHandler(UIPlayTween playTween);

    /// <summary>
    /// Cached in Awake so the two input relays can pass this same UIInput back; the other relays
    /// read the widget's static current field instead.
    /// </summary>
    UIInput mInput;
    KeyDeliverHandler mSubmitHandle;
    KeyDeliverHandler mChangeHandle;
    ToggleDeliverHandler mToggleHandle;
    ToggleExDeliverHandler mToggleExHandle;
    ProgressBarDeliverHandler mProgressBarHandle;
    PopupListDeliverHandler mPopupListHandle;
    SpringPanelDeliverHandler mSpringPanelHandle;
    TweenerDeliverHandler mTweenHandle;
    PlayerTweenDeliverHandler mPlayTweenHandle;
    
    /// <summary>
    /// Explicit accessors combine handlers into the private delegate fields; a field stays null
    /// until its first handler is added and is null again once the last one is removed, hence the
    /// null checks in every relay.
    /// </summary>
    public event KeyDeliverHandler OnSubmitHandle { add { mSubmitHandle += value; } remove { mSubmitHandle -= value; } }
    public event KeyDeliverHandler OnChangeHandle { add { mChangeHandle += value; } remove { mChangeHandle -= value; } }
    public event ToggleDeliverHandler OnToggleHandle { add { mToggleHandle += value; } remove { mToggleHandle -= value; } }
    public event ToggleExDeliverHandler OnToggleExHandle { add { mToggleExHandle += value; } remove { mToggleExHandle -= value; } }
    public event ProgressBarDeliverHandler OnProgressBarHandle { add { mProgressBarHandle += value; } remove { mProgressBarHandle -= value; } }
    public event PopupListDeliverHandler OnPopupListHandle { add { mPopupListHandle += value; } remove { mPopupListHandle -= value; } }
    public event SpringPanelDeliverHandler OnSpringPanelHandle { add { mSpringPanelHandle += value; } remove { mSpringPanelHandle -= value; } }
    public event TweenerDeliverHandler OnTweenerHandle { add { mTweenHandle += value; } remove { mTweenHandle -= value; } }
    public event PlayerTweenDeliverHandler OnPlayTweenHandle { add { mPlayTweenHandle += value; } remove { mPlayTweenHandle -= value; } }

    // Use this for initialization
    void Awake () {
        mInput = GetComponent<UIInput>();
        if(mInput != null) {
           EventDelegate.Add(mInput.onSubmit, OnSubmit);
           EventDelegate.Add(mInput.onChange, OnChange);
        }
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null) {
            EventDelegate.Add(toggle.onChange, OnToggle);
        }
        UIToggleEx toggleEx = GetComponent<UIToggleEx>();
        if (toggleEx != null) {
            EventDelegate.Add(toggleEx.onChange, OnToggleEx);
        }
        UIProgressBar progressBar = GetComponent<UIProgressBar>();
        if (progressBar != null) {
            EventDelegate.Add(progressBar.onChange, OnProgressBar);
        }
        UIPopupList popUpList = GetComponent<UIPopupList>();
        if (popUpList != null) {
            EventDelegate.Add(popUpList.onChange, OnPopupList);
        }
        SpringPanel spr = GetComponent<SpringPanel>();
        if (spr != null) {
            // Plain assignment rather than +=, so any callback previously stored in onFinishedEx
            // is replaced by this relay.
            spr.onFinishedEx = OnSpringPanel;
        }
        UITweener tweener = GetComponent<UITweener>();
        // The single lookup only tests for presence; every UITweener on the object is then hooked,
        // so finishing any one of them, e.g. a position tween and an alpha tween on one object,
        // fires the relay with that tweener.
        if (tweener != null) {
            UITweener[] tweens = GetComponents<UITweener>();
            foreach (UITweener twe in tweens) {
                EventDelegate.Add(twe.onFinished, OnTweenerFinish);
            }
        }
        UIPlayTween playTween = GetComponent<UIPlayTween>();
        if (playTween != null) {
            EventDelegate.Add(playTween.onFinished, OnPlayTweenFinish);
        }
	}
    /// 输入框回车
    void OnSubmit() {
        if (mSubmitHandle != null) {
            mSubmitHandle(mInput);
        }
    }
    /// 输入框内容改变
    void OnChange() {
        if (mChangeHandle != null) {
            mChangeHandle(mInput);
        }
    }
    /// toggle状态改变
    void OnToggle() {
        if (mToggleHandle != null) {
            // NGUI sets UIToggle.current to the toggle raising onChange while the callback runs,
            // so it identifies the sender here.
            mToggleHandle(UIToggle.current);
        }
    }
    /// toggle状态改变
    void OnToggleEx() {
        if (mToggleExHandle != null) {
            mToggleExHandle(UIToggleEx.current);
        }
    }
    /// ProgressBar内容改变
    void OnProgressBar() {
        if (mProgressBarHandle != null) {
            mProgressBarHandle(UIProgressBar.current);
        }
    }
    /// popup list改变
    void OnPopupList() {
        if (mPopupListHandle != null) {
            mPopupListHandle(UIPopupList.current);
        }
    }
    /// 弹性停止回调
    void OnSpringPanel(int type, Vector3 pos) {
        // Type and position come straight from the spring callback; the panel itself is read from
        // SpringPanel.current.
        if (mSpringPanelHandle != null) {
            mSpringPanelHandle(SpringPanel.current, type, pos);
        }
    }
    /// Tweener结束回调
    void OnTweenerFinish() {
        if (mTweenHandle != null) {
            mTweenHandle(UITweener.current);
        }
    }
    /// Tweener结束回调
    void OnPlayTweenFinish() {
        if (mPlayTweenHandle != null) {
            mPlayTweenHandle(UIPlayTween.current);
        }
    }
}
