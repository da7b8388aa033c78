// Stand-in for NGUI's UITextList: keeps the last paragraphHistory paragraphs and shows them on its label.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	public enum Style
	{
		Text,
		Chat,
	}

	public UILabel textLabel;
	public UIProgressBar scrollBar;
	public Style style = Style.Text;
	public int paragraphHistory = 100;

	protected List<string> mParagraphs = new List<string>();
	protected float mScroll = 0f;

	public bool isValid { get { return textLabel != null; } }

	public float scrollValue
	{
		get { return mScroll; }
		set
		{
			mScroll = Mathf.Clamp01(value);
			if (scrollBar != null)
				scrollBar.value = mScroll;
		}
	}

	public void Clear()
	{
		mParagraphs.Clear();
		UpdateVisibleText();
	}

	public void Add(string text)
	{
		if (text == null)
			return;
		mParagraphs.Add(text);
		while (mParagraphs.Count > paragraphHistory && mParagraphs.Count > 0)
			mParagraphs.RemoveAt(0);
		scrollValue = style == Style.Chat ? 1f : mScroll;
		UpdateVisibleText();
	}

	/// <summary>
	/// Shows every kept paragraph unwrapped and ignores scrollValue. NGUI wraps the paragraphs to
	/// the label and shows only the lines at the scroll position.
	/// </summary>
	protected void UpdateVisibleText()
	{
		if (!isValid)
			return;
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < mParagraphs.Count; ++i)
		{
			if (i > 0)
				sb.Append('\n');
			sb.Append(mParagraphs[i]);
		}
		textLabel.text = sb.ToString();
	}
}
