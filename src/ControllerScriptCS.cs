using UnityEngine;

/// <summary>
/// Moves the runner: forward along +x at CurrentWalkSpeed, between three lanes along z (0 left,
/// 1 center, 2 right), up in jumps and down by gravity onto the ground the course has under it.
/// Swipes steer it while bControlsEnabled is on. Running off the ground into a pit is fatal.
/// </summary>
public class ControllerScriptCS : MonoBehaviour
{
	private const float LANE_WIDTH = 20f;
	private const float fStartSpeed = 150f;
	private const float fMaxSpeed = 250f;
	/// <summary>
	/// The target speed grows by this much each second of running, up to fMaxSpeed.
	/// </summary>
	private const float fSpeedGrowth = 1f;
	/// <summary>
	/// How fast a slowed runner gets back up to the target speed, per second.
	/// </summary>
	private const float fSpeedRecovery = 100f;
	private const float fLaneChangeSpeed = 150f;
	private const float fGravity = 600f;
	private const float fDuckTime = 0.8f;
	private const float fBigJumpFactor = 1.6f;
	/// <summary>
	/// Falling this far below the last ground means the runner is in a pit.
	/// </summary>
	private const float fPitDepth = 30f;
	private const float fDriveSpeed = 300f;
	private const float fFrontColliderHeight = 20f;
	private const float fDuckColliderHeight = 8f;

	[HideInInspector]
	public bool bControlsEnabled = true;
	[HideInInspector]
	public Animator characterAnimator;
	[HideInInspector]
	public MecanimControl mecanimControl;
	[HideInInspector]
	public float CurrentWalkSpeed = fStartSpeed;
	[HideInInspector]
	public float CurrentWalkTempSpeed = fStartSpeed;
	[HideInInspector]
	public DeathType DeathType = DeathType.Normal;
	/// <summary>
	/// Ground is looked for from this height above the feet downward, so the runner steps onto
	/// surfaces up to this high and passes under higher ones.
	/// </summary>
	[HideInInspector]
	public float GroudDetectHeight = 20;
	[HideInInspector]
	public int LanePosition = 1;
	[HideInInspector]
	public bool InAirState;
	[HideInInspector]
	public bool InJumpState;
	[HideInInspector]
	public bool InBigJumpState;
	[HideInInspector]
	public bool InDuckState;
	[HideInInspector]
	public bool JumpStart;
	[HideInInspector]
	public bool JumpAnimationFirstTime;
	[HideInInspector]
	public float JumpDefaultPush = 185f;
	[HideInInspector]
	public float JumpPush = 185f;

	private InGameScriptCS hInGameScriptCS;
	private PlayerController hPlayerController;
	private PowerupsMainControllerCS hPowerups;
	private SwipeControllerCS hSwipeController;
	private PatchesRandomizerCS hPatchesRandomizer;
	private BoxCollider frontCollider;
	private float fStartX;
	private float fTargetSpeed = fStartSpeed;
	private float fVerticalSpeed;
	private float fLastGroundY;
	private float fDuckTimer;
	private float fDriveTempSpeed;
	private bool bPitFalling;
	private bool bDriving;
	private bool bFlying;
	private bool bDead;

	void Start()
	{
		hInGameScriptCS = GetComponent<InGameScriptCS>();
		hPlayerController = GetComponent<PlayerController>();
		hPowerups = GetComponent<PowerupsMainControllerCS>();
		hSwipeController = GetComponent<SwipeControllerCS>();
		hPatchesRandomizer = GetComponent<PatchesRandomizerCS>();
		Transform tFront = transform.Find("PlayerFrontCollider");
		if (tFront != null)
		{
			frontCollider = tFront.GetComponent<BoxCollider>();
		}
		fStartX = transform.position.x;
		fLastGroundY = transform.position.y;
		LanePosition = 1;
		JumpPush = JumpDefaultPush;
		CurrentWalkSpeed = fStartSpeed;
		CurrentWalkTempSpeed = fStartSpeed;
	}

	void Update()
	{
		if (!hInGameScriptCS.isGameRun() || bDead)
		{
			return;
		}
		float dt = Time.deltaTime;
		if (bControlsEnabled)
		{
			HandleSwipe(hSwipeController.getSwipeDirection());
		}
		UpdateSpeed(dt);
		UpdateDuck(dt);

		Vector3 v3Position = transform.position;
		v3Position.x += CurrentWalkSpeed * dt;
		v3Position.z = MoveTowards(v3Position.z, LaneZ(LanePosition), fLaneChangeSpeed * dt);
		v3Position.y = UpdateHeight(v3Position, dt);
		transform.position = v3Position;
	}

	private static float LaneZ(int lane)
	{
		return (1 - lane) * LANE_WIDTH;
	}

	private static float MoveTowards(float current, float target, float step)
	{
		if (Mathf.Abs(target - current) <= step)
		{
			return target;
		}
		return current + (target > current ? step : -step);
	}

