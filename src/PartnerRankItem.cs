/*
 * Fills one row of a partner ranking list with rank, name, score, distance, icon and
 * self-highlight. Most setters find their child component on first call and keep it in a field.
 * The self-highlight methods look up their children each time. SetRank switches between a medal
 * sprite for the top three and a plain number label.
 */
using UnityEngine;

public class PartnerRankItem : MonoBehaviour {
    private GameObject selfBackground;
    private UILabel rankLabel;
    private UILabel nameLabel;
    private UILabel scoreLabel;
    private UILabel distanceLabel;
    private UISprite rankSprite;
    private UISprite otherRankSprite;
    private UISprite iconSprite;
    private UISprite bgFrameSprite;

    public void SetIsSelf(bool isSelf)
    {
    }
    /// <summary>
    /// Recolours the Name and Distance labels and swaps the Sign/Bg sprite to mark the player's own
    /// row. Children are looked up on every call.
    /// </summary>
    public void SetSelfLabelColor()
    {
        Color color = new Color(1f, 0.9254902f, 0.28627452f);
        transform.FindChild("Name").GetComponent<UILabel>().color = color;
        transform.FindChild("Distance").GetComponent<UILabel>().color = color;
        transform.FindChild("Sign/Bg").GetComponent<UISprite>().spriteName = "cm_bg_03";
    }
    public void SetSelfName()
    {
        // Replaces the row name with a fixed literal for the player's own row.
        transform.FindChild("Name").GetComponent<UILabel>().text = "我";
    }
    /// <summary>
    /// The overload without parameters only shows the SelfBackground/bg_frame object. It does not
    /// change the icon.
    /// </summary>
    public void SetIcon()
    {
        if (bgFrameSprite == null)
        {
            bgFrameSprite = transform.Find("SelfBackground/bg_frame").GetComponent<UISprite>();
        }
        bgFrameSprite.gameObject.SetActive(true);
    }
    public void SetIcon(UIAtlas iconAtlas, string iconName)
    {
        if (iconSprite == null)
        {
            iconSprite = transform.Find("Icon/Value").GetComponent<UISprite>();
        }

        iconSprite.atlas = iconAtlas;
        iconSprite.spriteName = iconName;
    }
    /// <summary>
    /// Ranks up to 3 show the medal sprite and hide the number; higher ranks do the opposite.
    /// SetActive is only called when the state actually changes.
    /// </summary>
    public void SetRank(int rank)
    {
        if (rankSprite == null)
        {
            rankSprite = transform.FindChild("Rank/Value1").GetComponent<UISprite>();
        }
        if (rankLabel == null)
        {
            rankLabel = transform.FindChild("Rank/Value2").GetComponent<UILabel>();
        }
        if (otherRankSprite == null)
        {
            otherRankSprite = transform.FindChild("Rank/Value3").GetComponent<UISprite>();
        }
        // Ranks 0 or below also take this branch: the sprite is shown but its name is left
        // unchanged.
        if (rank <= 3)
        {
            if (rankLabel.gameObject.activeSelf)
            {
                rankLabel.gameObject.SetActive(false);
            }
            if (!rankSprite.gameObject.activeSelf)
            {
                rankSprite.gameObject.SetActive(true);
            }

            if (rank == 1)
            {
                rankSprite.spriteName = "icon_rank_01";
            }
            else if (rank == 2)
            {
                rankSprite.spriteName = "icon_rank_02";
            }
            else if (rank == 3)
            {
                rankSprite.spriteName = "icon_rank_03";
            }
        }
        else
        {
            if (rankSprite.gameObject.activeSelf)
            {
                rankSprite.gameObject.SetActive(false);
            }
            if (!rankLabel.gameObject.activeSelf)
            {
                rankLabel.gameObject.SetActive(true);
            }
            // For example, rank 7 shows "7".
            rankLabel.text = string.Empty + rank;
        }
    }
    public void SetName(string name)
    {
        if (nameLabel == null)
        {
            nameLabel = transform.FindChild("Name").GetComponent<UILabel>();
        }
        nameLabel.text = name;
    }
    public void SetScore(int score)
    {
        if (scoreLabel == null)
        {
            scoreLabel = transform.FindChild("Score").GetComponent<UILabel>();
        }
        // The N0 format adds digit grouping by the current culture with no decimals. For example,
        // 12345 becomes "12,345" where a comma is the group separator.
        scoreLabel.text = string.Format("{0:N0}", score);
    }
    public void SetDistance(int distance)
    {
        if (distanceLabel == null)
        {
            distanceLabel = transform.FindChild("Distance").GetComponent<UILabel>();
        }
        // Appends a fixed unit suffix. For example, 250 gives "250米".
        distanceLabel.text = distance + "米";
    }
}
