/*
 * Turns player controls off when triggered, then runs the optional TAction callback.
 */
using UnityEngine;

public class DisableCtrlTrigger : BaseTrigger
{
	// Use this for initialization
	void Start ()
	{
		Initialize();
	}
		
	public override void TriggerEvent ()
	{
		GameDataManager.Instance.hControllerScriptCS.bControlsEnabled = false;
		if(TAction != null)
		{
			TAction();
		}
	}
}
