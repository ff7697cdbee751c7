/*
 * Builds and runs the daily sign-in reward panel. Init loads the item prefab, fills the fixed
 * labels and wires the close and confirm buttons. Open resets the animation flag, hides the
 * animated root and starts a coroutine that lays out the reward items 0.1 s later. On first open,
 * loginRewardConfig is created with SortItems passed to its constructor; later opens call
 * SortItems directly. Each item's click goes to ReceiveReward, which updates sign records,
 * received states, a first-time bonus and the success panel, while the Android back action
 * switches between CloseAttendance and CloseSuccessPanel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttendanceUIMgr : BaseUIMgr
{
	AttendanceUI attendanceUI;
	GameObject m_PrebItem;
	/// <summary>
	/// Maps each reward day key to the item built for it, so UpdateReceivedInfo can refresh
	/// received states without rebuilding the grid; it is cleared at every rebuild.
	/// </summary>
	Dictionary<int, AtdShopItem> showItemDic = new Dictionary<int, AtdShopItem>();

	LoginRewardConfig loginRewardConfig;

	/// <summary>
	/// False from Open until the bounce-in tween calls AnimationFinish; while false, reward clicks
	/// and both close actions return without doing anything.
	/// </summary>
	bool m_bAnimFinish;

	public AttendanceUIMgr()
	{
		// Registers this manager under AttendanceUI.UIName as soon as it is constructed.
		UISystem.Instance.RegisterUIMgr(AttendanceUI.UIName, this);
	}

	public override void Init()
	{
		attendanceUI = new AttendanceUI();

		m_PrebItem = Resources.Load("UI/Item/" + AtdShopItem.Name) as GameObject;

		attendanceUI.lb_Tip.text = LanguageManager.Instance.XMLGetText("Attendance_Tip");
		attendanceUI.lb_Title.text = LanguageManager.Instance.XMLGetText("Attendance_Title");

		attendanceUI.lb_SuccessTitle.text = LanguageManager.Instance.XMLGetText("Success_Title");
		attendanceUI.lb_SuccessConfirm.text = LanguageManager.Instance.XMLGetText("Item_Confirm");

		UIEventListener.Get(attendanceUI.bt_Close).onClick = CloseAttendance;
		UIEventListener.Get(attendanceUI.bt_SuccessConfirm).onClick = CloseSuccessPanel;
	}

	public override void Open()
	{
		DeviceManager.Instance.AndroidBackEvent = CloseAttendance;

		m_bAnimFinish = false;
		// Hidden here so StartAnimation can show it and tween it in after the items are built.
		attendanceUI.obj_Animation.SetActive(false);

		Boot.Instance.StartCoroutine(PlayEnterWait());

	}

	public override void Close()
	{
	}

	public override void Destroy()
	{
	}

	IEnumerator PlayEnterWait()
	{
		// Items are built 0.1 s after Open rather than in the same frame.
		yield return new WaitForSeconds(0.1f);

		// The config is created once and kept on this manager for every later open.
		if (loginRewardConfig == null)
		{
			loginRewardConfig = new LoginRewardConfig(SortItems);
		}
		else
		{
			SortItems();
		}
	}

	#region 奖励

	void StartAnimation()
	{
		attendanceUI.obj_Animation.SetActive(true);

		// Moves from x = -400 to x = 0 at a fixed y = 50 over 0.4 s, then calls AnimationFinish.
		CommonFuns.PlayTweenBounceInAnim(attendanceUI.obj_Animation, 0.4f, new Vector3(-400f, 50f, 0f), new Vector3(0f, 50f, 0f),
		AnimationFinish);
	}

	void AnimationFinish()
	{
		m_bAnimFinish = true;
		Boot.Instance.StopCoroutine("PlayEnterWait");
	}

	/// <summary>
	/// 创建签到奖励
	/// </summary>
	void SortItems()
	{
		// Rebuilds the whole grid each time. Existing children are destroyed from the last index
		// down, because DestroyImmediate removes each child at once and counting upward would
		// shift the indexes still to be visited.
		if (showItemDic.Count != 0)
			showItemDic.Clear();

		int iCount = attendanceUI.tf_RewardParent.childCount;
		for (int i = iCount; i > 0; i--)
		{
			Object.DestroyImmediate(attendanceUI.tf_RewardParent.GetChild(i - 1).gameObject);
		}

		int index = 0;
		int attendanceDay = loginRewardConfig.GetSignRecord.count;

		var reawrd = loginRewardConfig.GetDailyDic;
		foreach (var day in reawrd.Keys)
		{
			// Lays items out three per row. For example, index 4 gives x = 1 and y = 1, so the
			// local position is (0, -100), while index 0 sits at (-180, 100).
			int x = index % 3;
			int y = index / 3;

			GameObject obj = CommonFuns.InstantiateObject(m_PrebItem, attendanceUI.tf_RewardParent);
			obj.transform.localScale = new Vector3(0.9f, 0.9f, 1);
			obj.transform.localPosition = new Vector3(-180 + 180 * x, 100 - 200 * y, 0f);
			// Replaces the "(Clone)" suffix with a two-digit ordinal, so the third item's name
			// ends in 03.
			obj.name = obj.name.Replace("(Clone)", (index + 1).ToString("D2"));
			
			AtdShopItem item = obj.GetComponent<AtdShopItem>();


			// SetIcon and SetDescription are called once per reward entry of the day; the icon
			// gets the lower-cased key and the description gets the raw key.
			foreach (var reward in reawrd[day].rewardItem.Keys)
			{
				item.SetIcon(reward.ToLower(), reawrd[day].rewardItem[reward].num);
				item.SetDescription(reward, reawrd[day].rewardItem[reward].num);
			}
			item.SetAttendanceDay(day);
			// A day counts as received when its key is at or below the sign-in count. With a count
			// of 3, days 1 to 3 show as received and day 4 does not.
			item.SetAttendanceReceived(day <= attendanceDay);
			item.SetAttendanceEvent(day, ReceiveReward);
			showItemDic.Add(day, item);

			index++;
		}

		StartAnimation();
	}

	/// <summary>
	/// Claims only when the animation is done, today is not already claimed per PlayerModule, every
	/// earlier day is received and this day is not. It then bumps the sign count, stamps both
	/// records with the current time and writes them back before refreshing the view.
	/// </summary>
	void ReceiveReward(int daily)
	{
		if (!m_bAnimFinish)
			return;

		if (PlayerModule.Instance.GetAttendanceToday())
			return;

		if (IsContinueToReceive(daily) == false)
			return;

		ReceiveRecord receiveRecord = loginRewardConfig.GetReceiveRecord(daily);
		if (receiveRecord.isReceived)
			return;

		SignRecord newRecord = loginRewardConfig.GetSignRecord;
		newRecord.count += 1;
		newRecord.updateTime = System.DateTime.Now.ToString();
		receiveRecord.isReceived = true;
		receiveRecord.updateTime = System.DateTime.Now.ToString();
		loginRewardConfig.UpdateSignRecord(newRecord);
		loginRewardConfig.UpdateReceiveRecord(daily, receiveRecord);

		//活动外需要更新下数据以备外联
		loginRewardConfig.AddDailyInfo(daily);

		//更新领取状态
		PlayerModule.Instance.SetAttendanceTime(System.DateTime.Now);
		UpdateReceivedInfo();

		//添加领取挑战券赠送
		FirstAddReward();

		//弹出成功的展示框
		ShowSuccessPanel(daily);
	}

	/// <summary>
	/// Reapplies the same day &lt;= count rule as SortItems to the existing items after a claim.
	/// </summary>
	void UpdateReceivedInfo()
	{
		int attendanceDay = loginRewardConfig.GetSignRecord.count;

		foreach (var day in showItemDic.Keys)
		{
			showItemDic[day].SetAttendanceReceived(day <= attendanceDay);
		}
	}

	/// <summary>
	/// Acts only while IsFirstAttendance is set. It sets the free count to 2, clears the flag and
	/// shows the bonus label; the tween's finish callback hides its object again.
	/// </summary>
	void FirstAddReward()
	{
		if (PlayerModule.Instance.IsFirstAttendance)
		{
			PlayerModule.Instance.SetFreeReveiveCount(2);

			PlayerModule.Instance.IsFirstAttendance = false;
			attendanceUI.lb_FirstAddReward.text = LanguageManager.Instance.XMLGetText("Attendance_First_Add_Reward");
			attendanceUI.lb_FirstAddReward.gameObject.SetActive(true);
			attendanceUI.ta_FirstAddReward.SetOnFinished(
				new EventDelegate(() => attendanceUI.ta_FirstAddReward.gameObject.SetActive(false)));
		}
	}

	/// <summary>
	/// Checks days 1 up to daily - 1. For daily = 1 the loop does not run and the result is true,
	/// so day 1 needs no earlier claim.
	/// </summary>
	bool IsContinueToReceive(int daily)
	{
		//判断是否可以连续签到
		for (int i = 1; i < daily; i++)
		{
			ReceiveRecord receiveRecord = loginRewardConfig.GetReceiveRecord(i);
			if (receiveRecord.isReceived == false)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Fills the panel from the first reward entry of the day only, then shows it and points the
	/// Android back action at CloseSuccessPanel.
	/// </summary>
	void ShowSuccessPanel(int daily)
	{
		//现在只奖励1种物品，以后可能会奖励多种
		var rewardItem = loginRewardConfig.GetDailyDic[daily].rewardItem;
		foreach (var rewardName in rewardItem.Keys)
		{
			string iconName = "icon_" + rewardName.ToLower();

			// Gold and Diamond keys take an extra "_01" suffix, so Gold becomes icon_gold_01; any
			// other key gives icon_ plus its lower-cased name.
			if (rewardName.Equals(CurrencyType.Gold.ToString()) || rewardName.Equals(CurrencyType.Diamond.ToString()))
			{
				iconName += "_01";
			}

			attendanceUI.sp_SuccessPrizeIcon.spriteName = iconName;
			attendanceUI.sp_SuccessPrizeIcon.MakePixelPerfect();

			attendanceUI.lb_SuccessPrizeName.text = RewardTools.GetSingleRewardName(rewardName);
			attendanceUI.lb_SuccessPrizeNum.text = "x" + rewardItem[rewardName].num;

			break;
		}
		attendanceUI.obj_SuccessPanel.SetActive(true);
		DeviceManager.Instance.AndroidBackEvent = CloseSuccessPanel;
	}

	/// <summary>
	/// Parameterless form used as the Android back action; it forwards a null button to the click
	/// handler.
	/// </summary>
	void CloseAttendance()
	{
		CloseAttendance(default(GameObject));
	}

	void CloseAttendance(GameObject btn)
	{
		if (!m_bAnimFinish)
			return;

		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false,0f);
		UISystem.Instance.DelUI(AttendanceUI.UIName);

		TutorialManager.Instance.MenuTutorial();
		UISystem.Instance.menuUIMgr.SetAndroidBack();
		// isEnterGame limits the ConnectForAdBox call to the first close that finds it false.
		if (!PlayerModule.Instance.isEnterGame)
		{
			AdBoxModule.Instance.ConnectForAdBox();
			PlayerModule.Instance.isEnterGame = true;
		}
	}

	void CloseSuccessPanel()
	{
		CloseSuccessPanel(default(GameObject));
	}

	void CloseSuccessPanel(GameObject btn)
	{
		if (!m_bAnimFinish)
			return;

		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false,0f);
		attendanceUI.obj_SuccessPanel.SetActive(false);
		// Restores the back action to CloseAttendance, undoing the switch made in
		// ShowSuccessPanel.
		DeviceManager.Instance.AndroidBackEvent = CloseAttendance;
	}
	#endregion
}
