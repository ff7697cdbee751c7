using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs one game: the 3-2-1 countdown, the running state, lives, pause and tutorial pause,
/// death, revive, failure, a mission's finish, and the result that is banked and shown at the end.
/// </summary>
public class InGameScriptCS : MonoBehaviour
{
	/// <summary>
	/// What the run has earned so far, as the pause and revive panels show it.
	/// </summary>
	public class BonusHelper
	{
		private PowerupsMainControllerCS hPowerups;

		public BonusHelper(PowerupsMainControllerCS powerups)
		{
			hPowerups = powerups;
		}

		public int GetGoldForUI()
		{
			return hPowerups.getCurrencyUnits();
		}
	}

	private enum RunState
	{
		CountDown,
		Run,
		Pause,
		TutorialPause,
		Dead,
		Over
	}

	private const float fCountDownTime = 3f;
	/// <summary>
	/// Time from a fatal hit to the revive offer, so the death can play.
	/// </summary>
	private const float fDeathDelay = 1.5f;
	private const float fVictoryDelay = 2f;
	/// <summary>
	/// Hits this close together in time make a combo.
	/// </summary>
	private const float fComboTime = 1.35f;
	/// <summary>
	/// Mileage units per meter shown.
	/// </summary>
	private const float fUnitsPerMeter = 10f;

	[HideInInspector]
	public BonusHelper bonusHelper;

	private ControllerScriptCS hControllerScriptCS;
	private PlayerController hPlayerController;
	private PowerupsMainControllerCS hPowerupsMainControllerCS;
	private PatchesRandomizerCS hPatchesRandomizerCS;
	private RunState runState = RunState.CountDown;
	private RunState pausedState = RunState.CountDown;
	private float fCountDown = fCountDownTime;
	private float fUseTime;
	private float fDeathTimer;
	private int iTotalLives;
	private int iCurrentLives;
	private int iComboCount;
	private int iCountedMeters;
	private int iCountedSeconds;
	private float fLastComboTime = -100f;
	private bool bCountDownEnd;
	private bool bVictory;
	private bool bResultDone;

	void Awake()
	{
		hControllerScriptCS = GetComponent<ControllerScriptCS>();
		hPowerupsMainControllerCS = GetComponent<PowerupsMainControllerCS>();
		bonusHelper = new BonusHelper(hPowerupsMainControllerCS);
	}

	void Start()
	{
		GameDataManager.Instance.hInGameScriptCS = this;
		hPlayerController = GetComponent<PlayerController>();
		hPatchesRandomizerCS = GetComponent<PatchesRandomizerCS>();

		iTotalLives = hPlayerController.GetPlayerLives();
		iCurrentLives = iTotalLives;
		UISystem.Instance.gameUIMgr.SetTotalLife(iTotalLives);
		UISystem.Instance.gameUIMgr.SetCurrentLife(iCurrentLives);
		UISystem.Instance.gameUIMgr.SetDistance(0);
		UISystem.Instance.gameUIMgr.SetCurrency(0);
		UISystem.Instance.gameUIMgr.SetScore(0);

		hPowerupsMainControllerCS.LaunchGame();
		TeamManager.Instance.ReadyToStart();
		Time.timeScale = 1f;
		runState = RunState.CountDown;
		fCountDown = fCountDownTime;
		ShowCountdown(3);
	}

	void Update()
	{
		switch (runState)
		{
			case RunState.CountDown:
				UpdateCountDown();
				break;
			case RunState.Run:
				UpdateRun();
				break;
			case RunState.Dead:
				fDeathTimer -= Time.deltaTime;
				if (fDeathTimer <= 0)
				{
					runState = RunState.Over;
					hPlayerController.HidePlayer();
					hPlayerController.HandleDie();
				}
				break;
		}
	}

	private void UpdateCountDown()
	{
		fCountDown -= Time.deltaTime;
		if (fCountDown > 0)
		{
			ShowCountdown(Mathf.CeilToInt(fCountDown));
			return;
		}
		UISystem.Instance.gameUIMgr.ReadyToStart();
		bCountDownEnd = true;
		runState = RunState.Run;
		hControllerScriptCS.mecanimControl.Play("Run");
	}

