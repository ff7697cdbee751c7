/*
 * Pipe obstacle that wires its control triggers on Register. The disable trigger restores
 * controls, unless the player is ducking into an unbroken pipe; then it lowers the ground
 * detection height to 5. The enable trigger sets the height back to 20 two seconds later if
 * controls are on.
 */
using UnityEngine;
using System.Collections;

public class Pipe : NormalObstacle 
{
	public EnableCtrlTrigger enableCtrlTrigger;
	public DisableCtrlTrigger disableCtrlTrigger;
	
	public override void Register ()
	{
		base.Register ();
		
		if(enableCtrlTrigger)
		{
			enableCtrlTrigger.TAction = delegate()
			{
				StartCoroutine(ResetGroundDetectHeightLater());
			};
		}
		
		if(disableCtrlTrigger)
		{
			disableCtrlTrigger.TAction = delegate()
			{ 
				if(isBroken || !GameDataManager.Instance.hControllerScriptCS.InDuckState)
				{
					//角色没有滑擦进管道中，或者BOSS撞破管子时，恢复在地面奔跑
					GameDataManager.Instance.hControllerScriptCS.bControlsEnabled = true;
				}
				else
				{
					//滑擦过程中修改射线的检测高度
					GameDataManager.Instance.hControllerScriptCS.GroudDetectHeight = 5;
				}
			};
		}
	}
	
	IEnumerator ResetGroundDetectHeightLater()
	{
		yield return new WaitForSeconds(2);
		
		if(GameDataManager.Instance.hControllerScriptCS.bControlsEnabled)
		{
			//滑擦完管道后，修改射线的检测高度
			GameDataManager.Instance.hControllerScriptCS.GroudDetectHeight = 20;
		}
	}
}
