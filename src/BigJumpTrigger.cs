using UnityEngine;

/// <summary>
/// 跳跃光圈，用于控制跳跃的高度
/// </summary>
public class BigJumpTrigger : BaseTrigger
{
	// Use this for initialization
	void Start ()
	{
		Initialize();
	}

	/// <summary>
	/// Collects the big-jump power-up every time it is triggered; nothing limits it to once.
	/// </summary>
	public override void TriggerEvent ()
	{
		//collect bigJump here, BigJump = 9
		GameDataManager.Instance.hPowerupsMainControllerCS.collectedPowerup(9,0.0f,false);
	}
}