	/// <summary>
	/// The HUD shows the number; the item buttons stay locked until it reaches 0.
	/// </summary>
	private void ShowCountdown(int countdown)
	{
		UISystem.Instance.gameUIMgr.SetCountdown(countdown);
		UISystem.Instance.gameUIMgr.GetPropManager().SetCountdown(countdown);
	}

	private void UpdateRun()
	{
		fUseTime += Time.deltaTime;
		CountProgress();
		UISystem.Instance.gameUIMgr.SetDistance(GetDistance());
		UISystem.Instance.gameUIMgr.SetCurrency(hPowerupsMainControllerCS.getCurrencyUnits());
		UISystem.Instance.gameUIMgr.SetScore(GetScore());
		if (GlobalConst.isShowFPS && Time.deltaTime > 0)
		{
			UISystem.Instance.gameUIMgr.UpdateFPS(((int)(1f / Time.deltaTime)).ToString());
			UISystem.Instance.gameUIMgr.UpdateTime(((int)fUseTime).ToString());
		}

		if (isLifeZero())
		{
			runState = RunState.Dead;
			fDeathTimer = fDeathDelay;
			return;
		}

		float fCourseEnd = hPatchesRandomizerCS.GetCourseLength();
		if (fCourseEnd > 0 && transform.position.x >= fCourseEnd)
		{
			StartCoroutine(Victory());
		}
	}

