/*
 * Runs the in-game HUD of a runner game and its pop-up panels for pause, revive, prop buying, gift
 * rewards and guides. The constructor registers the manager with UISystem. Init must run before
 * anything else: it builds the GameUI, finds the gameplay and power-up scripts on the "Player"
 * object, loads prefabs and binds button handlers. Each panel flow pauses the game through
 * inGameScripts and sets the character Animator speed to 0. It resumes through resumeGame,
 * ReviveGame or TutorialResumeGame. The Android back key is routed to the pause flow by
 * SetAndroidBack and cleared while the pause or revive panel is up. Revives use a daily free count
 * stored in PlayerPrefs before charging diamonds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.Script.Common;

public class GameUIMgr : BaseUIMgr
{
    /// <summary>
    /// Diamond price of one revive, charged only after the daily free revives stored under
    /// "ReviveEveryDayCount" reach zero.
    /// </summary>
    private const int REVIVE_COST = 20;

    // Game游戏界面
    public GameUI gameUI;

    /// <summary>
    /// Gameplay script found on the "Player" object in Init; pause, resume, revive, fail and result
    /// calls all go through it.
    /// </summary>
    private InGameScriptCS inGameScripts;
    /// <summary>
    /// Power-up controller on the same "Player" object; its aircraft-sound flag is read on pause
    /// and resume, and it fires the prop effects.
    /// </summary>
    private PowerupsMainControllerCS hPowerupsMainControllerCS;

    // Npc分数预设
    private GameObject NpcScorePreb;
    // Pet Skill
    private GameObject PetSkillPreb;
    // Revive
    private GameObject reveSupermanPreb, reveMonthcardPreb, reveLuckyPreb;
    // 标志
    private GameObject SignPreb;
    // Combo
    private GameObject ComboObj;

    // Gift box 金钱
    private GameObject GiftBoxMoneyPreb;

    /// <summary>
    /// Set to true in BuyActiveItem when currency is short, and reset to false by
    /// ClickBuyContinueBtn.
    /// </summary>
    public bool bEnterBuyProps = false;
    /// <summary>
    /// Set to true in ClickConfirmBtn when there is neither a free revive nor REVIVE_COST diamonds.
    /// </summary>
    public bool bEnterRevive = false;
    /// <summary>
    /// Static two-click toggle for ClickPlayerGuideTwo: when false, the next click opens the buy
    /// panel; when true, the next click finishes the guide and sets it back to false.
    /// </summary>
    public static bool bIsUse = false;

    //Countdown
    private bool bCountdown_01 = false;
    /// <summary>
    /// These flags make each countdown step (3, 2, 1) play its sound only once, even if
    /// SetCountdown is called again with the same value; SetCountdown with 0 or less clears them.
    /// </summary>
    private bool bCountdown_02 = false;
    private bool bCountdown_03 = false;

    /// <summary>
    /// Snapshot taken in Open and shown on the revive panel as the record; it is not refreshed
    /// during the run.
    /// </summary>
    public int tempBestDistance;
    /// <summary>
    /// Last value passed to SetDistance, stored even when the distance label is missing.
    /// </summary>
    public int tempDistance;

    /// <summary>
    /// Character ids that ChoosePlayer checks as possible gift characters.
    /// </summary>
    private int[] id = { 10002, 10003 };
    /// <summary>
    /// Rebuilt on every successful roll in ChoosePlayer with the ids from id that exist in config
    /// but are not yet owned.
    /// </summary>
    private List<int> IdList = new List<int>();
    /// <summary>
    /// Result of the coin flip in ChoosePlayer: 0 opens CharGiftUI and 1 opens GoodGiftPlayerUI.
    /// </summary>
    private int random;

    /// <summary>
    /// Registration happens at construction, before Init, so UISystem can find this manager by
    /// GameUI.UIName.
    /// </summary>
    public GameUIMgr()
    {
        UISystem.Instance.RegisterUIMgr(GameUI.UIName, this);
    }

    /// <summary>
    /// Sets up the fields every other method depends on; calling any other member before this one
    /// would meet a null gameUI or null scripts.
    /// </summary>
    public override void Init()
    {
        gameUI = new GameUI();

        // Both lookups assume an object named "Player" already exists in the scene when Init runs.
        inGameScripts = (InGameScriptCS)(GameObject.Find("Player").GetComponent(typeof(InGameScriptCS)));
        hPowerupsMainControllerCS = GameObject.Find("Player").GetComponent<PowerupsMainControllerCS>();

        // Each prefab is cast with 'as', so a missing asset gives null instead of throwing; only
        // CreatePetSkill checks for that null.
        NpcScorePreb = Resources.Load("UI/Item/ComboScore") as GameObject;
        PetSkillPreb = Resources.Load("UI/Item/PetSkill") as GameObject;
        SignPreb = Resources.Load("UI/Item/Sign") as GameObject;
        reveSupermanPreb = Resources.Load("UI/Item/Reve_superman") as GameObject;
        reveMonthcardPreb = Resources.Load("UI/Item/Reve_monthcard") as GameObject;
        reveLuckyPreb = Resources.Load("UI/Item/Reve_lucky") as GameObject;
        GiftBoxMoneyPreb = Resources.Load("UI/Item/RewardValue") as GameObject;

        // Each assignment replaces any earlier onClick handler on that button, so running Init
        // twice does not stack handlers.
        UIEventListener.Get(gameUI.pauseBtn).onClick = ClickPauseBtn;
        UIEventListener.Get(gameUI.continueBtn).onClick = ClickContinueBtn;
        UIEventListener.Get(gameUI.backBtn).onClick = ClickBackBtn;

        UIEventListener.Get(gameUI.confirmBtn).onClick = ClickConfirmBtn;
        UIEventListener.Get(gameUI.cancelBtn).onClick = ClickCancelBtn;

        UIEventListener.Get(gameUI.twoConfirmSureBtn).onClick = ClickTwoConfirmSureBtn;
        UIEventListener.Get(gameUI.twoConfirmCancelBtn).onClick = ClickTwoConfirmCancelBtn;

        UIEventListener.Get(gameUI.buyMangetBtn).onClick = ClickBuyManget;
        UIEventListener.Get(gameUI.buyInvincibleBtn).onClick = ClickBuyInvincible;
        UIEventListener.Get(gameUI.buyHelmetBtn).onClick = ClickBuyHelmet;
        UIEventListener.Get(gameUI.buyPropsContinueBtn).onClick = ClickBuyContinueBtn;

        // These guide backgrounds are the click targets for the first-play magnet guide, which
        // runs through ClickPlayerGuideOne and then ClickPlayerGuideTwo.
        UIEventListener.Get(gameUI.playerguideTwoBg).onClick = ClickPlayerGuideTwo;
        UIEventListener.Get(gameUI.playerguideOneBg).onClick = ClickPlayerGuideOne;//替身第一个界面背景

        UISystem.Instance.ResetUITween(gameUI.confirmXin_01);
        UISystem.Instance.ResetUITween(gameUI.confirmXin_02);
    }


    public override void Open()
    {
        // Re-arms the back key on every open so that back pauses the run.
        SetAndroidBack();

        // Read once per open, so a record broken during this run is not shown on the revive panel.
        tempBestDistance = PlayerModule.Instance.GetBestDistanceRecord();
       
        if (GlobalConst.isShowFPS)
        {
            gameUI.fpsObj.SetActive(true);
            gameUI.timeObj.SetActive(true);
        }
        else
        {
            gameUI.fpsObj.SetActive(false);
            gameUI.timeObj.SetActive(false);
        }

        //图标切换
        if (ModeSelector.GetInstance().Mode == ParkourMode.Mission)
        {
            // Mission mode shows "icon_gift" and Endless shows "icon_gift_02"; the second name is
            // also what CreateGiftBox checks before rolling for a character gift.
            gameUI.giftBoxSprite.spriteName = "icon_gift";
        }
        else if (ModeSelector.GetInstance().Mode == ParkourMode.Endless)
        {
            gameUI.giftBoxSprite.spriteName = "icon_gift_02";
        }
        // Resizes the sprite to the newly chosen icon, since the two icons may differ in size.
        gameUI.giftBoxSprite.MakePixelPerfect();
    }

    public override void Close()
    {
        // Clears the handler so the back key no longer triggers the pause flow once this UI is
        // closed.
        DeviceManager.Instance.AndroidBackEvent = null;
    }

    public override void Destroy()
    {
    }

    //设置游戏里面的距离
    public void SetDistance(int distance)
    {
        tempDistance = distance;
        if (gameUI.distanceLabel != null)
        {
            // For example, 1234 is shown as "1234米".
            gameUI.distanceLabel.text = distance.ToString() + "米";
        }
    }

    //设置游戏里面的金币
    public void SetCurrency(int currency)
    {
        if (gameUI.currrencyLabel != null)
        {
            gameUI.currrencyLabel.text = currency.ToString();
        }
    }

    //GetPauseBtn
    public UIButton GetPauseBtn()
    {
        // Exposed so other code can reach the same button that SetCountdown and Revive enable and
        // disable.
        return gameUI.pauseUIButton;
    }

    //设置游戏倒计时
    public void SetCountdown(int countdown)
    {
        // Zero or less ends the countdown: it hides every digit, re-enables pause and clears the
        // sound flags so the next countdown plays its sounds again.
        if (countdown <= 0)
        {
            gameUI.countdownObj.SetActive(false);
            gameUI.pauseUIButton.isEnabled = true;

            gameUI.countdownNum_01.SetActive(false);
            gameUI.countdownNum_02.SetActive(false);
            gameUI.countdownNum_03.SetActive(false);

            bCountdown_01 = false;
            bCountdown_02 = false;
            bCountdown_03 = false;
        }
        else if (countdown == 3)
        {
            if (!bCountdown_01)
            {
                // The sound plays only on the first call with 3 since the last reset.
                AudioManager.Instance.PlaySound(AudioManager.AudioName.se_countdown, false, 0);
                bCountdown_01 = true;
            }

            gameUI.countdownNum_01.SetActive(false);
            gameUI.countdownNum_02.SetActive(false);
            // The digit objects follow the value: countdownNum_03 is shown for 3 and
            // countdownNum_01 for 1.
            gameUI.countdownNum_03.SetActive(true);

            // Only step 3 shows the container and disables pause; steps 2 and 1 rely on it still
            // being on. Values above 3 change nothing.
            gameUI.countdownObj.SetActive(true);
            gameUI.pauseUIButton.isEnabled = false;
        }
        else if (countdown == 2)
        {
            if (!bCountdown_02)
            {
                AudioManager.Instance.PlaySound(AudioManager.AudioName.se_countdown, false, 0);
                bCountdown_02 = true;
            }

            gameUI.countdownNum_01.SetActive(false);
            gameUI.countdownNum_02.SetActive(true);
            gameUI.countdownNum_03.SetActive(false);
        }
        else if (countdown == 1)
        {
            if (!bCountdown_03)
            {
                AudioManager.Instance.PlaySound(AudioManager.AudioName.se_countdown, false, 0);
                bCountdown_03 = true;
            }

            gameUI.countdownNum_01.SetActive(true);
            gameUI.countdownNum_02.SetActive(false);
            gameUI.countdownNum_03.SetActive(false);
        }
    }

    //设置游戏里面的分数
    public void SetScore(int score)
    {
        if (gameUI.scoreLabel != null)
        {
            gameUI.scoreLabel.text = score.ToString();
        }

        // The best score is updated live only in Endless mode; for example, with a best of 500, a
        // score of 520 writes 520 on this call.
        int tempScore = PlayerModule.Instance.GetBestScoreRecord();
        if (ModeSelector.GetInstance().Mode == ParkourMode.Endless && score > tempScore)
        {
            PlayerModule.Instance.SetBestScoreRecord(score);
        }
    }
    //设置总的回合数
    public void SetTotalLife(int totalLife)
    {
        // Capped at 5, so at most five "B" characters are drawn; zero or a negative value leaves
        // the label empty.
        if (totalLife >= 5)
        {
            totalLife = 5;
        }

        string emptyStar = string.Empty;
        for (int i = 0; i < totalLife; i++)
        {
            emptyStar += "B";
        }

        if (gameUI.LifeLabelBg != null)
        {
            gameUI.LifeLabelBg.text = emptyStar;
        }
    }

    //设置当前的回合数
    public void SetCurrentLife(int currentLife)
    {
        // Up to 5 lives fill the first row with "A" and clear the second row. Above 5, the first
        // row is full and the extra lives go to the second row as "C"; for example, 7 gives
        // "AAAAA" and "CC".
        if (currentLife <= 5)
        {
            string star = string.Empty;
            for (int i = 0; i < currentLife; i++)
            {
                star += "A";
            }

            if (gameUI.LifeLabelFg_01 != null)
            {
                gameUI.LifeLabelFg_01.text = star;
            }
            if (gameUI.LifeLabelFg_02 != null)
            {
                // The second row is cleared so that dropping from above 5 lives removes its
                // characters.
                gameUI.LifeLabelFg_02.text = string.Empty;
            }
        }
        else 
        {
            if (gameUI.LifeLabelFg_01 != null)
            {
                gameUI.LifeLabelFg_01.text = "AAAAA";
            }

            string star = string.Empty;
            for (int i = 0; i < currentLife-5; i++)
            {
                star += "C";
            }

            if (gameUI.LifeLabelFg_02 != null)
            {
                gameUI.LifeLabelFg_02.text = star;
            }         
        }
    }

    //设置FPS
    public void UpdateFPS(string fps)
    {
        gameUI.fpsLabel.text = fps;
    }

    //设置当前的游戏时间
    public void UpdateTime(string useTime)
    {
        gameUI.useTimeLabel.text = useTime;
    }

    //设置游戏里面的宝箱数量
    public void SetGiftBox(int ibox)
    {
        // For example, 3 boxes show as "x3".
        gameUI.giftBoxLabel.text = "x" + ibox.ToString();
    }

    //宝箱缩放
    public void GiftBoxScale()
    {
        // Only starts the scale tween; the GiftBox coroutine turns it off after 2 seconds.
        gameUI.giftBox.GetComponent<TweenScale>().enabled = true;  
    }

    //取得获得宝箱小图片
    public System.Collections.IEnumerator GiftBox()
    {
        // Must be run with StartCoroutine: the tween is enabled, then disabled 2 seconds later.
        GiftBoxScale();
        yield return new WaitForSeconds(2f);
        gameUI.giftBox.GetComponent<TweenScale>().enabled = false;
    }

    //取得宝箱
    public GameObject GetGiftBox()
    {
        return gameUI.giftBox;
    }

    //取得Score背景的位置
    public GameObject GetScoreBg()
    {
        return gameUI.scoreBg;
    }

    /// <summary>
    /// Runs 0.1 seconds after the pause click. It clears the back key so back cannot stack a second
    /// pause, pops the panel in and pauses the game. It then halves the music volume, stops the
    /// aircraft loop, shows the panel, freezes the Animator and fills in the counts.
    /// </summary>
    private void PauseControl()
    {
        DeviceManager.Instance.AndroidBackEvent = null;
        PanelScale(gameUI.pauseUI.gameObject);
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);

        inGameScripts.pauseGame();
        AudioManager.Instance.ChangeBgmVolume(0.5f);

        // The aircraft loop is stopped here and restarted in ClickContinueBtn if the flag is still
        // set.
        if (hPowerupsMainControllerCS.isPlayAircraftSound)
        {
            AudioManager.Instance.StopSound(AudioManager.AudioName.se_aircraft);
        }

        gameUI.pause.SetActive(true);

        Animator anim = (Animator)TeamManager.Instance.Character.character.transform.GetComponent(typeof(Animator));
        // The character Animator is frozen separately; ClickTwoConfirmSureBtn sets its speed back
        // to 1.
        anim.speed = 0f;

        // Endless shows the gift-box count and Mission shows the red packet; any other mode leaves
        // both objects as they were.
        if (ModeSelector.GetInstance().Mode == ParkourMode.Endless)
        {
            gameUI.pauseGiftBox.SetActive(true);
            gameUI.pauseRedPacket.SetActive(false);
        }
        else if (ModeSelector.GetInstance().Mode == ParkourMode.Mission)
        {
            gameUI.pauseGiftBox.SetActive(false);
            gameUI.pauseRedPacket.SetActive(true);
        }

        //设置暂停的金币数和礼物盒数量
        SetPauseCurrentCoinNum(inGameScripts.bonusHelper.GetGoldForUI());
        SetPauseCurrentGiftBoxNum(GamingRewardModule.GetInstance().getCurBoxCount());
    }

    //GameUI点击暂停按钮
    public void ClickPauseBtn(GameObject go)
    {
        // The SDK is told at once, while the panel itself is delayed 0.1 seconds through a
        // Scheduler timer.
        SDKManager.Instance.PauseGame();
        Scheduler.Instance.AddTimer(0.1f, false, () => { PauseControl(); });
    }

    //点击PauseUI的继续按钮
    public void ClickContinueBtn(GameObject go)
    {
        // Restores the back-key handler that PauseControl cleared, then brings the volume back to
        // full before resuming.
        SetAndroidBack();
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
        AudioManager.Instance.ChangeBgmVolume(1.0f);

        if (hPowerupsMainControllerCS.isPlayAircraftSound)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_aircraft, true, 0);
        }

        gameUI.pause.SetActive(false);

        inGameScripts.resumeGame();
    }

    //点击PauseUI的返回游戏界面按钮
    public void ClickBackBtn(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
        // Leaving goes through a second confirmation panel instead of quitting the run straight
        // away.
        PanelScale(gameUI.twoConfirmUI.gameObject);
        gameUI.twoConfirm.SetActive(true);
    }

    //设置暂停界面的金币数量
    public void SetPauseCurrentCoinNum(int num)
    {
        if (gameUI.pauseCurrentCoinNum != null)
        {
            gameUI.pauseCurrentCoinNum.text = "x" + num.ToString();
        }
    }

    //设置暂停界面的礼物盒数量
    public void SetPauseCurrentGiftBoxNum(int num)
    {
        if (gameUI.pauseCurrentGiftBoxNum != null)
        {
            gameUI.pauseCurrentGiftBoxNum.text = "x" + num.ToString();
        }
    }

    //确定返回
    public void ClickTwoConfirmSureBtn(GameObject go)
    {
        // Quits mid-run in this order: stop the music, close this UI, switch to the menu state and
        // mark level select as entered from in-game. It then restores the Animator speed and
        // finally computes the results with false.
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
        AudioManager.Instance.StopMusic();

        UISystem.Instance.CloseUI(GameUI.UIName);
        Boot.Instance.stateMachine.ChangeState(MenuState.StateName);
        gameUI.pause.SetActive(false);

        UISystem.Instance.selectLevelUIMgr.bEnterFromInGame = true;

        Animator anim = (Animator)TeamManager.Instance.Character.character.transform.GetComponent(typeof(Animator));
        anim.speed = 1f;

        inGameScripts.CalculateResult(false);
    }

    //取消返回 
    public void ClickTwoConfirmCancelBtn(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);

        gameUI.twoConfirm.SetActive(false);
    }

    //Revive //Revive //Revive //Revive //Revive //Revive //Revive 
    //Revive //Revive //Revive //Revive //Revive //Revive //Revive //Revive 
    //Revive //Revive //Revive //Revive //Revive //Revive //Revive 

    public void Revive()
    {
        // Clears the back key so back cannot open the pause flow over the revive panel, and
        // disables the pause button until RevivePlayerEvent.
        DeviceManager.Instance.AndroidBackEvent = null;
        gameUI.revive.SetActive(true);
        gameUI.pauseUIButton.isEnabled = false;

        // The current distance and score are copied from the HUD labels, so they show whatever was
        // last written there.
        gameUI.nowDistance.text = gameUI.distanceLabel.text;
        gameUI.nowGrades.text = gameUI.scoreLabel.text;
        gameUI.bestLabel.text = tempBestDistance.ToString() + "米";

        //============================================ Tutorial ============================================ 
        if (!TutorialManager.Instance.IsCurrentLevelPass(TeamManager.CurrentLevel))
        {
            // On a level not yet passed in the tutorial, the cost is hidden and the button uses
            // the "Tutorial_Revive" text; ClickConfirmBtn still applies its usual free-count and
            // diamond rules.
            gameUI.costSign.SetActive(false);
            gameUI.costLabel.gameObject.SetActive(false);
            gameUI.costLabel2.gameObject.SetActive(false);

            gameUI.confirmBtnLabel.text = LanguageManager.Instance.XMLGetText("Tutorial_Revive");

            // Tutorial 105 opens once if its state check passes; otherwise tutorial 13 opens.
            if (TutorialManager.Instance.CheckTutorialState(105))
            {
                TutorialManager.Instance.OpenTutorialOnce(105);
            }
            else
            {
                TutorialManager.Instance.OpenTutorialMore(13);
            }
        }
        else
        {
            gameUI.confirmBtnLabel.text = LanguageManager.Instance.XMLGetText("youxizhong007");

            // When free daily revives remain, their count replaces the diamond cost (for example,
            // 2 shows "2"); at zero, the cost sign and cost label appear instead.
            if (PlayerPrefs.GetInt("ReviveEveryDayCount") > 0)
            {
                gameUI.costSign.SetActive(false);
                gameUI.costLabel.gameObject.SetActive(false);
                gameUI.costLabel2.gameObject.SetActive(true);

                gameUI.costLabel2.text = PlayerPrefs.GetInt("ReviveEveryDayCount").ToString();
            }
            else
            {
                gameUI.costSign.SetActive(true);
                gameUI.costLabel.gameObject.SetActive(true);
                gameUI.costLabel2.gameObject.SetActive(false);
            }
        }

        //============================================ Tutorial ============================================ 

        if (ModeSelector.GetInstance().Mode == ParkourMode.Endless)
        {
            gameUI.reviveGiftBox.SetActive(true);
            gameUI.reviveRedPacket.SetActive(false);
        }
        else if (ModeSelector.GetInstance().Mode == ParkourMode.Mission)
        {
            gameUI.reviveGiftBox.SetActive(false);
            gameUI.reviveRedPacket.SetActive(true);
        }

        //设置复活的金币数和礼物盒数量
        SetReviveCurrentCoinNum(inGameScripts.bonusHelper.GetGoldForUI());
        SetReviveCurrentGiftBoxNum(GamingRewardModule.GetInstance().getCurBoxCount());
    }

    public void ClickConfirmBtn(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
        // The free count is spent first: 2 becomes 1, is saved, and the player revives. At 0, 20
        // diamonds are needed: with 25, 5 remain and the player revives; with 15, only the
        // shortage tips appear.
        int reviveEveryDayCount = PlayerPrefs.GetInt("ReviveEveryDayCount");

        if (reviveEveryDayCount > 0)
        {
            --reviveEveryDayCount;
            PlayerPrefs.SetInt("ReviveEveryDayCount", reviveEveryDayCount);
            // Saved right away so the lower count is kept even if the app stops before a normal
            // save.
            PlayerPrefs.Save();
            RevivePlayerEvent();
        }
        else
        {
            if (PlayerModule.Instance.GetDiamond() >= REVIVE_COST)
            {
                PlayerModule.Instance.HandleDiamond(-REVIVE_COST, true);
                RevivePlayerEvent();
            }
            else
            {
                bEnterRevive = true;
                gFunction.DiamondShortageTips();
            }
        }
    }

    public void RevivePlayerEvent()
    {
        // Restores the back key, hides the panel and re-enables pause before the gameplay script
        // revives the player.
        SetAndroidBack();
        gameUI.revive.SetActive(false);
        gameUI.pauseUIButton.isEnabled = true;
        inGameScripts.ReviveGame();
    }

    public void ClickCancelBtn(GameObject go)
    {
        // Gives up the revive: hides the panel and closes this UI, stops the music, records the
        // current character and the BuyCancel choice for character select, then fails the run.
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
        gameUI.revive.SetActive(false);
        UISystem.Instance.CloseUI(GameUI.UIName);
        AudioManager.Instance.StopMusic();

        UISystem.Instance.characterSelectUIMgr.lastPlayCharId = TeamManager.Instance.Character.id;
        UISystem.Instance.characterSelectUIMgr.ct = CharacterSelectUIMgr.choiceType.BuyCancel;

        inGameScripts.failGame();
    }

    //设置复活需要花费的钻石
    public void SetCost(int cost)
    {
        if (gameUI.costLabel != null)
        {
            // For example, 20 shows as "花费20钻石".
            gameUI.costLabel.text = "花费" + cost.ToString() + "钻石";
        }
    }

    //设置复活页面的金币数量
    public void SetReviveCurrentCoinNum(int num)
    {
        if (gameUI.reviveCurrentCoinNum != null)
        {
            gameUI.reviveCurrentCoinNum.text = "x" + num.ToString();
        }
    }

    //设置复活页面的礼物盒数量
    public void SetReviveCurrentGiftBoxNum(int num)
    {
        if (gameUI.reviveCurrentGiftBoxNum != null)
        {
            gameUI.reviveCurrentGiftBoxNum.text = "x" + num.ToString();
        }
    }

    public void EnterBuyProps()
    {
        // During the first-play guide (Mission mode, scene 1, level 4, IsFirstPlay equal to 1),
        // the first guide panel is shown as well.
        if (ModeSelector.GetInstance().Mode == ParkourMode.Mission && UISystem.Instance.selectLevelUIMgr.getScene() == 1 && TeamManager.CurrentLevel == 4 && PlayerPrefs.GetInt("IsFirstPlay") == 1)
        {
            gameUI.playerguideOne.SetActive(true);
        }

        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
        // Pauses the game, freezes the Animator and refreshes the prop counts.
        inGameScripts.pauseGame();
        initPropsNum();
        Animator anim = (Animator)TeamManager.Instance.Character.character.transform.GetComponent(typeof(Animator));
        anim.speed = 0f;
    }

    public void ClickBuyManget(GameObject go)
    {
        // Each buy handler passes the ActiveItemType cast to int; BuyActiveItem casts it straight
        // back.
        BuyActiveItem((int)ActiveItemType.Magnet);
    }

    public void ClickBuyInvincible(GameObject go)
    {
        BuyActiveItem((int)ActiveItemType.Spinach);
    }

    public void ClickBuyHelmet(GameObject go)
    {
        BuyActiveItem((int)ActiveItemType.ProtectiveCap);
    }

    /// <summary>
    /// Runs in this order: check currency, check the item limit, close the buy panel and resume,
    /// add one item, fire the matching prop, deduct currency, refresh the prop bar. On a currency
    /// shortage it pauses again and shows the tips instead.
    /// </summary>
    private void BuyActiveItem(int index)
    {
        //### 购买道具的ActiveItemType枚举值对应道具ID的后三位
        ActiveItemType type = (ActiveItemType)index;

        ActiveItem item = ActiveItemModule.Instance.GetActiveItem(type);

        if (!PlayerModule.Instance.IsCurrencyEnough(item.currencyType, item.price))
        {
            Debug.Log("货币不足！Count: " + ShopModule.Instance.diamondConfig.GetMinData(item.currencyType).value + " ;Price: " + ShopModule.Instance.diamondConfig.GetMinData(item.currencyType).price);

            bEnterBuyProps = true;
            // EnterBuyProps pauses the game and freezes the Animator again, so the shortage tips
            // appear over a stopped run.
            EnterBuyProps();

            gFunction.CurrencyShortageTips(ShopModule.Instance.diamondConfig.GetMinData(item.currencyType));

            return;
        }

        // 道具数量
        int itemCount = ActiveItemModule.Instance.GetCurrentNum(type);

        // At or above maxNum, nothing is added and nothing is charged.
        if (itemCount >= item.maxNum)
        {
            Debug.Log("已达购买上限~！");
            return;
        }

        ClickBuyContinueBtn(null);//### 这行需放在AddActiveItem的前面（如果在背包道具数量不为零时，选中角色后不播放对应道具的动画）
        //### 增加道具
        ActiveItemModule.Instance.AddActiveItem(type, 1);

        if (type == ActiveItemType.Magnet)
        {
            gameUI.propScript.ClickMagnet(null);
        }
        else if (type == ActiveItemType.Spinach)
        {
            gameUI.propScript.ClickInvincible(null);
        }
        else if (type == ActiveItemType.ProtectiveCap)
        {
            gameUI.propScript.ClickHelmet(null);
        }

        // Currency is taken after the item is added and used; ReduceCurrency checks the balance
        // again and deducts only if it is enough.
        ReduceCurrency(item.currencyType, item.price);
        //### 该句放置于此处是为保证道具数量能够立即同步更新
        gameUI.propScript.updateState();
    }

    private void ReduceCurrency(CurrencyType type, int num)
    {
        // Only Gold and Diamond are handled, and only when the balance covers num; any other type,
        // or a short balance, deducts nothing.
        switch (type)
        {
            case CurrencyType.Gold:
                {
                    if (PlayerModule.Instance.GetGold() >= num)
                    {
                        PlayerModule.Instance.HandleGold(-num, true);
                    }
                }
                break;
            case CurrencyType.Diamond:
                {
                    if (PlayerModule.Instance.GetDiamond() >= num)
                    {
                        PlayerModule.Instance.HandleDiamond(-num, true);
                    }
                }
                break;
        }
    }

    public void initPropsNum()
    {
        // For example, 3 magnets show as "3个".
        gameUI.buyMagnetNum.text = ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet).ToString() + "个";
        gameUI.buyInvincibleNum.text = ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Spinach).ToString() + "个";
        gameUI.buyHelmetNum.text = ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.ProtectiveCap).ToString() + "个";

        // The prop bar is refreshed so it matches the counts just written.
        gameUI.propScript.updateState();
    }

    public void ClickBuyContinueBtn(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
        // Hides the buy panel and clears the shortage flag before resuming, so the panel is gone
        // when play restarts.
        gameUI.buyProps.SetActive(false);
        bEnterBuyProps = false;
        inGameScripts.resumeGame();
    }

    //Revive Item //Revive Item //Revive Item //Revive Item //Revive Item //Revive Item
    //Revive Item //Revive Item //Revive Item //Revive Item //Revive Item //Revive Item

    //创建宠物技能
    public void CreatePetSkill()
    {
        // Spawning is skipped if the prefab failed to load.
        if (PetSkillPreb)
        {
            //实例化Prefabs
            CommonFuns.InstantiateObject(PetSkillPreb, gameUI.petSkillParent, new Vector3(-100f, 100f, 0f));
        }
    }

    //超人
    public void CreateSuperManReve()
    {
        // The three revive effects use the same parent and offset as the pet skill, so they all
        // appear in the same spot.
        CommonFuns.InstantiateObject(reveSupermanPreb, gameUI.petSkillParent, new Vector3(-100f, 100f, 0f));
    }

    //月卡
    public void CreateMonthCardReve()
    {
        CommonFuns.InstantiateObject(reveMonthcardPreb, gameUI.petSkillParent, new Vector3(-100f, 100f, 0f));
    }

    //幸运
    public void CreateLuckyReve()
    {
        CommonFuns.InstantiateObject(reveLuckyPreb, gameUI.petSkillParent, new Vector3(-100f, 100f, 0f));
    }

    //创建Npc分数
    public void CreateNpcScore(int score,bool isCombo, int comboCount)
    {
        // A non-combo score spawns a new label and keeps it in ComboObj; a combo score reuses the
        // last kept label and only updates its count and score.
        if (!isCombo)
        {
            ComboObj = CommonFuns.InstantiateObject(NpcScorePreb, gameUI.NpcScoreParent, new Vector3(-50f, 200f, 0f));
        }

        ComboScore script = ComboObj.GetComponent<ComboScore>();
        script.SetValue(comboCount, score);
    }

    //创建标志，获得礼物盒
    public void CreateGiftBox(string value)
    {
        // Only the Endless gift icon name triggers a character-gift roll, and the roll happens
        // before the sign is spawned.
        if (value.Contains("icon_gift_02"))
        {
            ChoosePlayer();
        }
        
        // The sign is spawned 200 units up under NpcScoreParent and shows the sprite named by
        // value.
        GameObject obj = CommonFuns.InstantiateObject(SignPreb, gameUI.NpcScoreParent, new Vector3(0f, 200f, 0f));
        Sign script = obj.GetComponent<Sign>();
        script.SetGiftBoxSprite(value);
    }

    ///////////////////////////// Bonus /////////////////////////////
    ///随机数
    private void ChoosePlayer()
    {
        // Rolls only after the endless tutorial is finished. Random.Range(0, 100) with ints
        // returns 0 to 99, so the 0 to 29 branch is 30 chances in 100.
        if (TutorialManager.Instance.CheckEndLessTutorialFinish)
        {
            int tempRandom = Random.Range(0, 100);//一定的概率出现角色
            if (tempRandom >= 0 && tempRandom < 30)//30概率
            {
                //（没有分享的(角色没有解锁的，且没有在解锁列表里），有分享的）
                IdList.Clear();
                // Keeps ids that exist in config but that the player does not own yet.
                for (int i = 0; i < id.Length; i++)
                {
                    //（没有分享的(角色没有解锁的，且没有在解锁列表里），有分享的）
                    if (CharacterModule.Instance.FindCharacterFromConfig(id[i]) && !CharacterModule.Instance.FindCharacter(id[i]))
                    {
                        IdList.Add(id[i]);
                    }
                }

                // If not every character is owned: with candidates, a flip of Random.Range(0, 2)
                // gives 0 or 1 and picks CharGift or GoodGiftPlayer; with no candidates, it opens
                // CharGift. If every character is owned, GoodGiftPlayer opens only when candidates
                // exist.
                if (!UISystem.Instance.characterSelectUIMgr.HaveAllChar())
                {
                    if (IdList.Count > 0)
                    {
                        random = Random.Range(0, 2);//随机
                        if (random == 0)
                        {
                            CharGift();
                        }
                        else if (random == 1)
                        {
                            GoodGiftPlayer();
                        }
                    }
                    else
                    {
                        CharGift();
                    }
                }
                else
                {
                    if (IdList.Count > 0)
                    {
                        GoodGiftPlayer();
                    }
                }
            }
        }
    }

    ///普通的角色
    private void CharGift()
    {
        //进入UI
        PauseGame();
        // Both gift UIs pause the game and freeze the Animator first, then mark the entry as
        // InGame before they are shown.
        UISystem.Instance.charGiftUIMgr.enterType = CharGiftUIMgr.EnterCharGiftType.InGame;
        UISystem.Instance.ShowUI("CharGiftUI");
    }

    ///好的角色
    private void GoodGiftPlayer()
    {
        //进入UI
        PauseGame();
        UISystem.Instance.goodGiftPlayerUIMgr.enterType = GoodGiftPlayerUIMgr.EnterPlayerGiftType.InGame;
        UISystem.Instance.ShowUI("GoodGiftPlayerUI");
    }

    ///暂停游戏
    public void PauseGame()
    {
        inGameScripts.pauseGame();
        Animator anim = (Animator)TeamManager.Instance.Character.character.transform.GetComponent(typeof(Animator));
        anim.speed = 0f;
    }
    ///开始游戏
    public void StartFromPauseGame()
    {
        // Coming back from a gift UI also grants a ProtectiveCap power-up before the game resumes.
        hPowerupsMainControllerCS.collectedPowerup(System.Convert.ToInt32(PowerUps.ProtectiveCap), 0f, true);
        inGameScripts.resumeGame();//这句话必须最后加
    }
    //在游戏中获得礼物宝箱，奖励10银币 //在游戏中获得礼物宝箱，奖励10银币 //在游戏中获得礼物宝箱，奖励10银币
    //在游戏中获得礼物宝箱，奖励10银币 //在游戏中获得礼物宝箱，奖励10银币 //在游戏中获得礼物宝箱，奖励10银币
    //在游戏中获得礼物宝箱，奖励10银币 //在游戏中获得礼物宝箱，奖励10银币 //在游戏中获得礼物宝箱，奖励10银币
    public void AddGiftMoney()
    {
        // The reward runs as a coroutine started on Boot.
        Boot.Instance.StartCoroutine(RewardMoney());
    }

    private IEnumerator RewardMoney()//10
    {
        // After 0.2 seconds it spawns a "10" label under root, moves it from y -400 to -300 in 0.3
        // seconds and fades it over 1 second. It then adds 10 gold and schedules the label for
        // destruction.
        yield return new WaitForSeconds(0.2f);
        GameObject obj = CommonFuns.InstantiateObject(GiftBoxMoneyPreb, gameUI.root.transform);
        RewardValue script = obj.GetComponent<RewardValue>();
        TweenPosition tweener = obj.GetComponent<TweenPosition>();
        TweenAlpha tweenAlpha = obj.GetComponent<TweenAlpha>();
        tweener.from = new Vector3(250f, -400f, 0f);
        tweener.to = new Vector3(250f, -300f, 0f);
        tweener.duration = 0.3f;
        tweenAlpha.duration = 1f;

        //增加银币
        script.SetValue("10");
        MoneyAndScoreControll.GetInstance().AdditionGoldByGiftBox(10);

        Boot.Instance.StartCoroutine(destory(obj));//销毁 
    }
    
    /// <summary>
    /// Destroys the label 1 second after it is spawned, which matches the 1-second fade.
    /// </summary>
    private IEnumerator destory(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        Object.Destroy(obj);
    }

    //教学上下左右
    public void UpGuideStart()
    {
        // Each direction guide shows its arrow and the finger, then tweens the finger 100 units
        // from its current position: up adds to y, down subtracts from y, left subtracts from x
        // and right adds to x.
        gameUI.up.gameObject.SetActive(true);
        gameUI.finger.gameObject.SetActive(true);
        TweenPosition tweenPosition = gameUI.finger.GetComponent<TweenPosition>();
        tweenPosition.from = gameUI.finger.transform.position;
        tweenPosition.to = new Vector3(gameUI.finger.transform.position.x, gameUI.finger.transform.position.y + 100, gameUI.finger.transform.position.z);
        tweenPosition.PlayForward();
    }

    public void UpGuideEnd()
    {
        // Each guide end hides only its own arrow and the shared finger.
        gameUI.up.gameObject.SetActive(false);
        gameUI.finger.gameObject.SetActive(false);
    }

    public void DownGuideStart()
    {
        gameUI.down.gameObject.SetActive(true);
        gameUI.finger.gameObject.SetActive(true);
        TweenPosition tweenPosition = gameUI.finger.GetComponent<TweenPosition>();
        tweenPosition.from = gameUI.finger.transform.position;
        tweenPosition.to = new Vector3(gameUI.finger.transform.position.x, gameUI.finger.transform.position.y - 100, gameUI.finger.transform.position.z);
        tweenPosition.PlayForward();
    }

    public void DownGuideEnd()
    {
        gameUI.down.gameObject.SetActive(false);
        gameUI.finger.gameObject.SetActive(false);
    }

    public void LeftGuideStart()
    {
        gameUI.left.gameObject.SetActive(true);
        gameUI.finger.gameObject.SetActive(true);
        TweenPosition tweenPosition = gameUI.finger.GetComponent<TweenPosition>();

        tweenPosition.from = gameUI.finger.transform.position;
        tweenPosition.to = new Vector3(gameUI.finger.transform.position.x - 100f, gameUI.finger.transform.position.y, gameUI.finger.transform.position.z);
        tweenPosition.PlayForward();
    }

    public void LeftGuideEnd()
    {
        gameUI.left.gameObject.SetActive(false);
        gameUI.finger.gameObject.SetActive(false);
    }

    public void RightGuideStart()
    {
        gameUI.right.gameObject.SetActive(true);
        gameUI.finger.gameObject.SetActive(true);
        TweenPosition tweenPosition = gameUI.finger.GetComponent<TweenPosition>();
        tweenPosition.from = gameUI.finger.transform.position;
        tweenPosition.to = new Vector3(gameUI.finger.transform.position.x + 100f, gameUI.finger.transform.position.y, gameUI.finger.transform.position.z);
        tweenPosition.PlayForward();
    }

    public void RightGuideEnd()
    {
        gameUI.right.gameObject.SetActive(false);
        gameUI.finger.gameObject.SetActive(false);
    }

    public void SetGameUIOnOrOff(bool flag)
    {
        if (flag)
        {
            gameUI.root.SetActive(true);
        }
        else
        {
            gameUI.root.SetActive(false);
        }
    }

    //改变AndroidBack状态
    public void SetAndroidBack()
    {
        // The back key follows the same path as the pause button, including the 0.1-second delay.
        DeviceManager.Instance.AndroidBackEvent = OnClickAndroidBack;
    }

    private void OnClickAndroidBack()
    {
        ClickPauseBtn(null);
    }

    //点击玩家指引Two的时候
    private void ClickPlayerGuideTwo(GameObject go)
    {
        // Part of the first-play guide. On the first click (bIsUse false), it hides the finger and
        // opens the buy flow. On the second click, it hides the guide, resumes and fires the
        // magnet, marks first play as completed and grants fragments once, guarded by
        // "20fragment".
        if (ModeSelector.GetInstance().Mode == ParkourMode.Mission && UISystem.Instance.selectLevelUIMgr.getScene() == 1 && TeamManager.CurrentLevel == 4 && PlayerPrefs.GetInt("IsFirstPlay") == 1)
        {//点击第二次
            if (!bIsUse)
            {//道具界面的
                gameUI.playerguidefinger.SetActive(false);
                UISystem.Instance.gameUIMgr.EnterBuyProps();

                bIsUse = true;
            }
            else
            {
                gameUI.playerguideTwo.SetActive(false);
                bIsUse = false;

                ClickBuyContinueBtn(gameUI.buyPropsContinueBtn);
                Boot.Instance.StartCoroutine(GuideMagent());

                PlayerPrefs.SetInt("IsFirstPlay", (int)FistPlaySetting.Completed);
                PlayerPrefs.Save();

                // The "20fragment" flag is set to 1 after the grant, so the fragments are given
                // only once.
                if (PlayerPrefs.GetInt("20fragment") == 0)
                {
                    FragmentModule.GetInstance().AddFragment(1100, 20);
                    PlayerPrefs.SetInt("20fragment", 1);
                    PlayerPrefs.Save();
                }
            }
        }
    }

    //引导磁铁
    private IEnumerator GuideMagent()
    {
        // Clicks the magnet button at the end of the frame in which the guide closed and the game
        // resumed.
        yield return new WaitForEndOfFrame();
        gameUI.props.GetComponent<Props>().ClickMagnet(gameUI.props.transform.Find("Magnet/MagnetBtn").gameObject);
    }

    //点击玩家指引One的时候
    private void ClickPlayerGuideOne(GameObject go)
    {
        if (ModeSelector.GetInstance().Mode == ParkourMode.Mission && UISystem.Instance.selectLevelUIMgr.getScene() == 1 && TeamManager.CurrentLevel == 4 && PlayerPrefs.GetInt("IsFirstPlay") == 1)
        {
            // Grants the magnet used by the guide; the next step then continues in the WaitAFrame
            // coroutine.
            ActiveItemModule.Instance.AddActiveItem(ActiveItemType.Magnet, 1);
            Boot.Instance.StartCoroutine(WaitAFrame());
        }
    }

    //等待一帧
    private IEnumerator WaitAFrame()
    {
        // Waits 0.1 seconds rather than one frame. It then shows the new magnet count, closes the
        // buy panel and resumes, and finally shows guide two with its finger and pauses again.
        yield return new WaitForSeconds(0.1f);

        gameUI.props.GetComponent<Props>().magnetUILabel.text = ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet).ToString();
        gameUI.props.GetComponent<Props>().updateState();

        ClickBuyContinueBtn(gameUI.buyPropsContinueBtn);
        gameUI.playerguideTwo.SetActive(true);
        gameUI.playerguidefinger.SetActive(true);
        inGameScripts.pauseGame();
    }

    private void PanelAnim(GameObject go, float time, Vector3 start, Vector3 end)
    {
        // Snaps go to start, then bounces it to end over time.
        go.transform.localPosition = start;
        TweenPosition twPos = TweenPosition.Begin(go, time, end);
        twPos.method = UITweener.Method.BounceIn;
    }

    //通用放大动作
    private void PanelScale(GameObject go)
    {
        // Starts at 10% scale and grows to full local scale in 0.2 seconds with easeOutBack, so
        // the panel briefly overshoots.
        go.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        iTween.ScaleTo(go, iTween.Hash("easeType", iTween.EaseType.easeOutBack, "time", 0.2f, "scale", new Vector3(1f, 1f, 1f), "islocal", true));
    }

    //复活
    public GameObject GetReviveConfirmBtnObj()
    {
        return gameUI.confirmBtn;
    }

    public void SetReviveConfirmBtnTweenState(bool state)
    {
        // Turning the pulse off also resets the scale to one, so the button is not left at a
        // mid-tween size.
        TweenScale confirmBtnTweener = gameUI.confirmBtn.GetComponent<TweenScale>();
        confirmBtnTweener.enabled = state;
        if (!state)
        {
            gameUI.confirmBtn.transform.localScale = Vector3.one;
        }
    }
    //复活

    public Props GetPropManager()
    {
        return gameUI.propScript;
    }

    public GameObject GetPropSpinachObj()
    {
        // Uses the button stored on Props when it is set; otherwise it finds the child by path
        // under props.
        Props tempProp = gameUI.props.GetComponent<Props>();
        GameObject tempBtnObj = tempProp.invincibleBtn;
        if (tempBtnObj == null)
        {
            tempBtnObj = gameUI.props.transform.FindChild("Invincible/InvincibleBtn").gameObject;
        }
        return tempBtnObj;
    }

    public GameObject GetPropProtectiveCapObj()
    {
        Props tempProp = gameUI.props.GetComponent<Props>();
        GameObject tempBtnObj = tempProp.helmetBtn;
        if (tempBtnObj == null)
        {
            tempBtnObj = gameUI.props.transform.FindChild("Helmet/HelmetBtn").gameObject;
        }
        return tempBtnObj;
    }

    public GameObject GetPropMagnetObj()
    {
        Props tempProp = gameUI.props.GetComponent<Props>();
        GameObject tempBtnObj = tempProp.magnetBtn;
        if (tempBtnObj == null)
        {
            tempBtnObj = gameUI.props.transform.FindChild("Magnet/Magnet").gameObject;
        }
        return tempBtnObj;
    }

    public void PlaySpinachEffect()
    {
        // Each effect resumes through TutorialResumeGame, then fires its power-up with 0 and
        // false; Spinach maps to PowerUps.Ghost.
        InGameResumeGame(inGameScripts);
        hPowerupsMainControllerCS.collectedPowerup(System.Convert.ToInt32(PowerUps.Ghost), 0f, false);
    }

    public void PlayProtectiveCapEffect()
    {
        InGameResumeGame(inGameScripts);
        hPowerupsMainControllerCS.collectedPowerup(System.Convert.ToInt32(PowerUps.ProtectiveCap), 0f, false);
    }

    public void PlayMagnetEffect()
    {
        InGameResumeGame(inGameScripts);
        hPowerupsMainControllerCS.collectedPowerup(System.Convert.ToInt32(PowerUps.Magnetism), 0f, false);
    }

    private void InGameResumeGame(InGameScriptCS scriptInGame)
    {
        // Falls back to a fresh lookup on "Player" when it is given null.
        if (scriptInGame == null)
        {
            scriptInGame = (InGameScriptCS)(GameObject.Find("Player").GetComponent(typeof(InGameScriptCS)));
        }

        scriptInGame.TutorialResumeGame();
    }

    public void DirectionTutorial()
    {
    }

    public void ReadyToStart()
    {
        // Ends the countdown on both the HUD and the prop bar, which re-enables the pause button.
        SetCountdown(0);
        gameUI.propScript.SetCountdown(0);
    }

    // only Revive //only Revive //only Revive //only Revive 
    // only Revive //only Revive //only Revive //only Revive
    public void Revive(int lives)
    {
        // Revive 至少保证星数状态
        SetTotalLife(lives);
        // Both rows are rebuilt from the same count; for example, 3 draws three "B" and three "A"
        // and clears the second row.
        SetCurrentLife(lives);
        

        // Revive 道具效果动画隐藏
        gameUI.propScript.magnetShadow.SetActive(false);
        gameUI.propScript.invincibleShadow.SetActive(false);
        gameUI.propScript.helmetShadow.SetActive(false);
    }
}
