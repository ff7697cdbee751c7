/*
 * Drives the character upgrade screen: it fills the level, bonus, life-icon and fragment-cost
 * widgets of CharacterUpgradeUI from the character config, and spends fragments or opens purchase
 * prompts when its buttons are pressed. The character must be handed over through SetCharacterData
 * before Init, because Init at once refreshes the widgets from that character's id and level. Both
 * ways of gaining levels, a single upgrade and a bought jump to max level, raise the shown
 * character and its matching list entry, then update the gift flags, achievement counts and
 * widgets. While open, it listens to a static animation-loop event to swap the character between
 * two idle clips, and Close removes that listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterUpgradeUIMgr : BaseUIMgr
{
    /// <summary>
    /// The character whose level and costs are shown; UpdateCharacterInfo and the click handlers
    /// read its id and level without a null check.
    /// </summary>
    private CharacterData characterData;
    private CharacterConfig cc;
    /// <summary>
    /// List whose entry with the same id is kept in step whenever the shown character gains levels.
    /// </summary>
    private List<CharacterData> tempList;
    public CharacterUpgradeUI characterUpgradeUI;

    /// <summary>
    /// Mirrors the allPowerful toggle; it is re-read on each upgrade click and toggle click, and
    /// UpdateFragementNum uses it to pick which fragment count to show.
    /// </summary>
    private bool isUseAllpowerful = false;

    /// <summary>
    /// Animator of the current team character, fetched again on Open and on every loop callback so
    /// it follows the character now in the scene.
    /// </summary>
    private MecanimControl mecanimControl;
    public CharacterUpgradeUIMgr()
    {
        // Registration happens at construction, so the UI system can find this manager by the UI's
        // name before Init runs.
        UISystem.Instance.RegisterUIMgr(CharacterUpgradeUI.UIName, this);
    }

    public override void Init()
    {
        // The view is built first so the listeners below can attach to its buttons.
        characterUpgradeUI = new CharacterUpgradeUI();
        cc = CharacterModule.Instance.GetCharacterConfig();
        tempList = new List<CharacterData>();
        UIEventListener.Get(characterUpgradeUI.upgradeBtn).onClick = OnClickUpgradeBtn;
        UIEventListener.Get(characterUpgradeUI.allPowerful).onClick = OnClickAllPowerful;
        UIEventListener.Get(characterUpgradeUI.upgradeToMaxBtn).onClick = OnClickUpgradeToMaxBtn;
        UIEventListener.Get(characterUpgradeUI.playerguideBg).onClick = OnClickPlayerGuideBg;
        // Needs characterData to be set already, since it reads its id and level.
        UpdateCharacterInfo();
        mecanimControl = TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl)) as MecanimControl;
    }

    /// <summary>
    /// Tutorial tap: it runs the normal upgrade click, stores 8 under "IsFirstPlay" and saves at
    /// once, re-enables swiping on the background, and hides the guide overlay.
    /// </summary>
    private void OnClickPlayerGuideBg(GameObject go)
    {
        OnClickUpgradeBtn(characterUpgradeUI.upgradeBtn);
        PlayerPrefs.SetInt("IsFirstPlay", 8);
        PlayerPrefs.Save();
        BackgroundChar.bCanSwiep = true;
        characterUpgradeUI.playerguide.SetActive(false);
    }

    public override void Open()
    {
        // Runs the slide-in animation on the Boot coroutine host, since this manager is not a
        // component and cannot start coroutines itself.
        Boot.Instance.StartCoroutine(CharacterUpgradeAnim());
        UpdateCharacterInfo();
        // The event is static, so each Open adds one handler; Close must run before the next Open
        // or the handler fires more than once per loop.
        MecanimControl.OnAnimationLoop += OnAnimationLoop;
        mecanimControl = TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl)) as MecanimControl;

        gFunction.ShowTopStatusUI(characterUpgradeUI.mainRoot, EnterRechargeShop.CharaterUpgrade, CloseCharacterUpgradeUI, ToRechargeShopEvent);


    }

    public override void Close()
    {
        // Pairs with the subscription in Open.
        MecanimControl.OnAnimationLoop -= OnAnimationLoop;
    }

    /// <summary>
    /// Keeps the character cycling between idle clips: once Idle_1 or Default reports 0 or 1 plays,
    /// it cross-fades to Idle_2 on the next frame, and after Idle_2 plays once it plays Idle_1
    /// again.
    /// </summary>
    void OnAnimationLoop(AnimationData animData)
    {
        mecanimControl = TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl)) as MecanimControl;
        if (animData.clipName.Equals("Idle_1") ||
        animData.clipName.Equals("Default"))
        {
            if (animData.timesPlayed == 1 ||
            animData.timesPlayed == 0)
            {
                Boot.Instance.StartCoroutine(WaitTest());
            }
        }
        else if (animData.clipName.Equals("Idle_2"))
        {
            if (animData.timesPlayed == 1)
            {
                mecanimControl.Play("Idle_1");

            }
        }
    }

    /// <summary>
    /// Waits for the end of the frame before cross-fading over 0.3 seconds, using whichever
    /// animator the field holds by then.
    /// </summary>
    System.Collections.IEnumerator WaitTest()
    {
        yield return new WaitForEndOfFrame();
        mecanimControl.CrossFade("Idle_2", 0.3f);

    }


    /// <summary>
    /// Rebuilds every widget from the config rows for the current level and the level above it,
    /// then ends by calling OnClickAllPowerful, so the cost label's final text always comes from
    /// UpdateFragementNum.
    /// </summary>
    void UpdateCharacterInfo()
    {
        characterUpgradeUI.curLevelLabel.text = "目前: LV." + characterData.level;
        characterUpgradeUI.nextLevelLabel.text = "升级:  LV." + (characterData.level + 1);
        characterUpgradeUI.curItemLabel.text = "+" + cc.GetCharacterDataByLevel(characterData.id, characterData.level).powerUpAddition + "%";
        characterUpgradeUI.curGoldLabel.text = "+" + cc.GetCharacterDataByLevel(characterData.id, characterData.level).goldAddition + "%";

        // At max level there is no next row, so the next-level labels repeat the current level's
        // values and the upgrade controls are hidden or greyed.
        if (characterData.level == cc.FindCharacterMaxLevel(characterData.id))//最大等级
        {
            characterUpgradeUI.nextLevelLabel.text = "升级:  LV." + (characterData.level);
            characterUpgradeUI.nextItemLabel.text = "+" + cc.GetCharacterDataByLevel(characterData.id, characterData.level).powerUpAddition + "%";
            characterUpgradeUI.nextGoldLabel.text = "+" + cc.GetCharacterDataByLevel(characterData.id, characterData.level).goldAddition + "%";

            characterUpgradeUI.charFragment.gameObject.SetActive(false);
            characterUpgradeUI.upgradeBtnLabel.gameObject.SetActive(false);
            characterUpgradeUI.maxlevelLabel.gameObject.SetActive(true);
            characterUpgradeUI.upgradeBtnLabel2.gameObject.SetActive(false);
            characterUpgradeUI.upgradeBtn.GetComponent<UISprite>().spriteName = "cm_btn_04";
            characterUpgradeUI.upgradeBtn.GetComponent<UIButton>().normalSprite = "cm_btn_04";
            characterUpgradeUI.TipIcon.SetActive(false);
            characterUpgradeUI.greyBtn.SetActive(true);
            characterUpgradeUI.next.SetActive(false);
            characterUpgradeUI.maxlevelLabel.color = new Color(0.4156863f, 0.4156863f, 0.4156863f);
            characterUpgradeUI.maxlevelLabel.effectColor = new Color(1f, 1f, 1);
            characterUpgradeUI.upgradeToMaxBtn.SetActive(false);
            characterUpgradeUI.charFragment.GetComponent<UISprite>().MakePixelPerfect();
            characterUpgradeUI.charFragment.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            
        }
        else
        {
            characterUpgradeUI.maxlevelLabel.gameObject.SetActive(false);
            characterUpgradeUI.charFragment.gameObject.SetActive(true);
            characterUpgradeUI.upgradeBtnLabel.gameObject.SetActive(true);
            characterUpgradeUI.upgradeBtn.GetComponent<UISprite>().spriteName = "cm_btn_03";
            characterUpgradeUI.upgradeBtn.GetComponent<UIButton>().normalSprite = "cm_btn_03";
            characterUpgradeUI.maxlevelLabel.color = new Color(0.4627451f, 0.9333334f, 0.3568628f);
            characterUpgradeUI.maxlevelLabel.effectColor = new Color(0.4235294f, 1f, 0.9490196f);
            characterUpgradeUI.greyBtn.SetActive(false);
            characterUpgradeUI.upgradeToMaxBtn.SetActive(true);
            characterUpgradeUI.upgradeBtnLabel.text = "升级";
            characterUpgradeUI.TipIcon.SetActive(true);
            characterUpgradeUI.nextLevelLabel.text = "升级:  LV." + (characterData.level + 1);
            characterUpgradeUI.nextItemLabel.text = "+" + cc.GetCharacterDataByLevel(characterData.id, characterData.level + 1).powerUpAddition + "%";
            characterUpgradeUI.nextGoldLabel.text = "+" + cc.GetCharacterDataByLevel(characterData.id, characterData.level + 1).goldAddition + "%";


            // Cost is taken from the next level's config row.
            int needNum = cc.GetCharacterDataByLevel(characterData.id, characterData.level + 1).upgradeExpense.amount;
            int havingFragment = -1;
            // Characters 10001, 10002 and 10003 read the counts of fragment data 1100, 1103 and
            // 1106; any other id keeps -1.
            switch (characterData.id)
            {
                case 10001:
                    havingFragment = (FragmentModule.GetInstance().GetFragmentData(1100)).currentNum;
                    break;
                case 10002:
                    havingFragment = (FragmentModule.GetInstance().GetFragmentData(1103)).currentNum;
                    break;
                case 10003:
                    havingFragment = (FragmentModule.GetInstance().GetFragmentData(1106)).currentNum;
                    break;
                default:
                    break;
            }

            characterUpgradeUI.charFragment.GetComponent<UISprite>().MakePixelPerfect();
            characterUpgradeUI.charFragment.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            string numStr = string.Empty;
            // The label is capped at the cost: having 12 with a cost of 10 shows "10/10", while 3
            // of 10 shows "3/10".
            if (havingFragment < needNum)
            {
                numStr = havingFragment + "/" + needNum;
            }
            else
            {
                numStr = needNum + "/" + needNum;
            }
            characterUpgradeUI.costLabel.text = numStr.ToString();

            // Fill ratio, e.g. 3 of 10 gives 0.3; it is not capped, so 12 of 10 gives 1.2, and an
            // id outside the three gives a negative value.
            characterUpgradeUI.costProgressBar.value = (float)havingFragment / (float)needNum;
        }
        // Shows the first n of five life icons for n from 1 to 5; any other value leaves the icons
        // as they were.
        switch (cc.GetCharacterDataByLevel(characterData.id, characterData.level).lives)
        {
            case 1:
                characterUpgradeUI.curLifeOne.gameObject.SetActive(true);
                characterUpgradeUI.curLifeTwo.gameObject.SetActive(false);
                characterUpgradeUI.curLifeThree.gameObject.SetActive(false);
                characterUpgradeUI.curLifeFour.gameObject.SetActive(false);
                characterUpgradeUI.curLifeFive.gameObject.SetActive(false);
                break;
            case 2:
                characterUpgradeUI.curLifeOne.gameObject.SetActive(true);
                characterUpgradeUI.curLifeTwo.gameObject.SetActive(true);
                characterUpgradeUI.curLifeThree.gameObject.SetActive(false);
                characterUpgradeUI.curLifeFour.gameObject.SetActive(false);
                characterUpgradeUI.curLifeFive.gameObject.SetActive(false);
                break;
            case 3:
                characterUpgradeUI.curLifeOne.gameObject.SetActive(true);
                characterUpgradeUI.curLifeTwo.gameObject.SetActive(true);
                characterUpgradeUI.curLifeThree.gameObject.SetActive(true);
                characterUpgradeUI.curLifeFour.gameObject.SetActive(false);
                characterUpgradeUI.curLifeFive.gameObject.SetActive(false);
                break;
            case 4:
                characterUpgradeUI.curLifeOne.gameObject.SetActive(true);
                characterUpgradeUI.curLifeTwo.gameObject.SetActive(true);
                characterUpgradeUI.curLifeThree.gameObject.SetActive(true);
                characterUpgradeUI.curLifeFour.gameObject.SetActive(true);
                characterUpgradeUI.curLifeFive.gameObject.SetActive(false);
                break;
            case 5:
                characterUpgradeUI.curLifeOne.gameObject.SetActive(true);
                characterUpgradeUI.curLifeTwo.gameObject.SetActive(true);
                characterUpgradeUI.curLifeThree.gameObject.SetActive(true);
                characterUpgradeUI.curLifeFour.gameObject.SetActive(true);
                characterUpgradeUI.curLifeFive.gameObject.SetActive(true);
                break;
            default:
                break;
        }

        // At max level the next-life icons copy the current level's count, since there is no level
        // above.
        int nextSoul = -1;
        if (characterData.level == cc.FindCharacterMaxLevel(characterData.id))
        {
            nextSoul = cc.GetCharacterDataByLevel(characterData.id, characterData.level).lives;
        }
        else
        {
            nextSoul = cc.GetCharacterDataByLevel(characterData.id, characterData.level + 1).lives;
        }

        switch (nextSoul)
        {
            case 1:
                characterUpgradeUI.nextLifeOne.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeTwo.gameObject.SetActive(false);
                characterUpgradeUI.nextLifeThree.gameObject.SetActive(false);
                characterUpgradeUI.nextLifeFour.gameObject.SetActive(false);
                characterUpgradeUI.nextLifeFive.gameObject.SetActive(false);
                break;
            case 2:
                characterUpgradeUI.nextLifeOne.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeTwo.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeThree.gameObject.SetActive(false);
                characterUpgradeUI.nextLifeFour.gameObject.SetActive(false);
                characterUpgradeUI.nextLifeFive.gameObject.SetActive(false);
                break;
            case 3:
                characterUpgradeUI.nextLifeOne.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeTwo.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeThree.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeFour.gameObject.SetActive(false);
                characterUpgradeUI.nextLifeFive.gameObject.SetActive(false);
                break;
            case 4:
                characterUpgradeUI.nextLifeOne.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeTwo.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeThree.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeFour.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeFive.gameObject.SetActive(false);
                break;
            case 5:
                characterUpgradeUI.nextLifeOne.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeTwo.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeThree.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeFour.gameObject.SetActive(true);
                characterUpgradeUI.nextLifeFive.gameObject.SetActive(true);
                break;
            default:
                break;
        }

        // Levels still to gain, e.g. max 10 at level 7 shows "3".
        characterUpgradeUI.leaveLevel.text = (cc.FindCharacterMaxLevel(characterData.id) - characterData.level).ToString();

        OnClickAllPowerful(characterUpgradeUI.allPowerful.gameObject);
    }



    /// <summary>
    /// Upgrades by one level when below max: the fragment id is the currency of the level-1 row's
    /// upgrade expense, and the cost is the next level's amount.
    /// </summary>
    public void OnClickUpgradeBtn(GameObject go)
    {
        isUseAllpowerful = characterUpgradeUI.allPowerful.GetComponent<UIToggle>().value;
        if (cc.FindCharacterMaxLevel(characterData.id) - characterData.level > 0)
        {
            int needNum = cc.GetCharacterDataByLevel(characterData.id, characterData.level + 1).upgradeExpense.amount;
            int allPowerfulFragment = (FragmentModule.GetInstance().GetFragmentData(Convert.ToInt32(cc.GetCharacterDataByLevel(characterData.id, 1).upgradeExpense.currency))).currentNum;
            // With too few fragments, the method shows a purchase prompt for 5, with 5 put in
            // place of "@@" in the localized text, and returns without upgrading, whatever the
            // toggle's state.
            if (allPowerfulFragment < needNum)
            {
                if (!isUseAllpowerful || isUseAllpowerful)
                {
                    int needShowNum = 5;
                    string showMsg = LanguageManager.Instance.XMLGetText("Rmb_Char_Upgrade");
                    showMsg = showMsg.Replace("@@", needShowNum.ToString());
                    gFunction.BuyItem(showMsg, MsgBoxUIMgr.CallType.BuyAllPowerFulFragmentToCharUpgrade, characterData.id, needShowNum);
                    return;
                }
            }
            //角色数据中保存有角色碎片的相关信息
            if (allPowerfulFragment >= needNum)
            {
                // Passes the character id, a flag, the fragment count held and the cost to the
                // character module, which carries out the upgrade.
                CharacterModule.Instance.CharacterUpgrade(characterData.id, false, allPowerfulFragment, needNum);
            }
            else
            {
                CharacterModule.Instance.CharacterUpgrade(characterData.id, true, allPowerfulFragment, needNum);
            }

            // The local copies are raised only after the module call.
            UpgradeSuccessTheChar();
        }

    }

    /// <summary>
    /// Raises the matching list entry (the first with the same id) and the shown character by one
    /// level before the follow-ups, so UpdateGiftOne and the widgets see the new level.
    /// </summary>
    public void UpgradeSuccessTheChar()
    {
        foreach (CharacterData data in tempList)
        {
            if (data.id == characterData.id)
            {
                data.level++;
                break;
            }
        }
        characterData.level++;

        UpdateGiftOne(characterData.id, characterData.level);
        AddAchievementCount(characterData.id);
        UpdateCharacterInfo();
        UpdateFragementNum();
        // Spawns the level-up effect under the scene object named after the team character's
        // logicName.
        CommonFuns.CreateObject("EffectObjects/Eff_levelup", GameObject.Find(TeamManager.Instance.Character.logicName).transform, Vector3.zero);


        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_player_upgrade);
        // The top bar shows currencies, so it is refreshed after the upgrade.
        UISystem.Instance.topStatusUIMgr.UpdateCurrency();
    }

    /// <summary>
    /// Shows the tip object for half a second, then hides it.
    /// </summary>
    System.Collections.IEnumerator TipShow()
    {
        characterUpgradeUI.tip.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        characterUpgradeUI.tip.gameObject.SetActive(false);
    }

    /// <summary>
    /// ///处理充值礼包1数据
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    public void UpdateGiftOne(int id, int level)
    {
        // Only character 10001 reaching exactly level 5 changes the flag, moving its "One" part to
        // Get while keeping the Two and Three parts; states that already hold One as Get fall to
        // default and stay unchanged.
        if ((id == 10001) && (level == 5))
        {
            switch (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag)
            {
                case GoodGiftConfig.GoodGiftStat.None:
                    ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeNo;
                    break;
                case GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeNo:
                    ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeNo;
                    break;
                case GoodGiftConfig.GoodGiftStat.OneNoTwoNoThreeGet:
                    ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeGet;
                    break;
                case GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeGet:
                    ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeGet;
                    break;
                default:
                    break;
            }

        }

    }

    /// <summary>
    /// 加角色升级成就
    /// </summary>
    /// <param name="id"></param>
    public void AddAchievementCount(int id)
    {
        // Adds one to the achievement of the matching character per level gained; ids other than
        // these three add nothing.
        if (id == 10001)//白小飞
        {
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_baixiaofei, 1);
        }
        else if (id == 10002)//孙小候
        {
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_sunxiaohou, 1);
        }
        else if (id == 10003)//凯威奶
        {
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_kaiweinai, 1);
        }
    }

    /// <summary>
    /// Must be called before Init or Open, since both refresh the widgets from this character.
    /// </summary>
    public void SetCharacterData(CharacterData characterData, List<CharacterData> tempList)
    {
        this.characterData = characterData;
        this.tempList = tempList;
    }

    public CharacterData GetCurCharacterData()
    {
        return characterData;
    }

    public List<CharacterData> GetCharacterDataList()
    {
        return tempList;
    }

    /// <summary>
    /// Only Gold and Diamond are checked against the player's balance; any other type returns
    /// false.
    /// </summary>
    public bool IsCurrencyEnough(CurrencyType type, int num)
    {
        bool isEnough = false;
        switch (type)
        {
            case CurrencyType.Gold:
                if (PlayerModule.Instance.GetGold() >= num)
                {
                    isEnough = true;
                }
                break;
            case CurrencyType.Diamond:
                if (PlayerModule.Instance.GetDiamond() >= num)
                {
                    isEnough = true;
                }
                break;
            default:
                break;
        }
        return isEnough;
    }

    /// <summary>
    /// Deducts only when the balance covers the amount; otherwise, and for any other currency type,
    /// nothing changes.
    /// </summary>
    private void ReduceCurrency(CurrencyType type, int num)
    {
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
            default:
                break;
        }
    }

    /// <summary>
    /// Falls back to 10001 when no character has been set.
    /// </summary>
    public int GetID()
    {
        if (characterData != null)
        {
            return characterData.id;
        }
        return 10001;
    }

    public void OnClickAllPowerful(GameObject go)
    {
        // Stores the toggle's new state, then redraws the cost widgets to match it.
        isUseAllpowerful = characterUpgradeUI.allPowerful.GetComponent<UIToggle>().value;
        UpdateFragementNum();
    }

    /// <summary>
    /// 显示角色碎片信息
    /// </summary>
    public void UpdateFragementNum()
    {
        // Nothing is redrawn at max level, where UpdateCharacterInfo has already hidden the cost
        // widgets.
        if (characterData.level != cc.FindCharacterMaxLevel(characterData.id))
        {
            int havingFragment;
            int needNum = cc.GetCharacterDataByLevel(characterData.id, characterData.level + 1).upgradeExpense.amount;

            // Toggle off: the label shows the character's own fragments against the cost,
            // uncapped, e.g. "12/10"; an id outside the three shows "-1/10".
            if (!isUseAllpowerful)
            {
                havingFragment = -1;

                switch (characterData.id)
                {
                    case 10001:
                        havingFragment = (FragmentModule.GetInstance().GetFragmentData(1100)).currentNum;
                        break;
                    case 10002:
                        havingFragment = (FragmentModule.GetInstance().GetFragmentData(1103)).currentNum;
                        break;
                    case 10003:
                        havingFragment = (FragmentModule.GetInstance().GetFragmentData(1106)).currentNum;
                        break;
                    default:
                        break;
                }
                characterUpgradeUI.costLabel.text = havingFragment + "/" + needNum;
            }
            else
            {
                string numStr = string.Empty;
                // Toggle on: the count comes from the fragment id named by the currency of the
                // level-1 row's upgrade expense, the same one OnClickUpgradeBtn spends.
                havingFragment = (FragmentModule.GetInstance().GetFragmentData(Convert.ToInt32(cc.GetCharacterDataByLevel(characterData.id, 1).upgradeExpense.currency))).currentNum;
                // When that count covers the cost, the button's rotation tween is turned on, the
                // fragment icon and first label are hidden and the second label is shown;
                // otherwise all three are set back and allPowerfulLabel reads "0".
                if (havingFragment >= needNum)
                {
                    numStr = havingFragment + "/" + needNum;
                    characterUpgradeUI.costLabel.text = numStr.ToString();

                    characterUpgradeUI.upgradeBtn.GetComponent<TweenRotation>().enabled = true;
                    characterUpgradeUI.charFragment.gameObject.SetActive(false);
                    characterUpgradeUI.upgradeBtnLabel.gameObject.SetActive(false);
                    characterUpgradeUI.upgradeBtnLabel2.gameObject.SetActive(true);
                }
                else
                {
                    if (havingFragment < needNum)
                    {
                        numStr = havingFragment + "/" + needNum;
                        characterUpgradeUI.allPowerfulLabel.text = "0";
                    }
                    else
                    {
                        numStr = needNum + "/" + needNum;
                    }
                    characterUpgradeUI.costLabel.text = numStr.ToString();

                    characterUpgradeUI.upgradeBtn.GetComponent<TweenRotation>().enabled = false;
                    characterUpgradeUI.charFragment.gameObject.SetActive(true);
                    characterUpgradeUI.upgradeBtnLabel.gameObject.SetActive(true);
                    characterUpgradeUI.upgradeBtnLabel2.gameObject.SetActive(false);
                }

            }
        }
    }
    /// <summary>
    /// Opens a purchase prompt for a jump to max level, with 20 put in place of "@@" in the
    /// localized text; 20 is passed both as the id argument and as the amount.
    /// </summary>
    private void OnClickUpgradeToMaxBtn(GameObject go)
    {
        int needNum = 20;
        string showMsg = LanguageManager.Instance.XMLGetText("Rmb_Char_Max");
        showMsg = showMsg.Replace("@@", needNum.ToString());
        gFunction.BuyItem(showMsg, MsgBoxUIMgr.CallType.BuyCharToMaxLevel, needNum, needNum);
    }


    /// <summary>
    ///购买到最大等级成功 
    /// </summary>
    public void BuyCharToMaxLevelSuccess()
    {
        UISystem.Instance.topStatusUIMgr.UpdateCurrency();
        CharacterModule.Instance.CharacterUpgradeToMaxLevel(characterData.id);
        foreach (CharacterData data in tempList)
        {
            if (data.id == characterData.id)
            {
                data.level = cc.FindCharacterMaxLevel(data.id);
                break;
            }
        }

        if (characterData.id == 10001)
        {
            switch (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag)
            {
                case GoodGiftConfig.GoodGiftStat.None:
                    ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeNo;
                    break;
                case GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeNo:
                    ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeNo;
                    break;
                case GoodGiftConfig.GoodGiftStat.OneNoTwoNoThreeGet:
                    ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeGet;
                    break;
                case GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeGet:
                    ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeGet;
                    break;
                default:
                    break;
            }
        }

        // The count credited is the number of levels skipped, e.g. level 3 with max 10 adds 7;
        // this must stay above the assignment below, which would make it 0.
        if (characterData.id == 10001)//白小飞
        {
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_baixiaofei,
                                                                      cc.FindCharacterMaxLevel(characterData.id) - characterData.level);
        }
        else if (characterData.id == 10002)//孙小候
        {
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_sunxiaohou,
                                                                      cc.FindCharacterMaxLevel(characterData.id) - characterData.level);
        }
        else if (characterData.id == 10003)//凯威奶
        {
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_kaiweinai,
                                                                      cc.FindCharacterMaxLevel(characterData.id) - characterData.level);
        }

        characterData.level = cc.FindCharacterMaxLevel(characterData.id);
        UpdateCharacterInfo();
        CommonFuns.CreateObject("EffectObjects/Eff_levelup", GameObject.Find(TeamManager.Instance.Character.logicName).transform, Vector3.zero);

    }

    /// <summary>
    /// Waits a frame, moves the panel up to y 130 and the bottom down to y -130, waits another
    /// frame, then tweens both back to the origin together with the top status bar.
    /// </summary>
    System.Collections.IEnumerator CharacterUpgradeAnim()
    {
        yield return new WaitForEndOfFrame();
        ResetSpritesPos();
        yield return new WaitForEndOfFrame();
        OpenAnimCharacterUpgrade(0.6f);
    }

    void ResetSpritesPos()
    {
        characterUpgradeUI.panel.transform.localPosition = new Vector3(0, 130, 0);
        characterUpgradeUI.bottom.transform.localPosition = new Vector3(0, -130, 0);
    }

    /// <summary>
    /// All three tweens run over the given time with a BounceIn curve and end at local position
    /// zero.
    /// </summary>
    void OpenAnimCharacterUpgrade(float time)
    {
        TweenPosition tpMenu = TweenPosition.Begin(UISystem.Instance.topStatusUIMgr.GetMainObject(), time, new Vector3(0, 0, 0));
        tpMenu.method = UITweener.Method.BounceIn;

        TweenPosition tpPanel = TweenPosition.Begin(characterUpgradeUI.panel, time, new Vector3(0, 0, 0));
        tpPanel.method = UITweener.Method.BounceIn;

        TweenPosition tpBottom = TweenPosition.Begin(characterUpgradeUI.bottom, time, new Vector3(0, 0, 0));
        tpBottom.method = UITweener.Method.BounceIn;
    }

    /// <summary>
    /// Removes this UI before showing the recharge shop.
    /// </summary>
    private void ToRechargeShopEvent()
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        UISystem.Instance.DelUI(CharacterUpgradeUI.UIName);
        UISystem.Instance.ShowUI(RechargeShopUI.UIName);
    }

    private void CloseCharacterUpgradeUI()
    {
        // Sets the selection screen's choice type to Buy before removing this UI and showing the
        // character selection screen.
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button); UISystem.Instance.characterSelectUIMgr.ct = CharacterSelectUIMgr.choiceType.Buy; UISystem.Instance.DelUI("CharacterUpgradeUI");
        UISystem.Instance.ShowUI(CharacterSelectUI.UIName);
    }
}
