// Stand-in for NGUI's UIInput: validated text held in 'value' and shown on its label, typed from Input.inputString while selected; Enter submits (onSubmit), changes fire onChange, savedAs keeps it in PlayerPrefs.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum InputType
	{
		Standard,
		AutoCorrect,
		Password,
	}

	public enum Validation
	{
		None,
		Integer,
		Float,
		Alphanumeric,
		Username,
		Name,
	}

	public enum KeyboardType
	{
		Default = 0,
		ASCIICapable = 1,
		NumbersAndPunctuation = 2,
		URL = 3,
		NumberPad = 4,
		PhonePad = 5,
		NamePhonePad = 6,
		EmailAddress = 7,
	}

	public static UIInput current;
	public static UIInput selection;

	public UILabel label;
	public InputType inputType = InputType.Standard;
	public KeyboardType keyboardType = KeyboardType.Default;
	public bool hideInput = false;
	public Validation validation = Validation.None;
	public int characterLimit = 0;
	public string savedAs;
	public GameObject selectOnTab;
	public Color activeTextColor = Color.white;
	public Color caretColor = new Color(1f, 1f, 1f, 0.8f);
	public Color selectionColor = new Color(1f, 223f / 255f, 141f / 255f, 0.5f);
	public bool isFull = false;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mValue = "";
	[SerializeField] protected string mDefaultText = "";
	protected Color mDefaultColor = Color.white;
	protected bool mDoInit = true;
	protected int mSelectionStart = 0;
	protected int mSelectionEnd = 0;
	protected UITexture mCaret;

	public string defaultText
	{
		get
		{
			Init();
			return mDefaultText;
		}
		set
		{
			Init();
			mDefaultText = value;
			UpdateLabel();
		}
	}

	public bool inputShouldBeHidden { get { return hideInput && label != null && inputType != InputType.Password; } }

	public string value
	{
		get
		{
			Init();
			return mValue;
		}
		set
		{
			Init();
			value = Validate(value);
			if (mValue == value)
				return;
			mValue = value;
			mSelectionStart = mSelectionEnd = value.Length;
			if (!isSelected)
				SaveToPlayerPrefs(value);
			UpdateLabel();
			if (current == null && EventDelegate.IsValid(onChange))
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}

	public bool selected { get { return isSelected; } set { isSelected = value; } }

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (value == isSelected)
				return;
			UICamera.selectedObject = value ? gameObject : null;
			if (value != isSelected)
				OnSelect(value);
		}
	}

	public int cursorPosition
	{
		get { return isSelected ? mSelectionEnd : value.Length; }
		set
		{
			if (isSelected)
				mSelectionEnd = Mathf.Clamp(value, 0, mValue.Length);
		}
	}

	public int selectionStart
	{
		get { return isSelected ? mSelectionStart : value.Length; }
		set
		{
			if (isSelected)
				mSelectionStart = Mathf.Clamp(value, 0, mValue.Length);
		}
	}

	public int selectionEnd
	{
		get { return isSelected ? mSelectionEnd : value.Length; }
		set
		{
			if (isSelected)
				mSelectionEnd = Mathf.Clamp(value, 0, mValue.Length);
		}
	}

	public UITexture caret { get { return mCaret; } }

	protected void Init()
	{
		if (!mDoInit || label == null)
			return;
		mDoInit = false;
		if (string.IsNullOrEmpty(mDefaultText))
			mDefaultText = label.text;
		mDefaultColor = label.color;
		UpdateLabel();
	}

	void Start()
	{
		if (!string.IsNullOrEmpty(savedAs))
			LoadValue();
		else
			value = mValue.Replace("\\n", "\n");
	}

	void OnDisable()
	{
		if (isSelected)
			isSelected = false;
	}

	protected virtual void OnSelect(bool isSelected)
	{
		if (isSelected)
		{
			selection = this;
			mSelectionStart = mSelectionEnd = mValue.Length;
		}
		else if (selection == this)
		{
			selection = null;
			SaveToPlayerPrefs(mValue);
		}
		UpdateLabel();
	}

	/// <summary>
	/// In this stub typing only appends to or deletes from the end of the text, and the cursor and
	/// selection indices, Tab and the arrow keys are ignored; NGUI's UIInput edits at the cursor,
	/// moves focus to selectOnTab and opens the touch-screen keyboard on mobile.
	/// </summary>
	void Update()
	{
		if (!isSelected)
			return;
		string typed = Input.inputString;
		if (string.IsNullOrEmpty(typed))
			return;
		foreach (char c in typed)
		{
			if (c == '\b')
			{
				if (mValue.Length > 0)
					value = mValue.Substring(0, mValue.Length - 1);
			}
			else if (c == '\n' || c == '\r')
				Submit();
			else if (c >= ' ')
				value = mValue + c;
		}
	}

	public string Validate(string val)
	{
		if (string.IsNullOrEmpty(val))
			return "";
		StringBuilder sb = new StringBuilder(val.Length);
		foreach (char c in val)
		{
			char ch = Validate(sb.ToString(), sb.Length, c);
			if (ch != 0)
				sb.Append(ch);
		}
		if (characterLimit > 0 && sb.Length > characterLimit)
			sb.Length = characterLimit;
		return sb.ToString();
	}

	protected char Validate(string text, int pos, char ch)
	{
		bool digit = ch >= '0' && ch <= '9';
		bool lower = ch >= 'a' && ch <= 'z';
		bool upper = ch >= 'A' && ch <= 'Z';
		switch (validation)
		{
			case Validation.None:
				return ch;
			case Validation.Integer:
				if (digit || (ch == '-' && pos == 0 && !text.Contains("-")))
					return ch;
				break;
			case Validation.Float:
				if (digit || (ch == '-' && pos == 0 && !text.Contains("-")) || (ch == '.' && !text.Contains(".")))
					return ch;
				break;
			case Validation.Alphanumeric:
				if (digit || lower || upper)
					return ch;
				break;
			case Validation.Username:
				if (upper)
					return (char)(ch - 'A' + 'a');
				if (digit || lower)
					return ch;
				break;
			case Validation.Name:
				char last = pos > 0 ? text[pos - 1] : ' ';
				if (lower)
					return last == ' ' ? (char)(ch - 'a' + 'A') : ch;
				if (upper)
					return (last != ' ' && last != '\'') ? (char)(ch - 'A' + 'a') : ch;
				if (ch == '\'' && last != ' ' && last != '\'' && !text.Contains("'"))
					return ch;
				if (ch == ' ' && last != ' ' && last != '\'')
					return ch;
				break;
		}
		return (char)0;
	}

	public void Submit()
	{
		if (!enabled || !gameObject.activeInHierarchy)
			return;
		if (current == null)
		{
			current = this;
			EventDelegate.Execute(onSubmit);
			current = null;
		}
		SaveToPlayerPrefs(mValue);
	}

	/// <summary>
	/// This stub draws no caret or selection highlight and does not apply hideInput; NGUI's UIInput
	/// draws both in caretColor and selectionColor.
	/// </summary>
	public void UpdateLabel()
	{
		if (label == null)
			return;
		bool sel = isSelected;
		bool isEmpty = string.IsNullOrEmpty(mValue);
		label.color = (isEmpty && !sel) ? mDefaultColor : activeTextColor;
		if (isEmpty)
			label.text = sel ? "" : mDefaultText;
		else if (inputType == InputType.Password)
			label.text = new string('*', mValue.Length);
		else
			label.text = mValue;
	}

	public void RemoveFocus()
	{
		isSelected = false;
	}

	public void SaveValue()
	{
		SaveToPlayerPrefs(mValue);
	}

	public void LoadValue()
	{
		if (string.IsNullOrEmpty(savedAs))
			return;
		string val = mValue.Replace("\\n", "\n");
		mValue = "";
		value = PlayerPrefs.HasKey(savedAs) ? PlayerPrefs.GetString(savedAs) : val;
	}

	protected void SaveToPlayerPrefs(string val)
	{
		if (string.IsNullOrEmpty(savedAs))
			return;
		if (string.IsNullOrEmpty(val))
			PlayerPrefs.DeleteKey(savedAs);
		else
			PlayerPrefs.SetString(savedAs, val);
	}
}
