/*
 * Keeps the claim state of three gifts and a once-per-day landing flag in PlayerPrefs, and decides
 * which of three gift screens to open. The constructor reads or seeds the saved values, then
 * compares the last landing time with the end of today to set the landing flag. Each public
 * property writes through to PlayerPrefs and saves at once, so the values survive a restart. The
 * show methods read the claim state, open a gift screen through UISystem, and record in
 * EnterGoodGiftType which entry point was used.
 */
using System;
using UnityEngine;

public class GoodGiftConfig
{
    /// <summary>
    /// Backing field for ILastLandingTime; assigning it directly skips the PlayerPrefs write that
    /// the property setter does.
    /// </summary>
    public string iLastLandingTime;
    /// <summary>
    /// 0 means the daily gift screen is still due and 1 means it was handled; Init sets it and
    /// ShowGoodGift clears the due state.
    /// </summary>
    public int isFirstLanding;
    /// <summary>
    /// Claim state of gifts one, two and three, saved to PlayerPrefs as its int value (0 to 7), so
    /// reordering members would change how saved values are read back. NoGetNoGetNoGet is only an
    /// alias of None, and both are 0.
    /// </summary>
    public enum GoodGiftStat
    {
        None,
        OneGetTwoNoThreeNo,
        OneNoTwoGetThreeNo,
        OneNoTwoNoThreeGet,
        OneGetTwoGetThreeNo,
        OneGetTwoNoThreeGet,
        OneNoTwoGetThreeGet,
        OneGetTwoGetThreeGet,
        NoGetNoGetNoGet = None,
    }
    public GoodGiftStat goodGiftStatFlag;

    private EnterGoodGift m_EnterGoodGift;

