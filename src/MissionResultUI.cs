/*
 * Drives the level result screen. MissionResultUI binds the scene objects, mostly three-entry
 * lists for stars and particle effects. Open resets the click gates, stores the level preview and
 * starts the drop animation, while SetResultInfo, called from outside, fills the reward rows, the
 * win or fail visuals and the gold counter. When the drop ends, stars light one by one and each
 * newly earned star adds its reward gold. Gold may then double before it is handed to
 * PlayerModule, and particle and title effects play before continuing is allowed. Coroutines run
 * on Boot and are tracked so leaving stops them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 关卡结算界面
/// </summary>
public class MissionResultUI
{
    /// <summary>
    /// Each of these four lists gets three entries in the constructor, one per star, with paths
    /// ending in 01, 02 and 03. Star index i maps to entry i in all of them.
    /// </summary>
    public List<Transform> tf_ParticleEffectList            = new List<Transform>();
    public List<GameObject> obj_DefaultStarList             = new List<GameObject>();
    public List<TweenScale> ts_ReceiveStarList              = new List<TweenScale>();
    public List<TweenScale> ts_StarLightList                = new List<TweenScale>();
    public Transform tf_RewardInfo;
    public GameObject bt_Continue;
    public GameObject bt_WeChat;
    public GameObject obj_FailureCry;
    public GameObject obj_FailureEffect;
    public GameObject obj_FailureTitle;
    public GameObject obj_AddGold;
    public GameObject obj_DoubleGold;
    public GameObject obj_SuccessEffect;
    public GameObject obj_SuccessTitleBak;

    public GameObject obj_MonthCard;
    public UILabel lb_TotalGold;
    public UILabel lb_Continue;

    public UITexture tex_RotationLight;

    public TweenPosition tp_FallObject;
    public TweenRotation tr_RotationLight;
    public TweenScale ts_SuccessTitle;

    /// <summary>
    /// The suffix is index + 1 formatted with "D2", so index 0 looks up "Particle/Effect01". The
    /// RotationLight object supplies both the texture and the rotation tween.
    /// </summary>
    public MissionResultUI()
    {
        Transform tranf = UISystem.Instance.FindSceneRoot(UIName);
        tf_RewardInfo               = tranf.FindChild("FallObject/ResultInfo/RewardInfo");
        for (int index = 0; index < 3; index++)
        {
            tf_ParticleEffectList.Add(tranf.FindChild("Particle/Effect" + (index + 1).ToString("D2")));
        }
        bt_WeChat                   = tranf.FindChild("FallObject/ButtonWeChat").gameObject;
        bt_Continue                 = tranf.FindChild("FallObject/ButtonContinue").gameObject;
        obj_SuccessEffect           = tranf.FindChild("SuccessEffect").gameObject;
        obj_FailureEffect           = tranf.FindChild("FallObject/FailureEffect").gameObject;
        obj_FailureCry              = tranf.FindChild("FallObject/TopInfo/FailureCry").gameObject;
        obj_FailureTitle            = tranf.FindChild("FallObject/TopInfo/FailureTitle").gameObject;
        obj_AddGold                 = tranf.FindChild("FallObject/ResultInfo/TotalGold/Add").gameObject;
        obj_DoubleGold              = tranf.FindChild("FallObject/ResultInfo/TotalGold/Double").gameObject;
        obj_SuccessTitleBak         = tranf.FindChild("SuccessTitleBak").gameObject;
        obj_MonthCard               = tranf.FindChild("FallObject/ResultInfo/MonthCardItem").gameObject;

        for (int index = 0; index < 3; index++)
        {
            obj_DefaultStarList.Add(tranf.FindChild("FallObject/ResultInfo/StarInfo/Default" + (index + 1).ToString("D2")).gameObject);
        }

        tex_RotationLight           = tranf.FindChild("FallObject/TopInfo/RotationLight").GetComponent<UITexture>();
        lb_TotalGold                = tranf.FindChild("FallObject/ResultInfo/TotalGold/Label").GetComponent<UILabel>();
        lb_Continue                 = tranf.FindChild("FallObject/ButtonContinue/Label").GetComponent<UILabel>();
        tp_FallObject               = tranf.FindChild("FallObject").GetComponent<TweenPosition>();
        tr_RotationLight            = tranf.FindChild("FallObject/TopInfo/RotationLight").GetComponent<TweenRotation>();
        ts_SuccessTitle             = tranf.FindChild("SuccessTitle").GetComponent<TweenScale>();

        for (int index = 0; index < 3; index++)
        {
            ts_ReceiveStarList.Add(tranf.FindChild("FallObject/ResultInfo/StarInfo/Star" + (index + 1).ToString("D2")).GetComponent<TweenScale>());
            ts_StarLightList.Add(tranf.FindChild("FallObject/ResultInfo/StarInfo/Light" + (index + 1).ToString("D2")).GetComponent<TweenScale>());
        }
    }

    public static String UIName
    {
        get
        {
            return typeof(MissionResultUI).Name;
        }
    }
}


public class MissionResultUIMgr : BaseUIMgr
{
    /// <summary>
    /// 结算界面对象
    /// </summary>
    private MissionResultUI missionResultUI;
    private GameObject m_PrebRewardItem;
    /// <summary>
    /// Stored in Open. Its starReward entries are read per star by SetRewardInfo and StarEffectEnd.
    /// </summary>
    private MissionModule.MissionPreview m_MissionPreview;
    /// <summary>
    /// 本局获得的分数
    /// </summary>
    private int m_CurrentStar = 0;
    /// <summary>
    /// 当前已经通过多少星
    /// </summary>
    private int m_CurrentBestStar = 0;

    /// <summary>
    /// 奖励的金币
    /// </summary>
    private int m_ReceiveTotalGold = 0;
    /// <summary>
    /// 动画是否结束
    /// </summary>
    private bool m_bAnimFinish = false;
    /// <summary>
    /// 继续按钮是否被点击
    /// </summary>
    private bool m_bContinueBtnClicked = false;

    /// <summary>
    /// Holds only the rows for stars earned this round beyond the previous best, keyed by star
    /// index. StarEffectEnd looks them up under the same condition that filled them.
    /// </summary>
    private Dictionary<int, MResultRewardItem> m_RewardDic = new Dictionary<int, MResultRewardItem>();
    /// <summary>
    /// Every coroutine started through StartRoutine, including those started from tween callbacks,
    /// so StopAllSoroutine can halt them before the screen is removed.
    /// </summary>
    private List<IEnumerator> m_Routines = new List<IEnumerator>();
    /// <summary>
    /// The current gold-counting coroutine. AddTotalGold stops the previous one before starting a
    /// new one, so two never write the label at once.
    /// </summary>
    private IEnumerator m_GoldScroll;

	public MissionResultUIMgr()
	{
        // 注册UI
        UISystem.Instance.RegisterUIMgr(MissionResultUI.UIName, this);
	}
    public override void Init()
    {
        missionResultUI = new MissionResultUI();
        
        m_PrebRewardItem = Resources.Load("UI/Item/" + MResultRewardItem.Name) as GameObject;

        missionResultUI.lb_Continue.text = LanguageManager.Instance.XMLGetText("Item_Continue_Game");

        UIEventListener.Get(missionResultUI.bt_WeChat).onClick = WeChatShareClicked;
        UIEventListener.Get(missionResultUI.bt_Continue).onClick = ContinueButtonClicked;
    }
    public override void Open()
    {
        IOSSetting();

        // Both gates start closed on each open. m_bAnimFinish opens 0.28 s into the drop, and
        // m_bContinueBtnClicked opens only at the end of the star sequence.
        m_bAnimFinish = false;
        m_bContinueBtnClicked = false;
        //预览这小关的内容  需要在界面关闭前完成获取对象的操作
        m_MissionPreview = UISystem.Instance.levelConditionUIMgr.getPreview();
        // The drop animation's finish callback starts the rest of the sequence.
        StartRoutine(PlayFallAnimation());
    }
    public override void Close()
    {

    }
    public override void Destroy()
    {

    }
    public void ContinueButtonClicked(GameObject btn)
    {
        // Continuing needs both gates open: the drop has settled, and the star sequence has
        // reached its end, either in the no-star branch of PlayStarEffect or in
        // SuccessTitleAniFinish.
        if (!m_bAnimFinish)
        {
            return;
        }
        if (!m_bContinueBtnClicked)
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        // Coroutines started by this screen are stopped before the UI is deleted.
        StopAllSoroutine();
        UISystem.Instance.DelUI(MissionResultUI.UIName);
        // Marks the level select screen as entered from a game before switching to the menu state.
        UISystem.Instance.selectLevelUIMgr.bEnterFromInGame = true;
        Boot.Instance.stateMachine.ChangeState(MenuState.StateName);
    }

    /// <summary>
    /// Same gates and cleanup as ContinueButtonClicked, but it restarts the current game through
    /// ModeSelector instead of going to the menu.
    /// </summary>
    private void RestartGameAgain(GameObject btn)
    {
        if (!m_bAnimFinish)
        {
            return;
        }
        if (!m_bContinueBtnClicked)
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        StopAllSoroutine();
        UISystem.Instance.DelUI(MissionResultUI.UIName);
        UISystem.Instance.selectLevelUIMgr.bEnterFromInGame = true;
        ModeSelector.GetInstance().RestartGame();
    }

    private void WeChatShareClicked(GameObject btn)
    {
        // Sharing waits only for the drop, not for the star sequence.
        if (!m_bAnimFinish)
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        // The capture is requested here, and WaitForScreenShot waits one second before sharing so
        // the image has time to be written.
        Application.CaptureScreenshot("Screenshot.png");
        StartRoutine(WaitForScreenShot());
        
    }

    /// <summary>
    /// ios的一系列设置
    /// </summary>
    private void IOSSetting()
    {
    }

    /// <summary>
    /// 停止所有动画
    /// </summary>
    private void StopAllSoroutine()
    {
        // Stops each tracked coroutine on Boot, where it was started, then empties the list.
        foreach (IEnumerator routine in m_Routines)
        {
            Boot.Instance.StopCoroutine(routine);
        }
        m_Routines.Clear();
    }

    private void StartRoutine(IEnumerator routine)
    {
        // Records the routine and then runs it on Boot. Only routines started here are stopped by
        // StopAllSoroutine.
        m_Routines.Add(routine);
        Boot.Instance.StartCoroutine(routine);
    }
    /// <summary>
    /// 设置结算界面的数据  外部可进行接口调用
    /// </summary>
    /// <param name="starNum"></param>
    /// <param name="gameGoldNum"></param>
    public void SetResultInfo(int starNum = 0, int gameGoldNum = 0)
    {
        //判断是否胜利
        bool bWin = starNum > 0 ? true : false;
        // The total restarts at zero and the label is set straight to gameGoldNum. The following
        // AddTotalGold(gameGoldNum) then makes the two equal: with 120 gold, the first scroll step
        // reaches 130 ≥ 120 and writes 120, so only later additions visibly count up.
        m_ReceiveTotalGold = 0;

        m_CurrentStar = starNum;
        // The best star count is read from a fresh preview here, not from m_MissionPreview.
        m_CurrentBestStar = UISystem.Instance.levelConditionUIMgr.getPreview().currentStar;
        missionResultUI.lb_TotalGold.text = gameGoldNum.ToString();

        PlayMissionSound(bWin);
        // Order matters here. SetRewardInfo needs m_CurrentStar, m_CurrentBestStar and the
        // m_MissionPreview stored by Open, so Open must have run first. AddTotalGold counts from
        // the label set above.
        SetRewardInfo();
        SetStateInfo(bWin);
        AddTotalGold(gameGoldNum);
        SetMonthCardState();
        SetWeChatShareState();

    }
    private void SetRewardInfo()
    {
        // The rows are rebuilt from scratch each time. The dictionary is emptied and old rows are
        // destroyed from the last child down so the indices stay valid.
        if (m_RewardDic.Count != 0)
        {
            m_RewardDic.Clear();
        }
        int cur = missionResultUI.tf_RewardInfo.childCount;
        for (int i = cur; i > 0; i--)
        {
            MonoBehaviour.DestroyImmediate(missionResultUI.tf_RewardInfo.GetChild(i - 1).gameObject);
        }
        // One row per star slot, three in all, stacked 80 units apart at y = 0, -80 and -160.
        for (int i = 0; i < missionResultUI.obj_DefaultStarList.Count; i++)
        {
            GameObject rewardItemObj = CommonFuns.InstantiateObject(m_PrebRewardItem, missionResultUI.tf_RewardInfo);
            rewardItemObj.transform.localPosition = new Vector3(0, -80 * i, 0);
            // If the instance name contains "(Clone)", that part is replaced by the row number, 01
            // to 03.
            rewardItemObj.name = rewardItemObj.name.Replace("(Clone)", (i + 1).ToString("D2"));

            MResultRewardItem rewardItem = rewardItemObj.GetComponent<MResultRewardItem>();
            rewardItem.SetInfo(i, m_MissionPreview.starReward[i], false);

            //小于月当前记录的不会播动画 等于的时候会重新播放动画 大于当前记录就会播放动作
            if (i < m_CurrentBestStar)
            {
                rewardItem.SetFinishState(true);
            }
            else if (m_CurrentStar > m_CurrentBestStar && i < m_CurrentStar && i >= m_CurrentBestStar)
            {
                m_RewardDic.Add(i, rewardItem);
            }

            // Resets the star display: earned-star sprites are hidden and default stars shown,
            // ready for PlayStarEffect.
            if (missionResultUI.ts_ReceiveStarList[i].gameObject.activeSelf)
            {
                missionResultUI.ts_ReceiveStarList[i].gameObject.SetActive(false);
            }
            if (!missionResultUI.obj_DefaultStarList[i].activeSelf)
            {
                missionResultUI.obj_DefaultStarList[i].SetActive(true);
            }
        }
    }
    private void SetStateInfo(bool bWin = false)
    {
        // bWin picks the light colour: index 0 (grey) for a loss, index 1 (yellow) for a win. The
        // failure visuals show only on a loss.
        int boolToInt = bWin ? 1 : 0;
        Color[] texColor = new Color[2] { new Color32(152, 152, 152, 255), new Color32(254, 240, 35, 255) };
        missionResultUI.tex_RotationLight.color = texColor[boolToInt];
        missionResultUI.obj_FailureCry.SetActive(!bWin);
        missionResultUI.obj_FailureTitle.SetActive(!bWin);
        missionResultUI.obj_FailureEffect.SetActive(!bWin);
    }

    /// <summary>
    /// 增加金币  并播放动画
    /// </summary>
    /// <param name="addNum"></param>
    /// <param name="speed">滚动速度</param>
    private void AddTotalGold(int addNum = 0, int speed = 10)
    {
        // The running total is the target the scroll counts toward.
        m_ReceiveTotalGold += addNum;

        PlayAddGoldAni(addNum);

        if (m_GoldScroll != null)
        {
            Boot.Instance.StopCoroutine(m_GoldScroll);
        }
        // speed is the step added per tick: 10 by default, 20 when doubling.
        m_GoldScroll = PlayGoldScrollAni(speed);
        StartRoutine(m_GoldScroll);
    }
    private void PlayAddGoldAni(int addNum)
    {
        // Zero or negative amounts show no "+N" popup, but AddTotalGold still restarts the scroll.
        if (addNum <= 0)
        {
            return;
        }
        else
        {
            missionResultUI.obj_AddGold.SetActive(true);
            UILabel lb = missionResultUI.obj_AddGold.GetComponent<UILabel>();
            lb.text = "+" + addNum;
            TweenAlpha ta = missionResultUI.obj_AddGold.GetComponent<TweenAlpha>();
            TweenPosition tp = missionResultUI.obj_AddGold.GetComponent<TweenPosition>();
            ta.ResetToBeginning();
            tp.ResetToBeginning();      
            ta.PlayForward();
            tp.PlayForward();
            // The popup hides itself when its fade ends.
            ta.SetOnFinished(() =>
            {
                missionResultUI.obj_AddGold.SetActive(false);
            });
        }
    }

    /// <summary>
    /// Each tick adds speed to the number in the label and stops once the total is reached, writing
    /// the exact total last. For example, label 120, total 170 and speed 10 show 130, 140, 150, 160
    /// and then 170. This relies on the label holding an integer, which every write in this class
    /// gives it.
    /// </summary>
    IEnumerator PlayGoldScrollAni(int speed = 0)
    {
        UILabel label = missionResultUI.lb_TotalGold;
        while (true)
        {
            yield return new WaitForSeconds(0.001f);
            int temp = int.Parse(label.text) + speed;
            if (temp >= m_ReceiveTotalGold)
            {
                label.text = m_ReceiveTotalGold.ToString();
                break;
            }
            else
            {
                label.text = temp.ToString();
            }
        }
    }

    IEnumerator PlayFallAnimation()
    {
        // The result panel drops from 800 units above into place.
        missionResultUI.tp_FallObject.from = new Vector3(0, 800, 0);
        missionResultUI.tp_FallObject.to = Vector3.zero;
        missionResultUI.tp_FallObject.ResetToBeginning();
        missionResultUI.tp_FallObject.PlayForward();
        // The star sequence starts only when this tween finishes.
        missionResultUI.tp_FallObject.SetOnFinished(() =>
        {
            StartRoutine(PlayStarEffect());
        });
        // Starts a position tween on the same object with the same duration and target, using
        // BounceIn easing.
        TweenPosition tp = TweenPosition.Begin(missionResultUI.tp_FallObject.gameObject, missionResultUI.tp_FallObject.duration, Vector3.zero);
        tp.method = UITweener.Method.BounceIn;
        // After 0.28 s the buttons accept clicks and, on a win, the success effect shows, even if
        // the drop is still moving.
        yield return new WaitForSeconds(.28f);
         
        m_bAnimFinish = true;
        if(m_CurrentStar > 0)
        {
            missionResultUI.obj_SuccessEffect.SetActive(true);
        }
    }
    IEnumerator PlayStarEffect()
    {
        // Lights the earned stars 0.7 s apart. temp copies i so each finish callback gets its own
        // index rather than the loop's final value.
        for (int i = 0; i < m_CurrentStar; i++)
        {
            missionResultUI.ts_ReceiveStarList[i].gameObject.SetActive(true);
            int temp = i;
            missionResultUI.ts_ReceiveStarList[i].SetOnFinished(() =>
            {
                StarEffectEnd(temp);
            });
            yield return new WaitForSeconds(0.7f);
        }
        // On a win, the gold-doubling and particle chain follow.
        if(m_CurrentStar > 0)
        {
            StartRoutine(PlayDoubleGoldAni());
        }
        else
        {
            // When no star is won the sequence ends here: the gold shown is granted, with no doubling or title effects.
            PlayerModule.Instance.HandleGold(m_ReceiveTotalGold, true);
            m_bContinueBtnClicked = true;
            TutorialManager.Instance.LevelFailResultTutorial(TeamManager.CurrentLevel);
        }
    }
    private void StarEffectEnd(int starIndex)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_star);
        // Only stars at or beyond the previous best pay out. With a best of 1 and a current of 3,
        // stars 1 and 2 add starReward[1] and starReward[2] and mark their rows; these are exactly
        // the keys SetRewardInfo put in m_RewardDic.
        if (m_CurrentStar > m_CurrentBestStar && starIndex > m_CurrentBestStar - 1)
        {
            AddTotalGold(m_MissionPreview.starReward[starIndex]);
            m_RewardDic[starIndex].SetFinishState(true);
        }
        PlayParticle(missionResultUI.tf_ParticleEffectList[starIndex]);
        // The default star is swapped for a light burst, which hides itself when its tween ends.
        missionResultUI.obj_DefaultStarList[starIndex].SetActive(false);
        missionResultUI.ts_StarLightList[starIndex].gameObject.SetActive(true);
        missionResultUI.ts_StarLightList[starIndex].SetOnFinished(() =>
        {
            missionResultUI.ts_StarLightList[starIndex].gameObject.SetActive(false);
        });
    }
    IEnumerator PlayDoubleGoldAni()
    {
        // With SpinachGold bought, the total is added to itself at step 20. For example, 150
        // becomes 300, counting 150, 170, … 290, 300.
        if (PassiveItemModule.GetInstance().IsPurchased(PassiveItemType.SpinachGold))
        {
            missionResultUI.lb_TotalGold.text = m_ReceiveTotalGold.ToString();
            missionResultUI.obj_DoubleGold.gameObject.SetActive(true);
            AddTotalGold(m_ReceiveTotalGold, 20);
            yield return new WaitForSeconds(0.2f);
        }
        // The doubled total is granted after 0.2 s, while the label may still be counting.
        PlayerModule.Instance.HandleGold(m_ReceiveTotalGold, true);
        StartRoutine(PlayStarEndParticle());
    }
    private void SetMonthCardState()
    {
        // The month card item shows only when both the pay flag and the endless tutorial check are
        // true.
        if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish)
        {
            missionResultUI.obj_MonthCard.SetActive(true);
        }
        else
        {
            missionResultUI.obj_MonthCard.SetActive(false);
        }
    }

    private void SetWeChatShareState()
    {
        // The share button needs both the endless tutorial check and the WeChat flag.
        if (TutorialManager.Instance.CheckEndLessTutorialFinish && GlobalConst.bWeiXin_Key)
        {
            missionResultUI.bt_WeChat.SetActive(true);
        }
        else
        {
            missionResultUI.bt_WeChat.SetActive(false);
        }
    }
    IEnumerator PlayStarEndParticle()
    {
        // Each AddParticlePos call lifts every effect by 100 units. PlayTitleEndParticle calls it
        // again, so the lifts add up within a run.
        AddParticlePos();
        // Effects play from last to first, 0.5 s apart, with 0.2 s after the first one before the
        // title scales in.
        for (int i = missionResultUI.tf_ParticleEffectList.Count; i > 0; i--)
        {
            PlayParticle(missionResultUI.tf_ParticleEffectList[i - 1]);
            if (i != 1)
            {
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
            }
        }
        missionResultUI.ts_SuccessTitle.gameObject.SetActive(true);
        missionResultUI.ts_SuccessTitle.ResetToBeginning();
        missionResultUI.ts_SuccessTitle.PlayForward();
        // When the title's scale ends, SuccessTitleAniFinish opens the continue gate.
        missionResultUI.ts_SuccessTitle.SetOnFinished(() =>
        {
            SuccessTitleAniFinish();
        });
    }
    private void SuccessTitleAniFinish()
    {
        // Once scaling ends, the title's texture is replaced with a loaded material.
        UITexture title = missionResultUI.ts_SuccessTitle.gameObject.GetComponent<UITexture>();
        title.mainTexture = null;
        title.material = Resources.Load("Material/result_success_title") as Material;
        Debug.Log("bt_Continue Active~!");
        // Opens the continue gate, then starts the closing particles.
        m_bContinueBtnClicked = true;
        TutorialManager.Instance.LevelSuccessResultTutorial();
        StartRoutine(PlayTitleEndParticle());
    }
    IEnumerator PlayTitleEndParticle()
    {
        // Effect 0 is moved to (-175, 400) for one burst and put back after 0.5 s, if it still
        // exists.
        Vector3 localPosBak = missionResultUI.tf_ParticleEffectList[0].localPosition;
        missionResultUI.tf_ParticleEffectList[0].localPosition = new Vector3(-175, 400, 0);
        missionResultUI.obj_SuccessTitleBak.SetActive(true);
        PlayParticle(missionResultUI.tf_ParticleEffectList[0]);
        yield return new WaitForSeconds(.5f);
        if (missionResultUI.tf_ParticleEffectList[0] != null)
        {
            missionResultUI.tf_ParticleEffectList[0].localPosition = localPosBak;
        }
        // Effect 2 is raised 200 units for one burst and lowered again before the final bursts.
        MoveParticlePos(missionResultUI.tf_ParticleEffectList[2], true);
        PlayParticle(missionResultUI.tf_ParticleEffectList[2]);
        yield return new WaitForSeconds(.5f);
        MoveParticlePos(missionResultUI.tf_ParticleEffectList[2], false);
        AddParticlePos();
        PlayParticle(missionResultUI.tf_ParticleEffectList[0]);
        PlayParticle(missionResultUI.tf_ParticleEffectList[2]);
        yield return new WaitForSeconds(.5f);
        PlayParticle(missionResultUI.tf_ParticleEffectList[1]);
        yield return new WaitForSeconds(.5f);
    }
    private void PlayParticle(Transform particleTrans)
    {
        // A null transform is ignored. Otherwise the effect is activated and every child's
        // ParticleSystem is played, so each child must carry one.
        if (particleTrans == null)
        {
            return;
        }
        if (!particleTrans.gameObject.activeSelf)
        {
            particleTrans.gameObject.SetActive(true);
        }
        for (int i = 0; i < particleTrans.childCount; i++)
        {
            ParticleSystem ps = particleTrans.GetChild(i).GetComponent<ParticleSystem>();
            ps.Play();
        }
    }
    private void AddParticlePos()
    {
        for (int i = 0; i < missionResultUI.tf_ParticleEffectList.Count; i++)
        {
            if (missionResultUI.tf_ParticleEffectList[i] == null)
            {
                continue;
            }
            Vector3 pos = missionResultUI.tf_ParticleEffectList[i].localPosition;
            pos.y += 100;
            missionResultUI.tf_ParticleEffectList[i].localPosition = pos;
        }
    }
    /// <summary>
    /// bAdd raises the transform by 200 and false lowers it by 200, so a paired call returns it to
    /// its start.
    /// </summary>
    private void MoveParticlePos(Transform particleTrans, bool bAdd = true)
    {
        if (particleTrans == null)
        {
            return;
        }
        Vector3 pos = particleTrans.localPosition;
        if (bAdd)
        {
            pos.y += 200;
        }
        else
        {
            pos.y -= 200;
        }
        particleTrans.localPosition = pos;

    }
    /// <summary>
    /// 供动画跳转使用 通过设置lable来实现
    /// </summary>
    public GameObject GetContinueObj(bool bSuccess = true)
    {
        // One button serves both results; only its label switches between the "again" and
        // "continue" texts.
        if (!bSuccess)
        {
            missionResultUI.lb_Continue.text = LanguageManager.Instance.XMLGetText("Item_Again");
        }
        else
        {
            missionResultUI.lb_Continue.text = LanguageManager.Instance.XMLGetText("Item_Continue_Game");
        }
        return missionResultUI.bt_Continue;
    }
    /// <summary>
    /// Unlike the buttons, this skips the animation gates. It stops the coroutines, removes the
    /// screen, selects the current level again and counts one more play.
    /// </summary>
    public void FailForAgainClicked()
    {          
        StopAllSoroutine();
        UISystem.Instance.DelUI(MissionResultUI.UIName);
        ModeSelector.GetInstance().SelectMission(UISystem.Instance.selectLevelUIMgr.getScene(), TeamManager.CurrentLevel);
        GlobalConst.iPlayNum++;
    }
    IEnumerator WaitForScreenShot()
    {
        yield return new WaitForSeconds(1f);
        SDKManager.Instance.Share();
    }
    /// <summary>
    /// Failure and success each have their own sound, chosen by bWin.
    /// </summary>
    private void PlayMissionSound(bool bWin)
    {
        if (!bWin)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_fail);
        }
        else
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_success_bg);
        }
    }
}