	private IEnumerator Victory()
	{
		runState = RunState.Over;
		bVictory = true;
		hPlayerController.OnGameVictory();
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_success_bg, false, 0f);
		yield return new WaitForSeconds(fVictoryDelay);
		CalculateResult(true);
	}

	/// <summary>
	/// Hands the meters and seconds run to GameEvent, where mission conditions count them.
	/// </summary>
	private void CountProgress()
	{
		int meters = GetDistance();
		if (meters > iCountedMeters)
		{
			GameEvent.OnAddEvent(ConditionType.Distance.ToString(), meters - iCountedMeters);
			iCountedMeters = meters;
		}
		int seconds = (int)fUseTime;
		if (seconds > iCountedSeconds)
		{
			GameEvent.OnAddEvent(ConditionType.UseTime.ToString(), seconds - iCountedSeconds);
			iCountedSeconds = seconds;
		}
	}

	/// <summary>
	/// Meters run so far.
	/// </summary>
	private int GetDistance()
	{
		return (int)(hControllerScriptCS.getCurrentMileage() / fUnitsPerMeter);
	}

	/// <summary>
	/// One point per meter plus the combo points of breaking, kicking and collecting (which the
	/// score popups hand to MoneyAndScoreControll).
	/// </summary>
	private int GetScore()
	{
		return GetDistance() + MoneyAndScoreControll.GetInstance().GetScoreAddition();
	}

	public bool isGameRun()
	{
		return runState == RunState.Run;
	}

	public bool isCountDownEnd()
	{
		return bCountDownEnd;
	}

	#region Lives
	public int getCurrentLife()
	{
		return iCurrentLives;
	}

	public bool isLifeZero()
	{
		return iCurrentLives <= 0;
	}

	/// <summary>
	/// Takes one life for a normal hit and all of them for a critical one. A normal hit is refused
	/// while the player is a ghost, and any hit once the lives are gone.
	/// </summary>
	public bool decrementLife(HurtType type)
	{
		if (iCurrentLives <= 0 || runState != RunState.Run)
		{
			return false;
		}
		if (type == HurtType.Normal && PowerupsMainControllerCS.IsGhost)
		{
			return false;
		}
		iCurrentLives = type == HurtType.Critical ? 0 : iCurrentLives - 1;
		return true;
	}

	public void IncreaseLife(int lives)
	{
		if (lives <= 0 || isLifeZero())
		{
			return;
		}
		iCurrentLives += lives;
		if (iCurrentLives > iTotalLives)
		{
			iTotalLives = iCurrentLives;
			UISystem.Instance.gameUIMgr.SetTotalLife(iTotalLives);
		}
		UISystem.Instance.gameUIMgr.SetCurrentLife(iCurrentLives);
	}
	#endregion

	#region Combo
	/// <summary>
	/// Hits within fComboTime of each other build a combo that multiplies their points.
	/// </summary>
	public void SetComboScore(int score)
	{
		if (Time.time - fLastComboTime < fComboTime)
		{
			iComboCount++;
		}
		else
		{
			iComboCount = 1;
		}
		fLastComboTime = Time.time;
		int value = score * iComboCount;
		UISystem.Instance.gameUIMgr.CreateNpcScore(value, iComboCount > 1, iComboCount);
	}
	#endregion

	#region Pause
	public void pauseGame()
	{
		if (runState != RunState.Run && runState != RunState.CountDown)
		{
			return;
		}
		pausedState = runState;
		runState = RunState.Pause;
	}

	public void resumeGame()
	{
		if (runState != RunState.Pause)
		{
			return;
		}
		runState = pausedState;
		SetCharacterAnimSpeed(1f);
	}

	public void TutorialPauseGame()
	{
		if (runState != RunState.Run && runState != RunState.CountDown)
		{
			return;
		}
		pausedState = runState;
		runState = RunState.TutorialPause;
		SetCharacterAnimSpeed(0f);
	}

	public void TutorialResumeGame()
	{
		if (runState != RunState.TutorialPause)
		{
			return;
		}
		runState = pausedState;
		SetCharacterAnimSpeed(1f);
	}

	private void SetCharacterAnimSpeed(float speed)
	{
		Animator anim = TeamManager.Instance.Character.character.GetComponent<Animator>();
		if (anim != null)
		{
			anim.speed = speed;
		}
	}
	#endregion

	#region Revive and end
	/// <summary>
	/// Gives all lives back and sets the player running again, blinking through a short ghost time.
	/// </summary>
	public void ReviveGame()
	{
		if (runState != RunState.Over && runState != RunState.Dead)
		{
			return;
		}
		iCurrentLives = iTotalLives;
		UISystem.Instance.gameUIMgr.Revive(iCurrentLives);
		hControllerScriptCS.Revive();
		hPlayerController.Revive();
		AudioManager.Instance.ChangeBgmVolume(1f);
		SetCharacterAnimSpeed(1f);
		runState = RunState.Run;
	}

	/// <summary>
	/// The player gave up at the revive offer: the run ends and its result shows.
	/// </summary>
	public void failGame()
	{
		runState = RunState.Over;
		CalculateResult(true);
	}

	/// <summary>
	/// Banks the run once: its gold (coins plus the lucky bonus on them; the result screen grants it
	/// when shown) and, for a finished mission, the stars. With bShowResult the result screen of the mode opens; without
	/// it (the player quit to the menu) nothing is shown.
	/// </summary>
	public void CalculateResult(bool bShowResult)
	{
		if (bResultDone)
		{
			return;
		}
		bResultDone = true;
		runState = RunState.Over;

		int coins = bonusHelper.GetGoldForUI();
		int gold = coins + MoneyAndScoreControll.GetInstance().GetGoldAddition(coins);
		// The result screens grant the run's gold within their total; a run left without one banks it here.
		if (gold > 0 && !bShowResult)
		{
			PlayerModule.Instance.HandleGold(gold, true);
		}
		GlobalConst.iPlayNum++;
		if (bShowResult)
		{
			// The result screen replaces the run's screens.
			UISystem.Instance.CloseUI(GameUI.UIName);
			UISystem.Instance.CloseUI(GameLevelUI.UIName);
		}

		if (ModeSelector.GetInstance().Mode == ParkourMode.Mission)
		{
			int star = bVictory ? ModeSelector.GetInstance().CompleteMission() : 0;
			if (bShowResult)
			{
				UISystem.Instance.ShowUI(MissionResultUI.UIName);
				UISystem.Instance.missionResultUIMgr.SetResultInfo(star, gold);
			}
		}
		else if (bShowResult)
		{
			UISystem.Instance.LoadUI(EndlessResultUI.UIName);
			UISystem.Instance.endlessResultUIMgr.SetResultInfo(GamingRewardModule.GetInstance().GetRewardList(), gold, GetScore(), GetDistance());
			UISystem.Instance.ShowUI(EndlessResultUI.UIName);
		}
	}
	#endregion
}
