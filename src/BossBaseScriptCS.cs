using UnityEngine;
using System.Collections;

/// <summary>
/// A boss that runs ahead of the player and is beaten by projectiles the player kicks back at it.
/// Each hit (AttackBoss) costs one hit point. Its hit points and attacks are its BossBehavior at
/// the level its meetings have raised it to.
/// </summary>
public class BossBaseScriptCS : MonoBehaviour
{
	/// <summary>
	/// How far ahead of the player (in x) the boss keeps while it is alive.
	/// </summary>
	private float fLeadDistance = 260f;
	/// <summary>
	/// How far ahead of the player (in x) its obstacles and weapons land.
	/// </summary>
	private float fThrowDistance = 200f;
	private BossBehavior behavior;
	private float fAttackTimer;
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
	/// A (re)placed boss is the chapter's boss met once more, and starts the fight afresh.
	/// </summary>
	protected virtual void OnEnable()
	{
		GameDataManager data = GameDataManager.Instance;
		data.bossType = (BossType)MapModule.Instance.GetBossId(UISystem.Instance.selectLevelUIMgr.getScene());
		BossEncounter encounter = data.bossEncounter.Find(delegate(BossEncounter o) { return o.id == (int)data.bossType; });
		if (encounter == null)
		{
			encounter = new BossEncounter((int)data.bossType, 0);
			data.bossEncounter.Add(encounter);
		}
		encounter.times++;
		behavior = MapModule.Instance.GetBossBehavior((int)data.bossType, data.GetCurrentBossLevel((int)data.bossType));
		hp = behavior.hp;
		fAttackTimer = 0f;
		data.hBossScriptCS = this;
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
			Attack();
		}
	}

	/// <summary>
	/// While it keeps ahead of the player, at the frequency (seconds) of the AttackState for the
	/// run's difficulty it lays its obstacles in random lanes ahead and, by the weapon chance (in
	/// percent), a weapon in the player's lane for the player to kick back.
	/// </summary>
	private void Attack()
	{
		PatchesRandomizerCS randomizer = GameDataManager.Instance.hPatchesRandomizerCS;
		BossBehavior.AttackState attack = randomizer.patchLevel == PatchLevel.Hard ? behavior.attackHard
			: (randomizer.patchLevel == PatchLevel.Medium ? behavior.attackMedium : behavior.attackSimple);
		fAttackTimer += Time.deltaTime;
		if (fAttackTimer < attack.frequency)
		{
			return;
		}
		fAttackTimer = 0f;
		float x = tPlayer.position.x + fThrowDistance;
		for (int i = 1; i <= attack.createObjectNum; i++)
		{
			randomizer.PlaceBossObject(behavior.createObstacle[Random.Range(0, behavior.createObstacle.Count)], x + i * 30f, Random.Range(-1, 2) * 20f);
		}
		if (Random.Range(0, 100) < attack.createWeaponPro)
		{
			float z = (1 - GameDataManager.Instance.hControllerScriptCS.LanePosition) * 20f;
			randomizer.PlaceBossObject(behavior.createWeapon[Random.Range(0, behavior.createWeapon.Count)], x, z);
		}
	}

	/// <summary>
	/// A projectile kicked after the boss is beaten (its weapons still lie ahead) hits nothing.
	/// </summary>
	public virtual IEnumerator AttackBoss()
	{
		if (hp <= 0)
		{
			yield break;
		}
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
