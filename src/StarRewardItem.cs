/*
 * Fills one star-reward entry. Each setter looks up its child widget on first use, caches it and
 * writes the value, so the setters can be called in any order.
 */
using UnityEngine;

public class StarRewardItem : MonoBehaviour
{
	private GameObject received;

	private UILabel nameLabel;
	private UILabel numLabel;
	private UISprite iconSprite;

	public void SetName(string name)
	{
		if (nameLabel == null)
			nameLabel = transform.FindChild("Name/Value").GetComponent<UILabel>();
		nameLabel.text = name;
	}

	public void SetNum(int num)
	{
		if (numLabel == null)
			numLabel = transform.FindChild("Num/Value").GetComponent<UILabel>();
		numLabel.text = "x " + num;
	}

	public void SetIcon(string iconName)
	{
		if (iconSprite == null)
			iconSprite = transform.FindChild("Icon").GetComponent<UISprite>();
		iconSprite.spriteName = gFunction.GetIconSpriteName(iconName);
		iconSprite.MakePixelPerfect();
		// The 0.8 scale is applied after MakePixelPerfect has sized the sprite.
		iconSprite.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
	}

	public void SetReceived(bool isReceived)
	{
		if (received == null)
			received = transform.FindChild("Received").gameObject;

		// The activeSelf checks skip SetActive when the state already matches.
		if (isReceived)
		{
			if(!received.activeSelf)
				received.SetActive(true);
		}
		else
		{
			if(received.activeSelf)
				received.SetActive(false);
		}
	}
}
