/*
 * Toggles with separate active and inactive visuals, grouped so one toggle per nonzero group is
 * on. Enabled toggles join the static list, which Set walks to switch siblings off and
 * GetActiveToggle searches. Until Start runs, value only records startsActive; Start then applies
 * it at once. Later changes fade sprites over 0.15 s and play animations forward or backward,
 * unless instantTween is set or the object is inactive.
 */
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// 带未选中表现的toggle：选中显示activeSprite，未选中显示inactiveSprite，同组内只有一个选中
/// </summary>
public class UIToggleEx : UIWidgetContainer {
    public static BetterList<UIToggleEx> list = new BetterList<UIToggleEx>();
    /// <summary>
    /// Set only while onChange runs, so handlers can tell which toggle changed; changes made inside
    /// a handler do not fire onChange again.
    /// </summary>
    public static UIToggleEx current;

    public int group = 0;
    public UIWidget activeSprite;
    public Animation activeAnimation;
    public UIWidget inactiveSprite;
    public Animation inactiveAnimation;
    public bool startsActive = false;
    public bool instantTween = false;
    public bool optionCanBeNone = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>
    /// Starts true, so before Start an enabled toggle counts as active for GetActiveToggle.
    /// </summary>
    bool mIsActive = true;
    bool mStarted = false;

    public bool value {
        get { return mStarted ? mIsActive : startsActive; }
        set {
            if (!mStarted) {
                startsActive = value;
            }
            else if (group == 0 || value || optionCanBeNone) {
                Set(value);
            }
        }
    }

    public bool isChecked { get { return value; } set { this.value = value; } }

    public static UIToggleEx GetActiveToggle(int group) {
        for (int i = 0; i < list.size; ++i) {
            UIToggleEx toggle = list[i];
            if (toggle != null && toggle.group == group && toggle.mIsActive) {
                return toggle;
            }
        }
        return null;
    }

    void OnEnable() {
        list.Add(this);
    }

    void OnDisable() {
        list.Remove(this);
    }

    void Start() {
        if (mStarted) {
            return;
        }
        // Seeds the opposite state so Set does not return early on equal states, and forces
        // instant visuals for this first call.
        mIsActive = !startsActive;
        mStarted = true;
        bool instant = instantTween;
        instantTween = true;
        Set(startsActive);
        instantTween = instant;
    }

    void OnClick() {
        if (enabled) {
            value = !value;
        }
    }

    void Set(bool state) {
        // Reached when a sibling is switched off before its own Start: the state is recorded and
        // the sprites are shown at once, without onChange.
        if (!mStarted) {
            mIsActive = state;
            startsActive = state;
            ShowSprite(activeSprite, state);
            ShowSprite(inactiveSprite, !state);
            return;
        }
        if (mIsActive == state) {
            return;
        }
        if (group != 0 && state) {
            // Switching a sibling off can run handlers that enable or disable toggles; when the
            // list size changes, the scan restarts at 0.
            for (int i = 0, imax = list.size; i < imax; ) {
                UIToggleEx cb = list[i];
                if (cb != this && cb != null && cb.group == group) {
                    cb.Set(false);
                }
                if (list.size != imax) {
                    imax = list.size;
                    i = 0;
                }
                else {
                    ++i;
                }
            }
        }
        mIsActive = state;
        ShowSprite(activeSprite, state);
        ShowSprite(inactiveSprite, !state);
        if (current == null) {
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
        PlayAnimation(activeAnimation, state);
        PlayAnimation(inactiveAnimation, !state);
    }

    void ShowSprite(UIWidget sprite, bool show) {
        if (sprite == null) {
            return;
        }
        // No tween before Start, when instantTween is set, or when the object is inactive in the
        // hierarchy, where a tween would not run.
        if (!mStarted || instantTween || !gameObject.activeInHierarchy) {
            sprite.alpha = show ? 1f : 0f;
        }
        else {
            TweenAlpha.Begin(sprite.gameObject, 0.15f, show ? 1f : 0f);
        }
    }

    void PlayAnimation(Animation anim, bool forward) {
        if (anim == null) {
            return;
        }
        ActiveAnimation aa = ActiveAnimation.Play(anim, null, forward ? Direction.Forward : Direction.Reverse, EnableCondition.DoNothing, DisableCondition.DoNotDisable);
        // Under the same conditions the animation jumps to its end.
        if (aa != null && (instantTween || !gameObject.activeInHierarchy)) {
            aa.Finish();
        }
    }
}
