/*
 * Obstacle that slides along its local X axis, backward or forward by its direction setting. It
 * starts once the player is in catch range and stops when it is recycled.
 */
using UnityEngine;

public class MovingObstacle : BaseObstacle
{
	public float MoveSpeed = 100;
	public MoveDirection direction;
	private InGameScriptCS hInGameScriptCS;
	private ControllerScriptCS hControllerScriptCS;
	private float fCurrentSpeed;
	private float fCurrentAccleration = 100f;
	/// <summary>
	/// Either 1 or -1, set from direction in Initialize; Back means negative X.
	/// </summary>
	private float fMoveDirc = 1;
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
			// Accelerates by 100 times the fixed step each frame until it reaches MoveSpeed; the
			// last step can overshoot slightly.
			if(fCurrentSpeed<MoveSpeed) fCurrentSpeed += fCurrentAccleration*Time.fixedDeltaTime;
			transform.Translate(fMoveDirc*Time.deltaTime * fCurrentSpeed, 0, 0);
		}
		SetTargetState();
	}

	public override void Register ()
	{
		base.Register ();
		startMoving = false;
	}
	public override void Initialize ()
	{
		base.Initialize ();
		startMoving = false;
		fCatchDistance = 90000;//与Obstacle移动速度有关,速度越大距离应越大
		if(direction == MoveDirection.Back){
			fMoveDirc = -1;
		}else{
			fMoveDirc = 1;
		}
		hInGameScriptCS = GameDataManager.Instance.hInGameScriptCS;
		hControllerScriptCS = GameDataManager.Instance.hControllerScriptCS;
	}
	public override void TargetComing (){
		base.TargetComing();
		startMoving = true;
	}
	public override void TargetGone (){
		base.TargetGone();
		startMoving = false;
	}

	public enum MoveDirection{
		Back,
		Forward
	}
}
