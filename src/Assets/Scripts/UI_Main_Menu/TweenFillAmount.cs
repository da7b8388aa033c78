/*
 * UITweener supplies a factor, and OnUpdate turns it into a fill between from and to on the
 * UIBasicSprite of this object. The sprite is looked up on first use and cached; without one,
 * value reads 0 and writes do nothing. Begin starts from the current fill, and a duration of zero
 * or less applies the target at once and disables the tween.
 */
using UnityEngine;

/// <summary>
/// 渐变sprite的填充量（冷却效果）
/// </summary>
[AddComponentMenu("Game/TweenFillAmount")]
public class TweenFillAmount : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIBasicSprite mSprite;

    private UIBasicSprite cachedSprite
    {
        get
        {
            if (mSprite == null)
            {
                mSprite = GetComponent<UIBasicSprite>();
            }
            return mSprite;
        }
    }

    public float value
    {
        get { return cachedSprite != null ? mSprite.fillAmount : 0f; }
        set
        {
            if (cachedSprite != null)
            {
                mSprite.fillAmount = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenFillAmount Begin(GameObject go, float duration, float fillAmount)
    {
        TweenFillAmount comp = UITweener.Begin<TweenFillAmount>(go, duration);
        comp.from = comp.value;
        comp.to = fillAmount;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }

    public override void SetEndToCurrentValue() { to = value; }
}
