/*
 * Holds references to the ad box scene's UI elements, looked up once by path under the root that
 * the UI system returns for this class's name. The manager creates one instance in its Init and
 * then reads and writes these fields directly. Each FindChild result is used at once, so a renamed
 * or missing child throws while the object is built.
 */
using UnityEngine;
using static gClass;

public class AdBoxUI
{
	/// <summary>
	/// The class name is the key used here to find the scene root. The manager uses the same key to
	/// register itself and to delete the UI.
	/// </summary>
	public static string UIName { get { return typeof(AdBoxUI).Name; } }

	public GameObject obj_Animation;
	public GameObject obj_Success;

	public GameObject bt_Confirm;
	public GameObject bt_Cancel;
	public GameObject bt_SuccessConfirm;

	public UIPanel pl_Main;
	public UITexture tex_Info;
	public UISprite sp_RewardIcon;

	public UILabel lb_Title;
	public UILabel lb_Confirm;
	public UILabel lb_Cancel;
	public UILabel lb_SuccessConfirm;
	public UILabel lb_RewardNum;
	public UILabel lb_RewardName;
	public UILabel lb_Desc;

	public AdBoxUI()
	{
		Transform tf_Root = UISystem.Instance.FindSceneRoot(UIName);

		// Panel
		obj_Animation = tf_Root.FindChild("Animation").gameObject;
		obj_Success = tf_Root.FindChild("SuccessPanel").gameObject;

		// Button
		bt_Confirm = tf_Root.FindChild("Animation/ButtonConfirm").gameObject;
		bt_Cancel = tf_Root.FindChild("Animation/ButtonCancel").gameObject;
		bt_SuccessConfirm = tf_Root.FindChild("SuccessPanel/ButtonConfirm").gameObject;

		// The panel comes from the root itself rather than from a child path.
		pl_Main = tf_Root.GetComponent<UIPanel>();
		tex_Info = tf_Root.FindChild("Animation/TextureInfo").GetComponent<UITexture>();
		sp_RewardIcon = tf_Root.FindChild("SuccessPanel/Reward/Icon").GetComponent<UISprite>();
		
		lb_Desc = tf_Root.FindChild("Animation/Desciption").GetComponent<UILabel>();
		lb_Title = tf_Root.FindChild("Animation/Title/Label").GetComponent<UILabel>();
		lb_Confirm = tf_Root.FindChild("Animation/ButtonConfirm/Label").GetComponent<UILabel>();
		lb_Cancel = tf_Root.FindChild("Animation/ButtonCancel/Label").GetComponent<UILabel>();
		lb_SuccessConfirm = tf_Root.FindChild("SuccessPanel/ButtonConfirm/Label").GetComponent<UILabel>();
		lb_RewardNum = tf_Root.FindChild("SuccessPanel/Reward/Num").GetComponent<UILabel>();
		lb_RewardName = tf_Root.FindChild("SuccessPanel/Reward/Name").GetComponent<UILabel>();
	}
}
