// Stand-in for the game's NGUI UILayout: the base of its layout containers (UITable, UIList), repositioned on request.
public class UILayout : UIWidgetContainer
{
	protected bool mReposition = false;

	public bool repositionNow
	{
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	public virtual void Reposition()
	{
		mReposition = false;
	}
}
