/*
 * Runs a popup that upgrades one active item using fragments. SetItemType must come after Init has
 * built propUpgradeUI: it reads the item, its maximum level and its fragment counts from
 * ActiveItemModule, then fills the labels, icon and progress bar. Open hides the animated root,
 * waits 0.1 s in a coroutine hosted on Boot, then bounces the root in. Until that tween's finish
 * callback sets m_bAnimFinish, both button handlers ignore clicks. The upgrade button either
 * upgrades the item through the module and redraws the panel, or passes a fragment purchase to the
 * message box manager.
 */
using UnityEngine;
using System.Collections;

public class PropUpgradeUIMgr : BaseUIMgr {

	#region 成员变量
	/// <summary>
	/// View wrapper created in Init; it is null before then, so every refresh and animation method
	/// depends on Init having run.
	/// </summary>
	PropUpgradeUI propUpgradeUI;

	// 道具类型
	private ActiveItemType m_ActiveItemType;
	// 道具
	private ActiveItem m_ActiveItem;
	// 道具最大级别
	private int m_MaxLevel;
	// 此道具当前级别需要碎片
	private int m_NeedFragment;
	// 此道具碎片数
	private int m_CurrentFragment;
	
	// 动画
	private bool m_bAnimFinish;

	#endregion

	#region 方法

	public PropUpgradeUIMgr()
	{
		// Registration happens in the constructor, before Init, under the view's UIName, so
		// UISystem can reach this manager by that key.
		UISystem.Instance.RegisterUIMgr(PropUpgradeUI.UIName, this);
	}

	public override void Init(){
		propUpgradeUI = new PropUpgradeUI();

		LanguageManager _Lang = LanguageManager.Instance;
		// Static captions are looked up once by language key here; the item-specific text is
		// written later by RefreshItemInfo.
		propUpgradeUI.lb_Title.text = _Lang.XMLGetText("Prop_Upgrade_Tile");
		propUpgradeUI.lb_Upgrade.text = _Lang.XMLGetText("Item_Level_Up");
		propUpgradeUI.lb_NextEffectTitle.text = _Lang.XMLGetText("Prop_Upgrade_Next");
		propUpgradeUI.lb_MaxLevel.text = _Lang.XMLGetText("Item_Max_Level");
		
		// Handlers are assigned with "=", so a repeated Init replaces them rather than adding a
		// second handler to each button.
		UIEventListener.Get (propUpgradeUI.bt_Close).onClick = ClosePropUpgradeUI;
		UIEventListener.Get (propUpgradeUI.bt_Upgrade).onClick = UpgradeButtonClicked;
	}

	public override void Open(){
		// Resetting the gate and hiding the root before the delayed entrance keeps the panel from
		// showing in its final place or taking clicks before the tween starts.
		m_bAnimFinish = false;
		propUpgradeUI.obj_Animation.SetActive(false);
		
		// This manager is not a MonoBehaviour, so the coroutine is hosted on Boot's instance.
		Boot.Instance.StartCoroutine(PlayEnterWait());
	}
	
	public override void Close(){

	}

	public override void Destroy(){
		
	}
	
	/// <summary>
	/// 弹窗开启等待
	/// </summary>
	IEnumerator PlayEnterWait() {
		yield return new WaitForSeconds(0.1f);

		StartAnimation();
	}

	// 动画
	private void StartAnimation() {
		propUpgradeUI.obj_Animation.SetActive(true);

		// Slides the root over 0.4 s from 400 units left of its rest position to the origin;
		// AnimationFinish runs when the tween completes.
		CommonFuns.PlayTweenBounceInAnim(propUpgradeUI.obj_Animation, 0.4f, new Vector3(-400.0f, 0.0f, 0.0f), Vector3.zero
		                                 , new gClass.VoidDelegate(AnimationFinish));
	}

	// 动画完成
	private void AnimationFinish() {
		m_bAnimFinish = true;
		Boot.Instance.StopCoroutine("PlayEnterWait");
	}

	// 关闭界面
	private void ClosePropUpgradeUI(GameObject btn)
	{
		if(!m_bAnimFinish) {
			return;
		}

		//播放按钮音效
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
		UISystem.Instance.DelUI(PropUpgradeUI.UIName);
		// After this popup is removed, the prop shop manager is told to refresh its active item
		// panel, with null as the clicked object.
		UISystem.Instance.propShopUIMgr.ActivePanelClicked(null);
	}

