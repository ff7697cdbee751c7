using UnityEngine;
using System.Collections;

/// <summary>
/// A walker on the track. While the game runs it measures its distance to the player each frame
/// and lets Move decide what to do. A player in ghost state (or with a cap) kicks it away for a
/// combo score; otherwise it hurts the player.
/// </summary>
public class Npc : BaseElement
{
	public float moveSpeed = 60f;
	/// <summary>
	/// Squared distance at which the npc starts moving: 40000 is 200 units.
	/// </summary>
	public float moveDistance = 40000f;
	public int kickScore = 100;
	[HideInInspector]
	public Animator npcAnimator;
	[HideInInspector]
	public bool bReady;
	[HideInInspector]
	public bool bRun;
	[HideInInspector]
	public Vector3 v3DistanceVector;
	protected Transform tPlayer;
	protected InGameScriptCS hInGameScriptCS;
	private bool bKicked;

	void Start()
	{
		Initialize();
	}

	void Update()
	{
		if (hInGameScriptCS == null || !hInGameScriptCS.isGameRun() || bKicked)
		{
			return;
		}
		v3DistanceVector = transform.position - tPlayer.position;
		Move();
	}

	public override void Initialize()
	{
		elementType = ElementType.NPC;
		tPlayer = GameDataManager.Instance.tPlayer;
		hInGameScriptCS = GameDataManager.Instance.hInGameScriptCS;
		npcAnimator = GetComponent<Animator>();
	}

	public override void Register()
	{
		base.Register();
		bKicked = false;
		bReady = false;
		bRun = false;
		transform.localScale = Vector3.one;
		if (npcAnimator != null)
		{
			npcAnimator.SetInteger("state", 0);
		}
	}

	/// <summary>
	/// Walks toward the player (along -x) once within moveDistance.
	/// </summary>
	protected virtual void Move()
	{
		if (v3DistanceVector.sqrMagnitude < moveDistance)
		{
			bRun = true;
			transform.Translate(Vector3.left * Time.deltaTime * moveSpeed);
		}
	}

	protected virtual void PlayHitSound()
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_npc_hit);
	}

	/// <summary>
	/// Only the first contact of a placement counts.
	/// </summary>
	public void CollidedWithSomething(bool isInvincible)
	{
		if (bKicked)
		{
			return;
		}
		bKicked = true;
		bRun = false;
		PlayHitSound();

		PowerupsMainControllerCS hPowerups = GameDataManager.Instance.hPowerupsMainControllerCS;
		if (!isInvincible && hPowerups.isProtectiveCapActive())
		{
			// The cap takes the hit and is used up, as it does for obstacles.
			hPowerups.SetProtectiveCapActive(false);
			GameDataManager.Instance.hPlayerControllerCS.Revive();
			isInvincible = true;
		}

		if (isInvincible)
		{
			GameDataManager.Instance.hCharEffectCtrl.hitNpc.Play();
			hInGameScriptCS.SetComboScore(kickScore);
			GameEvent.OnEvent("KickNpc");
			npcAnimator.SetInteger("state", 2);
			// Flies off ahead and up, like a knocked obstacle, and leaves after a second.
			iTween.MoveTo(gameObject, transform.position + new Vector3(1000, 100, -20), 4);
			StartCoroutine(Recycle());
		}
		else
		{
			npcAnimator.SetInteger("state", 3);
			GameDataManager.Instance.hPlayerControllerCS.CollidedWithObstacle(HurtType.Normal);
		}
	}

	private IEnumerator Recycle()
	{
		yield return new WaitForSeconds(1);
		iTween.Stop(gameObject);
		gameObject.SetActive(false);
	}
}
