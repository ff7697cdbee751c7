/*
 * Collects the widgets of the item upgrade screen by fixed paths under its scene root, so a
 * manager can set the icon, name, level, descriptions, fragment progress and upgrade button state.
 * Several fields reach the same node through different components. bt_Upgrade, ub_Upgrade,
 * bc_Upgrade and the sp_Upgrade and lb_Upgrade children all belong to UpgradeButton. ta_LevelUp
 * and tp_LevelUp both come from UpgradeAnim/LevelUp.
 */
using UnityEngine;

public class PropUpgradeUI
{
    public GameObject obj_Animation;                    // 动画相关
    public GameObject obj_UpgradeAnim;                  // 升级动画
    public GameObject obj_RemainLevel;                  // 剩余级数
    public GameObject obj_MaxLevel;                     // 达到最大级数

    public GameObject bt_Close;                         // 退出按钮
    public GameObject bt_Upgrade;                       // 升级按钮

    public UISprite sp_Icon;                            // 道具图标
    public UISprite sp_Upgrade;                         // 升级按钮背景

    public UILabel lb_Name;                             // 道具名称
    public UILabel lb_Level;                            // 道具级数
    public UILabel lb_Title;                            // 标题
    public UILabel lb_CurrentDesc;                      // 当前描述
    public UILabel lb_Fragment;                         // 碎片
    public UILabel lb_Upgrade;                          // 升级
    public UILabel lb_RemainLevel;                      // 剩余级数
    public UILabel lb_MaxLevel;                         // 已经最大级
    public UILabel lb_NextEffectDesc;                   // 下一级道具效果描述
    public UILabel lb_NextEffectTitle;                  // 下一级效果标题

    /// <summary>
    /// Taken from the same UpgradeButton node that bt_Upgrade refers to, as is bc_Upgrade below.
    /// </summary>
    public UIButton ub_Upgrade;                         // 升级按钮
    public BoxCollider bc_Upgrade;                      // 升级按钮有效性

    public UISpriteAnimation sa_UpgradeAnim;
    public TweenAlpha ta_LevelUp;
    public TweenPosition tp_LevelUp;
    public UISlider sd_ProgressBar;                     // 进度条

    /// <summary>
    /// The type name is the key passed to FindSceneRoot and, from PropShopUIMgr, to
    /// UISystem.ShowUI.
    /// </summary>
    public static string UIName
    {
        get
        {
            return typeof(PropUpgradeUI).Name;
        }
    }

    /// <summary>
    /// The scene root must exist when this runs. A missing path makes the .gameObject or
    /// GetComponent call throw, and a node without the requested component leaves that field null.
    /// </summary>
    public PropUpgradeUI()
    {
        Transform root = UISystem.Instance.FindSceneRoot(UIName);

        obj_Animation = root.FindChild("Animation").gameObject;
        obj_MaxLevel = root.FindChild("Animation/MaxLevel").gameObject;
        obj_UpgradeAnim = root.FindChild("Animation/UpgradeAnim").gameObject;
        obj_RemainLevel = root.FindChild("Animation/RemainLevel").gameObject;

        bt_Close = root.FindChild("Animation/CloseButton").gameObject;
        bt_Upgrade = root.FindChild("Animation/UpgradeButton").gameObject;

        sp_Icon = root.FindChild("Animation/Icon/Sprite").GetComponent<UISprite>();
        sp_Upgrade = root.FindChild("Animation/UpgradeButton/Background").GetComponent<UISprite>();

        lb_Name = root.FindChild("Animation/Name").GetComponent<UILabel>();
        lb_Level = root.FindChild("Animation/Level").GetComponent<UILabel>();
        lb_Title = root.FindChild("Animation/Title/Label").GetComponent<UILabel>();
        lb_CurrentDesc = root.FindChild("Animation/CurrentDesc").GetComponent<UILabel>();
        lb_Fragment = root.FindChild("Animation/Fragment/Label").GetComponent<UILabel>();
        lb_MaxLevel = root.FindChild("Animation/MaxLevel/Label").GetComponent<UILabel>();
        lb_Upgrade = root.FindChild("Animation/UpgradeButton/Label").GetComponent<UILabel>();
        lb_RemainLevel = root.FindChild("Animation/RemainLevel/Label").GetComponent<UILabel>();
        lb_NextEffectDesc = root.FindChild("Animation/NextEffect/Desc").GetComponent<UILabel>();
        lb_NextEffectTitle = root.FindChild("Animation/NextEffect/Title").GetComponent<UILabel>();

        // The alpha and position tweens both come from the same LevelUp node.
        ta_LevelUp = root.FindChild("Animation/UpgradeAnim/LevelUp").GetComponent<TweenAlpha>();
        tp_LevelUp = root.FindChild("Animation/UpgradeAnim/LevelUp").GetComponent<TweenPosition>();

        ub_Upgrade = root.FindChild("Animation/UpgradeButton").GetComponent<UIButton>();
        bc_Upgrade = root.FindChild("Animation/UpgradeButton").GetComponent<BoxCollider>();

        // The progress bar sits under Fragment, beside the label read into lb_Fragment.
        sd_ProgressBar = root.FindChild("Animation/Fragment/ProgressBar").GetComponent<UISlider>();
        sa_UpgradeAnim = root.FindChild("Animation/UpgradeAnim/Animation").GetComponent<UISpriteAnimation>();
    }

}
