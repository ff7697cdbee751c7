/*
 * Npc that becomes ready once its Standby animation is 90 percent through. It then switches to run
 * when the player is close enough and moves along negative X each frame.
 */
using UnityEngine;

public class ZombieStudent : Npc {
	
	protected override void Move()
	{
		AnimatorStateInfo aniStateInfo = npcAnimator.GetCurrentAnimatorStateInfo(0);
		if (aniStateInfo.IsName ("Standby"))
		{
			bRun = false;
			if (aniStateInfo.normalizedTime > 0.9f)
			{
				bReady = true;
			}
		}
		if (bReady&&v3DistanceVector.sqrMagnitude<moveDistance&&!bRun)
		{
			npcAnimator.SetInteger("state",1);
			bRun = true;
		}
		if (bRun) 
		{
			transform.Translate(Vector3.left * Time.deltaTime * moveSpeed);
		}
	}

	protected override void PlayHitSound()
	{
		base.PlayHitSound ();
		// Plays a student-specific sound after the base hit sound.
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_eat_student,false,3f);
	}
}
