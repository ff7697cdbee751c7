using UnityEngine;
using System.Collections;

/// <summary>
/// The zombie boss. When one hit point is left, the next kicked projectile is the finishing one:
/// IsBossDead reports it once so the player can start the kill camera.
/// </summary>
public class BossZombie : BossBaseScriptCS
{
	private bool bBossDead;

	protected override void OnEnable()
	{
		base.OnEnable();
		bBossDead = false;
	}

	public bool IsBossDead()
	{
		return bBossDead;
	}

	public void SetBossDeadFlag(bool isDead)
	{
		bBossDead = isDead;
	}

	public override IEnumerator AttackBoss()
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_hit_boss02, false, 0f);
		yield return StartCoroutine(base.AttackBoss());
		bBossDead = (hp == 1);
	}
}
