/*
 * Obstacle that starts rolling toward negative X once the player is within 300 units, speeding up
 * to a cap. It explodes on any collision.
 */
using UnityEngine;

public class MagicBall : BaseObstacle
{
	private InGameScriptCS hInGameScriptCS;
	private float fCurrentSpeed;
	private float fMaxSpeed = 100f;
	private float fCurrentAccleration = 100f;
	private bool startMoving;

	// Use this for initialization
	void Start ()
	{
		Initialize();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!hInGameScriptCS.isGameRun())return;
		if(startMoving){
			// Speed grows by 100 times the fixed step each frame; at 0.02 that is 2 per frame,
			// reaching the cap of 100 in about 50 frames.
			if(fCurrentSpeed<fMaxSpeed) fCurrentSpeed += fCurrentAccleration*Time.fixedDeltaTime;
			transform.Translate(-Time.deltaTime * fCurrentSpeed, 0, 0);
		}
		SetTargetState();
	}

	public override void Initialize ()
	{
		base.Initialize ();
		startMoving = false;
		fCatchDistance = 90000;
		hInGameScriptCS = GameDataManager.Instance.hInGameScriptCS;
	}

	public override void HandleCollider ()
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_bomb);
		CommonFuns.CreateObject("EffectObjects/"+"EFF_bombboom",null,transform.position);
		gameObject.SetActive(false);
		// This break skips the base ghost-state check, so any collision destroys the ball.
		isBroken = true;
	}

	public override void Register ()
	{
		base.Register ();
		startMoving = false;
	}

	public override void TargetComing (){
		base.TargetComing();
		startMoving = true;
	}
	public override void TargetGone (){
		base.TargetGone();
		startMoving = false;
	}
}
