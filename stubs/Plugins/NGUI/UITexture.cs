// Stand-in for NGUI's UITexture (outside package); not NGUI's code.
using UnityEngine;

/// <summary>A widget that shows a whole texture.</summary>
public class UITexture : UIBasicSprite
{
	public Texture mainTexture;

	// The material is art the prefab holds, missing here: until the code sets one (or when it sets
	// none, as a missing asset loads), a blank material named after the widget's path stands in.
	Material mat;
	public Material material
	{
		get { if (mat == null) mat = new Material { name = EngineHost.PathOf(gameObject) }; return mat; }
		set { mat = value; }
	}
}
