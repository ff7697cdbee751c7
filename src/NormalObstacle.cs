using UnityEngine;

public class NormalObstacle : BaseObstacle
{
	// Use this for initialization
	void Start ()
	{
		Initialize();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Stationary; each frame only advances the approach, pass and gone states.
		SetTargetState();
	}
}
