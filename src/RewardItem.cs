using UnityEngine;

/// <summary>
/// One reward tile (UI/Item/RewardItem): an icon and a count, found as its children "Icon" and
/// "Num" on first use.
/// </summary>
public class RewardItem : MonoBehaviour
{
    private UISprite iconSprite;
    private UILabel numLabel;

    /// <summary>
    /// Shows the sprite called iconName.
    /// </summary>
    public void SetIcon(string iconName)
    {
        if (iconSprite == null)
            iconSprite = transform.FindChild("Icon").GetComponent<UISprite>();
        iconSprite.spriteName = iconName;
        iconSprite.MakePixelPerfect();
    }

    public void SetItemNum(int num)
    {
        if (numLabel == null)
            numLabel = transform.FindChild("Num").GetComponent<UILabel>();
        numLabel.text = "x" + num;
    }
}
