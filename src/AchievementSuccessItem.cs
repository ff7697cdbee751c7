/*
 * Shows one reward entry on the achievement success panel, looking up and caching its Reward
 * sprite, Num label and Reward/Icon child on first use.
 */
using UnityEngine;

public class AchievementSuccessItem : MonoBehaviour {

    //获取到文本
    private UILabel RewardNumLabel;
    //获取到的图片
    private UISprite RewardSprite;
    private GameObject RewardIcon;
    //背景色精灵
    private UISprite bgSprite;
    /// <summary>
    /// Only adds the "x " prefix, so a value of "5" shows as "x 5".
    /// </summary>
    public void SetRewardNumLabel(string RewardNum)
    {
        if (RewardNumLabel == null)
        {
            RewardNumLabel = transform.Find("Num").GetComponent<UILabel>();
        }
        RewardNumLabel.text = "x " + RewardNum;
    }
    /// <summary>
    /// Swaps only the atlas and sprite name, without the native-size reset and 0.8 scale that the
    /// data overload applies.
    /// </summary>
    public void SetRewardIcon(UIAtlas iconAtlas, string iconName)
    {
        if (RewardSprite == null)
        {
            RewardSprite = transform.Find("Reward").GetComponent<UISprite>();
        }
        RewardSprite.atlas = iconAtlas;
        RewardSprite.spriteName = iconName;
    }
    /// <summary>
    /// Uses the same id-to-sprite mapping as AchievementItem.SetCommonSignFg. Ids 0 and 1 hide the
    /// Icon child and show gold or diamond, and the five listed active item types show it with
    /// their own sprite. Any other id keeps the previous sprite and Icon state. The count label is
    /// written in every case.
    /// </summary>
    public void SetRewardIcon(ItemIdAndCount data)
    {
        if (RewardSprite == null)
        {
            RewardSprite = transform.Find("Reward").GetComponent<UISprite>();
        }
        if (RewardNumLabel == null)
        {
            RewardNumLabel = transform.Find("Num").GetComponent<UILabel>();
        }
        if (RewardIcon == null)
        {
          RewardIcon = transform.Find("Reward/Icon").gameObject;
        }
        if (data.rewardItemId == 0)
        {
            RewardIcon.SetActive(false);
            RewardSprite.spriteName = "icon_gold_01";
        }
        else if (data.rewardItemId == 1)
        {
            RewardIcon.SetActive(false);
            RewardSprite.spriteName = "icon_diamond_01";
        }
        else if (data.rewardItemId == (int)ActiveItemType.Invincible)
        {
            RewardIcon.SetActive(true);
            RewardSprite.spriteName = "icon_cap";
        }
        else if (data.rewardItemId == (int)ActiveItemType.Gift)
        {
            RewardIcon.SetActive(true);
            RewardSprite.spriteName = "icon_magnet";
        }
        else if (data.rewardItemId == (int)ActiveItemType.GoldHorn)
        {
            RewardIcon.SetActive(true);
            RewardSprite.spriteName = "icon_spinage";
        }
        else if (data.rewardItemId == (int)ActiveItemType.Frenzy)
        {
            RewardIcon.SetActive(true);
            RewardSprite.spriteName = "icon_shield";
        }
        else if (data.rewardItemId == (int)ActiveItemType.Plane)
        {
            RewardIcon.SetActive(true);
            RewardSprite.spriteName = "icon_plane";
        }
        // MakePixelPerfect restores the sprite's native size before it is scaled to 0.8.
        RewardSprite.MakePixelPerfect();
        RewardSprite.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        RewardNumLabel.text = "x " + data.rewardItemCount;
    }
}
