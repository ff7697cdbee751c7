/*
 * Drives one upgrade row in an upgrade list: callers push an icon id, a display name and a
 * current/total level into it, and it finds its child widgets by path on first use and caches
 * them. SetLevel refreshes the level text, two rows of five progress pips and the choice between
 * the upgrade and full buttons. SetUpgradeListener stores a callback and wires the upgrade button.
 * A click then plays a sound, passes the public id to that callback, and refreshes the upgrade
 * list and the top status bar currency.
 */
using UnityEngine;

public class IntensifyItem : MonoBehaviour {
    /// <summary>
    /// Format pattern that SetLevel fills with the current level as {0} and the total as {1}.
    /// </summary>
    private const string K_NAME_LEVEL = "等级 {0}/{1}";

	private UISprite iconSprite;
	private UILabel nameLabel;
	private UILabel levelLabel;
    /// <summary>
    /// Two rows of five pips found under LevelProgressBar/Item01 to Item05; the second row is lit
    /// only when total is 10.
    /// </summary>
    private GameObject[] progressObj_01 = new GameObject[5];
    private GameObject[] progressObj_02 = new GameObject[5];
	private GameObject upBtn;
	private GameObject fullBtn;

	/// <summary>
	/// Set only through SetUpgradeListener; while it is null, a click plays the button sound and
	/// does nothing else.
	/// </summary>
	private ClickEvent upgradeClickEvent = null;
	/// <summary>
	/// Handed to the upgrade callback on click; no method here assigns it, so the owner sets it
	/// directly.
	/// </summary>
	public int id;

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	#region Function

	public void SetIcon(int id)
	{
		if (iconSprite == null)
		{
            iconSprite = transform.FindChild("IconBg/Icon").GetComponent<UISprite>();
		}
		iconSprite.spriteName = gFunction.GetIconSpriteName(id.ToString());
		iconSprite.MakePixelPerfect();
        // Scale is set after MakePixelPerfect, so the icon ends at 80% of its native sprite size.
        iconSprite.transform.localScale = new Vector3(0.8f,0.8f,1);
	}

	public void SetName(string name)
	{
		if (nameLabel == null)
		{
			nameLabel = transform.FindChild("Name").GetComponent<UILabel>();
		}
		nameLabel.text = "提升" + name + "等级";
	}

	public void SetLevel(int current, int total)
	{
		if (levelLabel == null)
		{
			levelLabel = transform.FindChild("Level").GetComponent<UILabel>();
		}
		SetProgress(current, total);
		SetBtn(current, total);
		levelLabel.text = string.Format(K_NAME_LEVEL, current, total);
	}

	private void SetBtn(int current, int total)
	{
		if (upBtn == null)
		{
			upBtn = transform.FindChild("UpBtn").gameObject;
		}
		if (fullBtn == null)
		{
			fullBtn = transform.FindChild("FullBtn").gameObject;
		}
		// A current level at or past the total counts as maxed, so 5/5 and 6/5 both show the full
		// button.
		if (current >= total)
		{
			upBtn.SetActive(false);
			fullBtn.SetActive(true);
		}
		else
		{
			upBtn.SetActive(true);
			fullBtn.SetActive(false);
		}
	}

	private void SetProgress(int current, int total)
	{
		//clear
        for (int i = 0; i < progressObj_01.Length; i++)
        {
            if (progressObj_01[i] == null)
            {
                progressObj_01[i] = transform.Find("LevelProgressBar/Item" + (i + 1).ToString("D2") + "/Foreground_01").gameObject;
            }
            if (progressObj_01[i].activeSelf)
            {
                progressObj_01[i].SetActive(false);
            }
        }
        for (int i = 0; i < progressObj_02.Length; i++)
        {
            if (progressObj_02[i] == null)
            {
                progressObj_02[i] = transform.Find("LevelProgressBar/Item" + (i + 1).ToString("D2") + "/Foreground_02").gameObject;
            }
            if (progressObj_02[i].activeSelf)
            {
                progressObj_02[i].SetActive(false);
            }
        }
        //set
        for (int i = 0; i < current && i < total; i++)
        {
            if (total == 5)
            {
                if (progressObj_01[i].activeSelf == false)
                {
                    progressObj_01[i].SetActive(true);
                }
            }
            else if (total == 1)
            {
				// With a total of 1, any current of at least 1 fills all five first-row pips,
				// because that single step is the whole bar.
				for(int k=0; k < progressObj_01.Length;k++)
				{
                	if (progressObj_01[k].activeSelf == false)
                	{
                    	progressObj_01[k].SetActive(true);
                	}
				}
            }
            else if (total == 10)
            {
				// For a total of 10, steps 0 to 4 fill the first row and steps 5 to 9 fill the
				// second; for example, 7/10 lights all of row one and two pips of row two.
				if(i < 5)
				{
					if(progressObj_01[i].activeSelf == false)
                	{
                    	progressObj_01[i].SetActive(true);
                	}
				}
				else
				{
					if(progressObj_02[i-5].activeSelf == false)
                	{
                    	progressObj_02[i-5].SetActive(true);
                	}
				}
            }
        }
    }

    public void SetUpgradeListener(ClickEvent upgradeEvent)
    {
        if (upBtn == null)
        {
            upBtn = transform.FindChild("UpBtn").gameObject;
        }
        // A null argument keeps any earlier callback, but the click handler is still rebound.
        if (upgradeEvent != null)
        {
            this.upgradeClickEvent = upgradeEvent;
        }
        // Assigning onClick replaces the delegate rather than adding to it, so repeated calls do
        // not stack handlers.
        UIEventListener.Get(upBtn).onClick = OnClickUpgrade;
    }

    private void OnClickUpgrade(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
        if (upgradeClickEvent != null)
        {
            // The callback runs first, so the list and currency refreshes read whatever state it
            // changed.
            upgradeClickEvent(id);
            UISystem.Instance.intensifyUIMgr.SetActivePropsItem();
            UISystem.Instance.topStatusUIMgr.UpdateCurrency();
        }
    }

	#endregion



    public delegate void ClickEvent(int index);
}
