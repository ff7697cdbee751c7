/*
 * Shows one lottery prize with a background, icon, count and fly-in animation. Start finds the
 * child widgets and tweens once, guarded by m_bInit. Each public setter calls Start itself if it
 * has not run, so the item can be filled right after instantiation, before Unity calls Start.
 * PlayTweenAnim moves and rotates the item over the given time, then fades a light glow once and
 * hides it.
 */
using UnityEngine;

public class LotteryPrizeItem : MonoBehaviour 
{
    #region 成员变量
    private Transform m_Transform = null;

    private GameObject obj_Circle = null;
	private GameObject obj_Fragment = null;

    private UISprite sp_Background = null;
    private UISprite sp_Icon = null;

	private UILabel lb_Num = null;

	private TweenPosition tp_Main = null;
	private TweenRotation tr_Main = null;
	private TweenAlpha ta_Light = null;

    /// <summary>
    /// Set at the top of Start, so a later Unity call to Start skips the lookups.
    /// </summary>
    private bool m_bInit = false;
    #endregion

    #region 成员属性
    public static string Name
    {
        get { return (typeof(LotteryPrizeItem)).Name; }
    }
    #endregion

    #region 程序入口
    void Start () 
    {
        if (!m_bInit)
        {
            m_bInit = true;

            if (m_Transform == null)
                m_Transform = transform;

            obj_Circle = m_Transform.FindChild("Circle").gameObject;
			obj_Fragment = m_Transform.FindChild("Fragment").gameObject;

            sp_Icon = m_Transform.FindChild("Icon").GetComponent<UISprite>();
			sp_Background = m_Transform.FindChild("Background").GetComponent<UISprite>();

			lb_Num = m_Transform.FindChild("Num").GetComponent<UILabel>();

			tp_Main = m_Transform.GetComponent<TweenPosition>();
			tr_Main = m_Transform.GetComponent<TweenRotation>();
			ta_Light = m_Transform.FindChild("Light").GetComponent<TweenAlpha>();
        }
	}
	
	void Update () 
    {
	
	}
    #endregion

	public void SetNum(int num)
	{
		if (!m_bInit)
        {
            Start();
        }

		// A count of 0 hides the count label instead of showing "x0".
		if (num != 0)
		{
			lb_Num.text = "x" + num;
			lb_Num.gameObject.SetActive(true);
		}
		else
		{
			lb_Num.gameObject.SetActive(false);
		}
	}

    public void SetBackground(string iconName)
    {
		if (!m_bInit)
        {
            Start();
        }

        this.sp_Background.spriteName = iconName;
    }

	public void SetBackground(UIAtlas atlas, string iconName)
	{
		if (!m_bInit)
        {
            Start();
        }

		this.sp_Background.atlas = atlas;
		this.sp_Background.spriteName = iconName;
	}

    public void SetIcon(string iconName)
    {
        if (!m_bInit)
        {
            Start();
        }

        // Pet ids show the circle and fragment ids switch to the fragment look; neither is
        // switched off here, so a reused item keeps them.
        if (gFunction.IsPetIdName(iconName))
        {
            obj_Circle.SetActive(true);
        }
		if (gFunction.IsFragmentIdName(iconName))
		{
			// This overwrites the background sprite, so a later SetBackground call decides the
			// final background.
			this.SetFragmentDisplay();
		}
        this.sp_Icon.spriteName = gFunction.GetIconSpriteName(iconName);
        this.sp_Icon.MakePixelPerfect();

    }

    public void SetIcon(UIAtlas atlas, string iconName)
    {
        if (!m_bInit)
        {
            Start();
        }

        this.sp_Icon.atlas = atlas;
        // Unlike the one-argument overload, this prefixes the name directly and skips
        // MakePixelPerfect.
        this.sp_Icon.spriteName = "icon_" + iconName;
    }

	private void SetFragmentDisplay()
	{
		sp_Background.spriteName = "cm_bg_03";
		obj_Fragment.SetActive(true);
	}

	public void PlayTweenAnim(float mainTime, Vector3 v3TweenPosFrom, Vector3 v3TweenPosTo)
	{
		if (!m_bInit)
        {
            Start();
        }

		this.ta_Light.gameObject.SetActive(true);
        // Both tweens are reset before new values are set, so a replay starts from the beginning.
        tp_Main.ResetToBeginning();
        tr_Main.ResetToBeginning();
        // Position and rotation share one duration, so they finish together and the glow starts
        // after both.
        tp_Main.duration = tr_Main.duration = mainTime;
        tp_Main.from = v3TweenPosFrom;
        tp_Main.to = v3TweenPosTo;
        tp_Main.PlayForward();
        tr_Main.PlayForward();
        // SetOnFinished replaces earlier callbacks, so repeated plays do not chain extra glows.
        this.tr_Main.SetOnFinished(new EventDelegate(delegate()
        {
            this.ta_Light.ResetToBeginning();
            this.ta_Light.PlayForward();
            this.ta_Light.SetOnFinished(new EventDelegate(delegate() 
            {
                this.ta_Light.gameObject.SetActive(false);
            }));
        }));
        
	}
}
