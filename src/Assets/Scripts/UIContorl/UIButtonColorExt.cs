/*
 * Hover and press each pick a colour and tween every non-null target to it. A release goes back to
 * the hover colour if the pointer is still over, otherwise to defaultColor. Disabling clears the
 * hover state and resets the targets with zero duration, so the change is immediate.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Changes the colour of several target widgets together when the button is hovered over or pressed.
/// </summary>
[AddComponentMenu("NGUI/Interaction/Button Color Ext")]
public class UIButtonColorExt : MonoBehaviour
{
    public List<GameObject> tweenTargets = new List<GameObject>();
    public Color defaultColor = Color.white;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public float duration = 0.2f;

    bool mHovered = false;

    void OnDisable()
    {
        mHovered = false;
        TweenTo(defaultColor, 0f);
    }

    public void OnHover(bool isOver)
    {
        // Events that arrive while the component is disabled are ignored, so mHovered is not
        // updated then either.
        if (!enabled)
            return;
        mHovered = isOver;
        TweenTo(isOver ? hover : defaultColor, duration);
    }

    public void OnPress(bool isPressed)
    {
        if (!enabled)
            return;
        TweenTo(isPressed ? pressed : (mHovered ? hover : defaultColor), duration);
    }

    void TweenTo(Color c, float time)
    {
        foreach (GameObject go in tweenTargets)
        {
            if (go != null)
                TweenColor.Begin(go, time, c);
        }
    }
}
