/*
 * Runs the endless-mode result screen. SetResultInfo stores the rewards, gold, score and distance,
 * and Open zeroes the labels and starts a chain of coroutines on Boot's MonoBehaviour, since this
 * manager is not one. The panel drops in, gold, score and distance count up, and reward items
 * appear one by one; then the best-distance check, optional doubled gold, banking of gold and two
 * rounds of particles follow, and the Continue button is shown last. SetResultInfo should run
 * before Open because the chain reads the stored values, and m_bAnimFinish gates both buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndlessResultUIMgr : BaseUIMgr
{
	/// <summary>
	/// View object built in Init; every other method reads it, so none may run before Init.
	/// </summary>
	EndlessResultUI endlessResultUI;
	/// <summary>
	/// Reward item prefab loaded in Init and cloned once per reward.
	/// </summary>
	GameObject m_PrebRewardItem;
	
	/// <summary>
	/// Replaced by the caller's list in SetResultInfo; an empty list shows the no-reward label
	/// instead of items.
	/// </summary>
	List<BoxRewardItem> m_RewardItemList = new List<BoxRewardItem> ();
	/// <summary>
	/// Gold for this run; AddTotalGold grows it when doubling, and PlayDoubleGoldAni banks whatever
	/// it holds at that point.
	/// </summary>
	int m_ReceiveTotalGold;
	int m_CurrentScore;
	int m_CurrentDistance;
	
	/// <summary>
	/// Number of steps the gold, score and distance counters take: each step adds target / 30, e.g.
	/// 600 gold rises by 20 per step.
	/// </summary>
	readonly int TotalCount = 30;	//增加金钱得分,动画总次数，防止一毫秒跳动次数太多
	/// <summary>
	/// Becomes true 0.28 s after the drop starts, not when every animation ends; both button
	/// handlers return early until then.
	/// </summary>
	bool m_bAnimFinish = false;	//动画播放完成
	
	public EndlessResultUIMgr ()
	{
		// Registers under the view's class name so UISystem can find this manager by the same key
		// used to find the scene root.
		UISystem.Instance.RegisterUIMgr (EndlessResultUI.UIName, this);	
	}
	
	public override void Init ()
	{
		// Finds the scene root and caches its parts, so the root must already exist when Init
		// runs.
		endlessResultUI = new EndlessResultUI ();
		m_PrebRewardItem = Resources.Load ("UI/Item/" + PrizeItem.Name) as GameObject;
		
		//设置界面文字
		endlessResultUI.lb_MeterMark.text = LanguageManager.Instance.XMLGetText ("Game_Meter");
		endlessResultUI.lb_RewardNone.text = LanguageManager.Instance.XMLGetText ("Endless_Result_04");
		endlessResultUI.lb_RewardTitle.text = LanguageManager.Instance.XMLGetText ("Endless_Result_02");
		endlessResultUI.lb_DistanceTitle.text = LanguageManager.Instance.XMLGetText ("Endless_Result_01");

		// Handlers are attached once here; Open does not rebind them.
		UIEventListener.Get (endlessResultUI.bt_WeChat).onClick = WeChatShareClicked;
		UIEventListener.Get (endlessResultUI.bt_Continue).onClick = ContinueButtonClicked;
	}
	
	public override void Open ()
	{
		IOSSetting ();
		// Reset so a reopened screen locks its buttons again until the drop finishes.
		m_bAnimFinish = false;	//每次打开，恢复原始为false
		if (endlessResultUI.bt_Continue.activeSelf)
			endlessResultUI.bt_Continue.SetActive (false);

		// The share button is shown only when the WeChat flag is on.
		if (GlobalConst.bWeiXin_Key)
			endlessResultUI.bt_WeChat.SetActive (true);
		else
			endlessResultUI.bt_WeChat.SetActive (false);

		// All three labels must hold integers, since the scroll coroutines parse the current text
		// with int.Parse and count up from it.
		SetGoldScoreDistance (0);
		Boot.Instance.StartCoroutine (PlayFallAnimation ());
	}
	
	public override void Close ()
	{

	}
	
	public override void Destroy ()
	{

	}

	//设置最佳距离
	void SetBestDistance (int value)
	{
		// The value is followed by the same localized unit text used for the meter mark.
		endlessResultUI.lb_BestDistance.text = value + LanguageManager.Instance.XMLGetText ("Game_Meter");
	}
	
	//设置获得的金钱，和分数、距离
	void SetGoldScoreDistance (int gold = 0, int score = 0, int distance = 0)
	{
		endlessResultUI.lb_TotalGold.text = gold.ToString ();
		endlessResultUI.lb_TotalScore.text = score.ToString ();
		endlessResultUI.lb_TotalDistance.text = distance.ToString ();
		//设置 米 位置
		ResetDistanceMeterPos ();
	}

	//设置距离里的 m 的位置
	void ResetDistanceMeterPos ()
	{
		Vector3 vPos = endlessResultUI.lb_TotalDistance.transform.localPosition;
		float fLength = endlessResultUI.lb_TotalDistance.width;
		endlessResultUI.lb_MeterMark.transform.localPosition = new Vector3 (vPos.x + fLength, 0f, 0f);
	}
	
	// 根据道具类型和 Id，获取物品名字名字
	string GetRewardItemName (GameRewardItemType type, int id)
	{
		// Picks the localized name field by language code, and any code other than CHIF, ENG, JAP
		// or KOR falls back to name_chij; for an ActiveItem the id is cast to ActiveItemType.
		if (type == GameRewardItemType.Fragment) {
			if (LanguageManager.Instance.GetLanguage ().Equals ("CHIF"))
				return FragmentModule.GetInstance ().fragmentConfig.GetFragment (id).name_chif;
			else if (LanguageManager.Instance.GetLanguage ().Equals ("ENG"))
				return FragmentModule.GetInstance ().fragmentConfig.GetFragment (id).name_eng;
			else if (LanguageManager.Instance.GetLanguage ().Equals ("JAP"))
				return FragmentModule.GetInstance ().fragmentConfig.GetFragment (id).name_jap;
			else if (LanguageManager.Instance.GetLanguage ().Equals ("KOR"))
				return FragmentModule.GetInstance ().fragmentConfig.GetFragment (id).name_kor;
			else
				return FragmentModule.GetInstance ().fragmentConfig.GetFragment (id).name_chij;
		} else if (type == GameRewardItemType.ActiveItem) {
			if (LanguageManager.Instance.GetLanguage ().Equals ("CHIF"))
				return ActiveItemModule.Instance.GetActiveItem ((ActiveItemType)id).name_chif;
			else if (LanguageManager.Instance.GetLanguage ().Equals ("ENG"))
				return ActiveItemModule.Instance.GetActiveItem ((ActiveItemType)id).name_eng;
			else if (LanguageManager.Instance.GetLanguage ().Equals ("JAP"))
				return ActiveItemModule.Instance.GetActiveItem ((ActiveItemType)id).name_jap;
			else if (LanguageManager.Instance.GetLanguage ().Equals ("KOR"))
				return ActiveItemModule.Instance.GetActiveItem ((ActiveItemType)id).name_kor;
			else
				return ActiveItemModule.Instance.GetActiveItem ((ActiveItemType)id).name_chij;
		}
		// Any other reward type gets one shared text instead of a per-item name.
		return LanguageManager.Instance.XMLGetText ("youxizhong004");
		
	}
	
	//点击了继续按钮
	void ContinueButtonClicked (GameObject btn)
	{
		//播放完全部动画才能 点击
		if (!m_bAnimFinish)
			return;
		AudioManager.Instance.PlaySound (AudioManager.AudioName.se_button, false, 0f);
		StopAllSoroutine ();
		
		UISystem.Instance.DelUI (EndlessResultUI.UIName);
		Boot.Instance.stateMachine.ChangeState (MenuState.StateName);	//跳转到菜单界面
	}
	
	//点击了分享按钮
	void WeChatShareClicked (GameObject btn)
	{
		//播放完全部动画才能 点击
		if (!m_bAnimFinish)
			return;
		AudioManager.Instance.PlaySound (AudioManager.AudioName.se_button, false, 0f);
		//截屏保存，然后分享
		Application.CaptureScreenshot ("Screenshot.png");
		// The screenshot is taken at the end of the frame rather than at once, so sharing waits
		// one second in WaitForScreenShot.
		Boot.Instance.StartCoroutine (WaitForScreenShot ());
	}

	void IOSSetting ()
	{

	}

	void StopAllSoroutine ()
	{
		Boot.Instance.StopCoroutine ("PlayFallAnimation");
		Boot.Instance.StopCoroutine ("AddRewardItemAni");
		Boot.Instance.StopCoroutine ("PlayDoubleGoldAni");
		Boot.Instance.StopCoroutine ("PlayGoldScrollAni");
		Boot.Instance.StopCoroutine ("PlayScoreScrollAni");
		Boot.Instance.StopCoroutine ("PlayDistanceScrollAni");
		Boot.Instance.StopCoroutine ("CloseNewRecordParticle");
		Boot.Instance.StopCoroutine ("PlayParticleBottom");
		Boot.Instance.StopCoroutine ("PlayParticleTop");
		Boot.Instance.StopCoroutine ("WaitForScreenShot");
	}
	
	//设置获得了哪些奖励，金钱，以及 分数，距离
	public void SetResultInfo (List<BoxRewardItem> itemList, int goldNum = 0, int scoreNum = 0, int distanceNum = 0)
	{
		// Keeps a reference to the caller's list rather than a copy, so later changes to that list
		// show up when the items are built; the items need a count of 0 to 3, the only counts
		// RewardItemPosArray lays out.
		m_RewardItemList = itemList;
		m_ReceiveTotalGold = goldNum;
		m_CurrentScore = scoreNum;
		m_CurrentDistance = distanceNum;
		// Shows the stored record from before this run; PlayRecordAni replaces it if this run beat
		// it.
		SetBestDistance (PlayerModule.Instance.GetBestDistanceRecord ());
	}
	
	/// 物体掉落的动画
	IEnumerator PlayFallAnimation ()
	{
		// Drops the panel from 800 units above down to its resting place.
		endlessResultUI.tp_FallObject.from = new Vector3 (0, 800, 0);
		endlessResultUI.tp_FallObject.to = Vector3.zero;
		endlessResultUI.tp_FallObject.ResetToBeginning ();
		endlessResultUI.tp_FallObject.PlayForward ();
		// Reward items start only when this tween finishes, while the counters start after the
		// fixed wait below, so the two run side by side.
		endlessResultUI.tp_FallObject.SetOnFinished (new EventDelegate(() => {
			Boot.Instance.StartCoroutine (AddRewardItemAni ());
		}));
		// Starts the tween again toward zero with the same duration and a BounceIn curve.
		TweenPosition tp = TweenPosition.Begin (endlessResultUI.tp_FallObject.gameObject, endlessResultUI.tp_FallObject.duration, Vector3.zero);
		tp.method = UITweener.Method.BounceIn;
		// The 0.28 s wait is fixed and does not follow the tween's duration.
		yield return new WaitForSeconds (0.28f);	//容差
		//掉落的动画已经完成
		m_bAnimFinish = true;
		endlessResultUI.obj_UIEffect.SetActive (true);
		// Adding 0 skips the plus-sign popup and only starts the gold counter toward the current
		// total.
		AddTotalGold (0, 10);	//先增加0金币,触发 GoldScroll 动画
		Boot.Instance.StartCoroutine (PlayScoreScrollAni (m_CurrentScore));
		Boot.Instance.StartCoroutine (PlayDistanceScrollAni (m_CurrentDistance));
	}
	
	IEnumerator AddRewardItemAni ()
	{
		//先清空子物体
		for (int i = endlessResultUI.tf_RewardItemParent.childCount; i > 0; i--) {
			GameObject.DestroyImmediate (endlessResultUI.tf_RewardItemParent.GetChild (i - 1).gameObject);
		}
		// With no rewards, only the record check runs before the gold is doubled and banked.
		if (m_RewardItemList.Count <= 0) {
			endlessResultUI.lb_RewardNone.gameObject.SetActive (true);
			
			PlayRecordAni ();
		} else {
			if (endlessResultUI.lb_RewardNone.gameObject.activeSelf)
				endlessResultUI.lb_RewardNone.gameObject.SetActive (false);
			
			// The loop indexes this array once per item, so it lays out only the counts
			// RewardItemPosArray handles.
			Vector3[] v3PosArray = RewardItemPosArray (m_RewardItemList.Count);
			for (int i = 0; i < m_RewardItemList.Count; i++) {
				GameObject item = CommonFuns.InstantiateObject (m_PrebRewardItem, endlessResultUI.tf_RewardItemParent);
				item.transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
				item.transform.localPosition = v3PosArray [i];
				item.name.Replace ("(Clone)", (i + 1).ToString ("D2"));
				
				PrizeItem script = item.GetComponent<PrizeItem> ();
				script.SetIcon (m_RewardItemList [i].id);
				script.SetNum (m_RewardItemList [i].count);
				script.SetName (GetRewardItemName (m_RewardItemList [i].type, m_RewardItemList [i].id));
				//播放 每个道具的动画
				script.PlayMainTween (0.8f, true);
				// Each item waits 0.8 s, matching its tween length, before the next appears; three
				// items take 2.4 s.
				yield return new WaitForSeconds (0.8f);
			}
			// The extra 0.7 s pause happens only when a new record was set.
			if (PlayRecordAni ()) {
				yield return new WaitForSeconds (0.7f);
			}
		}
		// Gold doubling and the bottom particles start together after the items and the record
		// check.
		Boot.Instance.StartCoroutine (PlayDoubleGoldAni ());
		Boot.Instance.StartCoroutine (PlayParticleBottom ());
	}
	
	//播放刷新最高记录的动画
	bool PlayRecordAni ()
	{
		// Only a strictly longer distance counts, so equalling the record does nothing; a new
		// record is saved, shown, and the score is sent to the rank list before the scale
		// animation.
		if (m_CurrentDistance > PlayerModule.Instance.GetBestDistanceRecord ()) {
			PlayerModule.Instance.SetBestDistanceRecord (m_CurrentDistance);	//更新最佳距离
			SetBestDistance (m_CurrentDistance);
			RankListManager.GetInstance ().UpdatePlayerRankInfo (m_CurrentScore);
			//播放缩放动画
			endlessResultUI.ts_NewRecord.gameObject.SetActive (true);
			endlessResultUI.ts_NewRecord.SetOnFinished (new EventDelegate(() => {
				RecordAniEnd ();
			}));
			// The return value tells AddRewardItemAni whether to wait for the record animation.
			return true;
		}
		return false;
	}
	
	void RecordAniEnd ()
	{
		// Runs after the new-record scale tween: star sound, record particles that are hidden
		// after 0.8 s, and the light tween whose end swaps the badge image.
		AudioManager.Instance.PlaySound (AudioManager.AudioName.se_star, false, 0f);
		PlayParticle (endlessResultUI.tf_NewRecordEffect);
		Boot.Instance.StartCoroutine (CloseNewRecordParticle ());
		endlessResultUI.ts_RecordLight.gameObject.SetActive (true);
		endlessResultUI.ts_RecordLight.SetOnFinished (new EventDelegate(() => {
			RecordLightAniFinish ();
		}));
	}
	
	//替换掉图片
	void RecordLightAniFinish ()
	{
		// Clears the texture and assigns a loaded material, so the badge draws from the material,
		// then hides the light.
		UITexture tex = endlessResultUI.ts_NewRecord.gameObject.GetComponent<UITexture> ();
		tex.mainTexture = null;
		tex.material = Resources.Load ("Material/endless_new_record") as Material;
		endlessResultUI.ts_RecordLight.gameObject.SetActive (false);
	}
	
	// 播放双倍金币动画
	IEnumerator PlayDoubleGoldAni ()
	{
		// With SpinachGold purchased, the total is added to itself, e.g. 150 becomes 300 with a
		// +150 popup, and the counter restarts toward 300.
		if (PassiveItemModule.GetInstance ().IsPurchased (PassiveItemType.SpinachGold)) {
			endlessResultUI.obj_DoubleGold.gameObject.SetActive (true);
			AddTotalGold (m_ReceiveTotalGold, 10);
			yield return new WaitForSeconds (0.2f);
		}
		// Banks the (possibly doubled) total; runs once per opening.
		PlayerModule.Instance.HandleGold (m_ReceiveTotalGold, true);
	}
	
	// 预测道具奖励元素的位置
	Vector3[] RewardItemPosArray (int rewardItemNum)
	{
		// Centers one to three items on the x axis; any other count returns null.
		switch (rewardItemNum) {
		case 1:
			return new Vector3[]{Vector3.zero};
		case 2:
			return new Vector3[]{new Vector3 (-60, 0, 0), new Vector3 (60, 0, 0)};
		case 3:
			return new Vector3[]{new Vector3 (-100, 0, 0), Vector3.zero, new Vector3 (100, 0, 0)};
		}
		return null;
	}
	
	// 增加总金币
	void AddTotalGold (int addNum = 0, int speed = 10)
	{
		// The running gold counter is stopped and a new one started toward the new total; the new
		// one counts on from whatever the label shows.
		m_ReceiveTotalGold += addNum;
		PlayAddGoldAni (addNum);
		Boot.Instance.StopCoroutine ("PlayGoldScrollAni");
		Boot.Instance.StartCoroutine (PlayGoldScrollAni (m_ReceiveTotalGold));
	}
	
	//播放金钱增加的 + 号动画
	void PlayAddGoldAni (int addNum)
	{
		// Zero or negative amounts show no popup.
		if (addNum <= 0)
			return;
		endlessResultUI.lb_AddGold.text = "+" + addNum;
		endlessResultUI.lb_AddGold.gameObject.SetActive (true);
		TweenAlpha ta = endlessResultUI.lb_AddGold.gameObject.GetComponent<TweenAlpha> ();
		TweenPosition tp = endlessResultUI.lb_AddGold.gameObject.GetComponent<TweenPosition> ();
		ta.ResetToBeginning ();
		tp.ResetToBeginning ();
		ta.PlayForward ();
		tp.PlayForward ();
		// The popup hides itself when its fade ends.
		ta.SetOnFinished (new EventDelegate(() => {
			endlessResultUI.lb_AddGold.gameObject.SetActive (false);
		}));
	}
	
	// 单程加载金币动画
	IEnumerator PlayGoldScrollAni (int targetGold)
	{
		UILabel label = endlessResultUI.lb_TotalGold;
		// The step is target / 30, e.g. 300 gives 10. Below 30 the step would be 0 and the loop
		// would never finish, so the label is set directly.
		int speed = targetGold / TotalCount;
		if (targetGold < TotalCount) {
			//优化，金钱数超过 一定数量后一下跳过去，播放动画也不 明显
			label.text = targetGold.ToString ();
		} else {
			while (true) {
				// Each pass waits at least one frame, so a full count takes about 30 frames.
				yield return new WaitForSeconds (0.001f);
				// Counts on from the label's current number, not from zero.
				int temp = int.Parse (label.text) + speed;
				if (temp >= targetGold) {
					label.text = targetGold.ToString ();
					break;
				}
				label.text = temp.ToString ();
			}
		}
	}
	
	// 单程加载得分动画
	IEnumerator PlayScoreScrollAni (int targetScore)
	{
		UILabel label = endlessResultUI.lb_TotalScore;
		// Taking the max with 1 keeps small targets moving, e.g. 20 / 30 = 0 becomes a step of 1;
		// a target of 0 ends on the first step.
		int speed = Mathf.Max (1, targetScore / TotalCount);
		while (true) {
			yield return new WaitForSeconds (0.001f);
			int temp = int.Parse (label.text) + speed;
			if (temp >= targetScore) {
				label.text = targetScore.ToString ();
				break;
			}
			label.text = temp.ToString ();
		}
	}
	
	// 单程加载距离动画
	IEnumerator PlayDistanceScrollAni (int targetDistance)
	{
		UILabel label = endlessResultUI.lb_TotalDistance;
		int speed = Mathf.Max (1, targetDistance / TotalCount);
		while (true) {
			yield return new WaitForSeconds (0.001f);
			int temp = int.Parse (label.text) + speed;
			if (temp >= targetDistance) {
				label.text = targetDistance.ToString ();
				// The meter mark follows the label on each step because the label's width changes
				// with the number of digits.
				ResetDistanceMeterPos ();
				break;
			}
			label.text = temp.ToString ();
			ResetDistanceMeterPos ();
		}
	}
	
	// 播放特效底层的
	IEnumerator PlayParticleBottom ()
	{
		// Raises all effects 100 units, then plays them from the last to the first, with 0.5 s
		// between them and 0.2 s after the first.
		AddParticlePos ();
		for (int i = endlessResultUI.tf_ParticleEffectList.Count; i > 0; i--) {
			PlayParticle (endlessResultUI.tf_ParticleEffectList [i - 1]);
			if (i == 1) {	//播放最后一个特效前，有比较小的间隔
				yield return new WaitForSeconds (0.2f);
			} else {
				yield return new WaitForSeconds (0.5f);
			}
		}
		Boot.Instance.StartCoroutine (PlayParticleTop ());
	}
	
	// 播放特效最顶层的
	IEnumerator PlayParticleTop ()
	{
		//第二个位移后
		MoveParticlePos (endlessResultUI.tf_ParticleEffectList [2], true);
		// Effect 3 plays 200 units higher, then moves back down before everything is raised 100
		// again and effects 1 and 3 replay; indexing 2 requires three entries.
		PlayParticle (endlessResultUI.tf_ParticleEffectList [2]);
		yield return new WaitForSeconds (0.5f);
		MoveParticlePos (endlessResultUI.tf_ParticleEffectList [2], false);
		AddParticlePos ();
		PlayParticle (endlessResultUI.tf_ParticleEffectList [0]);
		PlayParticle (endlessResultUI.tf_ParticleEffectList [2]);
		yield return new WaitForSeconds (0.5f);
		PlayParticle (endlessResultUI.tf_ParticleEffectList [1]);
		yield return new WaitForSeconds (0.5f);
		// Particles are hidden and only then is the Continue button shown, which ends the chain.
		CloseAllParticleEffect ();
		endlessResultUI.bt_Continue.SetActive (true);
	}
	
	//播放一个特效
	void PlayParticle (Transform particleTrans)
	{
		if (particleTrans == null)// 因为特效结束后要销毁父物体
			return;
		if (!particleTrans.gameObject.activeSelf)
			particleTrans.gameObject.SetActive (true);

		// Plays every child's ParticleSystem; each child needs one.
		for (int i = 0; i < particleTrans.childCount; i++) {
			ParticleSystem particle = particleTrans.GetChild (i).GetComponent<ParticleSystem> ();
			particle.Play ();
		}
	}
	
	// 把列表中的特效底部位置均上移 y
	void AddParticlePos ()
	{
		// Null entries are skipped; positions are shifted in place and not restored here.
		for (int i = 0; i < endlessResultUI.tf_ParticleEffectList.Count; i++) {
			if (endlessResultUI.tf_ParticleEffectList [i] == null)
				continue;
			Vector3 vPos = endlessResultUI.tf_ParticleEffectList [i].localPosition;
			vPos.y += 100f;
			endlessResultUI.tf_ParticleEffectList [i].localPosition = vPos;
		}
	}

	//把某个特效位置移动
	void MoveParticlePos (Transform particleTrans, bool bAdd = true)
	{
		if (particleTrans == null)
			return;
		Vector3 vPos = particleTrans.localPosition;
		if (bAdd) {
			vPos.y += 200f;
		} else {
			vPos.y -= 200f;
		}
		particleTrans.localPosition = vPos;
	}

	//关闭所有特效	
	void CloseAllParticleEffect ()
	{
		for (int i = 0; i < endlessResultUI.tf_ParticleEffectList.Count; i++) {
			if (endlessResultUI.tf_ParticleEffectList [i] == null)
				continue;
			endlessResultUI.tf_ParticleEffectList [i].gameObject.SetActive (false);
		}
	}
	
	// 一段时间后再关闭新记录的特效
	IEnumerator CloseNewRecordParticle ()
	{
		// The record particles run for 0.8 s before being hidden.
		yield return new WaitForSeconds (0.8f);
		//界面可能已被关闭，需确认特效仍然存在
		if (null != endlessResultUI && endlessResultUI.tf_NewRecordEffect != null) 
		{
			endlessResultUI.tf_NewRecordEffect.gameObject.SetActive (false);
		}
	}
	
	// 保存图片后等待 1s 再分享
	IEnumerator WaitForScreenShot ()
	{
		// Sharing starts one second after the capture request.
		yield return new WaitForSeconds (1f);
		SDKManager.Instance.Share ();
	}
}