	// 升级按钮被单击
	private void UpgradeButtonClicked(GameObject btn)
	{
		if(!m_bAnimFinish) {
			return;
		}
		
		//播放按钮音效
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);

		// An upgrade needs the held count to reach the requirement. For example, 30 of 40 takes
		// the shortage path with price 5, while 40 of 40 upgrades.
		if(m_CurrentFragment < m_NeedFragment) {
			FragmentShortageEvent(5, 70);
		} else {
			ActiveItemModule.Instance.UpgradeActiveItem(m_ActiveItem.itemType, false);
			// UpgradeSuccess re-reads every value from the module right after this call, so the
			// redraw shows whatever state the module holds at that point.
			UpgradeSuccess();
		}
	}

	// 设置道具类型（初始化）
	public void SetItemType(ActiveItemType type) 
	{
		m_ActiveItemType 	= type;							// 道具类型
		// The maximum level is cached here only; UpdateItemFragment does not refresh it.
		m_MaxLevel 			= ActiveItemModule.Instance.GetMaxLevel(type);
		
		// This order is required: RefreshItemInfo reads m_ActiveItem and the fragment counts,
		// which UpdateItemFragment must load first.
		UpdateItemFragment();
		RefreshItemInfo();
	}

	// 更新道具碎片信息
	private void UpdateItemFragment() {
		m_ActiveItem 		= ActiveItemModule.Instance.GetActiveItem(m_ActiveItemType);
		m_NeedFragment 		= ActiveItemModule.Instance.GetMaxFragment(m_ActiveItemType);
		m_CurrentFragment 	= ActiveItemModule.Instance.GetCurrentFragment(m_ActiveItemType);
	}

	// 刷新道具信息
	private void RefreshItemInfo() {
		// Each description is a template in which "xx" becomes the item's parameter; for example,
		// parameter 3 turns "+xx%" into "+3%".
		string currentDesc 	= m_ActiveItem.description_chij.Replace("xx", m_ActiveItem.parameter.ToString());
		string nextDesc 	= string.Empty;

		// At or above the maximum level, the next-effect text repeats the current one, the
		// fragment and remaining-level widgets are hidden, and the button gives way to the
		// max-level marker.
		if(m_ActiveItem.level >= m_MaxLevel) {			// 已达做大等级
			nextDesc 									= currentDesc;
			propUpgradeUI.lb_Fragment.gameObject.SetActive(false);
			propUpgradeUI.obj_RemainLevel.SetActive(false);

			SetButtonMaxLevel();
		} else {										// 还可强化
			ActiveItem nextLevelActiveItem 				= ActiveItemModule.Instance.GetNextLevelActiveItem(m_ActiveItem.itemType);
			nextDesc 									= nextLevelActiveItem.description_chij.Replace("xx", nextLevelActiveItem.parameter.ToString());

			// The localized format gets the held count and then the required count, for example 30
			// and 40.
			propUpgradeUI.lb_Fragment.text			 	= string.Format(LanguageManager.Instance.XMLGetText("Item_Progress_Desc"), m_CurrentFragment, m_NeedFragment);
			propUpgradeUI.obj_RemainLevel.SetActive(true);
			// Shows how many levels are left; for example, maximum 5 at level 2 shows "3".
			propUpgradeUI.lb_RemainLevel.text		 	= (m_MaxLevel - m_ActiveItem.level).ToString();
		}

		propUpgradeUI.lb_CurrentDesc.text 				= currentDesc;
		propUpgradeUI.lb_NextEffectDesc.text 			= nextDesc;
		
		propUpgradeUI.lb_Name.text						= m_ActiveItem.name_chij;
		// The "@@" in the level template is replaced with the current level number.
		propUpgradeUI.lb_Level.text						= LanguageManager.Instance.XMLGetText("Prop_Upgrade_Level").Replace("@@", m_ActiveItem.level.ToString());
		
		// The icon sprite name comes from the lower-cased name of the item type enum.
		propUpgradeUI.sp_Icon.spriteName				= gFunction.GetIconSpriteName(m_ActiveItem.itemType.ToString().ToLower());
		propUpgradeUI.sp_Icon.MakePixelPerfect();

		// The held count is converted to float before dividing, so 30 of 40 gives 0.75 instead of
		// the integer result 0.
		propUpgradeUI.sd_ProgressBar.value				= System.Convert.ToSingle(m_CurrentFragment) / m_NeedFragment;
	}

	// 升级成功
	public void UpgradeSuccess() {
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_props_upgrade, false, 0);
		UISystem.Instance.topStatusUIMgr.UpdateCurrency();
		// The currency bar and achievement progress are updated before the panel redraw.
		AchievementModlue.GetInstance().UpdatePropAchievement(m_ActiveItemType);

		// The level and counts change after an upgrade, so both must be read again before
		// redrawing.
		UpdateItemFragment();
		RefreshItemInfo();
		
		PlayUpgradeAnim();
	}

	// 播动画
	private void PlayUpgradeAnim() {
		// Disabling the upgrade button's collider and UIButton keeps a second upgrade from
		// starting while the effect plays.
		UpgradeAnimSetting(true);

		// Each tween is rewound before it plays, so repeated upgrades replay the effect from the
		// start.
		propUpgradeUI.sa_UpgradeAnim.ResetToBeginning();
		propUpgradeUI.ta_LevelUp.ResetToBeginning();
		propUpgradeUI.tp_LevelUp.ResetToBeginning();
		
		propUpgradeUI.sa_UpgradeAnim.Play();
		propUpgradeUI.ta_LevelUp.PlayForward();
		propUpgradeUI.tp_LevelUp.PlayForward();
		
		// When the position tween ends, the button is re-enabled and the effect object is hidden
		// again.
		propUpgradeUI.tp_LevelUp.SetOnFinished(new EventDelegate(delegate() {
			UpgradeAnimSetting(false);
		}));
	}
	
	// 升级动画状态设置
	private void UpgradeAnimSetting(bool isPlaying) {
		propUpgradeUI.bc_Upgrade.enabled = !isPlaying;
		propUpgradeUI.ub_Upgrade.enabled = !isPlaying;
		propUpgradeUI.obj_UpgradeAnim.SetActive(isPlaying);
	}

	// 达到最大级别
	private void SetButtonMaxLevel() {
		propUpgradeUI.bt_Upgrade.SetActive(false);
		propUpgradeUI.obj_MaxLevel.SetActive(true);
	}

	/// <summary>
	/// 碎片短缺
	/// </summary>
	/// <param name="rmbPirce">Rmb pirce.</param>
	/// <param name="diamondNum">Diamond number.</param>
	private void FragmentShortageEvent(int rmbPirce, int diamondNum) {
		// With PayKeyFlag off, a message box shows the RMB price text, and its call type is set so
		// that confirming buys fragments for this item. With the flag on, the same call type is
		// set and confirmation is invoked at once, without showing a dialog.
		if(!GlobalConst.PayKeyFlag) {
			UISystem.Instance.ShowUI(MsgBoxUI.UIName);
			UISystem.Instance.msgBoxUIMgr.SetDialogInfo(GetFragmentShortageDesc(rmbPirce, true), null, null);
			// The item type is passed as an int along with the price, which the message box
			// manager uses when the purchase is confirmed.
			UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.BuyAllPowerFulFragmentToItemUpgrade, (int)m_ActiveItem.itemType, rmbPirce);
		} else {
			UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.BuyAllPowerFulFragmentToItemUpgrade, (int)m_ActiveItem.itemType, rmbPirce);
			UISystem.Instance.msgBoxUIMgr.OnConfirmDialog(null);
		}
	}

	/// <summary>
	/// 获取碎片不足描述
	/// </summary>
	/// <returns>The fragment shortage desc.</returns>
	/// <param name="num">Number.</param>
	/// <param name="isRmb">If set to <c>true</c> is rmb.</param>
	private string GetFragmentShortageDesc(int num, bool isRmb) {
		string desc;
		
		// isRmb chooses between the RMB and diamond templates; then "@@" becomes num, so 5
		// produces the five-unit text.
		if(isRmb) {
			desc = LanguageManager.Instance.XMLGetText("Prop_Upgrade_Rmb");
		} else {
			desc = LanguageManager.Instance.XMLGetText("Prop_Upgrade_Diamond");
		}
		
		desc = desc.Replace("@@", num.ToString());
		
		return desc;
	}

	#endregion
}
