using UnityEngine;

/// <summary>
/// Which game mode is being played (mission or endless) and, in mission mode, which chapter and
/// mission. Starting a run clears the run's counters (GameEvent, MoneyAndScoreControll,
/// GamingRewardModule, LuckyBlessingModule's items); CompleteMission rates a finished mission and saves its stars.
/// </summary>
public class ModeSelector
{
    private static ModeSelector instance = null;
    public static ModeSelector GetInstance()
    {
        if (instance == null)
        {
            instance = new ModeSelector();
        }
        return instance;
    }

    public ParkourMode Mode = ParkourMode.None;
    public int chapterId;
    public int missionId;

    private void ResetRun()
    {
        GameEvent.Clear();
        MoneyAndScoreControll.GetInstance().Reset();
        GamingRewardModule.GetInstance().Reset();
        LuckyBlessingModule.GetInstance().LifeItemCount = 0;
        LuckyBlessingModule.GetInstance().RebirthItemCount = 0;
    }

    /// <summary>
    /// Endless mode; the character screen runs its start (at once when entered from level select,
    /// otherwise after the run-out animation).
    /// </summary>
    public void SelectEndless()
    {
        Mode = ParkourMode.Endless;
        ResetRun();
        UISystem.Instance.characterSelectUIMgr.EndlessEnterGame();
    }

    /// <summary>
    /// Plays mission missionId of chapter chapterId.
    /// </summary>
    public void SelectMission(int chapterId, int missionId)
    {
        Mode = ParkourMode.Mission;
        this.chapterId = chapterId;
        this.missionId = missionId;
        TeamManager.CurrentLevel = missionId;
        ResetRun();

        // The level-select map is a scene object; it is hidden as the endless start hides it.
        GameObject map = UISystem.Instance.selectLevelUIMgr.GetMapSelect();
        if (map != null)
        {
            map.SetActive(false);
        }
        Boot.Instance.stateMachine.ChangeState(GameState.StateName);
    }

    /// <summary>
    /// Plays the same mission, or a new endless run, again.
    /// </summary>
    public void RestartGame()
    {
        if (Mode == ParkourMode.Mission)
        {
            SelectMission(chapterId, missionId);
            return;
        }
        ResetRun();
        Boot.Instance.stateMachine.ChangeState(GameState.StateName);
    }

    /// <summary>
    /// The mission being played, or null outside mission mode.
    /// </summary>
    public MissionData GetCurrentMission()
    {
        if (Mode != ParkourMode.Mission)
        {
            return null;
        }
        return MissionModule.GetInstance().GetMissionData(chapterId, missionId);
    }

    /// <summary>
    /// Rates the finished mission by this run's counts (0 to 3 stars) and keeps a better rating
    /// in the save, which unlocks the next mission.
    /// </summary>
    public int CompleteMission()
    {
        MissionData mission = GetCurrentMission();
        if (mission == null)
        {
            return 0;
        }
        int star = mission.GetStar();
        if (star > 0)
        {
            MissionModule.GetInstance().UpdateMissionStatus(mission, star);
        }
        return star;
    }
}
