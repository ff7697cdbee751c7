using UnityEngine;

/// <summary>
/// Follows the runner from behind and above. States: 0 before the run starts, 1 following,
/// 2 raised for the aircraft, 4 following a dead player, 5 the slowed boss-kill shot. A shake
/// impulse set from outside decays over about half a second.
/// </summary>
public class CameraControllerCS : MonoBehaviour
{
	private const int STATE_IDLE = 0;
	private const int STATE_FOLLOW = 1;
	private const int STATE_FLY = 2;
	private const int STATE_DEAD = 4;
	private const int STATE_KILLBOSS = 5;

	[HideInInspector]
	public bool isCameraBeginChange;
	[HideInInspector]
	public bool isCameraEndChange;

	private static readonly Vector3 v3FollowOffset = new Vector3(-60f, 35f, 0f);
	private static readonly Vector3 v3FlyOffset = new Vector3(-70f, 55f, 0f);
	private static readonly Vector3 v3KillBossOffset = new Vector3(-30f, 20f, 30f);
	private const float fKillBossTime = 1.5f;
	private const float fShakeDecay = 2f;
	private const float fShakeAmplitude = 3f;

	private int iCameraState = STATE_IDLE;
	private float fShakeImpulse;
	private float fKillBossTimer;
	private Transform tPlayer;
	private InGameScriptCS hInGameScriptCS;

	void Start()
	{
		GameDataManager.Instance.hCameraControllerCS = this;
		GameDataManager.Instance.gameCamera = GetComponent<Camera>();
		tPlayer = GameDataManager.Instance.tPlayer;
		hInGameScriptCS = GameDataManager.Instance.hInGameScriptCS;
		transform.localEulerAngles = new Vector3(20f, 90f, 0f);
	}

	void LateUpdate()
	{
		if (tPlayer == null)
		{
			return;
		}
		// Real time, so the boss-kill shot lasts the same while the game is slowed down.
		float fRealDelta = Time.timeScale > 0 ? Time.deltaTime / Time.timeScale : 0f;

		if (isCameraBeginChange)
		{
			isCameraBeginChange = false;
			iCameraState = STATE_FLY;
		}
		if (isCameraEndChange)
		{
			isCameraEndChange = false;
			iCameraState = STATE_FOLLOW;
		}
		if (iCameraState == STATE_KILLBOSS)
		{
			fKillBossTimer -= fRealDelta;
			if (fKillBossTimer <= 0)
			{
				EndKillBoss();
			}
		}
		else if (hInGameScriptCS != null && hInGameScriptCS.isLifeZero())
		{
			iCameraState = STATE_DEAD;
		}
		else if (iCameraState == STATE_IDLE || iCameraState == STATE_DEAD)
		{
			if (hInGameScriptCS != null && hInGameScriptCS.isCountDownEnd())
			{
				iCameraState = PowerupsMainControllerCS.IsAircraft ? STATE_FLY : STATE_FOLLOW;
			}
		}

		Vector3 v3Offset = v3FollowOffset;
		if (iCameraState == STATE_FLY)
		{
			v3Offset = v3FlyOffset;
		}
		else if (iCameraState == STATE_KILLBOSS)
		{
			v3Offset = v3KillBossOffset;
		}
		Vector3 v3Position = tPlayer.position + v3Offset;

		if (fShakeImpulse > 0)
		{
			v3Position += new Vector3(0f, Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * (fShakeImpulse * fShakeAmplitude);
			fShakeImpulse -= fShakeDecay * fRealDelta;
		}
		transform.position = v3Position;
	}

	public int GetCameraState()
	{
		return iCameraState;
	}

	public void setCameraShakeImpulseValue(int impulse)
	{
		fShakeImpulse = impulse;
	}

	/// <summary>
	/// Starts the close boss-kill shot. The player stays a ghost until it ends.
	/// </summary>
	public void KillBoss()
	{
		iCameraState = STATE_KILLBOSS;
		fKillBossTimer = fKillBossTime;
	}

	private void EndKillBoss()
	{
		Time.timeScale = 1f;
		iCameraState = PowerupsMainControllerCS.IsAircraft ? STATE_FLY : STATE_FOLLOW;
		PowerupsMainControllerCS hPowerups = GameDataManager.Instance.hPowerupsMainControllerCS;
		if (hPowerups != null && !hPowerups.isUseGhostPowerUp())
		{
			PowerupsMainControllerCS.IsGhost = false;
		}
	}
}
