/*
 * Caches the VIP screen's NGUI widgets. The constructor finds the screen root under UIName and
 * resolves each button, label, sprite, slider, texture and tween by a fixed child path, so other
 * code can read the public fields instead of searching the hierarchy. The fields hold only
 * references; nothing here reacts to input or changes what is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class VipUI
{
    public GameObject obj_Animation;
    public GameObject obj_SuccessPanel;
    public GameObject obj_Max;

    /// <summary>
    /// Three info pages, Vip01 to Vip03, and five reward items, VipRewardItem01 to 05, filled in
    /// that order by the constructor.
    /// </summary>
    public List<GameObject> obj_InfoList = new List<GameObject>();
    public List<GameObject> obj_SuccessRewardList = new List<GameObject>();

    public GameObject bt_Close;
    public GameObject bt_BuyVip;
    public GameObject bt_Left;
    public GameObject bt_Right;
    public GameObject bt_SuccessConfirm;
    public UISprite sp_Shadow;
    public UISprite sp_SuccessShadow;
    public UILabel lb_Title;
    public UILabel lb_CurrentTitle;
    public UILabel lb_CurrentLevel;
    public UILabel lb_CurrentProgress;
    public UILabel lb_CurrentDesc;
    public UILabel lb_SuccessTitle;
    public UILabel lb_SuccessLevelTitle;
    public UILabel lb_SuccessEffectTitle;
    public UILabel lb_BuyVip;
    public UILabel lb_SuccessConfirm;
    /// <summary>
    /// Holds the "Num" labels of only the first three reward items, so index i matches
    /// obj_SuccessRewardList[i] for i from 0 to 2.
    /// </summary>
    public List<UILabel> lb_SuccessRewardList = new List<UILabel>();

    public UISlider sd_CurrentProgress;

    public UITexture tex_SuccessLevel;

    public List<TweenPosition> tp_SuccessRewardList = new List<TweenPosition>();

    public VipUI()
    {
        // Every FindChild path below is relative to this root. A missing child makes FindChild
        // return null, so the .gameObject or GetComponent call that follows throws.
        Transform tsf_Root = UISystem.Instance.FindSceneRoot(UIName);

        obj_Animation = tsf_Root.FindChild("Animation").gameObject;
        obj_SuccessPanel = tsf_Root.FindChild("Animation/SuccessPanel").gameObject;
        obj_Max = tsf_Root.FindChild("Animation/CurrentInfo/Level/Max").gameObject;

        for (int i = 0; i < 3; i++)
        {
            // ToString("D2") pads to two digits: i = 0 gives "Vip01" and i = 2 gives "Vip03".
            obj_InfoList.Add(tsf_Root.FindChild("Animation/AllInfo/Vip" + (i + 1).ToString("D2")).gameObject);
        }

        for (int i = 0; i < 5; i++)
        {
            obj_SuccessRewardList.Add(tsf_Root.FindChild("Animation/SuccessPanel/Effect/VipRewardItem" + (i + 1).ToString("D2")).gameObject);
            // The same child is looked up twice, once for the GameObject and once for its
            // TweenPosition, which keeps both lists index-aligned.
            tp_SuccessRewardList.Add(tsf_Root.FindChild("Animation/SuccessPanel/Effect/VipRewardItem" + (i + 1).ToString("D2")).GetComponent<TweenPosition>());
        }

        bt_Close = tsf_Root.FindChild("Animation/CloseButton").gameObject;
        bt_BuyVip = tsf_Root.FindChild("Animation/BuyVipButton").gameObject;
        bt_Left = tsf_Root.FindChild("Animation/AllInfo/LeftButton").gameObject;
        bt_Right = tsf_Root.FindChild("Animation/AllInfo/RightButton").gameObject;
        bt_SuccessConfirm = tsf_Root.FindChild("Animation/SuccessPanel/ConfirmButton").gameObject;

        sp_Shadow = tsf_Root.FindChild("Shadow").GetComponent<UISprite>();
        sp_SuccessShadow = tsf_Root.FindChild("Animation/SuccessPanel/Shadow").GetComponent<UISprite>();

        lb_Title = (tsf_Root.FindChild("Animation/Title")).GetComponent<UILabel>();
        lb_BuyVip = (tsf_Root.FindChild("Animation/BuyVipButton/Label")).GetComponent<UILabel>();
        lb_CurrentDesc = (tsf_Root.FindChild("Animation/CurrentInfo/Description")).GetComponent<UILabel>();
        lb_CurrentTitle = (tsf_Root.FindChild("Animation/CurrentInfo/Level/Title")).GetComponent<UILabel>();
        lb_CurrentLevel = (tsf_Root.FindChild("Animation/CurrentInfo/Level/Label")).GetComponent<UILabel>();
        lb_CurrentProgress = (tsf_Root.FindChild("Animation/CurrentInfo/ProgressBar/Label")).GetComponent<UILabel>();
        lb_SuccessTitle = (tsf_Root.FindChild("Animation/SuccessPanel/Title/Label")).GetComponent<UILabel>();
        lb_SuccessLevelTitle = (tsf_Root.FindChild("Animation/SuccessPanel/Level/Title")).GetComponent<UILabel>();
        lb_SuccessEffectTitle = (tsf_Root.FindChild("Animation/SuccessPanel/Effect/Title")).GetComponent<UILabel>();
        lb_SuccessConfirm = (tsf_Root.FindChild("Animation/SuccessPanel/ConfirmButton/Label")).GetComponent<UILabel>();

        for (int i = 0; i < 3; i++)
        {
            lb_SuccessRewardList.Add(obj_SuccessRewardList[i].transform.FindChild("Num").GetComponent<UILabel>());
        }

        sd_CurrentProgress = (tsf_Root.FindChild("Animation/CurrentInfo/ProgressBar")).GetComponent<UISlider>();

        tex_SuccessLevel = (tsf_Root.FindChild("Animation/SuccessPanel/Level/Sprite")).GetComponent<UITexture>();
    }

    public static string UIName
    {
        // Derived from the type name, "VipUI", so renaming the class changes the root that the
        // constructor looks up.
        get { return typeof(VipUI).Name; }
    }
}
