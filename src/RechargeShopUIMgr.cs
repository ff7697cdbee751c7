/*
 * Builds and runs the recharge shop screen. RechargeShopUI resolves its scene objects by path
 * once. Init loads the shop item prefab and the diamond config. Open shows the top status bar with
 * this screen's close callback, then a coroutine on Boot rebuilds the item grid, waits 0.1 s and
 * bounces the panel in. The value set through EnterRechargeShopType is read both by Open and by
 * the close routine, which uses it to choose the screen to restore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RechargeShopUI
{
	public Transform tf_RewardParent;
	public GameObject obj_Main,
	obj_Animation;
	public UILabel lb_Title,
	lb_Tip;

	public static string UIName
	{
		// The class name serves as the key for finding the scene root and for registering the
		// manager.
		get { return typeof(RechargeShopUI).Name; }
	}

	public RechargeShopUI()
	{
		// Every path must exist under the root; if a child is missing, Find returns null and the
		// chained member access fails here.
		Transform tFind = UISystem.Instance.FindSceneRoot(UIName);
		tf_RewardParent = tFind.FindChild("Animation/RewardParent");
		
		obj_Main = tFind.gameObject;
		obj_Animation = tFind.FindChild("Animation").gameObject;
		lb_Title = tFind.FindChild("Animation/Title").GetComponent <UILabel>();
		lb_Tip = tFind.FindChild("Animation/TipLable").GetComponent <UILabel>();
	}
}


public class RechargeShopUIMgr : BaseUIMgr 
{
	#region 成员变量
	RechargeShopUI rechargeUI;
	DiamondConfig diamondConfig;							// 钻石数表

	/// <summary>
	/// Shop item prefab, loaded in Init and instantiated once for each recharge entry by SortItems.
	/// </summary>
	private GameObject m_PrebItem;

	// 打开标记
	private EnterRechargeShop m_EnterType;
	private bool m_bAnimFinish;

	#endregion

	#region 方法

	public RechargeShopUIMgr()
	{
		UISystem.Instance.RegisterUIMgr(RechargeShopUI.UIName, this);
	}
	
	public override void Init()
	{
		rechargeUI = new RechargeShopUI();
		diamondConfig = ShopModule.Instance.diamondConfig;

		m_PrebItem = Resources.Load("UI/Item/" + AtdShopItem.Name) as GameObject;

		rechargeUI.lb_Title.text	= LanguageManager.Instance.XMLGetText("Recharge_Title");
		rechargeUI.lb_Tip.text		= LanguageManager.Instance.XMLGetText("Recharge_Talk");
	}

	public override void Open(){
		// The entry type and CloseRechargeShopUI go to the top status bar, so its close action
		// follows the same return logic.
		gFunction.ShowTopStatusUI(rechargeUI.obj_Main, m_EnterType, CloseRechargeShopUI, null);

		m_bAnimFinish = false;
		rechargeUI.obj_Animation.SetActive(false);
		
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
		// Runs in the coroutine's first step, synchronously inside StartCoroutine, so the grid is
		// rebuilt before the 0.1 s delay.
		SortItems();
		yield return new WaitForSeconds(0.1f);
		
		StartAnimation();
	}
	
	// 动画
	private void StartAnimation() {
		rechargeUI.obj_Animation.SetActive(true);

		CommonFuns.PlayTweenBounceInAnim(rechargeUI.obj_Animation, 0.4f, new Vector3(-400.0f, 0.0f, 0.0f), Vector3.zero
		                                 , new gClass.VoidDelegate(AnimationFinish));
	}
	
	// 动画完成
	private void AnimationFinish() {
		m_bAnimFinish = true;
		Boot.Instance.StopCoroutine("PlayEnterWait");
	}

	// 整理Item
	private void SortItems() {
		int childCount = rechargeUI.tf_RewardParent.childCount;
		// Children are destroyed from the last index down; DestroyImmediate removes them at once,
		// and walking backwards keeps the remaining indices valid.
		for(int i = childCount; i > 0; i--) {
			Object.DestroyImmediate(rechargeUI.tf_RewardParent.GetChild(i - 1).gameObject);
		}

		List<gClass.RechargeData> rechargeDataList	= diamondConfig.GetRechargeDataList();
		Dictionary<gClass.RechargeData, int> discountDic = diamondConfig.GetDiscountDic();
		for(int i = 0; i < rechargeDataList.Count; i++) {
			int n = 0;

			// Three items per row. The column offset is -1, 0 or 1, giving x of -185, 0 or 185;
			// each row moves 93 right and 240 down. For example, i=4 gives idX 0 and idY 1, so the
			// position is (93, -160).
			int idX = (i % 3) - 1;
			int idY = i / 3;

			n = 93;

			GameObject itemTmp		= CommonFuns.InstantiateObject(m_PrebItem, rechargeUI.tf_RewardParent);
			itemTmp.transform.localPosition		= new Vector3(185 * idX + n * idY, 80f + (- 240f) * idY, 0.0f);
			// "(Clone)" is replaced with the one-based, two-digit index, so the fifth item's name
			// ends in "05".
			itemTmp.name				= itemTmp.name.Replace("(Clone)", (i + 1).ToString("D2"));
			
			gClass.RechargeData data	= rechargeDataList[i];
			AtdShopItem itemMgr			= itemTmp.GetComponent<AtdShopItem>();
			itemMgr.SetIcon(data.type.ToString().ToLower(), data.value);
			itemMgr.SetDescription(data.type.ToString(), data.value);
			itemMgr.SetRechargePrice(data.price);
			itemMgr.SetRechargeEvent(data, gFunction.CurrencyShortageTips);
			
			// Discounts are shown only when bDeclare_Key is false; in that case discountDic must
			// contain every entry, or the indexer throws KeyNotFoundException.
			if(!GlobalConst.bDeclare_Key) {
				itemMgr.SetRechargeDiscount(data.type.ToString(), discountDic[data]);
			}
		}
	}
	
	public EnterRechargeShop EnterRechargeShopType
	{
		set { m_EnterType = value; }
	}

	// 关闭界面
	private void CloseRechargeShopUI() {
		// Close requests are ignored until the entrance tween has finished.
		if(!m_bAnimFinish) {
			return;
		}
		
		//播放按钮音效
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
		
		UISystem.Instance.DelUI(RechargeShopUI.UIName);
		
		// After this screen is removed, the screen recorded by the entry type is shown again; the
		// Vip path first tells vipUIMgr to handle its entry. Any other value deletes the top
		// status bar instead of reopening a screen.
		switch(m_EnterType) {
		case EnterRechargeShop.Vip:		// Vip界面进入
			UISystem.Instance.vipUIMgr.HandleEnterUI(true);
			UISystem.Instance.ShowUI(VipUI.UIName);
			break;
		case EnterRechargeShop.Pet:		// 宠物商店界面进入
			UISystem.Instance.ShowUI(PetUI.UIName);							// 恢复宠物界面
			break;
		case EnterRechargeShop.PropShop:		// 动物商店界面进入
			UISystem.Instance.ShowUI(PropShopUI.UIName);					// 恢复动物界面
			break;
		case EnterRechargeShop.Intensify:		// 强化界面进入
			UISystem.Instance.ShowUI(IntensifyUI.UIName);					// 恢复培养界面
			break;
		case EnterRechargeShop.CharaterSelect:	// 角色选择界面进入
			UISystem.Instance.ShowUI(CharacterSelectUI.UIName);		// 恢复角色选择界面
			break;
		case EnterRechargeShop.CharaterUpgrade:	// 梦想角色升级界面进入
			UISystem.Instance.ShowUI(CharacterUpgradeUI.UIName);	// 恢复梦想角色升级界面
			break;
		default:
			UISystem.Instance.DelUI(TopStatusUI.UIName);		// 删除头部菜单
			break;
		}
	}

	#endregion
}
