/*
 * Caches the lottery screen's widgets for its manager to fill and toggle: the purchase area under
 * Animation with single and multi draw buttons, iOS button variants with their own labels and
 * prices, and a success panel with a reward parent, name, title, and again and confirm buttons.
 */
using UnityEngine;

public class LotteryUI
{

    /// <summary>
    /// Parent transform for the success panel's rewards.
    /// </summary>
    public Transform tf_SuccessReward;

    /// <summary>
    /// This is the screen root itself, not a child.
    /// </summary>
    public GameObject obj_Main;
    public GameObject obj_Animation;
    public GameObject obj_SuccessPanel;
    public GameObject obj_SinglePrice;
    public GameObject bt_Single;
    /// <summary>
    /// The regular single draw shows its price in a separate Price object. The iOS variants carry
    /// price labels inside the button.
    /// </summary>
    public GameObject bt_More;
    public GameObject bt_SuccessAgain;
    public GameObject bt_SuccessConfirm;
    public GameObject bt_SingleIos;
    public GameObject bt_MoreIos;
   
    public UILabel lb_Title;
    public UILabel lb_SinglePrice;
    public UILabel lb_Single;
    public UILabel lb_More;
    public UILabel lb_SingleIos;
    public UILabel lb_MoreIos;
    public UILabel lb_SuccessName;
    public UILabel lb_SuccessTitle;
    public UILabel lb_SuccessAgain;
    public UILabel lb_SuccessConfirm;
    public UILabel lb_SinglePriceIos;
    public UILabel lb_MorePriceIos;
   
    public LotteryUI()
    {
        // Every path is resolved once here, so a renamed child makes construction fail.
        Transform scene_root = UISystem.Instance.FindSceneRoot(UIName);

        tf_SuccessReward = scene_root.FindChild("SuccessPanel/RewardParent");

        obj_Main = scene_root.gameObject;
        obj_Animation = scene_root.FindChild("Animation").gameObject;
        obj_SuccessPanel = scene_root.FindChild("SuccessPanel").gameObject;
        obj_SinglePrice = scene_root.FindChild("Animation/Single/Price").gameObject;
        bt_More = scene_root.FindChild("Animation/More/BuyButton").gameObject;
        bt_Single = scene_root.FindChild("Animation/Single/BuyButton").gameObject;
        bt_MoreIos = scene_root.FindChild("Animation/More/BuyButtonIos").gameObject;
        bt_SingleIos = scene_root.FindChild("Animation/Single/BuyButtonIos").gameObject;
        bt_SuccessAgain = scene_root.FindChild("SuccessPanel/AgainButton").gameObject;
        bt_SuccessConfirm = scene_root.FindChild("SuccessPanel/ConfirmButton").gameObject;

        lb_Title = scene_root.FindChild("Animation/Title").GetComponent<UILabel>();
        lb_SinglePrice = scene_root.FindChild("Animation/Single/Price/Label").GetComponent<UILabel>();
        lb_Single = scene_root.FindChild("Animation/Single/BuyButton/Label").GetComponent<UILabel>();
        lb_More = scene_root.FindChild("Animation/More/BuyButton/Label").GetComponent<UILabel>();
        lb_SuccessName = scene_root.FindChild("SuccessPanel/Name").GetComponent<UILabel>();
        lb_SuccessTitle = scene_root.FindChild("SuccessPanel/Title/Label").GetComponent<UILabel>();
        lb_SuccessAgain = scene_root.FindChild("SuccessPanel/AgainButton/Label").GetComponent<UILabel>();
        lb_SuccessConfirm = scene_root.FindChild("SuccessPanel/ConfirmButton/Label").GetComponent<UILabel>();
        lb_MoreIos = scene_root.FindChild("Animation/More/BuyButtonIos/Label").GetComponent<UILabel>();
        lb_SingleIos = scene_root.FindChild("Animation/Single/BuyButtonIos/Label").GetComponent<UILabel>();
        lb_MorePriceIos = scene_root.FindChild("Animation/More/BuyButtonIos/Price/Label").GetComponent<UILabel>();
        lb_SinglePriceIos = scene_root.FindChild("Animation/Single/BuyButtonIos/Price/Label").GetComponent<UILabel>();
    }

    public static string UIName { get { return typeof(LotteryUI).Name; } }
}
