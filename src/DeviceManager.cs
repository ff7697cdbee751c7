/*
 * Bridges the game to the Android activity. Most methods look up UnityPlayer.currentActivity and
 * call a Java method by name, but only on an Android device with GlobalConst.DEBUG_MODE off, so in
 * the editor or in debug builds they do nothing or return null or 0. Getters hand back the Java
 * result. The On* methods carry results the other way: they pass purchase outcomes to SDKManager
 * and the game UI and raise a login flag. Update turns the Escape key into AndroidBackEvent while
 * no tutorial is running and the game has not been started from character select.
 */
using UnityEngine;

//For Android interface
public class DeviceManager : MonoBehaviour {
	/// <summary>
	/// Subscribers invoked by Update on Escape; while this is null the key press is ignored.
	/// </summary>
	public gClass.VoidDelegate AndroidBackEvent;

    /// <summary>
    /// Set by OnLoginResult and never cleared in this class, so once true it stays true until other
    /// code resets it.
    /// </summary>
    [HideInInspector]
    public bool GetLoginResult = false;

	/// <summary>
	/// Filled in Awake and null before any DeviceManager has awoken, so callers such as
	/// SDKManager.Init must run after that.
	/// </summary>
	private static DeviceManager instance = null;
	public static DeviceManager Instance
	{
		get{
			return instance;
		}
	}
    void Awake()
	{
		if(instance == null)
		{
			// Looks up the component on the GameObject named Boot rather than using this; that
			// object must exist and carry a DeviceManager, or GetComponent is called on null and
			// throws a NullReferenceException.
			instance = GameObject.Find("Boot").GetComponent<DeviceManager>();
		}
	}
    //purchase item
    public void PurchaseItem(string cashProductID, string paycode)
    {
        // Both arguments go to the Java Pay method as strings; paycode may be null when SDKManager
        // finds no carrier code for the product.
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            // The using blocks dispose the Java class and activity references as soon as the call
            // returns; every bridge method repeats this lookup rather than keeping the activity.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("Pay", new object[] { cashProductID, paycode });
                }
            }
        }
        return;
    }
    //360 purchase item
    public void PurchaseItemBy360(string cashProductID, string paycode)
    {
        // Same as PurchaseItem but calls the Java PayBy360 method; SDKManager takes this path when
        // sdkPlatform is Qihoo360.
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("PayBy360", new object[] { cashProductID, paycode });
                }
            }
        }
        return;
    }
    //Exit Game
    public void ExitGame( ) {
	    // SDKManager.ExitGame calls this for Migu, WoStore and AiYouXi instead of
	    // Application.Quit.
	    if(Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE){
		    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				    jo.Call("ExitGame");
			    }
		    }
        }
    }

    // Pause Game UI.
    public void PauseGame() {
        // SDKManager.PauseGame forwards here only when sdkPlatform is BaiDu.
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("PauseGame");
                }
            }
        }
    }
	
	// More game.
    public void MoreGame()
    {
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("MoreGame");
                }
            }
        }
    }

    //event report
    public void TXCEventReport(TXCEventType type, int chapterID, int missionID)
    {
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Each handled type calls the Java method of the same name with the chapter
                    // and mission IDs; any other type, such as PlayerGold, falls to default and
                    // sends nothing.
                    switch (type)
                    {
                        case TXCEventType.MissionChallenge:
                            jo.Call("MissionChallenge", chapterID, missionID);
                            break;
                        case TXCEventType.MissionChallengeGuys:
                            jo.Call("MissionChallengeGuys", chapterID, missionID);
                            break;
                        case TXCEventType.MissionPassCount:
                            jo.Call("MissionPassCount", chapterID, missionID);
                            break;
                        case TXCEventType.MissionPassGuysCount:
                            jo.Call("MissionPassGuysCount", chapterID, missionID);
                            break;
                        case TXCEventType.MissionReviveCount:
                            jo.Call("MissionReviveCount", chapterID, missionID);
                            break;
                        case TXCEventType.MissionThreeStars:
                            jo.Call("MissionThreeStars", chapterID, missionID);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
    public void TXCEventReport(IAPItem itemType, int itemPrice)
    {
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // A payment is reported as two calls: PayInfo with the item's enum value, then
                    // OnPaySuccess with that value and the price as a string, so a price of 600 is
                    // sent as "600".
                    jo.Call("PayInfo", (int)itemType);
                    jo.Call("OnPaySuccess", (int)itemType, itemPrice.ToString());
                }
            }
        }
        return;
    }
    public void TXCIOSBuyEventReport(IOSIAPItem itemType)
    {
    }
    public void TXCEventReport(TXCEventType eventType, int eventValue)
    {
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Only PlayerGold and PlayerDiamond are forwarded, with the amount as a
                    // string; other types still fetch the activity but send nothing.
                    if (eventType == TXCEventType.PlayerGold)
                    {
                        jo.Call("PlayerGoldInfo", eventValue.ToString());
                    }
                    else if (eventType == TXCEventType.PlayerDiamond)
                    {
                        jo.Call("PlayerDiamondInfo", eventValue.ToString());
                    }
                }
            }
        }
    }
    public void TXCEventReport(TXCEventType eventType)
    {
        // The event type is checked before the platform, so any type other than Endless returns at
        // once on every platform.
        if (eventType == TXCEventType.Endless)
        {
            if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("EndlessPlayCount");
                    }
                }
            }
        }
        return;
    }
    // On purchase Success or Faild.
    public void OnPurcaseSuccess(string cashProductUD)
    {
        // int.Parse throws a FormatException or OverflowException if the string is not an integer
        // in int range, and the purchase handler then never runs.
        SDKManager.Instance.OnPurchaseSuccess( int.Parse(cashProductUD) );
    }
    public void OnPurchaseFailure(string result)
    {
        // Acts only while the in-game buy-props prompt is open, pressing its continue button with
        // a null argument.
        if (UISystem.Instance.gameUIMgr.bEnterBuyProps)
        {
            UISystem.Instance.gameUIMgr.ClickBuyContinueBtn(null);
        }
    }

    //Device__Get deviceID
    public string GetDeviceID()
    {
        // Stays null off-device or in debug mode; the log line then shows nothing after the label,
        // because concatenating null adds no text.
        string id = null;
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    id = jo.Call<string>("GetDeviceID");
                }
            }
        }
        Debug.Log("Device ID: " + id);
        return id;
    }

    //Device__Get build code
    public string GetBuildCode()
    {
        // Null off-device or in debug mode, so callers must handle a null code.
        string code = null;
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    code = jo.Call<string>("GetBuildCode");
                }
            }
        }
        return code;
    }

    //Device__Check newwork download visible
    public int CheckNetworkDownload()
    {
        // 0 whenever Java is not asked, which callers cannot tell apart from a 0 returned by Java.
        int num = 0;
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    num = jo.Call<int>("CheckNetworkDownload");
                }
            }
        }
        return num;
    }

    //Has Download Open
    public int GetDownloadOpenState()
    {
        int state = 0;
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // The Java method is named GetStartDownloadState; off-device this returns 0.
                    state = jo.Call<int>("GetStartDownloadState");
                }
            }
        }
        return state;
    }

    //Device__Download File
    public void DownloadFileOrOpenUrl(string url)
    {
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Hands the URL to the Java DownloadFile method; whether the URL is downloaded
                    // or opened is not decided in C#.
                    jo.Call("DownloadFile", url);
                }
            }
        }
    }

    //Device__Share
    public void Share()
    {
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Calls the Java ShareAll method; SDKManager.Share forwards here with no
                    // checks of its own.
                    jo.Call("ShareAll");
                }
            }
        }
    }

    // Login real account.
    public void Login()
    {
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Only starts the Java doSdkLogin call; GetLoginResult changes only when
                    // OnLoginResult is invoked, not as a result of this method.
                    jo.Call("doSdkLogin");
                }
            }
        }
    }
    public void OnLoginResult()
    {
        GetLoginResult = true;
    }

    //Check sim card operator
    public int GetCarrierOperator()
    {
        // SDKManager.Init casts this straight to PayPlatform, so the 0 returned off-device becomes
        // the PayPlatform member whose value is 0.
        int num = 0;
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    num = jo.Call<int>("GetCarrierOperator");
                }
            }
        }
        return num;
    }

    //Get SDK platform
    public int GetSdkPlatform()
    {
        // SDKManager.Init keeps the result only if it lies between 0 and 1000, so the 0 returned
        // off-device is accepted as a platform value.
        int num = 0;
        if (Application.platform == RuntimePlatform.Android && !GlobalConst.DEBUG_MODE)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    num = jo.Call<int>("GetSdkPlatform");
                }
            }
        }
        return num;
    }

	void Update()
	{
		// Unity reports the Android back button as KeyCode.Escape; the event is suppressed while a
		// tutorial is active or once the character-select screen has started the game.
		if(Input.GetKeyDown(KeyCode.Escape) && !TutorialManager.Instance.CurrentTutorialState      
            && !UISystem.Instance.characterSelectUIMgr.bGameStart)
		{
			if(AndroidBackEvent != null)
				AndroidBackEvent();
		}
	}
}
