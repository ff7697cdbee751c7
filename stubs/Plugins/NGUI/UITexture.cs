// Stand-in for NGUI's UITexture (outside package); not NGUI's code.
using UnityEngine;

/// <summary>A widget that shows a whole texture.</summary>
public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
	public Material material;
}
