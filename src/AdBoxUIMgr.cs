/*
 * Drives the ad box popup. Init builds the AdBoxUI references, sets the localized text and wires
 * the buttons; Open puts the buttons on random sides and plays a slide-in tween. The confirm and
 * close handlers ignore input until the tween reports completion through m_bAnimFinish. Confirming
 * opens a download or URL, shows a loading UI, and waits three seconds. It then checks the
 * device's download-open state and, on success, shows the reward panel and grants the reward.
 */
using UnityEngine;
using System.Collections;

public class AdBoxUIMgr : BaseUIMgr
{
	private AdBoxUI adBoxUI;
	/// <summary>
	/// Every Open sets this to false, and only the tween's finish callback sets it to true; it
	/// gates the confirm and close handlers.
	/// </summary>
	private bool m_bAnimFinish;

	public AdBoxUIMgr()
	{
		// Registering in the constructor makes this manager reachable through the UI system under
		// the AdBoxUI name.
		UISystem.Instance.RegisterUIMgr(AdBoxUI.UIName, this);
	}

	#region implemented abstract members of BaseUIMgr

	public override void Init()
	{
		adBoxUI = new AdBoxUI ();

		adBoxUI.lb_Cancel.text = LanguageManager.Instance.XMLGetText("Item_Cancel");
		adBoxUI.lb_Desc.text = LanguageManager.Instance.XMLGetText("Download_Gift_Desc");
		adBoxUI.lb_Confirm.text = LanguageManager.Instance.XMLGetText("Item_Get_Diamond");
		adBoxUI.lb_Title.text = LanguageManager.Instance.XMLGetText("Download_Gift_Title");
		adBoxUI.lb_SuccessConfirm.text = LanguageManager.Instance.XMLGetText("Item_Confirm");

		UIEventListener.Get(adBoxUI.bt_Confirm).onClick = ButtonConfirmClicked;
		UIEventListener.Get(adBoxUI.bt_Cancel).onClick = CloseAdBoxUI;
		UIEventListener.Get(adBoxUI.bt_SuccessConfirm).onClick = CloseAdBoxUI;

		CommonFuns.SetBtnLabelSpaceX(ref adBoxUI.lb_Confirm);
	}

	public override void Open()
	{
		// The Android back key follows the same close path as the cancel button.
		DeviceManager.Instance.AndroidBackEvent = CloseAdBoxUI;

		m_bAnimFinish = false;

		RandomButtonPos();
		Boot.Instance.StartCoroutine(PlayEnterAnim());
	}

	public override void Close()
	{

	}

	public override void Destroy()
	{

	}

	#endregion

	IEnumerator PlayEnterAnim()
	{
		yield return new WaitForSeconds(0.001f);

		// Random.Range with int arguments returns 0 or 1, so the start offset is -400 or 400. The
		// box slides in from the left or the right and ends at x 0.
		float initXOffset = -400 + UnityEngine.Random.Range(0, 2) * 800;
		CommonFuns.PlayTweenBounceInAnim(adBoxUI.obj_Animation, 0.4f, new Vector3(initXOffset, -10, 0f), new Vector3(0f, -10, 0f), AnimationFinish);
	}

	private void AnimationFinish()
	{
		m_bAnimFinish = true;
		Boot.Instance.StopCoroutine("PlayEnterAnim");
	}

	private void ButtonConfirmClicked(GameObject btn)
	{
		if(!m_bAnimFinish)
			return;

		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
		// Clearing the back handler during the download wait keeps the back key from closing the
		// popup. DownloadEvent restores it at its end.
		DeviceManager.Instance.AndroidBackEvent = null;
		UISystem.Instance.ShowUI(LoadingUI.UIName);
		Boot.Instance.StartCoroutine(DownloadEvent());
	}

	private void CloseAdBoxUI()
	{
		// This parameterless overload fits the AndroidBackEvent delegate and forwards to the
		// button handler with a null button.
		CloseAdBoxUI(null);
	}

	private void CloseAdBoxUI (GameObject btn)
	{
		if(!m_bAnimFinish)
			return;

		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
		UISystem.Instance.DelUI(AdBoxUI.UIName);
		// After the popup is deleted, the menu manager takes over the Android back key again.
		UISystem.Instance.menuUIMgr.SetAndroidBack();
	}

	private void RandomButtonPos()
	{
		Vector3[] posArray =
		{
			new Vector3(-140f, -400, 0),
			new Vector3(140, -400, 0),
		};

		// The two buttons take opposite entries, so confirm and cancel swap sides at random. For
		// example, 1 puts confirm at x 140 and cancel at x -140.
		int randonNum = UnityEngine.Random.Range(0, 2);
		
		adBoxUI.bt_Confirm.transform.localPosition = posArray[randonNum];
		adBoxUI.bt_Cancel.transform.localPosition = posArray[1 - randonNum];
	}

	IEnumerator DownloadEvent()
	{
		// 下載事件
		DeviceManager.Instance.DownloadFileOrOpenUrl(AdBoxModule.Instance.GetDownloadUrl());

		// 等待一段時間來確認是否有安裝
		yield return new WaitForSeconds(3);

		UISystem.Instance.DelUI(LoadingUI.UIName);

		// Only a state value of 1 counts as success. Any other value skips the reward and leaves
		// the success panel hidden, with the loading UI already removed.
		bool isSuccess = DeviceManager.Instance.GetDownloadOpenState() == 1 ? true : false;
		if(isSuccess)
		{
			SetRewardInfo();
			adBoxUI.obj_Success.SetActive(true);
			AdBoxModule.Instance.SetFinishClicked();
		}

		DeviceManager.Instance.AndroidBackEvent = CloseAdBoxUI;

	}

	private void SetRewardInfo()
	{
		RewardInfo rewardInfo =  AdBoxModule.Instance.GetBoxReward();
		adBoxUI.lb_RewardNum.text = rewardInfo.num.ToString();
		adBoxUI.lb_RewardName.text = RewardTools.GetSingleRewardName(rewardInfo.type);
		adBoxUI.sp_RewardIcon.spriteName =  gFunction.GetIconSpriteName(rewardInfo.type.ToLower());
		adBoxUI.sp_RewardIcon.MakePixelPerfect();

		// The reward is added only after its labels and icon are filled, and only on the success
		// path of DownloadEvent.
		RewardTools.AddSingleRewardInfo(rewardInfo);
	}
}
