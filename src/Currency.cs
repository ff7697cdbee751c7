/// <summary>
/// Lists currencies as None at zero, Gold at one, Diamond at two and fragments from 1100 to 1104.
/// MaxType is 1105, one past the last fragment.
/// </summary>
public enum Currency
{
	None = 0,
	Gold = 0x1,
	Diamond,
	PopeyeFragment = 1100,
	CaptianFragment,
	CowboyFragment,
	AmericanFragment,
	SupermanFragment,
	MaxType = PopeyeFragment + 5
}
