// Stand-in for NGUI's UIButton (outside package); not NGUI's code.
using UnityEngine;

/// <summary>
/// A button. Whether it takes taps is its collider's state, as in NGUI: isEnabled switches the
/// collider (or, without a collider, the component). normalSprite names the sprite of the
/// button's own UISprite.
/// </summary>
public class UIButton : MonoBehaviour
{
	private string mNormalSprite;

	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
		}
	}

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}
}