	private void HandleSwipe(SwipeControllerCS.SwipeDirection direction)
	{
		switch (direction)
		{
			case SwipeControllerCS.SwipeDirection.Left:
				if (LanePosition > 0)
				{
					LanePosition--;
					AudioManager.Instance.PlaySound(AudioManager.AudioName.se_move, false, 0f);
				}
				break;
			case SwipeControllerCS.SwipeDirection.Right:
				if (LanePosition < 2)
				{
					LanePosition++;
					AudioManager.Instance.PlaySound(AudioManager.AudioName.se_move, false, 0f);
				}
				break;
			case SwipeControllerCS.SwipeDirection.Jump:
				if (!InAirState && !bFlying)
				{
					EndDuck();
					JumpPush = JumpDefaultPush;
					JumpStart = true;
					JumpAnimationFirstTime = true;
				}
				break;
			case SwipeControllerCS.SwipeDirection.Duck:
				if (InAirState && !bFlying)
				{
					// A duck in the air pulls the runner down at once.
					fVerticalSpeed = -JumpDefaultPush * 1.5f;
				}
				StartDuck();
				break;
		}
	}

	private void UpdateSpeed(float dt)
	{
		if (fTargetSpeed < fMaxSpeed)
		{
			fTargetSpeed = Mathf.Min(fMaxSpeed, fTargetSpeed + fSpeedGrowth * dt);
		}
		if (CurrentWalkSpeed < fTargetSpeed && !bDriving)
		{
			CurrentWalkSpeed = Mathf.Min(fTargetSpeed, CurrentWalkSpeed + fSpeedRecovery * dt);
		}
	}

