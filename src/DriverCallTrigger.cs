/*
 * When triggered, calls CallDriver on the shared player controller.
 */
using UnityEngine;

public class DriverCallTrigger : BaseTrigger
{
	// Use this for initialization
	void Start ()
	{
		Initialize();
	}
	
	public override void TriggerEvent ()
	{
		GameDataManager.Instance.hControllerScriptCS.CallDriver();
	}
}
