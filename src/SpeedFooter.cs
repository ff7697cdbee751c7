using UnityEngine;

/// <summary>
/// The aircraft effect shown under the runner while the Aircraft power-up lasts. It hangs on the
/// player's transform so it moves with it.
/// </summary>
public class SpeedFooter : MonoBehaviour
{
	private static readonly Vector3 v3AttachOffset = new Vector3(0, -2, 0);
	private Transform tAttachPoint;

	public void SetAttachPoint(PlayerController player)
	{
		tAttachPoint = player.transform;
		transform.parent = tAttachPoint;
		transform.localPosition = v3AttachOffset;
		transform.localEulerAngles = Vector3.zero;
	}
}
