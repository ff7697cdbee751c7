/*
 * Base trigger with an empty TriggerEvent and an optional TAction callback.
 */
using UnityEngine;

public class BaseTrigger : BaseElement
{
	public TriggerAction TAction;
	
	public override void Initialize ()
	{
		elementType = ElementType.Trigger;
	}
	
	public virtual void TriggerEvent(){
		
	}

	public delegate void TriggerAction();
}
