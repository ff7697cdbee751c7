/*
 * Obstacle with an optional animator and particle, driven by the base distance states. Register
 * resets the animator to state 0, and approach sets state 1 and plays an optional sound. A knock
 * sets state 2 and the knock angle. Recycling resets everything before the base deactivation.
 */
using UnityEngine;
using System.Collections;

public class TrapObstacle : BaseObstacle
{
	public Animator animator;
	public ParticleSystem breakParticle;
	public Vector3 knockAngle = new Vector3(0,0,0);
	public bool enableKnockAnim = true;
	public string trapSound;
	public float triggerDistance = 22500;//触发碰撞的距离，与小黄区域长度成正相关
	
	// Use this for initialization
	void Start ()
	{
		Initialize();
	}
	
	// Update is called once per frame
	void Update()
	{
		SetTargetState();
	}
	
	public override void Initialize ()
	{
		base.Initialize();
		// triggerDistance is squared like fCatchDistance; the default 22500 means 150 units.
		if(fCatchDistance!=triggerDistance)
		{
			fCatchDistance = triggerDistance;	
		}
	}

	public override void Register ()
	{
		base.Register ();
		if(animator){
			animator.SetInteger("state",0);
			animator.ForceStateNormalizedTime(0f);
		}
		// Particles named Eff_warning or Eff_arrow are not stopped on reset; on approach, the
		// warning one stops instead of starting.
		if(breakParticle && !breakParticle.name.Equals("Eff_warning") 
		   				&& !breakParticle.name.Equals("Eff_arrow"))
		{
			breakParticle.Stop();
		}
		transform.localScale = Vector3.one;
	}

	public override void TargetComing ()
	{
		base.TargetComing();
		if(animator){
			animator.SetInteger("state",1);
			if (!string.IsNullOrEmpty(trapSound)){
				// trapSound must exactly name an AudioName member, or Enum.Parse throws.
				AudioManager.Instance.PlaySound((AudioManager.AudioName)System.Enum.Parse (typeof(AudioManager.AudioName),trapSound),false,3f);
			}
		}
		if(breakParticle && !breakParticle.name.Equals("Eff_warning") 
		   				 && !breakParticle.name.Equals("Eff_arrow"))
		{
			breakParticle.Play();
		}
		if(breakParticle && breakParticle.name.Equals("Eff_warning")
		   				 && !breakParticle.name.Equals("Eff_arrow"))
		{
			breakParticle.Stop();
		}
	}

	protected override void KnockEvent ()
	{
		base.KnockEvent ();
		if(enableKnockAnim){
			animator.SetInteger("state",2);
			transform.localEulerAngles = knockAngle;
		}
	}

	protected override IEnumerator OnRecycle ()
	{
		if(animator){
			animator.SetInteger("state",0);
			animator.ForceStateNormalizedTime(0f);
		}
		if(breakParticle){
			breakParticle.Stop();
		}
		// Waits for one frame end here; the base then waits for another before deactivating.
		yield return new WaitForEndOfFrame();
		StartCoroutine(base.OnRecycle());
	}
}
