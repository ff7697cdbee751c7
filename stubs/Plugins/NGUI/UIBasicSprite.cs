// Stand-in for NGUI's UIBasicSprite (outside package); not NGUI's code.

/// <summary>The common base of sprites and textures: adds the fill amount.</summary>
public class UIBasicSprite : UIWidget
{
	private float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}
