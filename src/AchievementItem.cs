/*
 * Drives one row of the achievement list. Each setter looks up its child widget by a fixed path
 * the first time it runs, caches it in a field, and then writes text, sprites or state onto it.
 * SetReward fills the reward label and also stores the AchievementData that AddReward later reads,
 * so it must run before the claim button is clicked. A click on the button wired in Start plays a
 * sound, has the menu UI manager show the success and the reward for RewardId, marks the
 * achievement as claimed in the achievement module, grants the items, and then has the menu
 * re-sort the list.
 */
using UnityEngine;
public class AchievementItem : MonoBehaviour {
    //背景图
    //commonsign背景框的精灵
    private UISprite commonSignFgSprite;
    //commonSign背景色的精灵
    private UISprite commonSignBgSprite;
    //commonSign图标
    private GameObject commonSignFgIcon;
    //领取按钮
    //领取按钮背景色精灵
    private UISprite GetBtnSprite;
    //领取按钮
    private UIButton GetBtn;

    //名字文本内容
    private UILabel nameLabel;
    //成就文本内容
    private UILabel contentLabel;
    //奖励文本内容
    private UILabel RewardLabel;
    //奖励的货币名称
    private UILabel RewardCoinLabel;
    //领取按钮上的文字
    private UILabel GetBtnValueLabel;
    //进度条
    //进度条前景色精灵
    private UISprite progressSprite;
    private UILabel CurrentProgressLabel;
    //成就ID
    public int RewardId = 0;
    /// <summary>
    /// Set by SetReward and read by AddReward when the row is claimed; it is null until SetReward
    /// runs.
    /// </summary>
    public AchievementData ACHVData;
    public GameObject achievementGetBtn;
    private void Start()
    {
        achievementGetBtn = transform.Find("GetBtn").gameObject;
        // Assigning onClick replaces any handler already on the button instead of adding to it.
        UIEventListener.Get(achievementGetBtn).onClick = OnClickGetAchievement;
    }
    private void OnClickGetAchievement(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);
        UISystem.Instance.menuUIMgr.AchievementSuccess();
        UISystem.Instance.menuUIMgr.AchievementReward(RewardId);
        AchievementModlue.GetInstance().AchievementGet(RewardId);
        AddReward();
        UISystem.Instance.menuUIMgr.SortAchievement();
    }
    public void SetAchievementId(int id)
    {
        RewardId = id;
    }
    /// <summary>
    /// Picks the icon for the reward entries in data. Ids 0 and 1 hide the Icon child and use the
    /// gold or diamond sprite. The five listed active item types show the Icon child and use their
    /// own sprite. Any other id leaves the sprite and Icon as they were. The loop visits every
    /// entry, so the last matching entry in the dictionary's enumeration order decides the final
    /// icon.
    /// </summary>
    public void SetCommonSignFg(AchievementData data)
    {
        if (commonSignFgSprite == null)
        {
            commonSignFgSprite = transform.Find("CommonSignFg").GetComponent<UISprite>();
        }
        if (commonSignFgIcon == null)
        {
            commonSignFgIcon = transform.Find("CommonSignFg/Icon").gameObject;
        }
        if (commonSignBgSprite == null)
        {
            commonSignBgSprite = transform.Find("CommonSignBg").GetComponent<UISprite>();
        }
        foreach (int key in data.itemDic.Keys)
        {
            if (data.itemDic[key].rewardItemId == 0)
            {
                commonSignFgIcon.SetActive(false);
                commonSignFgSprite.spriteName = "icon_gold_01";
            }
            else if (data.itemDic[key].rewardItemId == 1)
            {
                commonSignFgIcon.SetActive(false);
                commonSignFgSprite.spriteName = "icon_diamond_01";
            }
            else if (data.itemDic[key].rewardItemId == (int)ActiveItemType.Invincible)
            {
                commonSignFgIcon.SetActive(true);
                commonSignFgSprite.spriteName = "icon_cap";
            }
            else if (data.itemDic[key].rewardItemId == (int)ActiveItemType.Gift)
            {
                commonSignFgIcon.SetActive(true);
                commonSignFgSprite.spriteName = "icon_magnet";
            }
            else if (data.itemDic[key].rewardItemId == (int)ActiveItemType.GoldHorn)
            {
                commonSignFgIcon.SetActive(true);
                commonSignFgSprite.spriteName = "icon_spinage";
            }
            else if (data.itemDic[key].rewardItemId == (int)ActiveItemType.Frenzy)
            {
                commonSignFgIcon.SetActive(true);
                commonSignFgSprite.spriteName = "icon_shield";
            }
            else if (data.itemDic[key].rewardItemId == (int)ActiveItemType.Plane)
            {
                commonSignFgIcon.SetActive(true);
                commonSignFgSprite.spriteName = "icon_plane";
            }
        }
        // MakePixelPerfect resets the sprite to its native size, so the 0.8 scale set next always
        // applies to that size and not to an earlier one.
        commonSignFgSprite.MakePixelPerfect();
        commonSignFgSprite.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
    }
    public void SetCommonSignFg(UIAtlas commonSignFgAtlas, string commonSignFgName)
    {
        if (commonSignFgSprite == null)
        {
            commonSignFgSprite = transform.Find("CommonSignFg").GetComponent<UISprite>();
        }
        commonSignFgSprite.atlas = commonSignFgAtlas;
        commonSignFgSprite.spriteName = commonSignFgName;
    }
    public void SetGetBtn(string getBtnName)
    {
        if (GetBtnSprite == null)
        {
            GetBtnSprite = transform.Find("GetBtn").GetComponent<UISprite>();
        }
        GetBtnSprite.spriteName = getBtnName;
    }
    /// <summary>
    /// There are three states. If able is true, the button is enabled. If able is false but hasBtn
    /// is true, the button is disabled and given the cm_btn_04 sprite. If both are false, the
    /// button object is hidden. Passing able later enables the button again but does not reactivate
    /// a hidden button or restore its earlier sprite.
    /// </summary>
    public void SetGetBtn(bool able, bool hasBtn)
    {
        if (GetBtn == null)
        {
            GetBtn = transform.Find("GetBtn").GetComponent<UIButton>();
        }
        if (able)
            GetBtn.isEnabled = true;
        else if (hasBtn)
        {
            GetBtn.isEnabled = false;
            GetBtn.GetComponent<UISprite>().spriteName = "cm_btn_04";
        }
        else
        {
            GetBtn.gameObject.SetActive(false);
        }
            
    }
    public void SetName(string name)
    {
        if (nameLabel == null)
        {
            nameLabel = transform.Find("Name").GetComponent<UILabel>();
        }
        nameLabel.text = name;
    }
    public void SetContent(string content)
    {
        if (contentLabel == null)
        {
            contentLabel = transform.Find("Content").GetComponent<UILabel>();
        }
        contentLabel.text = content;
    }
    /// <summary>
    /// Builds the label from "x" plus each entry's count. The count is appended once for every
    /// check the id passes: active item, passive item, fragment, id 0 and id 1. Entries that pass
    /// none add nothing. Two entries with counts 100 and 5 give "x100x5".
    /// </summary>
    public void SetReward(AchievementData data, LanguageManager.LanguageType type)
    {
        if (RewardLabel == null)
        {
            RewardLabel = transform.Find("Reward").GetComponent<UILabel>();
        }
        ACHVData = data;
        string reward = string.Empty;
        foreach (int key in data.itemDic.Keys)
        {
            if (ActiveItemModule.Instance.IsActiveItem((ActiveItemType)data.itemDic[key].rewardItemId))
            {
                reward += ("x" + data.itemDic[key].rewardItemCount);
            }
            if (PassiveItemModule.GetInstance().IsPassiveItem((PassiveItemType)data.itemDic[key].rewardItemId))
            {
                reward += ("x" + data.itemDic[key].rewardItemCount);
            }
            if (FragmentModule.GetInstance().IsFragment(data.itemDic[key].rewardItemId))
            {
                reward += ("x" + data.itemDic[key].rewardItemCount);
            }
            if (data.itemDic[key].rewardItemId == 0)
            {
                reward += ("x" + data.itemDic[key].rewardItemCount);
            }
            if (data.itemDic[key].rewardItemId == 1)
            {
                reward += ("x" + data.itemDic[key].rewardItemCount);
            }
        }
        RewardLabel.text = reward;
    }
    /// <summary>
    /// 添加奖励
    /// </summary>
    void AddReward()
    {
        // Runs the same checks in the same order as SetReward, so each part of the label matches
        // one grant. Active items, passive items and fragments go to their modules; id 0 goes to
        // gold and id 1 to diamonds through PlayerModule. Depends on SetReward having filled
        // ACHVData for this row.
        foreach (int key in ACHVData.itemDic.Keys)
        {
            if (ActiveItemModule.Instance.IsActiveItem((ActiveItemType)ACHVData.itemDic[key].rewardItemId))
            {
                ActiveItemModule.Instance.AddActiveItem((ActiveItemType)ACHVData.itemDic[key].rewardItemId, ACHVData.itemDic[key].rewardItemCount);
            }
            if (PassiveItemModule.GetInstance().IsPassiveItem((PassiveItemType)ACHVData.itemDic[key].rewardItemId))
            {
                PassiveItemModule.GetInstance().AddPassiveItem((PassiveItemType)ACHVData.itemDic[key].rewardItemId, ACHVData.itemDic[key].rewardItemCount);
            }
            if (FragmentModule.GetInstance().IsFragment(ACHVData.itemDic[key].rewardItemId))
            {
                FragmentModule.GetInstance().AddFragment(ACHVData.itemDic[key].rewardItemId, ACHVData.itemDic[key].rewardItemCount);
            }
            if (ACHVData.itemDic[key].rewardItemId == 0)
            {
                PlayerModule.Instance.HandleGold(ACHVData.itemDic[key].rewardItemCount, true);
            }
            if (ACHVData.itemDic[key].rewardItemId == 1)
            {
                PlayerModule.Instance.HandleDiamond(ACHVData.itemDic[key].rewardItemCount, true);
            }
        }
    }
    public void SetRewardCoin(string rewardCoin)
    {
        if (RewardCoinLabel == null)
        {
            RewardCoinLabel = transform.Find("Reward/Coin").GetComponent<UILabel>();
        }
        RewardCoinLabel.text = rewardCoin;
    }

    /// <summary>
    /// Despite its name, the label is looked up under Reward/Value. color1 becomes the effect color
    /// and color2 the text color.
    /// </summary>
    public void SetGetBtnValue(string getBtnValue, Color color1, Color color2, int fontSize)
    {
        if (GetBtnValueLabel == null)
        {
            GetBtnValueLabel = transform.Find("Reward/Value").GetComponent<UILabel>();
        }
        GetBtnValueLabel.text = getBtnValue;
        GetBtnValueLabel.fontSize = fontSize;
        GetBtnValueLabel.effectColor = color1;
        GetBtnValueLabel.color = color2;
    }
    public void SetCurrentProgress(int currentProgressNum, int totalProgressNum)
    {
        if (progressSprite == null)
        {
            progressSprite = transform.Find("Progress Bar/Foreground").GetComponent<UISprite>();
        }
        // The cast makes this a floating-point division. Progress 3 of 10 gives a fill of 0.3 and
        // the label "3/10", where integer division would give 0.
        progressSprite.fillAmount = ((float)currentProgressNum) / totalProgressNum;
        if (CurrentProgressLabel == null)
        {
            CurrentProgressLabel = transform.Find("Progress Bar/CurrentProgress").GetComponent<UILabel>();
        }
        string progressStr = "{0}/{1}";
        CurrentProgressLabel.text = string.Format(progressStr, currentProgressNum, totalProgressNum);
    }

}
