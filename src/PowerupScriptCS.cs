using UnityEngine;

/// <summary>
/// A pick-up on the track. It listens for the player while in range (squared distance against
/// fCatchRadius, measured to the player's collect point), hands the pick-up to
/// PowerupsMainControllerCS and then hides. Pick-ups the player leaves behind are switched off.
/// </summary>
public class PowerupScriptCS : BaseElement
{
	public PowerUps powerupType = PowerUps.Currency;
	[HideInInspector]
	public PUState state = PUState.None;
	/// <summary>
	/// Squared catch distance: 100 is 10 units.
	/// </summary>
	[HideInInspector]
	public float fCatchRadius = 100f;
	[HideInInspector]
	public float StartTime;
	[HideInInspector]
	public Transform tPlayer;
	[HideInInspector]
	public PowerupsMainControllerCS hPowerupsMainControllerCS;
	[HideInInspector]
	public Vector3 v3DistanceVector;
	/// <summary>
	/// The point on the runner a pick-up is caught at and flies to.
	/// </summary>
	[HideInInspector]
	public Vector3 v3CollectOffeset = new Vector3(0, 5, 0);
	/// <summary>
	/// How far past the pick-up (in x) the player may run before it is switched off.
	/// </summary>
	private const float fFarDistance = 150f;
	protected InGameScriptCS hInGameScriptCS;

	void Start()
	{
		Initialize();
	}

	void Update()
	{
		if (hInGameScriptCS == null || !hInGameScriptCS.isGameRun())
		{
			return;
		}
		switch (state)
		{
			case PUState.Listen:
				Listen();
				break;
			case PUState.Hide:
				HidePowerUp();
				break;
		}
	}

	public override void Initialize()
	{
		elementType = ElementType.PowerUp;
		tPlayer = GameDataManager.Instance.tPlayer;
		hPowerupsMainControllerCS = GameDataManager.Instance.hPowerupsMainControllerCS;
		hInGameScriptCS = GameDataManager.Instance.hInGameScriptCS;
		fCatchRadius = 100f;
		if (state == PUState.None && gameObject.activeSelf)
		{
			state = PUState.Listen;
		}
	}

	public override void Register()
	{
		base.Register();
		state = PUState.Listen;
		transform.localScale = Vector3.one;
	}

	protected virtual void Listen()
	{
		v3DistanceVector = transform.position - (tPlayer.position + v3CollectOffeset);
		if (v3DistanceVector.sqrMagnitude < fCatchRadius)
		{
			CatchPowerUp();
		}
		else if (tPlayer.position.x - transform.position.x > fFarDistance)
		{
			DestroyWhenFarEvent();
			state = PUState.None;
			gameObject.SetActive(false);
		}
	}

	protected virtual void CatchPowerUp()
	{
		StartTime = Time.time;
		state = PUState.Hide;
		hPowerupsMainControllerCS.collectedPowerup((int)powerupType, 0, false);
	}

	protected virtual void HidePowerUp()
	{
		state = PUState.None;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Called just before a missed pick-up is switched off, so subclasses can reset their effects.
	/// </summary>
	protected virtual void DestroyWhenFarEvent()
	{
		transform.localScale = Vector3.one;
	}
}
