/*
 * Collects the attendance popup's UI references, looked up by path under the scene root that the
 * UI system returns for this class's name. It only resolves references and sets no text or
 * behaviour. Each lookup is used at once, so a renamed or missing child throws when the object is
 * built.
 */
using UnityEngine;

public class AttendanceUI
{
	public static string UIName { get { return typeof(AttendanceUI).Name; } }

	public Transform tf_RewardParent;

	public GameObject obj_Animation;
	public GameObject obj_SuccessPanel;
	
	public GameObject bt_Close;
	public GameObject bt_SuccessConfirm;

	public UISprite sp_SuccessPrizeIcon;

	public UILabel lb_Title;
	public UILabel lb_Tip;
	public UILabel lb_SuccessTitle;
	public UILabel lb_FirstAddReward;
	public UILabel lb_SuccessPrizeNum;
	public UILabel lb_SuccessPrizeName;
	public UILabel lb_SuccessConfirm;

	public TweenAlpha ta_FirstAddReward;

	public AttendanceUI()
	{
		Transform tf_Root = UISystem.Instance.FindSceneRoot(UIName);
		// Unlike the other containers, this one is stored as a Transform rather than a GameObject.
		tf_RewardParent = tf_Root.FindChild("Animation/RewardParent");

		// Panel
		obj_Animation = tf_Root.FindChild("Animation").gameObject;
		obj_SuccessPanel = tf_Root.FindChild("SuccessPanel").gameObject;

		// Button
		bt_Close = tf_Root.FindChild("Animation/CloseButton").gameObject;
		bt_SuccessConfirm = tf_Root.FindChild("SuccessPanel/ConfirmButton").gameObject;

		sp_SuccessPrizeIcon = tf_Root.FindChild("SuccessPanel/PrizeInfo/Icon").GetComponent<UISprite>();
		
		lb_Title = tf_Root.FindChild("Animation/Title").GetComponent<UILabel>();
		lb_Tip = tf_Root.FindChild("Animation/TipLable").GetComponent<UILabel>();
		lb_SuccessTitle = tf_Root.FindChild("SuccessPanel/Title/Label").GetComponent<UILabel>();
		// Both this label and ta_FirstAddReward below come from the same FirstAddReward child, so
		// the text and its alpha tween act on one object.
		lb_FirstAddReward = tf_Root.FindChild("SuccessPanel/FirstAddReward").GetComponent<UILabel>();
		lb_SuccessPrizeNum = tf_Root.FindChild("SuccessPanel/PrizeInfo/Label").GetComponent<UILabel>();
		lb_SuccessPrizeName = tf_Root.FindChild("SuccessPanel/PrizeInfo/Name").GetComponent<UILabel>();
		lb_SuccessConfirm = tf_Root.FindChild("SuccessPanel/ConfirmButton/Label").GetComponent<UILabel>();
		ta_FirstAddReward = tf_Root.FindChild("SuccessPanel/FirstAddReward").GetComponent<TweenAlpha>();
	}
}
