using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Counts what happens during a run, by event name: "Collect" + powerup, "CollectPowerup",
/// "Avoid"/"Break" + obstacle type, "AvoidObstacle", "BreakObject", "ObstacleCount",
/// "DeathCount", "CollectCurrency" and so on. Mission conditions read these counts
/// (MissionData.GetStar); ModeSelector clears them when a run starts. Deaths and broken obstacles
/// also count toward the game_fail and game_hinder achievements.
/// </summary>
public class GameEvent
{
    private static GameEvent _instance = null;
    private static GameEvent Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameEvent();
            }
            return _instance;
        }
    }

    private Dictionary<string, int> eventCounts = new Dictionary<string, int>();

    public static void OnEvent(string eventName)
    {
        OnAddEvent(eventName, 1);
    }

    public static void OnAddEvent(string eventName, int count)
    {
        Instance.eventCounts[eventName] = GetEventCount(eventName) + count;

        if (eventName == "DeathCount")
        {
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.game_fail, count);
        }
        else if (eventName == "ObstacleCount")
        {
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.game_hinder, count);
        }
    }

    public static int GetEventCount(string eventName)
    {
        int count = 0;
        Instance.eventCounts.TryGetValue(eventName, out count);
        return count;
    }

    /// <summary>
    /// Forgets every count; called when a new run starts.
    /// </summary>
    public static void Clear()
    {
        Instance.eventCounts.Clear();
    }
}
