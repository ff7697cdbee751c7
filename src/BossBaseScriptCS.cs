using UnityEngine;
using System.Collections;

/// <summary>
/// A boss that runs ahead of the player and is beaten by projectiles the player kicks back at it.
/// Each hit (AttackBoss) costs one hit point.
/// </summary>
public class BossBaseScriptCS : MonoBehaviour
{
	private int maxHp = 3;
	/// <summary>
	/// How far ahead of the player (in x) the boss keeps while it is alive.
	/// </summary>
	private float fLeadDistance = 260f;
	[HideInInspector]
	public int hp;
	protected Transform tPlayer;
	protected InGameScriptCS hInGameScriptCS;
	protected Animator bossAnimator;

	void Start()
	{
		tPlayer = GameDataManager.Instance.tPlayer;
		hInGameScriptCS = GameDataManager.Instance.hInGameScriptCS;
		bossAnimator = GetComponent<Animator>();
	}

	/// <summary>
	/// A (re)placed boss starts the fight afresh.
	/// </summary>
	protected virtual void OnEnable()
	{
		hp = maxHp;
		GameDataManager.Instance.hBossScriptCS = this;
	}

	void Update()
	{
		if (hInGameScriptCS == null || !hInGameScriptCS.isGameRun() || hp <= 0)
		{
			return;
		}
		// Keeps running ahead of the player in the lane it was placed in.
		float fTargetX = tPlayer.position.x + fLeadDistance;
		if (transform.position.x < fTargetX)
		{
			transform.position = new Vector3(fTargetX, transform.position.y, transform.position.z);
		}
	}

	public virtual IEnumerator AttackBoss()
	{
		hp--;
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_hit_boss01, false, 0f);
		bossAnimator.SetInteger("state", 2);
		if (hp <= 0)
		{
			OnDefeated();
		}
		yield return new WaitForSeconds(0.5f);
		if (hp > 0)
		{
			bossAnimator.SetInteger("state", 1);
		}
	}

	/// <summary>
	/// The beaten boss stops where it is, so the player runs past it, and gives a bonus.
	/// </summary>
	private void OnDefeated()
	{
		bossAnimator.SetInteger("state", 3);
		GameEvent.OnEvent("DefeatBoss");
		hInGameScriptCS.SetComboScore(500);
		GameDataManager.Instance.bossType = BossType.None;
	}
}
