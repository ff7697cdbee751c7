/*
 * Runs the upgrade screen. Each Open shows the shared top status bar and rebuilds a scroll list
 * with one row for the player character, one for the pet if owned and one per active item type.
 * Each row's upgrade button calls UpPlay, UpPet or UpProps. These either upgrade at once from
 * fragments or currency, or route to a paid message-box purchase or a recharge tip. UpProps stores
 * the chosen item and its fragment counts in fields that UpdateProps later reads, so UpProps must
 * run first. Closing reopens the level-select screen only for a LevelCondition entry, then resets
 * enterState.
 */
using UnityEngine;
using System.Collections.Generic;
using static gClass;

public class IntensifyUIMgr : BaseUIMgr
{
	/// <summary>
	/// Callers set this before opening to record where the screen was entered from; only
	/// LevelCondition changes what closing does.
	/// </summary>
	public enum EnterState
	{
		eNormal						= 0,					//菜单进入强化
		LevelCondition				= 1,					//关卡信息界面
		GameLevelSuccess			= 2,					//关卡成功界面
		GameLevelFail				= 3,					//关卡失败界面
	}
	public IntensifyUI intensifyUI;
	private GameObject intensifyItemPreb;
	/// <summary>
	/// currentPropsFragment, needPropsFragment, item and currentActiveType are written by UpProps
	/// and read by UpdateProps, so UpdateProps gives meaningful results only after UpProps has
	/// picked an item.
	/// </summary>
	private int currentPropsFragment;
	private int needPropsFragment;
	private ActiveItem item;
	private ActiveItemType currentActiveType;
	public IntensifyUIMgr.EnterState enterState = IntensifyUIMgr.EnterState.eNormal;

	public IntensifyUIMgr()
	{
		UISystem.Instance.RegisterUIMgr(IntensifyUI.UIName, this);
	}