    public GoodGiftConfig()
    {
        Init();
    }
    public EnterGoodGift EnterGoodGiftType
    {
        get
        {
            return m_EnterGoodGift;
        }
        set
        {
            m_EnterGoodGift = value;
        }
    }
    /// <summary>
    /// The setter stores the string under the key iLastLandingTime. Init parses it with
    /// Convert.ToDateTime, so it must stay in a form the current culture can parse.
    /// </summary>
    public string ILastLandingTime
    {
        get
        {
            return iLastLandingTime;
        }
        set
        {
            iLastLandingTime = value;
            PlayerPrefs.SetString("iLastLandingTime", iLastLandingTime);
            PlayerPrefs.Save();
        }
    }
    public int IsFirstLanding
    {
        get
        {
            return isFirstLanding;
        }
        set
        {
            isFirstLanding = value;
            PlayerPrefs.SetInt("isFirstLanding", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Setting a flag stores its int value under the key GoodGiftStat and saves immediately.
    /// </summary>
    public GoodGiftStat GoodGiftStatFlag
    {
        get
        {
            return goodGiftStatFlag;
        }
        set
        {
            goodGiftStatFlag = value;
            PlayerPrefs.SetInt("GoodGiftStat", (int)goodGiftStatFlag);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Runs once from the constructor. Each of the three keys is read into its field when present.
    /// When a key is absent, a default is written to PlayerPrefs only, and the field keeps its own
    /// default.
    /// </summary>
    void Init()
    {
        if (PlayerPrefs.HasKey("iLastLandingTime"))
        {
            iLastLandingTime = PlayerPrefs.GetString("iLastLandingTime");
        }
        else
        {
            PlayerPrefs.SetString("iLastLandingTime", DateTime.Now + "");
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.HasKey("GoodGiftStat"))
        {
            goodGiftStatFlag = (GoodGiftStat)PlayerPrefs.GetInt("GoodGiftStat");
        }
        else
        {
            PlayerPrefs.SetInt("GoodGiftStat", (int)GoodGiftStat.None);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.HasKey("isFirstLanding"))
        {
            isFirstLanding = PlayerPrefs.GetInt("isFirstLanding");
        }
        else
        {
            PlayerPrefs.SetInt("isFirstLanding", 0);
            PlayerPrefs.Save();
        }
        // The comparison uses 23:59:59 today rather than the current time. A landing earlier today
        // therefore gives a gap under one day, and a landing on any earlier day gives at least one
        // day. Example: last landing yesterday 10:00 gives 37:59:59, Days 1, so the flag becomes
        // 0. Last landing today 08:00 gives 15:59:59, Days 0, so the flag becomes 1.
        DateTime now = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
        DateTime iLastTime = System.Convert.ToDateTime(ILastLandingTime);
        TimeSpan NowTimeSpan = new TimeSpan(now.Ticks);
        TimeSpan iLastTimeSpan = new TimeSpan(iLastTime.Ticks);
        // Duration makes the gap absolute, so a saved time after today is judged only by its size.
        TimeSpan differenceTimeValue = NowTimeSpan.Subtract(iLastTimeSpan).Duration();
        // Assigning through the property rather than the field also persists the new flag.
        if (differenceTimeValue.Days >= 1)
        {
            IsFirstLanding = 0;
        }
        else
        {
            IsFirstLanding = 1;
        }
    }
    /// <summary>
    /// Opens the lowest-numbered unclaimed gift screen at most once per landing cycle. It acts only
    /// while IsFirstLanding is 0 and then sets it to 1, which is saved, so later calls do nothing
    /// until Init sets it back to 0.
    /// </summary>
    public void ShowGoodGift()
    {
        EnterGoodGiftType = EnterGoodGift.None;
        if (IsFirstLanding == 0)
        {
            // Example: OneNoTwoGetThreeNo (only gift two claimed) opens GoodGiftOneUI, and
            // OneGetTwoGetThreeNo opens GoodGiftThreeUI. With all three claimed no screen opens,
            // but the flag is still set to 1 below.
            switch (GoodGiftStatFlag)
            {
                case GoodGiftStat.None://(1,2,3)没有领
                    UISystem.Instance.ShowUI("GoodGiftOneUI");
                    break;
                case GoodGiftStat.OneGetTwoNoThreeNo://领了1，(2,3)没领
                    UISystem.Instance.ShowUI("GoodGiftTwoUI");
                    break;
                case GoodGiftStat.OneNoTwoGetThreeNo://2领了,(1,3)没领
                    UISystem.Instance.ShowUI("GoodGiftOneUI");
                    break;
                case GoodGiftStat.OneNoTwoNoThreeGet://领了3了,(1,2)没领
                    UISystem.Instance.ShowUI("GoodGiftOneUI");
                    break;
                case GoodGiftStat.OneGetTwoGetThreeNo://1,2领了
                    UISystem.Instance.ShowUI("GoodGiftThreeUI");
                    break;
                case GoodGiftStat.OneGetTwoNoThreeGet:
                    UISystem.Instance.ShowUI("GoodGiftTwoUI");
                    break;
                case GoodGiftStat.OneNoTwoGetThreeGet://2,3领了,1没有领
                    UISystem.Instance.ShowUI("GoodGiftOneUI");
                    break;
                case GoodGiftStat.OneGetTwoGetThreeGet://都领了
                    break;
                default:
                    break;
            }
            IsFirstLanding = 1;
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Uses the same state-to-screen mapping as ShowGoodGift, but with no daily check, no change to
    /// the landing flag and no change to EnterGoodGiftType.
    /// </summary>
    public void ShowGoodGiftEver()
    {
        switch (GoodGiftStatFlag)
        {
            case GoodGiftStat.None://(1,2,3)没有领
                UISystem.Instance.ShowUI("GoodGiftOneUI");
                break;
            case GoodGiftStat.OneGetTwoNoThreeNo://领了1，(2,3)没领
                UISystem.Instance.ShowUI("GoodGiftTwoUI");
                break;
            case GoodGiftStat.OneNoTwoGetThreeNo://2领了,(1,3)没领
                UISystem.Instance.ShowUI("GoodGiftOneUI");
                break;
            case GoodGiftStat.OneNoTwoNoThreeGet://领了3了,(1,2)没领
                UISystem.Instance.ShowUI("GoodGiftOneUI");
                break;
            case GoodGiftStat.OneGetTwoGetThreeNo://1,2领了
                UISystem.Instance.ShowUI("GoodGiftThreeUI");
                break;
            case GoodGiftStat.OneGetTwoNoThreeGet:
                UISystem.Instance.ShowUI("GoodGiftTwoUI");
                break;
            case GoodGiftStat.OneNoTwoGetThreeGet://2,3领了,1没有领
                UISystem.Instance.ShowUI("GoodGiftOneUI");
                break;
            case GoodGiftStat.OneGetTwoGetThreeGet://都领了
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Picks uniformly among the unclaimed gifts. UnityEngine.Random.Range with int arguments
    /// excludes the upper bound, so Range(0, 3) yields 0, 1 or 2 and Range(0, 2) yields 0 or 1.
    /// Each branch also sets the chosen screen manager's static status to Once, after ShowUI has
    /// been called.
    /// </summary>
    public void ShowGoodGiftRandom()
    {
        EnterGoodGiftType = EnterGoodGift.Menu;
        switch (GoodGiftStatFlag)
        {
            case GoodGiftStat.None://(1,2,3)没有领
                int randomNum = UnityEngine.Random.Range(0, 3);
                if (randomNum == 0)
                {
                    UISystem.Instance.ShowUI("GoodGiftOneUI");
                    GoodGiftOneUIMgr.status = GoodGiftOneUIMgr.Status.Once;
                }
                else if (randomNum == 1)
                {
                    UISystem.Instance.ShowUI("GoodGiftTwoUI");
                    GoodGiftTwoUIMgr.status = GoodGiftTwoUIMgr.Status.Once;
                }
                else if(randomNum==2)
                {
                    UISystem.Instance.ShowUI("GoodGiftThreeUI");
                    GoodGiftThreeUIMgr.status = GoodGiftThreeUIMgr.Status.Once;
                }
                break;
            case GoodGiftStat.OneGetTwoNoThreeNo://领了1，(2,3)没领
                int randomNum2 = UnityEngine.Random.Range(0, 2);
                if (randomNum2 == 0)
                {
                    UISystem.Instance.ShowUI("GoodGiftTwoUI");
                    GoodGiftTwoUIMgr.status = GoodGiftTwoUIMgr.Status.Once;
                }
                else if (randomNum2 == 1)
                {
                    UISystem.Instance.ShowUI("GoodGiftThreeUI");
                    GoodGiftThreeUIMgr.status = GoodGiftThreeUIMgr.Status.Once;
                }
                break;
            case GoodGiftStat.OneNoTwoGetThreeNo://2领了,(1,3)没领
                int randomNum3 = UnityEngine.Random.Range(0, 2);
                if (randomNum3 == 0)
                {
                    UISystem.Instance.ShowUI("GoodGiftOneUI");
                    GoodGiftOneUIMgr.status = GoodGiftOneUIMgr.Status.Once;
                }
                else if (randomNum3 == 1)
                {
                    UISystem.Instance.ShowUI("GoodGiftThreeUI");
                    GoodGiftThreeUIMgr.status = GoodGiftThreeUIMgr.Status.Once;
                }
                break;
            case GoodGiftStat.OneNoTwoNoThreeGet://领了3了,(1,2)没领
                int randomNum4 = UnityEngine.Random.Range(0, 2);
                if (randomNum4 == 0)
                {
                    UISystem.Instance.ShowUI("GoodGiftOneUI");
                    GoodGiftOneUIMgr.status = GoodGiftOneUIMgr.Status.Once;
                }
                else if (randomNum4 == 1)
                {
                    UISystem.Instance.ShowUI("GoodGiftTwoUI");
                    GoodGiftTwoUIMgr.status = GoodGiftTwoUIMgr.Status.Once;
                }
                break;
            // With only one gift left there is no draw, and the remaining screen opens directly.
            case GoodGiftStat.OneGetTwoGetThreeNo://1,2领了
                UISystem.Instance.ShowUI("GoodGiftThreeUI");
                GoodGiftThreeUIMgr.status = GoodGiftThreeUIMgr.Status.Once;
                break;
            case GoodGiftStat.OneGetTwoNoThreeGet:
                UISystem.Instance.ShowUI("GoodGiftTwoUI");
                GoodGiftTwoUIMgr.status = GoodGiftTwoUIMgr.Status.Once;
                break;
            case GoodGiftStat.OneNoTwoGetThreeGet://2,3领了,1没有领
                UISystem.Instance.ShowUI("GoodGiftOneUI");
                GoodGiftOneUIMgr.status = GoodGiftOneUIMgr.Status.Once;
                break;
            case GoodGiftStat.OneGetTwoGetThreeGet://都领了
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Opens a screen by gift number 1 to 3. Any other id opens nothing, but EnterGoodGiftType is
    /// still set to SelectLevel.
    /// </summary>
    public void ShowGoodGiftSelectLV(int id)
    {
        EnterGoodGiftType = EnterGoodGift.SelectLevel;
        switch (id)
        {
            case 1:
                UISystem.Instance.ShowUI("GoodGiftOneUI");
                break;
            case 2:
                UISystem.Instance.ShowUI("GoodGiftTwoUI");
                break;
            case 3:
                UISystem.Instance.ShowUI("GoodGiftThreeUI");
                break;
            default:
                break;
        }
    }
}
