/*
 * Shows the remaining cooldown as a one-decimal number on the child label named Time. The value is
 * derived from this sprite's fill amount and the duration of its TweenFillAmount.
 */
using UnityEngine;

[AddComponentMenu("Game/CooldownTimer")]
public class CooldownTimer : MonoBehaviour
{
    /// <summary>
    /// cooldown特效显示
    /// </summary>

    private UILabel labTimer;
    private UISprite spriteTimer;
    private float totalTime;
    private float lastDuration;

    void Start()
    {
        spriteTimer = (transform).gameObject.GetComponent<UISprite>();
        labTimer = (((transform.FindChild("Time")) as Transform).GetComponent<UILabel>());
        totalTime = 0;
        lastDuration = 0f;
    }

    void Update()
    {
        TweenFillAmount twFillAmount = (transform).gameObject.GetComponent<TweenFillAmount>();
        if (twFillAmount && twFillAmount.duration != lastDuration)
        {
            // Infers the full cooldown from the tween: a duration of 3 seen at fill 0.5 gives 6,
            // so a later fill of 0.25 shows 1.5. This is recomputed only when the duration
            // changes.
            totalTime = twFillAmount.duration / spriteTimer.fillAmount;
            lastDuration = twFillAmount.duration;
        }

        labTimer.text = (totalTime * spriteTimer.fillAmount).ToString("f1");
        if (spriteTimer.fillAmount <= 0)
        {
            labTimer.text = string.Empty;
        }
    }
}
