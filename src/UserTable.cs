/// <summary>
/// Stores the player's profile values in the base table named TB_UserInfo. WriteDefaultData adds
/// starting values, such as zero gold and diamonds, FristPlay 1 and empty tutorial and attendance
/// strings, before the base defaults run. SetUserValue and DeleteUserValue save the whole table
/// after every single change.
/// </summary>
public class UserTable : BaseTable
{

	public UserTable()
	{
        tableName = "TB_UserInfo";
	}

	/// <summary>
	/// Writes the default data.
	/// </summary>
	public override void WriteDefaultData()
	{
		database.Add("Gold", 0);
        database.Add("Diamond", 0);
        database.Add("FristPlay", 1);
        database.Add("FreeReveive", 0);
        database.Add("Tutorial", string.Empty);

        database.Add("BestDistance", 0);
        database.Add("BestScore", 0);
        database.Add("FirstAttendance", 1);
        database.Add("AttendanceTime", string.Empty);
        database.Add("VipReceiveTimes", 0);

        database.Add("AdShootFinish", 0);
        
        base.WriteDefaultData();
	}
    
    public override void Load()
    {
        base.Load();
    }

    /// <summary>
	/// Sets the user value.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	public void SetUserValue(string key, object value)
	{
        this.SetValue(key, value);
		this.Save();
	}

	public void DeleteUserValue(string key)
	{
        DeleteKey(key);
		this.Save();
	}
}
