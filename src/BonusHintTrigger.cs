/*
 * Bonus portal trigger: Register plays the portal particles and stops the feedback, and
 * TriggerEvent plays the feedback. FixedUpdate hides the object once the player is more than 100
 * units past it on X.
 */
using UnityEngine;

/// <summary>
/// Bonus hint trigger.
/// </summary>
public class BonusHintTrigger : BaseTrigger
{
	public ParticleSystem bonusPortal;
	public ParticleSystem portalFeedback;
	private InGameScriptCS hInGameScriptCS;
	private Vector3 v3DistanceVector;
	private Transform tPlayer;
	private Transform tBonusPortal;
	// Use this for initialization
	void Start ()
	{
		Initialize();
	}
	
	void FixedUpdate () {
		if(!hInGameScriptCS.isGameRun())return;
		if(tPlayer.position.x-transform.position.x>100){
			tBonusPortal.gameObject.SetActive(false);
		}
	}

	public override void Initialize ()
	{
		base.Initialize ();
		// tBonusPortal is this same transform, so FixedUpdate deactivates the trigger itself.
		tBonusPortal = transform;
		tPlayer = GameDataManager.Instance.tPlayer;
		hInGameScriptCS= GameDataManager.Instance.hInGameScriptCS;
	}
	
	public override void Register ()
	{
		if(bonusPortal != null)bonusPortal.Play();
		if(portalFeedback != null)portalFeedback.Stop();
	}

	public override void TriggerEvent ()
	{
		if(portalFeedback != null)portalFeedback.Play();
	}
}
