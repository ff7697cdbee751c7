// Stand-in for NGUI's UISprite (outside package); not NGUI's code.

/// <summary>A sprite of an atlas, named by spriteName.</summary>
public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}
