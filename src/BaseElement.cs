using UnityEngine;

/// <summary>
/// Base of everything PatchesRandomizerCS lays on the track. Initialize runs once from the
/// element's Start; Register runs each time the element is (re)placed from the pool; HandleCollider
/// runs when the player's front collider touches it.
/// </summary>
public abstract class BaseElement : MonoBehaviour
{
	[HideInInspector]
	public ElementType elementType = ElementType.None;
	/// <summary>
	/// Set by the first contact with the player in the current placement; Register clears it.
	/// </summary>
	[HideInInspector]
	public bool bCollided;

	public abstract void Initialize();

	public virtual void Register()
	{
		bCollided = false;
		gameObject.SetActive(true);
	}

	public virtual void HandleCollider()
	{
		bCollided = true;
	}
}
