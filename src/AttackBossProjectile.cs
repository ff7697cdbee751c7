/*
 * A projectile obstacle the player can kick back at the boss. While the game runs, Update spins it
 * and feeds the base class distance states. On a hit, HandleCollider plays a sound for the current
 * character, swaps the kick hint for the trail, stops the spin and tweens the projectile to a
 * point beside the boss. It names AttackBoss as the tween's completion message. AttackBoss hides
 * the children, plays a sound and an explosion effect, and waits for the boss's own attack routine
 * if the boss is active. It then restores the children and deactivates the object for reuse.
 */
using UnityEngine;
using System.Collections;

public class AttackBossProjectile : BaseObstacle
{
	public GameObject kickTips;
	public GameObject trailer;
	public Transform projectile;
	public ProjectileType projectileType = ProjectileType.Other;
	private GameObject bossObj;
	private BossBaseScriptCS bossScriptCS;
	private bool rotate = true;
	private CameraControllerCS hCameraControllerCS;
	private InGameScriptCS hInGameScriptCS;

	// Use this for initialization
	void Start ()
	{
		Initialize();
	}

	public override void Register ()
	{
		base.Register ();

		transform.localEulerAngles = Vector3.zero;
		if(kickTips)kickTips.SetActive(true);
		if(trailer)trailer.SetActive(false);
		rotate = true;
	}

	public override void Initialize ()
	{
		base.Initialize ();
		elementType = ElementType.Projectile;
		// Squared distance: 90000 starts the approach state within 300 units, wider than the base
		// 150.
		fCatchDistance = 90000;
		hInGameScriptCS=GameDataManager.Instance.hInGameScriptCS;
		hCameraControllerCS=GameDataManager.Instance.hCameraControllerCS;
		// A scene object named Boss must exist when Initialize runs, since its component is
		// fetched straight away.
		bossObj = GameObject.Find("Boss");
		bossScriptCS = bossObj.GetComponent<BossBaseScriptCS>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!hInGameScriptCS.isGameRun())return;
		SetTargetState();
		if(rotate){
			// Spins 160 degrees per second about the local Y axis.
			float rotateZ = Time.deltaTime *160;
			projectile.Rotate(0,rotateZ,0);
		}
	}

	public override void HandleCollider ()
	{
		//踢中BOSS之后的投射物的声音
		if(TeamManager.Instance.CheckCharacter(CharacterID.XiaoFei)){
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_bomb_bxf,false,5);
		}else if(TeamManager.Instance.CheckCharacter(CharacterID.XiaoHou)){
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_bomb_sxh,false,5);
		}else if(TeamManager.Instance.CheckCharacter(CharacterID.KaiWeiNai)){
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_bomb_kwn,false,5);
		}
		if(kickTips)kickTips.SetActive(false);
		if(trailer)trailer.SetActive(true);
		rotate = false;
		// Aims 50 units past the boss on X and 10 to 19 units above it; the integer Random.Range
		// excludes its upper bound.
		Vector3 targetPos = bossObj.transform.position+ new Vector3(50,UnityEngine.Random.Range(10,20),0);
		iTween.RotateTo(gameObject,new Vector3(-75,90,0),0.2f);
		iTween.MoveTo(gameObject,iTween.Hash("easeType",iTween.EaseType.linear,"position",(Vector3)(targetPos),
		                                     "speed",600f,
		                                     "oncomplete","AttackBoss",
		                                     "oncompletetarget",gameObject));
	}

	private IEnumerator AttackBoss(){
		SetVisible(false);
		// When the camera controller reports state 5, time slows to a fifth of normal speed.
		if (hCameraControllerCS.GetCameraState()==5) {
			Time.timeScale=0.2f;
		}
		if(projectileType == ProjectileType.Chopper){
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_fire_ball);
		}else if(projectileType == ProjectileType.Acid){
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_bomb);
		}
		//调用特效物体
		CommonFuns.CreateObject("EffectObjects/"+"EFF_bombboom", null, transform.position);
		
		//击中首领后，自身隐藏。
		if(bossObj.activeSelf)	yield return StartCoroutine(bossScriptCS.AttackBoss());
		// Children are shown again before deactivation so the pooled object is whole when Register
		// reuses it.
		SetVisible(true);
		gameObject.SetActive(false);
	}
	private void SetVisible(bool isVisible){
		for(int i=0;i<transform.childCount;i++){
			transform.GetChild(i).gameObject.SetActive(isVisible);
		}
	}

	public enum ProjectileType{
		Chopper,//直升机轰炸的蘑菇弹
		Acid,//酸液投射物
		Other
	}
}
