/// <summary>
/// Starts and reads named countdowns (see ScheduleData). T is the type of the argument handed to
/// the countdown's callback.
/// </summary>
public static class Schedule<T>
{
    /// <summary>
    /// Starts a countdown of cdTime milliseconds under name, replacing one of the same name; when
    /// it ends, callback gets arg. The returned data may be set to loop.
    /// </summary>
    public static ScheduleData<T> Schedule_CD(string name, float cdTime, TimeCallBack<T> callback, T arg, ScheduleUpdateType updateType)
    {
        return new ScheduleData<T>(name, cdTime, callback, arg, updateType);
    }

    /// <summary>
    /// Milliseconds left on the countdown called name; 0 when none runs under that name.
    /// </summary>
    public static float GetRemainTime(string name)
    {
        ScheduleData data = ScheduleData.Find(name);
        if (data == null)
        {
            return 0f;
        }
        return data.RemainTime;
    }
}
