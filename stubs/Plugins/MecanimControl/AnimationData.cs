// Stand-in for MecanimControl's AnimationData (outside package); not MecanimControl's code.

/// <summary>
/// One animation clip known to a MecanimControl: its name, its length in seconds, whether it
/// loops, and how many loops it has completed since it was last started.
/// </summary>
public class AnimationData
{
	public string clipName;
	public float length = 1f;
	public bool loop = true;
	public int timesPlayed;
}
