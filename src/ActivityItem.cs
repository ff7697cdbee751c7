/*
 * One entry in the activity list. The caller sets its name, title texture, description and an
 * InfoBack callback. Pressing the InfoButton child plays a sound and passes the name back through
 * that callback.
 */
using UnityEngine;

public class ActivityItem : MonoBehaviour
{
    public delegate void ActivityInfoBack(string name);


    private ActivityInfoBack activityInfoBack = null;


    /// <summary>
    /// Holds 21 offsets that read as consecutive groups of 1, 2, 3, 4, 5 and 6 points, with the
    /// group of n starting at index n(n-1)/2. For example, the three points at indexes 3 to 5 place
    /// one above and two below.
    /// </summary>
    static public Vector2[] sActivityRewardPos = new Vector2[]{
        new Vector2(   0.0f,   0.0f),
        new Vector2( -70.0f,   0.0f),
        new Vector2(  70.0f,   0.0f),

        new Vector2(   0.0f,  45.0f),
        new Vector2( -70.0f, -70.0f),
        new Vector2(  70.0f, -70.0f),

        new Vector2(   0.0f,  45.0f),
        new Vector2(-145.0f, -70.0f),
        new Vector2(   0.0f, -70.0f),
        new Vector2( 145.0f, -70.0f),

        new Vector2( -70.0f,  45.0f),
        new Vector2(  70.0f,  45.0f),
        new Vector2(-145.0f, -70.0f),
        new Vector2(   0.0f, -70.0f),
        new Vector2( 145.0f, -70.0f),

        new Vector2(-145.0f,  45.0f),
        new Vector2(   0.0f,  45.0f),
        new Vector2( 145.0f,  45.0f),
        new Vector2(-145.0f, -70.0f),
        new Vector2(   0.0f, -70.0f),
        new Vector2( 145.0f, -70.0f),
    };

    // 콤포넌트들
    private string activityName = string.Empty;
    private UILabel descLabel;
    private UITexture texTitle;
    private GameObject infoBtn;

    /// <summary>
    /// Wiring the listener in Awake means it exists as soon as the object is created, before any
    /// Start runs.
    /// </summary>
    private void Awake()
    {
        if (infoBtn == null) {
            infoBtn = transform.FindChild ("InfoButton").gameObject;
        }
        UIEventListener.Get (infoBtn).onClick = OnClickShowReward;
    }

    //======================================================================
    // 함수
    //======================================================================
    public string ActivityName {
        get {
            return activityName;
        }
        set {
            activityName = value;
        }
    }

    public void SetTitle(string titlePicName)
    {
        if (texTitle == null) {
            texTitle = transform.FindChild ("Title").GetComponent<UITexture> ();
        }

        string loadedTitle = "title_item_";
        loadedTitle += titlePicName;

        // Loads Resources/Textures/Activity/title_item_ plus the given name; the as cast yields
        // null when no texture is found there. The left pivot and MakePixelPerfect then size the
        // widget to the texture and anchor it at its left edge.
        texTitle.mainTexture = Resources.Load("Textures/Activity/" + loadedTitle) as Texture;
        texTitle.pivot = UIWidget.Pivot.Left;
        texTitle.MakePixelPerfect ();
    }

    public void SetDesc(string desc)
    {
        if (descLabel == null) {
            descLabel = transform.FindChild ("Description").GetComponent<UILabel> ();
        }

        descLabel.text = desc;
    }

    public ActivityInfoBack InfoBack {
        set {
            activityInfoBack = value;
        }
    }

    private void OnClickShowReward(GameObject go)
    {
        AudioManager.Instance.PlaySound (AudioManager.AudioName.se_button, false, 0.0f);

        // Nothing is sent when no name has been set or no callback was given.
        if (!activityName.Equals (string.Empty) &&
            activityInfoBack != null) {
            activityInfoBack (activityName);
        }
    }

}