	private void StartDuck()
	{
		fDuckTimer = fDuckTime;
		if (!InDuckState)
		{
			InDuckState = true;
			SetFrontColliderHeight(fDuckColliderHeight);
			GameDataManager.Instance.hCharEffectCtrl.slidingEffect.SetActive(true);
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_down, false, 0f);
			PlayRunAnimation("Slide");
		}
	}

	private void UpdateDuck(float dt)
	{
		if (!InDuckState)
		{
			return;
		}
		fDuckTimer -= dt;
		// Inside a pipe (controls off) the slide lasts until the pipe gives control back.
		if (fDuckTimer <= 0 && bControlsEnabled)
		{
			EndDuck();
			PlayRunAnimation("Run");
		}
	}

	private void EndDuck()
	{
		if (!InDuckState)
		{
			return;
		}
		InDuckState = false;
		SetFrontColliderHeight(fFrontColliderHeight);
		GameDataManager.Instance.hCharEffectCtrl.slidingEffect.SetActive(false);
	}

	private void SetFrontColliderHeight(float height)
	{
		if (frontCollider == null)
		{
			return;
		}
		frontCollider.size = new Vector3(frontCollider.size.x, height, frontCollider.size.z);
		frontCollider.center = new Vector3(frontCollider.center.x, height * 0.5f, frontCollider.center.z);
	}

	/// <summary>
	/// Vertical movement: hold the aircraft height while flying, otherwise jump and fall onto the
	/// highest ground within GroudDetectHeight above the feet.
	/// </summary>
	private float UpdateHeight(Vector3 v3Position, float dt)
	{
		float fGroundY;
		bool bGround = hPatchesRandomizer.GetGroundHeight(v3Position.x, v3Position.z, v3Position.y + GroudDetectHeight, out fGroundY);

		if (bFlying)
		{
			float fFlyY = (bGround ? fGroundY : fLastGroundY) + hPowerups.fAircraftHeight;
			fVerticalSpeed = 0f;
			return MoveTowards(v3Position.y, fFlyY, 60f * dt);
		}

		if (JumpStart)
		{
			JumpStart = false;
			fVerticalSpeed = JumpPush;
			JumpPush = JumpDefaultPush;
			InAirState = true;
			InJumpState = true;
			if (JumpAnimationFirstTime)
			{
				JumpAnimationFirstTime = false;
				AudioManager.Instance.PlaySound(AudioManager.AudioName.se_jump, false, 0f);
				PlayRunAnimation("Jump");
			}
		}

		float y = v3Position.y + fVerticalSpeed * dt;
		fVerticalSpeed -= fGravity * dt;

		if (bGround && y <= fGroundY)
		{
			y = fGroundY;
			fLastGroundY = fGroundY;
			if (InAirState)
			{
				InAirState = false;
				InJumpState = false;
				InBigJumpState = false;
				PowerupsMainControllerCS.IsSpringBoard = false;
				PowerupsMainControllerCS.IsBumbersoll = false;
				AudioManager.Instance.PlaySound(AudioManager.AudioName.se_jump_land, false, 0f);
				if (!InDuckState)
				{
					PlayRunAnimation("Run");
				}
			}
			fVerticalSpeed = 0f;
		}
		else
		{
			InAirState = true;
			if (!bGround && y < fLastGroundY - fPitDepth && !bPitFalling)
			{
				FallIntoPit();
			}
		}
		return y;
	}

	private void FallIntoPit()
	{
		// CollidedWithTrap marks the pit fall and takes every life.
		hPlayerController.CollidedWithTrap();
		if (!hInGameScriptCS.isLifeZero())
		{
			// Nothing was taken (the hit was refused): put the runner back on the far side.
			PlaceOnGroundAhead();
		}
	}

	/// <summary>
	/// Moves the runner forward to the first ground at or past its x and stands it there.
	/// </summary>
	private void PlaceOnGroundAhead()
	{
		Vector3 v3Position = transform.position;
		float fGroundY;
		for (int i = 0; i < 100; i++)
		{
			if (hPatchesRandomizer.GetGroundHeight(v3Position.x, v3Position.z, float.MaxValue, out fGroundY))
			{
				v3Position.y = fGroundY;
				fLastGroundY = fGroundY;
				break;
			}
			v3Position.x += 10f;
		}
		transform.position = v3Position;
		fVerticalSpeed = 0f;
		InAirState = false;
		SetPitFalling(false);
	}

	private void PlayRunAnimation(string clip)
	{
		// While driving or flying the ride's own animation stays on.
		if (mecanimControl == null || bDriving || bFlying)
		{
			return;
		}
		mecanimControl.Play(clip);
	}

	public float getCurrentMileage()
	{
		return transform.position.x - fStartX;
	}

	public void SetMecanimController(MecanimControl control)
	{
		mecanimControl = control;
	}

	public bool isPitFalling()
	{
		return bPitFalling;
	}

	public void SetPitFalling(bool falling)
	{
		bPitFalling = falling;
	}

	public bool GetDriveState()
	{
		return bDriving;
	}

	public void CallDriver()
	{
		if (bDriving)
		{
			return;
		}
		bDriving = true;
		fDriveTempSpeed = CurrentWalkSpeed;
		CurrentWalkSpeed = Mathf.Max(CurrentWalkSpeed, fDriveSpeed);
		// The ride breaks through obstacles like a ghost.
		PowerupsMainControllerCS.IsGhost = true;
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_whale_up, false, 0f);
		mecanimControl.Play(PowerupsMainControllerCS.IsMagnetism ? "whale_magnet" : "Char01_C03_bonus_run");
	}

	public void LeaveDriver()
	{
		if (!bDriving)
		{
			return;
		}
		bDriving = false;
		CurrentWalkSpeed = fDriveTempSpeed;
		if (!hPowerups.isUseGhostPowerUp())
		{
			PowerupsMainControllerCS.IsGhost = false;
		}
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_whale_down, false, 0f);
		PlayRunAnimation(PowerupsMainControllerCS.IsMagnetism ? "Char01_magnet" : "Run");
	}

	public void HandleBigJump()
	{
		EndDuck();
		InBigJumpState = true;
		JumpPush = JumpDefaultPush * fBigJumpFactor;
		JumpStart = true;
		JumpAnimationFirstTime = true;
	}

	public void HandleFlyStart()
	{
		EndDuck();
		bFlying = true;
		InAirState = true;
		if (mecanimControl != null)
		{
			mecanimControl.Play("Fly");
		}
	}

	public void HandleFlyEnd()
	{
		bFlying = false;
		fVerticalSpeed = 0f;
		PlayRunAnimation(PowerupsMainControllerCS.IsMagnetism ? "Char01_magnet" : "Run");
	}

	/// <summary>
	/// The elevator throws the runner into one of the two other lanes at random.
	/// </summary>
	public void HandleRandomSlide()
	{
		LanePosition = (LanePosition + Random.Range(1, 3)) % 3;
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_move, false, 0f);
	}

	public void ChangeLaneToCenterTutorial()
	{
		LanePosition = 1;
	}

	public void ChangeLaneToRightTutorial()
	{
		LanePosition = 2;
	}

	/// <summary>
	/// Runs after a hit was taken: a fatal one stops the runner and plays its death, another one
	/// slows it down.
	/// </summary>
	public void HandleHurt()
	{
		if (hInGameScriptCS.isLifeZero())
		{
			bDead = true;
			EndDuck();
			if (bDriving)
			{
				LeaveDriver();
			}
			CurrentWalkSpeed = 0f;
			GameDataManager.Instance.hCharEffectCtrl.PlayGiddyEffect(true);
			if (!bPitFalling)
			{
				mecanimControl.Play(DeathType == DeathType.Stumble ? "Stumble" : "Death");
			}
		}
		else
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_hurting, false, 0f);
			CurrentWalkSpeed *= 0.6f;
		}
	}

	/// <summary>
	/// Stands the runner up again after a revive; from a pit it is put on the ground ahead.
	/// </summary>
	public void Revive()
	{
		bDead = false;
		DeathType = DeathType.Normal;
		if (bPitFalling)
		{
			PlaceOnGroundAhead();
		}
		CurrentWalkSpeed = fTargetSpeed;
		fVerticalSpeed = 0f;
		mecanimControl.Play("Run");
	}
}
