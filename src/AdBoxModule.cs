/*
 * Fetches the advertising box settings from the server and caches them in one lazily created
 * instance, which the getters then read. Until the reply to ConnectForAdBox arrives, the getters
 * return the field defaults.
 */
using UnityEngine;
using System.Collections.Generic;
using PelroLix;


public class AdBoxModule {

	private static AdBoxModule instance = null;
	public static AdBoxModule Instance {
		get {
			if(instance == null) {
				instance = new AdBoxModule();
			}
			return instance;
		}
	}

	private bool isOpenFlag = false;
	/// <summary>
	/// Compared with PlayerModule.AdShootFinishCode. A new value from the server makes GetFinishKey
	/// false again until SetFinishClicked stores it.
	/// </summary>
	private int resetCode = 0;
	private string downloadUrl = "http://app.example/moreGame/download/archery_tw.apk";
	private RewardInfo rewardInfo = new RewardInfo(); 

	public void ConnectForAdBox() {
		// Back handling is cleared during the request. The callback removes the loading UI and
		// then calls SetAndroidBack, on success and on failure alike.
		DeviceManager.Instance.AndroidBackEvent = null;
		UISystem.Instance.ShowUI(LoadingUI.UIName);
		Dictionary<string,string> arrData = new Dictionary<string, string>();
		arrData.Add("Uid", PlayerPrefs.GetString("Uid", "FenrotiaTest"));
		arrData.Add("Platform", "Android");
		arrData.Add("Channel", SDKManager.Instance.sdkPlatform.ToString());
		arrData.Add("BuildCode", PlayerPrefs.GetString("BuildCode", "1"));

		NetworkUtil.Instance.WebConnect("/logic/getAdvertiseConfig", arrData, delegate(ResultEventArgs arg, object obj) {
			if ( arg.Result ) {
				string result = obj.ToString();
				// The reply format is flag,code,link,type:num. Each field is read only when every
				// earlier one exists, so a short reply keeps older values. A reward part without
				// exactly one colon is ignored.
				string[] tmpArr = result.Split(new string[] { "," }, System.StringSplitOptions.None);
				if(tmpArr.Length > 0) {
					isOpenFlag = bool.Parse(tmpArr[0]);
					if(tmpArr.Length > 1) {
						resetCode = int.Parse(tmpArr[1]);
						if(tmpArr.Length > 2) {
							downloadUrl = tmpArr[2];
							if(tmpArr.Length > 3) {
								string[] tmpArrItem = tmpArr[3].Split(new string[] { ":" }, System.StringSplitOptions.None);
								if(tmpArrItem.Length == 2) {
									rewardInfo.type = tmpArrItem[0];
									rewardInfo.num = int.Parse(tmpArrItem[1]);
								}
							}
						}
					}
				}
			}
			UISystem.Instance.DelUI(LoadingUI.UIName);
			UISystem.Instance.menuUIMgr.SetAndroidBack();
		});
	}

	public bool GetOpenKey() {
		return isOpenFlag;
	}

	public bool GetFinishKey() {
		// Example: server code 3 with stored code 2 gives false; after SetFinishClicked stores 3,
		// it gives true.
		if(resetCode == PlayerModule.Instance.AdShootFinishCode) {
			return true;
		}
		return false;
	}

	public void SetFinishClicked() {
		PlayerModule.Instance.AdShootFinishCode = resetCode;
	}

	public string GetDownloadUrl() {
		return downloadUrl;
	}

	public RewardInfo GetBoxReward() {
		return rewardInfo;
	}

	public bool CheckNetConnectOK() {
		int resultCode = DeviceManager.Instance.CheckNetworkDownload();
		// Only result code 1 means connected.
		return (resultCode == 1 ? true : false);
	}
}
