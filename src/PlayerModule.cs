using UnityEngine;
using System;

/// <summary>
/// Player profile. Values are cached from the user table at Init, and every setter writes through
/// to the table, which saves immediately.
/// </summary>
public class PlayerModule  {
    private static PlayerModule instance = null;

    private UserTable tbUser;             // user info.
	private bool isFresh;                 // Whether player play the first time.
    private bool isFirstPlay;             // Whether is the lastest game run.
    private bool isFirstAttendance;       // Whether First time to attendance.
    private string sTutoRecord;           // All the tutorials which already played on this player.

    private gClass.RechargeData currentRechargeData = new gClass.RechargeData();

    public bool isEnterGame = false;      // true: enter game after tutorial; false: enter boot scene after tutorial.

    #region Player Info
    public int iUserGold;                   // User's Gold that currently has.
    public int iUserDiamond;                // User's Diamond that currently has.
    public int iCharacterId;                // User's current character id
    public int iPetId;                      // User's current pet id.
    public int iFreeReveiveCount;           // The number of gift which player has already received.
    public int iVipReceiveTimes;
    #endregion

    public PlayerModule()
    {

    }



    /// <summary>
    /// Gets the instance.
    /// </summary>
    public static PlayerModule Instance
    {

        get
        {
            if (instance == null)
            {
                instance = new PlayerModule();
            }

            return instance;
        }
    }

    /// <summary>
    /// Must run before any getter, and before PetModule.Init, because CreateUniqueID and every
    /// accessor use tbUser.
    /// </summary>
    public void Init()
    {
        tbUser = new UserTable();
        tbUser.Load();

        iUserGold = tbUser.GetInt("Gold");
        iUserDiamond = tbUser.GetInt("Diamond");
        iCharacterId = tbUser.GetInt("Character");
        iPetId = tbUser.GetInt("Pet");
        // "Fresh" is stored inverted: 0 means a fresh player and 1 means not. The IsFresh setter
        // writes the same encoding.
        isFresh = tbUser.GetInt("Fresh") == 0 ? true : false;
        // The key "FristPlay" must match the default in UserTable and the setter exactly.
        isFirstPlay = tbUser.GetInt("FristPlay") == 1 ? true : false;
        iFreeReveiveCount = tbUser.GetInt("FreeReveive");
        isFirstAttendance = tbUser.GetInt("FirstAttendance") == 1 ? true : false;
        iVipReceiveTimes = tbUser.GetInt("VipReceiveTimes");
    }

    #region Gold
    /// <summary>
    /// Gets the gold.
    /// </summary>
    /// <returns>The gold.</returns>
    public int GetGold()
    {
        return iUserGold;
    }

