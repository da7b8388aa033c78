// Stand-in for NGUI's UIPopupList: a list of items with a selected value (and index) that fires onChange; opening draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
	public enum Position
	{
		Auto,
		Above,
		Below,
	}

	public static UIPopupList current;

	public UIAtlas atlas;
	public UIFont bitmapFont;
	public Font trueTypeFont;
	public int fontSize = 16;
	public FontStyle fontStyle = FontStyle.Normal;
	public string backgroundSprite;
	public string highlightSprite;
	public Position position = Position.Auto;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Left;
	public List<string> items = new List<string>();
	public Vector2 padding = new Vector2(4f, 4f);
	public Color textColor = Color.white;
	public Color backgroundColor = Color.white;
	public Color highlightColor = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public bool isAnimated = true;
	public bool isLocalized = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;
	bool mOpen = false;

	public Object ambigiousFont
	{
		get { return trueTypeFont != null ? trueTypeFont : bitmapFont; }
		set
		{
			if (value is Font)
			{
				trueTypeFont = (Font)value;
				bitmapFont = null;
			}
			else if (value is UIFont)
			{
				bitmapFont = (UIFont)value;
				trueTypeFont = null;
			}
		}
	}

	public bool isOpen { get { return mOpen; } }

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			mSelectedItem = value;
			if (mSelectedItem != null && current != this)
			{
				UIPopupList old = current;
				current = this;
				EventDelegate.Execute(onChange);
				current = old;
			}
		}
	}

	public string selection { get { return value; } set { this.value = value; } }

	public int selectIndex
	{
		get { return mSelectedItem == null ? -1 : items.IndexOf(mSelectedItem); }
		set { this.value = (value >= 0 && value < items.Count) ? items[value] : null; }
	}

	void Start()
	{
		if (string.IsNullOrEmpty(mSelectedItem))
		{
			if (items.Count > 0)
				value = items[0];
		}
		else
		{
			string s = mSelectedItem;
			mSelectedItem = null;
			value = s;
		}
	}

	/// <summary>
	/// Clicking here only flips isOpen and draws nothing; NGUI's UIPopupList instead builds a
	/// drop-down panel with one label per item, and Close removes it again.
	/// </summary>
	void OnClick()
	{
		if (enabled && gameObject.activeInHierarchy)
			mOpen = !mOpen;
	}

	void OnSelect(bool isSelected)
	{
		if (!isSelected)
			Close();
	}

	public void Close()
	{
		mOpen = false;
	}
}
