using UnityEngine;

public class SceneObstacle : BaseObstacle
{
	// Use this for initialization
	void Start ()
	{
		// With no Update, it never tracks the player's approach. It leaves play only after being
		// broken.
		base.Initialize();
	}
}