    /// <summary>
    /// Handles the gold.
    /// </summary>
    /// <param name="optNum">Option number.</param>
    /// <param name="optType">If set to <c>true</c> opt type.-add true, reduce false</param>
    public void HandleGold(int optNum, bool optType)
    {
        // The sign of optNum decides whether gold is added or taken. The result is clamped at 0,
        // so 30 gold with -50 becomes 0.
        iUserGold += optNum;
        iUserGold = iUserGold < 0 ? 0 : iUserGold;
        tbUser.SetUserValue("Gold", iUserGold);
        
        // Only gains count toward the item_money achievement.
        if (optNum > 0)
        {
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.item_money, optNum);
        }
    }
    #endregion

    #region Diamond
    /// <summary>
    /// Gets the diamond.
    /// </summary>
    /// <returns>The diamond.</returns>
    public int GetDiamond()
    {
        return iUserDiamond;
    }

    /// <summary>
    /// Handles the diamond.
    /// </summary>
    /// <param name="optNum">Option number.</param>
    /// <param name="optType">If set to <c>true</c> opt type.</param>
    public void HandleDiamond(int optNum, bool optType)
    {
        iUserDiamond += optNum;
        // Clamped at 0 like gold. No achievement is counted for diamonds.
        iUserDiamond = iUserDiamond < 0 ? 0 : iUserDiamond;
        tbUser.SetUserValue("Diamond", iUserDiamond);
    }
    #endregion

    #region Character
    /// <summary>
    /// Sets the character.
    /// </summary>
    /// <param name="characterId">Character identifier.</param>
    public void SetCharacter(int characterId)
    {

        // Stores only ids that CharacterModule finds. Other ids are ignored silently.
        if (CharacterModule.Instance.FindCharacter(characterId))
        {
            tbUser.SetUserValue("Character", characterId);
        }

    }

    /// <summary>
    /// Gets the character.
    /// </summary>
    /// <returns>The character.</returns>
    public int GetCharacter()
    {
        // Falls back to character 10001 when the key is absent.
        return tbUser.GetInt("Character", 10001);
    }
    #endregion

    #region Pet
    /// <summary>
    /// Sets the pet.
    /// </summary>
    /// <param name="petId">Pet identifier.</param>
    public void SetPet(int petId)
    {
        // Accepts any pet that exists in the config at level 1, whether owned or not.
        if (PetModule.Instance.petConfig.Contain(petId, 1))
        {
            tbUser.SetUserValue("Pet", petId);
        }

    }

    /// <summary>
    /// Gets the pet.
    /// </summary>
    /// <returns>The pet.</returns>
    public int GetPet()
    {
        return tbUser.GetInt("Pet");
    }

    /// <summary>
    /// delete the pet info.
    /// </summary>
    public void UnloadPet()
    {
        tbUser.DeleteUserValue("Pet");
    }

    /// <summary>
    /// equip pet.
    /// </summary>
    /// <returns></returns>
    public bool EquipPet(int pid)
    {
        // Only compares the id with the equipped pet. Nothing is changed.
        return pid == GetPet();
    }
    #endregion

    #region Fresh
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="PlayerModule"/> is fresh.
    /// </summary>
    /// <value><c>true</c> if is fresh; otherwise, <c>false</c>.</value>
    public bool IsFresh
	{
		get {
			return this.isFresh;
		}

		set {
			isFresh = value;
            tbUser.SetUserValue("Fresh", isFresh ? 0 : 1);
		}
	}

    public bool IsFirstPlay
    {
        get
        {
            return isFirstPlay;
        }

        set
        {
            isFirstPlay = value;
            tbUser.SetUserValue("FristPlay", isFirstPlay ? 1 : 0);
        }
    }
    #endregion

    #region UI-Record
    /// <summary>
    /// Gets the best distance record.
    /// </summary>
    /// <returns>The best distance record.</returns>
    public int GetBestDistanceRecord()
    {
        return tbUser.GetInt("BestDistance");
    }

    /// <summary>
    /// Sets the best distance record.
    /// </summary>
    /// <param name="distance">Distance.</param>
    public void SetBestDistanceRecord(int distance)
    {
        tbUser.SetUserValue("BestDistance", distance);
    }

    /// <summary>
    /// Gets the best score record.
    /// </summary>
    /// <returns>The best score record.</returns>
    public int GetBestScoreRecord()
    {
        return tbUser.GetInt("BestScore");
    }

    /// <summary>
    /// Sets the best score record.
    /// </summary>
    /// <param name="score">Score.</param>
    public void SetBestScoreRecord(int score)
    {
        tbUser.SetUserValue("BestScore", score);
    }
    #endregion

    #region Gift
    /// <summary>
    /// Sets the free reveive count.
    /// </summary>
    /// <param name="count">Count.</param>
    public void SetFreeReveiveCount(int count)
    {
        tbUser.SetUserValue("FreeReveive", count);
    }

    /// <summary>
    /// Gets the free reveive count.
    /// </summary>
    /// <returns>The free reveive count.</returns>
    public int GetFreeReveiveCount()
    {
        return tbUser.GetInt("FreeReveive");
    }
    #endregion

    #region Tutorial-Record
    /// <summary>
    /// Gets the tutorial record.
    /// </summary>
    /// <returns>The tutorial record.</returns>
    public string GetTutorialRecord()
    {
        // Cached after the first read. The value is empty when nothing has been recorded.
        if(sTutoRecord == null)
            sTutoRecord = tbUser.GetValue("Tutorial", string.Empty);
        
        return sTutoRecord;
    }

    /// <summary>
    /// Sets the tutorial record.
    /// </summary>
    /// <param name="tutoFlag">Tutorial flag.</param>
    public void SetTutorialRecord(int tutoFlag)
    {
        sTutoRecord = GetTutorialRecord();
        // Each flag is appended as a "Tuto_<n>/" token, so flags 1 then 3 give "Tuto_1/Tuto_3/".
        // Repeated flags are appended again.
        sTutoRecord += "Tuto_" + tutoFlag + "/";

        tbUser.SetUserValue("Tutorial", sTutoRecord);
    }

    /// <summary>
    /// Dels the tutorial record.
    /// </summary>
    /// <param name="record">A r.</param>
    public void DelTutorialRecord(string record)
    {
        sTutoRecord = GetTutorialRecord();

        if (sTutoRecord.Contains(record))
        {
            // Removes every occurrence. Pass the whole token with its slash: "Tuto_1/" does not
            // match inside "Tuto_11/".
            sTutoRecord = sTutoRecord.Replace(record, string.Empty);
        }

        tbUser.SetUserValue("Tutorial", sTutoRecord);
    }
    #endregion

	#region unique id
	/// <summary>
	/// Create the unique id.auto increment value;
	/// </summary>
	/// <returns>The unique ID.</returns>
	public UInt64 CreateUniqueID()
	{
        return tbUser.CreateUniqueID();
	}
	#endregion

    #region Attendance
    public bool IsFirstAttendance
    {
        get
        {
            return isFirstAttendance;
        }
        set
        {
            isFirstAttendance = value;

            tbUser.SetUserValue("FirstAttendance", isFirstAttendance ? 1 : 0);
        }
    }
    /// <summary>
    /// Sets the attendance time.
    /// </summary>
    /// <param name="time">Time.</param>
    public void SetAttendanceTime(DateTime time)
    {
        // Stored in the current culture's date format. It is read back with Convert.ToDateTime
        // under the current culture, so both must use the same culture.
        tbUser.SetUserValue("AttendanceTime", time.ToString());
    }
    /// <summary>
    /// Gets the attendance today.
    /// </summary>
    /// <returns><c>true</c>, if attendance today succeeded, <c>false</c> otherwise.</returns>
    public bool GetAttendanceToday()
    {
        string attendanceTime = tbUser.GetValue("AttendanceTime");

        if (attendanceTime == null || attendanceTime == string.Empty || attendanceTime == string.Empty)
        {
            return false;
        }
        else
        {
            // The check-in day rolls over at 06:00 local time. A check-in at 23:00 yesterday reads
            // false at 07:00 today and true at 05:00.
            DateTime freshAttendanceTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 6, 0, 0);

            DateTime currentTimeRecod = Convert.ToDateTime(attendanceTime);
            if (DateTime.Now > freshAttendanceTime && currentTimeRecod < freshAttendanceTime)
            {
                return false;
            }
            return true;
        }
    }
    #endregion

    /// <summary>
    /// Determines whether this instance is enough currency the specified type num.
    /// </summary>
    /// <returns><c>true</c> if this instance is enough currency the specified type num; otherwise, <c>false</c>.</returns>
    /// <param name="type">Type.</param>
    /// <param name="num">Number.</param>
    public bool IsCurrencyEnough(CurrencyType type,int num)
    {
        // Unknown currency types are never enough.
        switch (type)
        {
        case CurrencyType.Gold:
            if (iUserGold >= num)
            {
                return true;
            }

            break;
        case CurrencyType.Diamond:
            if (iUserDiamond >= num)
            {
                return true;
            }

            break;
        default:
            break;
        }

        return false;
    }

    /// <summary>
    /// Reduces the currency.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="num">Number.</param>
    public void ReduceCurrency(CurrencyType type, int num)
    {
        // Deducts only when the balance covers num. Otherwise nothing happens and no result is
        // returned, so callers check IsCurrencyEnough first.
        switch (type)
        {
        case CurrencyType.Gold:
            if (iUserGold >= num)
            {
                HandleGold(-num, true);
            }

            break;
        case CurrencyType.Diamond:
            if (iUserDiamond >= num)
            {
                HandleDiamond(-num, true);
            }
            break;
        }
    }

    /// <summary>
    /// Sets the vip recevie times.
    /// </summary>
    /// <param name="addTimes">Add times.</param>
    public void SetVipRecevieTimes(int addTimes = 1)
    {
        // Adds to the count rather than setting it. The default step is 1.
        iVipReceiveTimes += addTimes;

        tbUser.SetUserValue("VipReceiveTimes", iVipReceiveTimes);
    }

    /// <summary>
    /// Kept in memory only and never written to the user table.
    /// </summary>
    public gClass.RechargeData CurrentRechargeData
    {
        get
        {
            return currentRechargeData;
        }

        set
        {
            currentRechargeData = value;
        }
    }

    public int AdShootFinishCode
    {
        get
        {
            // Reads 0 when never set.
            return tbUser.GetInt("AdShootFinish", 0);
        }
        set
        {
            tbUser.SetUserValue("AdShootFinish", value);
        }
    }
}
