using UnityEngine;

/// <summary>
/// Bgm switch trigger.
/// </summary>
public class BgmSwithTrigger : BaseTrigger
{
	// Use this for initialization
	void Start () {
		Initialize();
	}
	
	/// <summary>
	/// Triggers the event.
	/// </summary>
	public override void TriggerEvent(){

	}
}
