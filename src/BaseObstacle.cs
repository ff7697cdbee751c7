/*
 * Base for obstacles that track the player by squared distance and break when the player is in the
 * ghost powerup state. Subclasses call SetTargetState each frame to move through None, Catch,
 * Passed and Gone. Passing raises avoid events, and falling far behind recycles the obstacle. In
 * ghost state, HandleCollider adds combo score once per registration, then crushes the obstacle
 * with an effect, knocks it away, or breaks it quietly. Recycling deactivates the object at end of
 * frame and resets its state for the next Register.
 */
using UnityEngine;
using System.Collections;

public class BaseObstacle : BaseElement
{

	public bool stumble;
	/// <summary>
	/// Squared distance below which the approach state starts; the base value 22500 means 150
	/// units.
	/// </summary>
	[HideInInspector]
	public float fCatchDistance;
	[HideInInspector]
	public bool isBroken;
	public ObstacleType obstacleType = ObstacleType.Other;
	public BreakFeedBack breakFeedback;
	public string brokenSound = string.Empty;
	public string brokenEffect = string.Empty;//BossObstacle粉碎时的特效

	private Transform tPlayer;
	private Vector3 v3DistanceVector;
	private ObstacleState obstacleState;
	private GameObject breakObstacle;
	private Vector3 breakPosition;
	private PowerupsMainControllerCS hPowerupsMainControllerCS;
	private InGameScriptCS inGameScriptCS;

	public override void Initialize ()
	{
		elementType = ElementType.Obstacle;
		tPlayer=GameDataManager.Instance.tPlayer;
		hPowerupsMainControllerCS=GameDataManager.Instance.hPowerupsMainControllerCS;
		inGameScriptCS=GameDataManager.Instance.hInGameScriptCS;
		v3DistanceVector=Vector3.zero;
		fCatchDistance = 22500 ; 
		isBroken = false;
		obstacleState=ObstacleState.None;
	}

	public override void Register ()
	{
		isBroken = false;
		obstacleState=ObstacleState.None;
		gameObject.SetActive(true);
		transform.localScale = Vector3.one;
	}

	protected void SetTargetState(){
		v3DistanceVector = transform.position-tPlayer.position;
		// Catch needs the player still behind on X and within range. Passed needs the player ahead
		// and over 50 units away (2500 squared). Gone needs over 150 units (22500). Each call
		// advances at most one step.
		if(obstacleState==ObstacleState.None&&tPlayer.position.x<transform.position.x
		   &&v3DistanceVector.sqrMagnitude<fCatchDistance){
			TargetComing();	
		}
		else if(obstacleState==ObstacleState.Catch&&tPlayer.position.x>transform.position.x
		        &&v3DistanceVector.sqrMagnitude>2500){
			TargetPassed();
		}
		else if(obstacleState==ObstacleState.Passed&&tPlayer.position.x>transform.position.x
        &&v3DistanceVector.sqrMagnitude>22500){
			TargetGone();
		}
	}
	
	public virtual void TargetComing(){
		obstacleState=ObstacleState.Catch;
	}
	
	public virtual void TargetPassed(){
		obstacleState =ObstacleState.Passed;
		GameEvent.OnEvent("Avoid"+obstacleType.ToString());
		GameEvent.OnEvent("AvoidObstacle");
	}
	
	public virtual void TargetGone(){
		obstacleState = ObstacleState.Gone;
		StartCoroutine(OnRecycle());
	}

	public override void HandleCollider(){
		if(hPowerupsMainControllerCS.isGhostState()){
			// The guard keeps score and events to one break per registration.
			if(isBroken)return;
			HandleForceBreak();
			isBroken = true;
			GameEvent.OnEvent("Break"+obstacleType.ToString());
			GameEvent.OnEvent("BreakObject");
		}
	}

	private void HandleForceBreak(){
		GameDataManager.Instance.hInGameScriptCS.SetComboScore(100);
		GameEvent.OnEvent("ObstacleCount");
		switch(breakFeedback){
		case BreakFeedBack.Crush:
			PlayerObstacleBroken(brokenEffect);
			break;
		case BreakFeedBack.Knock:
			StartCoroutine(KnockDown());
			break;
		case BreakFeedBack.Quiet:
			break;
		}
	}

	private IEnumerator KnockDown(){
		KnockEvent();
		yield return new WaitForSeconds(1);
		StartCoroutine(OnRecycle());
	}

	protected virtual void KnockEvent(){
		obstacleState=ObstacleState.Gone;
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_npc_hit);
		// Flings the object 1000 units along X, 50 to 120 up and 10 to 30 toward negative Z over 4
		// seconds, while shrinking it.
		iTween.MoveTo(gameObject,transform.position+new Vector3(1000,100*Random.Range(0.5f,1.2f),-10*Random.Range(1f,3f)),4);
		iTween.ScaleTo(gameObject,new Vector3(0.1f,0.1f,0.1f),3.8f);
	}
	
	private void PlayerObstacleBroken(string effectName)
	{
		// The effect spawns relative to the player, 10 ahead and 15 up, not at the obstacle.
		breakPosition = tPlayer.position;
		breakPosition.x += 10;
		breakPosition.y += 15;

		GameObject breakPrefab = null;
		if (string.IsNullOrEmpty (brokenEffect)) 
		{
			breakPrefab = Resources.Load("Other/Boom") as GameObject;
		}
		else
		{
			breakPrefab = Resources.Load("Other/"+brokenEffect) as GameObject;
		}
		
		if(breakPrefab != null){
			breakObstacle = Instantiate(breakPrefab, breakPosition, Quaternion.identity) as GameObject;
			Destroy(breakObstacle, 2);
		}
		//播放粉碎声音
		if(string.IsNullOrEmpty(brokenSound))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_npc_hit);
		}
		else
		{
			// brokenSound must exactly name an AudioName member; Enum.Parse throws otherwise.
			AudioManager.AudioName an = (AudioManager.AudioName)System.Enum.Parse(typeof(AudioManager.AudioName),brokenSound);
			AudioManager.Instance.PlaySound(an,false,0);
		}

		StartCoroutine(OnRecycle());
	}

	protected virtual IEnumerator OnRecycle(){
		// Deactivation waits for end of frame, so code running later in the same frame still sees
		// the object active.
		yield return new WaitForEndOfFrame();
		gameObject.SetActive(false);
		obstacleState = ObstacleState.None;
		iTween.Stop(gameObject);
	}

	protected enum ObstacleState{
		None,
		Catch,
		Passed,
		Gone
	}

	public enum BreakFeedBack{
		Knock,
		Crush,
		Quiet
	}

	public enum ObstacleType{
		Fence,//乐乐的铁栅栏
		TrashCar,
		WirePole,
		PaperBox,
		LongNeckZombie,
		AcidLiquor,//BOSS大阳光喷出酸液
		Pipe,//管道，地面图层的
		Other//其它类型
	}
}
