// Stand-in for NGUI's TweenColor: tweens the colour of the widget on its object.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	bool mCached = false;
	UIWidget mWidget;
	Color mValue = Color.white;

	/// <summary>
	/// This stub looks up only a UIWidget, while NGUI's TweenColor can also tint a SpriteRenderer,
	/// a renderer's material or a Light.
	/// </summary>
	UIWidget cachedWidget
	{
		get
		{
			if (!mCached)
			{
				mCached = true;
				mWidget = GetComponentInChildren<UIWidget>();
			}
			return mWidget;
		}
	}

	public Color color { get { return value; } set { this.value = value; } }

	public Color value
	{
		get { return cachedWidget != null ? mWidget.color : mValue; }
		set
		{
			mValue = value;
			if (cachedWidget != null)
				mWidget.color = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Color.Lerp(from, to, factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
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
