using UnityEngine;

/// <summary>
///	泡泡果实
/// off光环
/// </summary>
public class Bumbersoll : PowerupScriptCS
{
	public Animator bumbersollAnimator;
	
	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public override void Initialize ()
	{
		base.Initialize ();
		// Widens the catch radius past the base value.
		fCatchRadius = 400;
	}

	/// <summary>
	/// Destroies the when far event.
	/// </summary>
	protected override void DestroyWhenFarEvent ()
	{
		// The animator is optional. Without it, nothing is reset.
		if(bumbersollAnimator == null)return;
		bumbersollAnimator.SetBool("IsPlay",false);
	}

	/// <summary>
	/// Catchs the power up.
	/// </summary>
	protected override void CatchPowerUp ()
	{
		base.CatchPowerUp ();
		state = PUState.None;
	}

	/// <summary>
	/// Listen this instance.
	/// </summary>
	protected override void Listen ()
	{
		// 600 is a squared distance, about 24.5 units. The bubble animation plays only when the
		// player is above.
		if(v3DistanceVector.sqrMagnitude < 600){
			if(tPlayer.position.y > transform.position.y){
				if(bumbersollAnimator != null && !bumbersollAnimator.GetBool("IsPlay")){
					bumbersollAnimator.SetBool("IsPlay",true);
				}
			}
		}
		base.Listen ();
	}
}
