/*
 * Displays one prize slot: background, icon, fragment mark, count and name, plus scale, rotation
 * and light tweens. The child components are found once, in Start. Each public setter calls Start
 * itself if it has not run yet, so setters work right after instantiation. m_bInit makes any later
 * call to Start do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrizeItem : MonoBehaviour {
    /// <summary>
    /// Returns the class name, "PrizeItem".
    /// </summary>
    public static string Name { get { return typeof(PrizeItem).Name; } }

    private Transform m_Transform;
    private GameObject obj_Fragment, obj_Icon;
    private UISprite sp_Background, sp_Icon;
    private UILabel lb_Num, lb_Name;
    private TweenScale ts_Main, ts_Circle;
    private TweenAlpha ta_Light;
    private TweenRotation tr_Main, tr_Circle;

    /// <summary>
    /// Set on the first Start call. It stops the child lookups from running twice when a setter
    /// calls Start before Unity does.
    /// </summary>
    private bool m_bInit;


    void Start()
    {
        if (!m_bInit)
        {
            m_bInit = true;
            m_Transform = transform;
            obj_Icon = m_Transform.FindChild("Icon").gameObject;
            obj_Fragment = m_Transform.FindChild("Fragment").gameObject;
            sp_Icon = m_Transform.FindChild("Icon").GetComponent<UISprite>();
            sp_Background = m_Transform.FindChild("Background").GetComponent<UISprite>();
            lb_Num = m_Transform.FindChild("Num").GetComponent<UILabel>();
            lb_Name = m_Transform.FindChild("Name").GetComponent<UILabel>();
            ts_Main = m_Transform.GetComponent<TweenScale>();
            ts_Circle = m_Transform.FindChild("Circle").GetComponent<TweenScale>();
            ta_Light = m_Transform.FindChild("Light").GetComponent<TweenAlpha>();
            tr_Main = m_Transform.GetComponent<TweenRotation>();
            tr_Circle = m_Transform.FindChild("Circle").GetComponent<TweenRotation>();
        }
    }

    void Update()
    {

    }

    public void SetBackground(string iconName)
    {
        if (!m_bInit)
        {
            Start();
        }
        sp_Background.spriteName = iconName;
    }
    public void SetBackground(UIAtlas atlas, string iconName)
    {
        if (!m_bInit)
        {
            Start();
        }
        sp_Background.atlas = atlas;
        sp_Background.spriteName = iconName;
    }


    /// <summary>
    /// The id is turned into a string and goes through the same icon-name and fragment checks as
    /// the string overload.
    /// </summary>
    public void SetIcon(int iconId)
    {
        if (!m_bInit)
        {
            Start();
        }
        sp_Icon.spriteName = gFunction.GetIconSpriteName(iconId.ToString());
        sp_Icon.MakePixelPerfect();

        // A fragment id also replaces the background with cm_bg_03. A later SetBackground call
        // would overwrite that again, so call order decides the final background.
        if (gFunction.IsFragmentIdName(iconId.ToString()))
        {
            ShowFragmentMark();
        }
    }
    public void SetIcon(string iconName)
    {    
        if (!m_bInit)
        {
            Start();
        }
        sp_Icon.spriteName = gFunction.GetIconSpriteName(iconName);
        sp_Icon.MakePixelPerfect();
        if (gFunction.IsFragmentIdName(iconName))
        {
            ShowFragmentMark();
        }
    }

    public void SetIcon(UIAtlas atlas, string iconName)
    {
        if (!m_bInit)
        {
            Start();
        }
        // Here the fragment mark is applied before the atlas and sprite are set. It only touches
        // the background and the Fragment object, so the order does not affect the icon.
        if (gFunction.IsFragmentIdName(iconName))
        {
            ShowFragmentMark();
        }

        sp_Icon.atlas = atlas;
        sp_Icon.spriteName = gFunction.GetIconSpriteName(iconName);
        sp_Icon.MakePixelPerfect();
    }

    public void SetNum(int itemNum)
    {
        if (!m_bInit)
        {
            Start();
        }
        // A count of 0 leaves the label empty. Any other value, including negatives, shows "x" and
        // the number, for example "x3".
        if (itemNum != 0)
        {
            lb_Num.text = "x" + itemNum;
        }
        else
        {
            lb_Num.text = string.Empty;
        }
    }
    public void SetName(string itemName)
    {
        if (!m_bInit)
        {
            Start();
        }
        // A null or empty name clears the label.
        if (itemName != string.Empty && itemName != "" && itemName != null)
        {
            lb_Name.text = itemName;
        }
        else
        {
            lb_Name.text = string.Empty;
        }
    }

    /// <summary>
    /// Sets the main scale tween to grow from zero to itemScale, restarts the scale and rotation
    /// tweens together, and starts the light 0.1 seconds later. The defaults give a final scale of
    /// 0.8 on all axes.
    /// </summary>
    public void PlayMainTween(float itemScale = 0.8f, bool isLight = true)
    {
        SetTargetScale(itemScale);
        ts_Main.ResetToBeginning();
        tr_Main.ResetToBeginning();
        ts_Main.PlayForward();
        tr_Main.PlayForward();

        StartCoroutine(PlayLightTween()); //延迟闪光
    }


    IEnumerator PlayLightTween()
    {

        yield return new WaitForSeconds(0.1f);
        ta_Light.ResetToBeginning();
        ta_Light.PlayForward();
    }

    void PlayCircleTween()
    {
        obj_Icon.gameObject.SetActive(true);
        ts_Circle.gameObject.SetActive(true);
        ts_Circle.ResetToBeginning();
        tr_Circle.ResetToBeginning();
        ts_Circle.PlayForward();
        tr_Circle.PlayForward();

        // When the circle rotation ends, the circle is hidden and the count and name labels are
        // shown.
        tr_Circle.SetOnFinished(new EventDelegate(delegate()
        {
            ts_Circle.gameObject.SetActive(false);
            lb_Num.gameObject.SetActive(true);
            lb_Name.gameObject.SetActive(true);
        }));
    }

    /// <summary>
    /// Shows the count and name labels after half a second.
    /// </summary>
    IEnumerator ShowNameNum()
    {
        yield return new WaitForSeconds(0.5f);
        lb_Num.gameObject.SetActive(true);
        lb_Name.gameObject.SetActive(true);
    }
    void SetTargetScale(float itemScale = 0.8f)
    {
        if (!m_bInit)
        {
            Start();
        }
        // The start is always zero, so every play grows from nothing. For example, itemScale 1
        // grows to (1,1,1).
        ts_Main.from = Vector3.zero;
        ts_Main.to = new Vector3(itemScale, itemScale, itemScale);
    }
    void ShowFragmentMark()
    {
        if (!m_bInit)
        {
            Start();
        }
        sp_Background.spriteName = "cm_bg_03";
        obj_Fragment.SetActive(true);
    }
}
