using System.Collections;
using UnityEngine;

/// <summary>
/// The mission run's goal screen (GameLevelUI): on open it shows the level goal and the three star
/// targets of the mission being played, holds the goal on screen, and hides it. On a first play
/// the level-goal tip (tutorial 109) opens over it and the goal waits until the tip calls
/// ContinueLevelGoalAni. Through the run each star target is marked once it is met.
/// </summary>
public class GameLevelUIMgr : BaseUIMgr
{
    /// <summary>
    /// Seconds the level goal stays on screen.
    /// </summary>
    private const float LEVEL_GOAL_SHOW_TIME = 2f;

    private GameLevelUI gameLevelUI;
    private IEnumerator levelGoalRoutine;
    private IEnumerator evaluateStarRoutine;
    private bool waitLevelGoalTutorial;

    public GameLevelUIMgr()
    {
        UISystem.Instance.RegisterUIMgr(GameLevelUI.UIName, this);
    }

    public override void Init()
    {
        gameLevelUI = new GameLevelUI();
    }

    public override void Open()
    {
        SetLevelGoal();
        levelGoalRoutine = LevelGoalAni();
        Boot.Instance.StartCoroutine(levelGoalRoutine);
        evaluateStarRoutine = EvaluateStarAni();
        Boot.Instance.StartCoroutine(evaluateStarRoutine);
    }

    public override void Close()
    {
        StopLevelGoalAni();
    }

    public override void Destroy()
    {
        StopLevelGoalAni();
    }

    private void StopLevelGoalAni()
    {
        if (levelGoalRoutine != null)
        {
            Boot.Instance.StopCoroutine(levelGoalRoutine);
            levelGoalRoutine = null;
        }
        if (evaluateStarRoutine != null)
        {
            Boot.Instance.StopCoroutine(evaluateStarRoutine);
            evaluateStarRoutine = null;
        }
    }

    /// <summary>
    /// While the run goes on, each star's mark lights (Fg on, Bg off) once the run's counts meet
    /// that star's targets, and Num shows the count of the first target.
    /// </summary>
    private IEnumerator EvaluateStarAni()
    {
        MissionData mission = ModeSelector.GetInstance().GetCurrentMission();
        GameObject[] fg = { gameLevelUI.evaluateStarFg_01, gameLevelUI.evaluateStarFg_02, gameLevelUI.evaluateStarFg_03 };
        GameObject[] bg = { gameLevelUI.evaluateStarBg_01, gameLevelUI.evaluateStarBg_02, gameLevelUI.evaluateStarBg_03 };
        while (mission != null && mission.conditions.ContainsKey(1))
        {
            int star = mission.GetStar();
            for (int i = 0; i < fg.Length; i++)
            {
                fg[i].SetActive(i < star);
                bg[i].SetActive(i >= star);
            }
            gameLevelUI.evaluateStarNum.text = GameEvent.GetEventCount(mission.conditions[1][0].eventName).ToString();
            yield return null;
        }
        evaluateStarRoutine = null;
    }

    /// <summary>
    /// Fills the goal and star targets from the preview of the chosen mission.
    /// </summary>
    private void SetLevelGoal()
    {
        MissionModule.MissionPreview preview = MissionModule.GetInstance().GetMissionPreview(UISystem.Instance.selectLevelUIMgr.getScene(), TeamManager.CurrentLevel);
        if (preview.starNeedCount == null)
        {
            return;
        }
        gameLevelUI.levelGoalTitleLabel.text = preview.missionTarget_chij;
        gameLevelUI.levelGoalValue.text = string.Format(preview.starTarget ?? "{0}", preview.starNeedCount[2]);
        gameLevelUI.levelGoalSign.spriteName = "Icon_sign_" + preview.Id;
        gameLevelUI.evaluateStarTargetNum_01.text = preview.starNeedCount[0].ToString();
        gameLevelUI.evaluateStarTargetNum_02.text = preview.starNeedCount[1].ToString();
        gameLevelUI.evaluateStarTargetNum_03.text = preview.starNeedCount[2].ToString();
    }

    private IEnumerator LevelGoalAni()
    {
        gameLevelUI.levelGoal.SetActive(true);
        yield return new WaitForSeconds(LEVEL_GOAL_SHOW_TIME);

        if (TutorialManager.Instance.CheckTutorialState(109))
        {
            waitLevelGoalTutorial = TutorialManager.Instance.OpenTutorial(109);
            while (waitLevelGoalTutorial)
            {
                yield return null;
            }
        }

        gameLevelUI.levelGoal.SetActive(false);
        levelGoalRoutine = null;
    }

    /// <summary>
    /// The level-goal tip is done: the goal animation goes on and hides the goal.
    /// </summary>
    public void ContinueLevelGoalAni()
    {
        waitLevelGoalTutorial = false;
    }

    /// <summary>
    /// The goal's info box, which the level-goal tip points at.
    /// </summary>
    public GameObject GetLevelGoalInfoObj()
    {
        return gameLevelUI.levelGoalInfo;
    }

    /// <summary>
    /// True when the character being played can still be upgraded (below its top level).
    /// </summary>
    public bool IsUpgradeThisCharacter()
    {
        Character character = CharacterModule.Instance.GetCurrentCharacter();
        return character != null && character.level < CharacterModule.Instance.FindCharacterMaxLevel(character.id);
    }
}
