// Stand-in for NGUI's UISlider: a UIProgressBar with the old sliderValue and inverted names.
public class UISlider : UIProgressBar
{
	public float sliderValue { get { return value; } set { this.value = value; } }

	public bool inverted
	{
		get { return isInverted; }
		set
		{
			if (isHorizontal)
				fillDirection = value ? FillDirection.RightToLeft : FillDirection.LeftToRight;
			else
				fillDirection = value ? FillDirection.TopToBottom : FillDirection.BottomToTop;
		}
	}
}
