/// <summary>
/// Lists slope kinds numbered zero to two, and MaxType at three equals the number of real kinds.
/// </summary>
public enum SlopeType
{
	Flat,
	UpSlope,
	DownSlope,
	MaxType
}
