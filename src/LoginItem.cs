/*
 * Fills one day slot of the daily login reward panel with an icon sprite, a reward count, a
 * localized day description and a received mark. Each widget is found by child path on first use
 * and then cached.
 */
using UnityEngine;

public class LoginItem : MonoBehaviour {

	private GameObject receivedMark = null;
	private UISprite iconSprite = null;
    private UILabel descLabel = null;
	private UILabel numLabel = null;
	private int dayID;

	public int DayID
	{
		get{return dayID;}
	}

	#region Function

	public void SetIcon(string iconName)
	{
		if (iconSprite == null)
		{
			iconSprite = transform.FindChild("Icon/Value").GetComponent<UISprite>();
		}
		iconSprite.spriteName = "icon_" + iconName;
		iconSprite.MakePixelPerfect();
        // Scale is set after MakePixelPerfect, so the icon ends at 90% of its native size.
        iconSprite.transform.localScale = new Vector3(0.9f,0.9f,1f);
	}
	
	public void SetNum(int num)
	{
		if (numLabel == null)
		{
			numLabel = transform.FindChild("Num").GetComponent<UILabel>();
		}
		numLabel.text = "x" + num;
	}

    public void SetDesc(string desc)
    {
        if (descLabel == null)
        {
            descLabel = transform.FindChild("Description").GetComponent<UILabel>();
        }
        // Only "1" through "7" map to texts; any other value leaves the label unchanged.
        if (desc.Equals("1"))
        {
            descLabel.text = LanguageManager.Instance.XMLGetText("denglutankuang002");
        }
        else if (desc.Equals("2"))
        {
            descLabel.text = LanguageManager.Instance.XMLGetText("denglutankuang003");
        }
        else if (desc.Equals("3"))
        {
            descLabel.text = LanguageManager.Instance.XMLGetText("denglutankuang004");
        }
        else if (desc.Equals("4"))
        {
            descLabel.text = LanguageManager.Instance.XMLGetText("denglutankuang005");
        }
        else if (desc.Equals("5"))
        {
            descLabel.text = LanguageManager.Instance.XMLGetText("denglutankuang006");
        }
        else if (desc.Equals("6"))
        {
            descLabel.text = LanguageManager.Instance.XMLGetText("denglutankuang007");
        }
        else if (desc.Equals("7"))
        {
            descLabel.text = LanguageManager.Instance.XMLGetText("denglutankuang008");
        }
    }

	public void SetMark(int currentCount, int todayID)
	{
		// Stored for the DayID property before the mark is updated.
		dayID = todayID;
		if (receivedMark == null)
		{
			receivedMark = transform.FindChild("Received").gameObject;
		}
        // Every day up to currentCount counts as received: with a count of 3, days 1 to 3 show the
        // mark and day 4 does not.
        bool isReceived = currentCount >= todayID ? true : false;
		if (isReceived)
		{
			if (receivedMark.activeSelf == false)
			{
				receivedMark.SetActive(true);
			}
		}
		else
		{
			if (receivedMark.activeSelf == true)
			{
				receivedMark.SetActive(false);
			}
		}
	}

	#endregion
}
