/*
 * Shows a countdown on the attached UILabel. Value sets the time, stored in milliseconds, and
 * redraws the label through SetTime. Setting Run to true starts the ReduceTime coroutine.
 * ReduceTime lowers the time step by step and redraws after each step. At zero it calls Stop,
 * which runs the OnFinish callbacks. TextFormat chooses both the text layout and the step size.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[RequireComponent(typeof(UILabel))]
public class UITimeLabel : MonoBehaviour
{
    #region ENUM
    /// <summary>
    /// Unit of the numbers written to Value. The setter scales them to milliseconds, e.g. 3 in
    /// NoramlMin becomes 180000.
    /// </summary>
    public enum TimeValueFormat
    {
        NoramlMin = 0,                  //以分钟为单位
        NormalSecond,                   //以秒为单位
        NormalMSecond,                  //以毫秒为单位
        Since1970MSecond,
    }
    /// <summary>
    /// Chooses the text layout in SetTime and the step size in ReduceTime. FloatSecond1 steps every
    /// 0.1 s, every other layout every second.
    /// </summary>
    public enum TimeFormat
    {
        SingleSecond = 0,               //x秒格式
        FloatSecond1,                   //xx.x秒格式
        NormalChineseAUTO_d_h_m_s,      //xx天xx小时xx分钟xx秒
        NormalChinese_d_h_m_s,          //xx天xx小时xx分钟xx秒
        Normal_h_m_s,                   //xx:xx:xx
    }
    #endregion
    #region data
    UILabel m_label_mainlabel;
    /// <summary>
    /// Remaining time in milliseconds. It is the only field that carries state between calls:
    /// ReduceTime counts it down and SetTime renders it.
    /// </summary>
    long m_long_time;
    /// <summary>
    /// This field and the ones below hold the day, hour, minute, second and tenth parts that
    /// SetTime writes on each render; nothing else reads them.
    /// </summary>
    long m_long_day;
    long m_long_hour;
    long m_long_min;
    long m_long_second;
    long m_long_polongsecond;
    long m_long_fullsecond;
    #endregion
    #region PROPERTY
    /// <summary>
    /// Write-only switch. True stops any running countdown and starts a new one from the current
    /// Value, so two coroutines never tick together. False stops it and runs OnFinish, just as a
    /// finished countdown does.
    /// </summary>
    public bool Run
    {
        set
        {
            if(value)
            {
                StopCoroutine("ReduceTime");
                Go();
            }
            else
            {
                Stop();   
            }
        }
    }
    public TimeFormat TextFormat = TimeFormat.NormalChineseAUTO_d_h_m_s;
    public TimeValueFormat ValueFormat = TimeValueFormat.NormalMSecond;
    /// <summary>
    /// Reads back in milliseconds whatever ValueFormat is, so a value written as 2 seconds reads as
    /// 2000. Setting it redraws the label at once but neither starts nor stops the countdown.
    /// </summary>
    public long Value
    {
        get
        {
            return m_long_time;
        }
        set
        {
            if (m_long_time != value)
            {
                switch (ValueFormat)
                {
                    case TimeValueFormat.NoramlMin:
                        m_long_time = value * 60000;
                        break;
                    case TimeValueFormat.NormalSecond:
                        m_long_time = value * 1000;
                        break;
                    case TimeValueFormat.NormalMSecond:
                        m_long_time = value;
                        break;
                    case TimeValueFormat.Since1970MSecond:
                        break;
                    default:
                        break;
                }
                // Awake runs only on an active object, so the label is also fetched here in case
                // Value is set before that.
                if (m_label_mainlabel == null)
                {
                    m_label_mainlabel = GetComponent<UILabel>();
                }
                SetTime();
            }
        }
    }
    #endregion
    void Awake()
    {
        m_label_mainlabel = GetComponent<UILabel>();
    }
    void Go()
    {
        StartCoroutine("ReduceTime");
    }
    void Stop()
    {
        StopCoroutine("ReduceTime");
        if (EventDelegate.IsValid(OnFinish))
        {
            EventDelegate.Execute(OnFinish);
        }
    }
    /// <summary>
    /// Counts down in whole steps, with a shorter last wait for what remains, and redraws after
    /// each step. E.g. 2500 ms in SingleSecond waits 1 s, 1 s, then 0.5 s, showing 1, 0 and 0
    /// seconds. At zero it calls Stop, so OnFinish runs, immediately if the time was already zero.
    /// </summary>
    IEnumerator ReduceTime()
    {
        if (TextFormat == TimeFormat.NormalChinese_d_h_m_s
            || TextFormat == TimeFormat.NormalChineseAUTO_d_h_m_s
            || TextFormat == TimeFormat.SingleSecond
            || TextFormat == TimeFormat.Normal_h_m_s)
        {
            while (m_long_time > 0)
            {
                // The last partial second is waited out exactly rather than taking a full
                // one-second step.
                if (m_long_time <= 1000)
                {
                    yield return new WaitForSeconds((float)(m_long_time) / 1000f);
                    m_long_time = 0;
                }
                else
                {
                    yield return new WaitForSeconds(1f);
                    m_long_time -= 1000;
                }
                SetTime();
            }
        }
        // Tenth-second steps, so the single decimal that SetTime shows changes on every step.
        if (TextFormat == TimeFormat.FloatSecond1)
        {
            while (m_long_time > 0)
            {
                if (m_long_time <= 100)
                {
                    yield return new WaitForSeconds((float)(m_long_time) / 1000f);
                    m_long_time = 0;
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                    m_long_time -= 100;
                }
                SetTime();
            }
        }
        Stop();
        yield return null;
    }
    /// <summary>
    /// Splits m_long_time by integer division into the units the layout needs and writes the text
    /// to the label. Leftovers below the smallest unit shown are cut off, not rounded.
    /// </summary>
    void SetTime()
    {
        string strText = string.Empty;
        switch (TextFormat)
        {
            // E.g. 3725000 ms gives 1 hour with 125000 left, then 2 minutes with 5000 left, then 5
            // seconds, shown as 01:02:05. Hours are not capped at 24.
            case TimeFormat.Normal_h_m_s:
                long ms = m_long_time;
                m_long_hour = ms / 3600000;
                ms -= 3600000 * m_long_hour;
                m_long_min = ms / 60000;
                ms -= 60000 * m_long_min;
                m_long_second = ms / 1000;
                strText = string.Format("{0}:{1}:{2}", m_long_hour.ToString("D2"), m_long_min.ToString("D2"), m_long_second.ToString("D2"));
                break;
            case TimeFormat.SingleSecond:
                long msss = m_long_time;
                m_long_fullsecond = msss / 1000;
                strText = string.Format("{0}秒", m_long_fullsecond);
                break;
            // Leading zero units are dropped: 125000 ms has 0 days and 0 hours, so it shows 2分5秒.
            // Any nonzero day count shows all four units.
            case TimeFormat.NormalChineseAUTO_d_h_m_s:
                long ms2 = m_long_time;
                m_long_day = m_long_time / 86400000;
                ms2 -= 86400000 * m_long_day;
                m_long_hour = ms2 / 3600000;
                ms2 -= 3600000 * m_long_hour;
                m_long_min = ms2 / 60000;
                ms2 -= 60000 * m_long_min;
                m_long_second = ms2 / 1000;
                if (m_long_day == 0 && m_long_hour == 0 && m_long_min == 0)
                {
                    strText = string.Format("{0}秒", m_long_second);
                }
                else if (m_long_day == 0 && m_long_hour == 0)
                {
                    strText = string.Format("{0}分{1}秒", m_long_min, m_long_second);
                }
                else if (m_long_day == 0)
                {
                    strText = string.Format("{0}时{1}分{2}秒", m_long_hour, m_long_min, m_long_second);
                }
                else
                {
                    strText = string.Format("{0}天{1}时{2}分{3}秒", m_long_day, m_long_hour, m_long_min, m_long_second); 
                }
                break;
            case TimeFormat.NormalChinese_d_h_m_s:
                long ms1 = m_long_time;
                m_long_day = m_long_time / 86400000;
                ms1 -= 86400000 * m_long_day;
                m_long_hour = ms1 / 3600000;
                ms1 -= 3600000 * m_long_hour;
                m_long_min = ms1 / 60000;
                ms1 -= 60000 * m_long_min;
                m_long_second = ms1 / 1000;
                strText = string.Format("{0}天{1}时{2}分{3}秒", m_long_day, m_long_hour, m_long_min, m_long_second);
                break;
            // E.g. 2350 ms gives 2 whole seconds with 350 ms left, of which 3 tenths are shown:
            // 2.3秒.
            case TimeFormat.FloatSecond1:
                long ms3 = m_long_time;
                m_long_second = ms3 / 1000;
                ms3 -= 1000 * m_long_second;
                m_long_polongsecond = ms3 / 100;
                strText = string.Format("{0}.{1}秒", m_long_second, m_long_polongsecond);
                break;
        }
        m_label_mainlabel.text = strText;
    }
    /// <summary>
    /// Callbacks run by Stop, whether the countdown ends or Run is set to false.
    /// </summary>
    public List<EventDelegate> OnFinish = new List<EventDelegate>();
}
