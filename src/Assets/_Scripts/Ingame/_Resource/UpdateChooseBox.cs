/*
 * Enumerating ChooseYYBUpdateStyle sets the result to InGame and ends; nothing happens before
 * enumeration.
 */
using System.Collections;

public static class UpdateChooseBox
{
	public enum YYBUpdateStyle
	{
		PopYYB,
		InGame
	}

	public static IEnumerable ChooseYYBUpdateStyle(ReturnTuple<YYBUpdateStyle> result)
	{
		result.value_0 = YYBUpdateStyle.InGame;
		yield break;
	}
}
