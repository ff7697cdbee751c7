/*
 * Drives the login loading sequence and the move into the menu afterwards. Init stores a default
 * IsTestVersion flag and registers StartGame as LoginState's progress-finish callback. The
 * LoginResource coroutine initializes game modules in stages and raises LoginState.randProgressMax
 * after each one. When AudioManager finishes initializing it calls GetGameConfig, which requests
 * server settings, and the coroutine waits for that reply to set loginConfigDone before reporting
 * 100. StartGame then either enters the menu, schedules the character gift countdown through
 * EveryDayDo and plays music, or shows the test-version panel.
 */
using System.Collections.Generic;
using Assets.Script.Common;
using PelroLix;
using UnityEngine;
using System.Collections;
using System;

public class LoginModule
{
    public LoginModule() { }

    private static LoginModule _instance = null;
    public static LoginModule Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LoginModule();
            }

            return _instance;
        }
    }
    #region Private Attrs

    /// <summary>
    /// Set only by the getGameConfig reply handler, and LoginResource waits on it.
    /// </summary>
    private bool loginConfigDone;
    private string userId = string.Empty;           // 通过userId访问服务器获取相应的配置
    private string currentChannel = string.Empty;   // 暂时不分渠道，因为以后可能分多种sdk授权
    private string buildCode = string.Empty;        // 测试版渠道
    #endregion

    #region Public Methods
    /// <summary>
    /// Init Login Module.
    /// </summary>
    public void Init()
    {
        // Seeding "False" lets StartGame's bool.Parse succeed even if the server never sends a
        // value.
        if (!PlayerPrefs.HasKey("IsTestVersion"))
        {
            PlayerPrefs.SetString("IsTestVersion", "False");
        }

        LoginState.OnProgressFinish = StartGame;
    }

    /// <summary>
    /// Login Resource
    /// </summary>
    /// <returns></returns>
    public IEnumerator LoginResource()
    {
        // Each stage raises the progress cap to a random value in a higher band, here 10 to 19,
        // because Random.Range with ints excludes the upper bound.
        LoginState.randProgressMax = UnityEngine.Random.Range(10, 20);
        PlayerModule.Instance.Init();
        yield return new WaitForSeconds(0.1f);

        LoginState.randProgressMax = UnityEngine.Random.Range(20, 30);
        CharacterModule.Instance.Init();
        PetModule.Instance.Init();
        TeamManager.Instance.Init();
        yield return new WaitForSeconds(0.1f);

        LoginState.randProgressMax = UnityEngine.Random.Range(30, 40);
        MapModule.Instance.Init();
        MissionModule.GetInstance().Init();
        yield return new WaitForSeconds(0.1f);

        LoginState.randProgressMax = UnityEngine.Random.Range(40, 50);
        ShopModule.Instance.Init();
        yield return new WaitForSeconds(0.1f);

        LoginState.randProgressMax = UnityEngine.Random.Range(50, 60);
        AchievementModlue.GetInstance().Init();
        yield return new WaitForSeconds(0.1f);

        LoginState.randProgressMax = UnityEngine.Random.Range(60, 70);
        RankListManager.GetInstance().Init();
        yield return new WaitForSeconds(0.1f);


        currentChannel = SDKManager.Instance.sdkPlatform.ToString();

        LoginState.randProgressMax = UnityEngine.Random.Range(80, 90);
        HintManager.Instance.Init();
        // GetGameConfig runs only from this callback, so the wait below depends on AudioManager
        // invoking it.
        AudioManager.Instance.Init(delegate(ResultEventArgs arg, object obj) { GetGameConfig(); });
        yield return new WaitForSeconds(0.1f);

        // yield return 0 waits one frame between checks.
        while (!loginConfigDone)
        {
            yield return 0;
        }

        LoginState.randProgressMax = 100;

    }
    #endregion

    #region Private Methods
    private void GetGameConfig()
    {
        SetUserID();

        Dictionary<string, string> param = new Dictionary<string, string>();
        // userId and buildCode are filled by SetUserID just above.
        param.Add("Uid", userId);
        param.Add("Platform", "Android");
        param.Add("Channel", currentChannel);
        param.Add("BuildCode", buildCode);
        param.Add("VersionCode", 1.ToString());
        NetworkUtil.Instance.WebConnect("/logic/getGameConfig", param, delegate(ResultEventArgs arg, object obj)
        {
            if (arg.Result)
            {
                // The reply is a comma-separated list read by position: tutorial flag,
                // test-version text, payment flag. Missing trailing fields leave those settings
                // unchanged.
                String[] configArr = obj.ToString().Split(',');
                if (configArr.Length > 0)
                {
                    GlobalConst.TUTORIAL_KEY = bool.Parse(configArr[0]);
                    if (configArr.Length > 1)
                    {
                        PlayerPrefs.SetString("IsTestVersion", configArr[1]);
                        if (configArr.Length > 2)
                        {
                            GlobalConst.PayKeyFlag = bool.Parse(configArr[2]);
                        }
                    }
                }
            }
            // Set whether or not the request succeeded, so loading finishes even without server
            // settings.
            loginConfigDone = true;
        }, false);
    }

    private void SetUserID()
    {
        // The editor uses a fixed test ID and build code.
        if (Application.isEditor)
        {
            userId = "FenrotiaTest";
            buildCode = "0";
        }
        else
        {
            if (!PlayerPrefs.HasKey("Uid"))
            {
                userId = DeviceManager.Instance.GetDeviceID();
            }

            buildCode = DeviceManager.Instance.GetBuildCode();
        }

        if (userId == null || buildCode == null)
        {
            Debug.Log("User Id Is Null~!");
            userId = "FenrotiaTest";
            buildCode = "0";
        }
        // Once a Uid is stored, the saved value takes priority over the device ID on every later
        // run.
        if (!PlayerPrefs.HasKey("Uid"))
        {
            PlayerPrefs.SetString("Uid", userId);
        }
        else
        {
            userId = PlayerPrefs.GetString("Uid");
        }

        // A changed build code overwrites the stored one; otherwise the stored value, which equals
        // the current one, is read back.
        if (!PlayerPrefs.HasKey("BuildCode") || PlayerPrefs.GetString("BuildCode", "1") != buildCode)
        {
            PlayerPrefs.SetString("BuildCode", buildCode);
        }
        else
        {
            buildCode = PlayerPrefs.GetString("BuildCode", "1");
        }
    }

    private void StartGame()
    {
        //是否是测试版
        bool isTestVersion = bool.Parse(PlayerPrefs.GetString("IsTestVersion"));
        if (!isTestVersion)
        {
            Scheduler.Instance.AddTimer(0.01f, false, () =>
            {            
                TeamManager.Instance.CheckTeam();
                GameDataManager.Instance.PreloadLobbyObject();
                UISystem.Instance.DelUI(LoginUI.UIName);
                UISystem.Instance.ShowUI(MenuUI.UIName);
                Boot.Instance.stateMachine.SetCurrentState(MenuState.StateName);

                //监控游戏内货币
                DeviceManager.Instance.TXCEventReport(TXCEventType.PlayerGold, PlayerModule.Instance.GetGold());
                DeviceManager.Instance.TXCEventReport(TXCEventType.PlayerDiamond, PlayerModule.Instance.GetDiamond());

                //每日刷新备份
                EveryDayDo();

                //播放大厅背景音乐
                AudioManager.Instance.PlayLoginBGM();
            });
        }
        else
        {
            // Test builds stop at the test-version panel instead of entering the menu.
            UISystem.Instance.loginUIMgr.ShowTestVersionPanel();
        }
    }

    //今日已领礼包时间
    public void EveryDayDo()
    {
        //下面让 每天都刷到精灵商店！
        //获取今日已领取礼包时间
        DateTime tomorrow = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
        // Stores today's date at 23:59:59 as the shop's last land time, formatted by
        // DateTime.ToString with the current culture.
        ShopModule.Instance.SetLastLandTime(tomorrow.ToString());

        //首次进入游戏游戏
        if (PlayerPrefs.GetInt("FirstCharGift") == 0)
        {
            // The gift countdown lasts three days in milliseconds: 3 × 24 × 60 × 60 × 1000 =
            // 259,200,000. The first run also records the start time in LastTime.
            ScheduleData<int> data = Schedule<int>.Schedule_CD("CharGift", 3 * 24 * 60 * 60 * 1000, OnCoolDownFinish, 1,
                                                ScheduleUpdateType.HalfSecond);
            data.IsLoop = true;
            data.LoopTime = -1;

            PlayerPrefs.SetInt("FirstCharGift", 1);

            // 记录进入游戏时间
            PlayerPrefs.SetString("LastTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            PlayerPrefs.Save();
        }
        else
        {
            //获取保存进入游戏时间
            int distinceSecond = 0;
            // Both dates pass through a seconds-precision string, which drops fractions, and the
            // result is compared with 259200, three days in seconds.
            distinceSecond = CommonFuns.CheckDateDistance(DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                                                          DateTime.Parse(PlayerPrefs.GetString("LastTime")));

            //是否的确间隔了一定的时间                
            if (distinceSecond >= 259200)
            {
                //重启判断计时器
                ScheduleData<int> data = Schedule<int>.Schedule_CD("CharGift", 3 * 24 * 60 * 60 * 1000, OnCoolDownFinish, 1,
                                                ScheduleUpdateType.HalfSecond);
                // After three days or more, the countdown restarts at full length and LastTime is
                // reset.
                data.IsLoop = true;
                data.LoopTime = -1;

                // 记录进入游戏时间
                PlayerPrefs.SetString("LastTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                PlayerPrefs.Save();
            }
            else
            {
                // Otherwise only the remainder runs: 100,000 seconds elapsed leaves 159,200
                // seconds, scheduled as 159,200,000 ms. LastTime is kept, so later launches
                // measure from the same start.
                ScheduleData<int> data = Schedule<int>.Schedule_CD("CharGift", (259200 - distinceSecond) * 1000f, OnCoolDownFinish, 1,
                                                ScheduleUpdateType.HalfSecond);
                data.IsLoop = true;
                data.LoopTime = -1;
            }
        }
    }

    private void OnCoolDownFinish(int time)
    {
        // The refresh happens only while the gift UI is visible, after a two-second delay in a
        // coroutine run on Boot.
        if (UISystem.Instance.charGiftUIMgr.charGiftUI.uiRoot.gameObject.activeSelf)
        {
            Boot.Instance.StartCoroutine(CharGiftUpdate());
        }
    }

    private IEnumerator CharGiftUpdate()
    {
        yield return new WaitForSeconds(2.0f);

        UISystem.Instance.charGiftUIMgr.RestartTimeInfo();
        UISystem.Instance.characterSelectUIMgr.RestartTimeInfo();
    }
    #endregion
    
}
