using System.Collections.Generic;
using UnityEngine;
using Assets.Script.Common;

/// <summary>
/// A named countdown started by Schedule&lt;T&gt;.Schedule_CD. Times are in milliseconds. The
/// countdown runs on Scheduler's per-frame update and checks for its end as often as its
/// ScheduleUpdateType says (every half second, every tenth of a second or every frame). When it
/// ends it calls its callback; with IsLoop set it starts again, LoopTime more times (-1 = without
/// end). Countdowns are kept by name, whatever their argument type, so Schedule&lt;string&gt; can
/// read the time left on a countdown that Schedule&lt;int&gt; started.
/// </summary>
public abstract class ScheduleData
{
    private string Name;
    private float CDTime;
    private ScheduleUpdateType UpdateType;
    public bool IsLoop;
    public int LoopTime;

    private float endTime;
    private float lastCheckTime;

    protected ScheduleData(string name, float cdTime, ScheduleUpdateType updateType)
    {
        Name = name;
        CDTime = cdTime;
        UpdateType = updateType;
    }

    private static Dictionary<string, ScheduleData> _running = null;
    private static Dictionary<string, ScheduleData> Running
    {
        get
        {
            if (_running == null)
            {
                _running = new Dictionary<string, ScheduleData>();
            }
            return _running;
        }
    }

    /// <summary>
    /// Starts this countdown under its name, replacing one already running under that name.
    /// </summary>
    protected void Start()
    {
        ScheduleData old;
        if (Running.TryGetValue(Name, out old))
        {
            old.Stop();
        }
        Running[Name] = this;
        lastCheckTime = Time.time;
        endTime = lastCheckTime + CDTime / 1000f;
        Scheduler.Instance.AddUpdator(Tick);
    }

    public void Stop()
    {
        Scheduler.Instance.RemoveUpdator(Tick);
        ScheduleData current;
        if (Running.TryGetValue(Name, out current) && current == this)
        {
            Running.Remove(Name);
        }
    }

    /// <summary>
    /// Milliseconds left on this countdown, never below zero.
    /// </summary>
    public float RemainTime
    {
        get { return System.Math.Max(0f, (endTime - Time.time) * 1000f); }
    }

    public static ScheduleData Find(string name)
    {
        ScheduleData data;
        Running.TryGetValue(name, out data);
        return data;
    }

    private void Tick()
    {
        float now = Time.time;
        float interval = 0f;
        switch (UpdateType)
        {
            case ScheduleUpdateType.HalfSecond:
                interval = 0.5f;
                break;
            case ScheduleUpdateType.DeciSecond:
                interval = 0.1f;
                break;
        }
        if (now - lastCheckTime < interval)
        {
            return;
        }
        lastCheckTime = now;
        if (now < endTime)
        {
            return;
        }

        if (IsLoop && LoopTime != 0)
        {
            if (LoopTime > 0)
            {
                LoopTime--;
            }
            endTime = now + CDTime / 1000f;
        }
        else
        {
            Stop();
        }
        Finish();
    }

    protected abstract void Finish();
}

/// <summary>
/// A countdown that hands Arg to Callback when it ends.
/// </summary>
public class ScheduleData<T> : ScheduleData
{
    private TimeCallBack<T> Callback;
    private T Arg;

    public ScheduleData(string name, float cdTime, TimeCallBack<T> callback, T arg, ScheduleUpdateType updateType)
        : base(name, cdTime, updateType)
    {
        Callback = callback;
        Arg = arg;
        Start();
    }

    protected override void Finish()
    {
        if (Callback != null)
        {
            Callback(Arg);
        }
    }
}