	public override void Init()
	{
		intensifyUI = new IntensifyUI();
		// Loaded once here and instantiated for every row of the list.
		intensifyItemPreb = Resources.Load("UI/Item/IntensifyItem") as GameObject;
	}
	public override void Open ()
	{
		gFunction.ShowTopStatusUI(intensifyUI.mainRoot,
		                          EnterRechargeShop.Intensify,
		                          CloseIntensifyUI,
		                          ToRechargeShopEvent);

		// Rebuilt on every open, so the rows show current levels.
		SetActivePropsItem();
	}
	//设置所有item
	public void SetActivePropsItem()
	{
		// DestroyImmediate detaches each child at once, so walking from the last index down keeps
		// every remaining index valid.
		var tempL = intensifyUI.propsParent.childCount;
		for(int i = tempL; i > 0; i--)
		{
			GameObject.DestroyImmediate(intensifyUI.propsParent.GetChild(i -1).gameObject); 
		}

		// itemCount sets each row's position and name. The formula y = 140 - itemCount * 150 gives
		// 140, -10 and -160 for the first three rows, and the suffix turns IntensifyItem(Clone)
		// into IntensifyItem01, 02, 03.
		int itemCount = 0;
		//玩家信息
		var intensifyItemObj = CommonFuns.InstantiateObject(intensifyItemPreb, intensifyUI.propsParent);
		intensifyItemObj.transform.localPosition = new Vector3(0, 140 - itemCount * 150, 0);
		intensifyItemObj.transform.localScale = Vector3.one;
		intensifyItemObj.name = intensifyItemObj.name.Replace("(Clone)", (itemCount + 1).ToString("D2"));
		//Up界面
		IntensifyItem item;
		item = intensifyItemObj.GetComponent<IntensifyItem>(); 
		item.SetIcon(TeamManager.Instance.Character.id);
		// The name depends on the language code; for any code outside these five, SetName is not
		// called and the row's name is left unset.
		if(LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
		{
			item.SetName(TeamManager.Instance.Character.physicalName_chij); 
		}
		else if(LanguageManager.Instance.GetLanguage().Equals("CHIF"))
		{
			item.SetName(TeamManager.Instance.Character.physicalName_chif); 
		}
		else if(LanguageManager.Instance.GetLanguage().Equals("ENG"))
		{
			item.SetName(TeamManager.Instance.Character.physicalName_eng); 
		}
		else if(LanguageManager.Instance.GetLanguage().Equals("JAP"))
		{
			item.SetName(TeamManager.Instance.Character.physicalName_jap); 
		}
		else if(LanguageManager.Instance.GetLanguage().Equals("KOR"))
		{
			item.SetName(TeamManager.Instance.Character.physicalName_kor); 
		}

		// The current level comes from CharacterModule's current character, while the max level is
		// looked up for PlayerModule's character.
		item.SetLevel(CharacterModule.Instance.GetCurrentCharacter().level, 
		              CharacterModule.Instance.FindCharacterMaxLevel(PlayerModule.Instance.GetCharacter()));
		item.SetUpgradeListener(UpPlay);
		item.id = TeamManager.Instance.Character.id;
		itemCount++;
		//检查宠物
		if(PetModule.Instance.HasPet(TeamManager.Instance.Pet.id))
		{
			var petIntensifyItemObj = CommonFuns.InstantiateObject(intensifyItemPreb, intensifyUI.propsParent);
			petIntensifyItemObj.transform.localPosition = new Vector3(0, 140 - itemCount * 150, 0);
			petIntensifyItemObj.transform.localScale = Vector3.one;
			petIntensifyItemObj.name = petIntensifyItemObj.name.Replace("(Clone)", (itemCount + 1).ToString("D2"));
			//Up界面
			IntensifyItem petItem;
			petItem = petIntensifyItemObj.GetComponent<IntensifyItem>(); 
			petItem.SetIcon(TeamManager.Instance.Pet.id);
			petItem.SetName(TeamManager.Instance.Pet.physicalName);
			petItem.SetLevel(PetModule.Instance.GetPetById(TeamManager.Instance.Pet.id).level, 
			                 PetModule.Instance.petConfig.FindPetMaxLevel(TeamManager.Instance.Pet.id));
			petItem.SetUpgradeListener(UpPet);
			petItem.id = TeamManager.Instance.Pet.id;
			itemCount++;
		}

		//获取所有道具
		Dictionary<ActiveItemType, ActiveItemData> kv = ActiveItemModule.Instance.ItemDataDic;
		// Adds one row per key of ItemDataDic, in dictionary enumeration order. The row id is the
		// item type cast to int, the same value UpProps casts back to a type.
		foreach (var typ in kv.Keys) 
		{
			var obj = CommonFuns.InstantiateObject(intensifyItemPreb, intensifyUI.propsParent);
			obj.transform.localPosition = new Vector3(0, 140 - itemCount * 150, 0);
			obj.transform.localScale = Vector3.one;
			obj.name = obj.name.Replace("(Clone)", (itemCount + 1).ToString("D2"));
			ActiveItem activeItem = ActiveItemModule.Instance.GetActiveItem(typ);
			int crtLevel = ActiveItemModule.Instance.GetCurrentLevel(typ);
			int maxLevel = ActiveItemModule.Instance.GetMaxLevel(typ);

			IntensifyItem ins;
			ins = obj.GetComponent<IntensifyItem>(); 
			ins.SetIcon((int)typ);
			if(LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
			{
				ins.SetName(activeItem.name_chij); 
			}
			else if(LanguageManager.Instance.GetLanguage().Equals("CHIF"))
			{
				ins.SetName(activeItem.name_chif); 
			}
			else if(LanguageManager.Instance.GetLanguage().Equals("ENG"))
			{
				ins.SetName(activeItem.name_eng); 
			}
			else if(LanguageManager.Instance.GetLanguage().Equals("JAP"))
			{
				ins.SetName(activeItem.name_jap); 
			}
			else if(LanguageManager.Instance.GetLanguage().Equals("KOR"))
			{
				ins.SetName(activeItem.name_kor); 
			}

			ins.SetLevel(crtLevel, maxLevel);
			ins.SetUpgradeListener(UpProps);
			ins.id = (int)typ;
			itemCount++;
		}
	}
	//升级角色
	public void UpPlay(int index)
	{
		Character craCrt = CharacterModule.Instance.GetCurrentCharacter();
		// to1 is the number of levels still available; at max level it is 0 and the click does
		// nothing.
		int to1 = CharacterModule.Instance.FindCharacterMaxLevel(craCrt.id) - craCrt.level;
		if(to1 > 0)
		{
			// The cost is read from the next level's data, but the fragment kind held is taken
			// from level 1's upgrade currency, converted to an int fragment id.
			int upPriceNum = CharacterModule.Instance.GetCharacterDataByLevel(craCrt.id, craCrt.level + 1).upgradeExpense.amount;
			int haveNum = FragmentModule.GetInstance().GetFragmentData(System.Convert.ToInt32(CharacterModule.Instance.GetCharacterDataByLevel(craCrt.id, 1).upgradeExpense.currency)).currentNum;
			//如果碎片不足
			if(haveNum < upPriceNum)
			{
				//礼包购买_Key
				if(!GlobalConst.PayKeyFlag)
				{
					UISystem.Instance.ShowUI(MsgBoxUI.UIName);
					UISystem.Instance.msgBoxUIMgr.SetDialogInfo("是否花费¥5进行此次升级？", null, null);
					UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.IntensifyPlayer, craCrt.id, 5);
					UISystem.Instance.msgBoxUIMgr.SetCharLevel(craCrt.level + 1);
				}
				else
				{
					UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.IntensifyPlayer, craCrt.id, 5);
					UISystem.Instance.msgBoxUIMgr.OnConfirmDialog(null);
					UISystem.Instance.msgBoxUIMgr.SetCharLevel(craCrt.level + 1);
				}
			}
			else
			{//如果碎片够，立刻升级
				// With enough fragments the upgrade happens directly, then AddAchievementCount and
				// UpdateGiftOne run with the new level, level + 1.
				CharacterModule.Instance.CharacterUpgrade(craCrt.id, false, haveNum, upPriceNum);
				UISystem.Instance.characterUpgradeUIMgr.AddAchievementCount(craCrt.id);
				UISystem.Instance.characterUpgradeUIMgr.UpdateGiftOne(craCrt.id, craCrt.level + 1);	
			}
		}
	}
	//升级宠物
	private void UpPet(int index)
	{
		PetData petData = TeamManager.Instance.Pet;
		// Remaining pet levels are petUIMgr's max level minus PetModule's current level; at max
		// the click does nothing.
		int to2 = UISystem.Instance.petUIMgr.FindCharacterMaxLevel(petData.id) - PetModule.Instance.GetPetById(TeamManager.Instance.Pet.id).level;
		if(to2 > 0)
		{
			// The cost type and amount come from the pet's next-level data. Currency is deducted
			// before UpgradePetById raises the level, so the level + 1 lookups still point at the
			// target level.
			if(UISystem.Instance.petUIMgr.IsCurrencyEnough((CurrencyType)PetModule.Instance.petConfig.GetPetDataByLevel(petData.id, 
			                                                                                                          (PetModule.Instance.GetPetById(TeamManager.Instance.Pet.id).level + 1)).upgradeCostType, 
			                                               PetModule.Instance.petConfig.GetPetDataByLevel(petData.id, (PetModule.Instance.GetPetById(TeamManager.Instance.Pet.id).level + 1)).upgradeCost))
			{
				ReduceCurrency((CurrencyType)PetModule.Instance.petConfig.GetPetDataByLevel(petData.id, 
				                                                                            (PetModule.Instance.GetPetById(TeamManager.Instance.Pet.id).level + 1)).upgradeCostType, 
				               PetModule.Instance.petConfig.GetPetDataByLevel(petData.id, (PetModule.Instance.GetPetById(TeamManager.Instance.Pet.id).level + 1)).upgradeCost);
				PetModule.Instance.UpgradePetById(petData.id);
				// Pet ids 20001, 20002 and 20003 each increment their own pet achievement; other
				// ids increment none.
				if(petData.id == 20001)
				{
					AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_coco,1);
				}
				if(petData.id == 20002)
				{
					AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_ham,1);
				}
				if(petData.id == 20003)
				{
					AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_xiaolu,1);
				}
			}
			else
			{
				PetData shopPetData = PetModule.Instance.petConfig.GetPetDataByLevel(petData.id, 
				                                                                     (PetModule.Instance.GetPetById(TeamManager.Instance.Pet.id).level + 1));
				// When the player cannot afford it, a recharge tip is picked by the shortfall,
				// cost minus balance. For gold, up to 10000 passes 5 to GetRechargeData and more
				// passes 15. For diamonds, up to 70 passes 6, 71 to 140 passes 10 and above passes
				// 29. For example, a cost of 200 diamonds with 100 held leaves a shortfall of 100,
				// so 10. Other cost types show no tip.
				if(shopPetData.upgradeCostType==PetCostType.gold)
				{
					if(shopPetData.upgradeCost - PlayerModule.Instance.GetGold() <= 10000)
					{
						RechargeData rechargeData = ShopModule.Instance.diamondConfig.GetRechargeData( CurrencyType.Gold,5);
						gFunction.CurrencyShortageTips(rechargeData);
					}
					else if(shopPetData.upgradeCost - PlayerModule.Instance.GetGold() > 10000)
					{
						RechargeData rechargeData = ShopModule.Instance.diamondConfig.GetRechargeData( CurrencyType.Gold,15);
						gFunction.CurrencyShortageTips(rechargeData);
					}
				}
				else if(shopPetData.upgradeCostType==PetCostType.diamond)
				{
					if(shopPetData.upgradeCost - PlayerModule.Instance.GetDiamond() <= 70)
					{
						RechargeData rechargeData = ShopModule.Instance.diamondConfig.GetRechargeData( CurrencyType.Diamond,6);
						gFunction.CurrencyShortageTips(rechargeData);
					}
					else if(shopPetData.upgradeCost - PlayerModule.Instance.GetDiamond() > 70
					        &&
					        shopPetData.upgradeCost - PlayerModule.Instance.GetDiamond() <= 140)
					{
						RechargeData rechargeData = ShopModule.Instance.diamondConfig.GetRechargeData( CurrencyType.Diamond,10);
						gFunction.CurrencyShortageTips(rechargeData);
					}
					else if(shopPetData.upgradeCost - PlayerModule.Instance.GetDiamond() > 140)
					{
						RechargeData rechargeData = ShopModule.Instance.diamondConfig.GetRechargeData( CurrencyType.Diamond,29);
						gFunction.CurrencyShortageTips(rechargeData);
					}
				}
			}
		}
	}

	//升级道具
	private void UpProps(int index)
	{
		// The index is the int item type stored as the row id.
		currentActiveType = (ActiveItemType)index;
		item = ActiveItemModule.Instance.GetActiveItem (currentActiveType);

		currentPropsFragment = ActiveItemModule.Instance.GetCurrentFragment (currentActiveType);
		needPropsFragment = ActiveItemModule.Instance.GetMaxFragment (currentActiveType);

		if(currentPropsFragment < needPropsFragment
		   || currentPropsFragment < needPropsFragment)
		{
			// Follows the same paid path as UpPlay, keyed by the item type.
			if(!GlobalConst.PayKeyFlag)
			{
				UISystem.Instance.ShowUI(MsgBoxUI.UIName);
				UISystem.Instance.msgBoxUIMgr.SetDialogInfo("是否花费¥5进行此次升级？", null, null);
				UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.IntensifyProps, (int)item.itemType, 5);
			}
			else
			{
				UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.IntensifyProps, (int)item.itemType, 5);
				UISystem.Instance.msgBoxUIMgr.OnConfirmDialog(null);
			}
		}
		else
		{
			// With enough fragments the upgrade runs now, using the fields just set.
			UpdateProps();
		}
	}
	public void UpdateProps()
	{
		// UpgradeActiveItem receives false when the stored fragments cover the need, and true
		// otherwise.
		if(currentPropsFragment >= needPropsFragment)
		{
			ActiveItemModule.Instance.UpgradeActiveItem(currentActiveType,false);   
		}
		else
		{
			ActiveItemModule.Instance.UpgradeActiveItem(currentActiveType,true);   
		}

		// After the upgrade, the item's achievement is updated and its price is deducted in its
		// own currency type.
		AchievementModlue.GetInstance().UpdatePropAchievement(item.itemType);
		ReduceCurrency(item.currencyType, item.price);
	}
	public void ReduceCurrency(CurrencyType type, int num)
	{
		// Deducts only when the balance covers num, and only for Gold or Diamond; any other type
		// or a short balance changes nothing and reports nothing.
		switch (type) 
		{
		case CurrencyType.Gold:
			if (PlayerModule.Instance.GetGold() >= num)
			{
				PlayerModule.Instance.HandleGold(-num, true);
			}
			break;
		case CurrencyType.Diamond:
			if (PlayerModule.Instance.GetDiamond() >= num)
			{
				PlayerModule.Instance.HandleDiamond(-num, true);
			}
			break;
		}
	}
	//重置列表界面
	public void ResetScrollView()
	{
		intensifyUI.scrollView.ResetPosition();
	}
	//更新玩家等级，新手教程时，强制更新
	public void GuideUpdatePlayer()
	{
		// Forces an upgrade with zero fragment counts, then rebuilds the list so the player row
		// shows the new level.
		CharacterModule.Instance.CharacterUpgrade(TeamManager.Instance.Character.id, true, 0, 0);
		UISystem.Instance.characterUpgradeUIMgr.AddAchievementCount(TeamManager.Instance.Character.id);
		SetActivePropsItem();
	}
	public GameObject GetTutorialUpBtnObj()
	{
		// Relies on the naming in SetActivePropsItem: the player row is always created first, so
		// its suffix is 01.
		return intensifyUI.propsParent.FindChild(intensifyItemPreb.name + "01").FindChild("UpBtn").gameObject;
	}

	private void ToRechargeShopEvent()
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);
		
		// Closes this screen rather than deleting it, then shows the recharge shop.
		UISystem.Instance.CloseUI(IntensifyUI.UIName);
		UISystem.Instance.ShowUI(RechargeShopUI.UIName);
	}

	/// <summary>
	/// 关闭
	/// </summary>
	public void CloseIntensifyUI()
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);

		// Only a LevelCondition entry returns anywhere: the level-select screen is shown, its
		// condition panel is reactivated and back handling is handed to it. The success and fail
		// branches do nothing.
		if(enterState == EnterState.LevelCondition)     //进入
		{
			UISystem.Instance.ShowUI(SelectLevelUI.UIName);
			UISystem.Instance.levelConditionUIMgr.GetLevelCondition().SetActive(true);
			UISystem.Instance.levelConditionUIMgr.SetAndroidBack();
		}
		if(enterState == EnterState.GameLevelSuccess)   //进入成功界面
		{

		}
		if(enterState == EnterState.GameLevelFail)		//进入失败界面
		{

		}
		//删除通用状态界面
		UISystem.Instance.DelUI(TopStatusUI.UIName);
		UISystem.Instance.DelUI(IntensifyUI.UIName);
		enterState = EnterState.eNormal;
	}
}
