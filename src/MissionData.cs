using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One mission of a chapter (MissionConfig.xml). conditions holds, for star 1, 2 and 3, the
/// targets the run must reach to earn that star.
/// </summary>
public class MissionData
{
    /// <summary>
    /// A target: the event counted by GameEvent (by default the name of eventType) must reach
    /// needCount during the run.
    /// </summary>
    public class Condition
    {
        public ConditionType eventType;
        public string eventName;
        public int needCount;

        public bool IsReached()
        {
            return GameEvent.GetEventCount(eventName) >= needCount;
        }
    }

    public ulong uid;
    public int chapterId;
    public int missionId;
    public Dictionary<int, List<Condition>> conditions = new Dictionary<int, List<Condition>>();

    /// <summary>
    /// Stars earned by the current run's counts: each star needs all of its own targets and those
    /// of the stars below it.
    /// </summary>
    public int GetStar()
    {
        int star = 0;
        for (int i = 1; i <= 3; i++)
        {
            if (!conditions.ContainsKey(i))
            {
                break;
            }
            bool reached = true;
            foreach (Condition condition in conditions[i])
            {
                if (!condition.IsReached())
                {
                    reached = false;
                    break;
                }
            }
            if (!reached)
            {
                break;
            }
            star = i;
        }
        return star;
    }
}
