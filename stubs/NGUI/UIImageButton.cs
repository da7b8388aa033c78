// Stand-in for NGUI's UIImageButton: swaps the target sprite between normal, hover, pressed and disabled sprite names.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public bool pixelSnap = true;

	bool mEnabled = true;

	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return col != null ? col.enabled : mEnabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null)
				col.enabled = value;
			mEnabled = value;
			UpdateImage();
		}
	}

	void OnEnable()
	{
		if (target == null)
			target = GetComponentInChildren<UISprite>();
		UpdateImage();
	}

	void UpdateImage()
	{
		if (target != null)
			SetSprite(isEnabled ? normalSprite : disabledSprite);
	}

	void OnHover(bool isOver)
	{
		if (isEnabled && target != null)
			SetSprite(isOver ? hoverSprite : normalSprite);
	}

	void OnPress(bool pressed)
	{
		if (isEnabled && target != null)
			SetSprite(pressed ? pressedSprite : normalSprite);
	}

	/// <summary>
	/// This stub ignores pixelSnap; NGUI's UIImageButton also calls MakePixelPerfect on the target
	/// after each sprite change when pixelSnap is set.
	/// </summary>
	void SetSprite(string sprite)
	{
		if (!string.IsNullOrEmpty(sprite) && target != null)
			target.spriteName = sprite;
	}
}
