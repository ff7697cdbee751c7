using UnityEngine;

/// <summary>
/// 弹簧小人的物理潜能
/// 度量值：初始值获得150%的物理力 需求类型：性能需求
/// </summary>

public class Springboard : PowerupScriptCS
{
	/// <summary>
	/// Returns state to None immediately after the base catch handling.
	/// </summary>
	protected override void CatchPowerUp()
	{
		
		base.CatchPowerUp();
		state = PUState.None;
	}
}
