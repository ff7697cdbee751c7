/*
 * Turns player controls back on when triggered, then runs the optional TAction callback.
 */
using UnityEngine;

public class EnableCtrlTrigger : BaseTrigger
{
	// Use this for initialization
	void Start ()
	{
		Initialize();
	}

	public override void TriggerEvent ()
	{
		GameDataManager.Instance.hControllerScriptCS.bControlsEnabled = true;
		if(TAction != null)
		{
			TAction.Invoke();
		}
	}
}
