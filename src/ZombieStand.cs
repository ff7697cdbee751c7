/*
 * Trap variant that, on approach, raises its ground from local y -10 to 0 before running the
 * trap's approach logic. That logic is skipped if the object was deactivated meanwhile.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 站立的僵尸，类似于TrapObstacle，但有一个动作将地面抬起来
/// </summary>
public class ZombieStand : TrapObstacle
{
	private const float groundOutSpeed = 0.1f;//地面冒出来的速度
	private Vector3 v3GroundPos;
	public Transform ground;
	
	public override void Register ()
	{
		base.Register ();
		v3GroundPos=ground.localPosition;
		v3GroundPos.y=-10;
		ground.localPosition=v3GroundPos;
	}
	public override void TargetComing ()
	{
		StartCoroutine(GroundOut());
	}
	
	private IEnumerator GroundOut(){
		//播放地面上涌动画
		while(ground.localPosition.y<0){
			// Rises 0.1 per frame, so going from -10 to 0 takes about 100 frames; the position is
			// then snapped to exactly 0.
			ground.localPosition += new Vector3(0,groundOutSpeed,0);
			yield return new WaitForEndOfFrame();
		}
		v3GroundPos.y = 0;
		ground.localPosition = v3GroundPos;
		//播放僵尸冒出动画
		yield return new WaitForEndOfFrame();
		//触发碰撞
		if(gameObject.activeSelf)base.TargetComing();
	}
}
