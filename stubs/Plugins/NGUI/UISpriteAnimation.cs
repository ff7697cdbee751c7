// Stand-in for NGUI's UISpriteAnimation (outside package); not NGUI's code.
using UnityEngine;

/// <summary>
/// Plays the frames of a sprite animation. The frames are atlas art, which is not part of this
/// build, so it keeps only whether it plays; the sprite stays as it is.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
	public bool isPlaying { get; private set; }

	public void Play()
	{
		isPlaying = true;
	}

	public void ResetToBeginning()
	{
		isPlaying = true;
	}
}
