using UnityEngine;

/// <summary>
/// 
///疾速丝带
///方案功能：突破180码的奔跑极速，史上最炫拉风的物理+音速!
///度量值：初始值12s   强化后16s  畅玩天赋1.5s  效果为200m/s。
///需求类型：性能需求
/// 
/// </summary>

public class AcceleratingRibbon : PowerupScriptCS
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
