// Stand-in for NGUI's UIButton: the button colour behaviour of UIButtonColor under NGUI's button type.
public class UIButton : UIButtonColor
{
}
