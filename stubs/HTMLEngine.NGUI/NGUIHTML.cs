// Stands in for HTMLEngine's NGUIHTML component: keeps its HTML and layout settings, lays out and draws nothing.
using UnityEngine;

/// <summary>
/// Stores HTML and settings; ForceUpdate just clears forseUpdateNow; size getters return the height
/// and width fields.
/// </summary>
public class NGUIHTML : MonoBehaviour
{
	public enum AutoScrollType
	{
		MANUAL,
		AUTO_TOP,
		AUTO_BOTTOM,
	}

	public static UIRoot currentRoot;
	public static int currentDepth;
	public static UILabel.Overflow currentLabelOverflow;
	public static UILabel.Crispness currentLabelCrispness;
	public static Font currentDefaultFont;

	public string _html = "";
	public int maxLineWidth = 500;
	public AutoScrollType autoScroll;
	public int depth;
	public UILabel.Overflow labelOverflow;
	public UILabel.Crispness labelCrispness;
	public Font defaultFont;
	public int height;
	public int width;
	public Transform target;
	public bool forseUpdateNow;

	public string html
	{
		get { return _html; }
		set { _html = value; }
	}

	public void ForceHtmlText(string content)
	{
		html = content;
		ForceUpdate();
	}

	public void ForceUpdate()
	{
		forseUpdateNow = false;
	}

	public int TotlaHeight()
	{
		return height;
	}

	public int TotalWidth()
	{
		return width;
	}
}
