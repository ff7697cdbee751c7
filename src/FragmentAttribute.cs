/// <summary>
/// Lists fragment kinds from MagnetFragment at zero to AllPowerfulFragment at nine. None comes last
/// at ten, so None is not the default.
/// </summary>
public enum FragmentAttribute
{
	MagnetFragment,
	SpinachFragment,
	ProtectiveCapFragment,
	AircraftFragment,
	PopeyeFragment,
	PopeyeCaptainFragment,
	PopeyeCowboyFragment,
	PopeyePichengFragment,
	PopeyeSupermanFragment,
	AllPowerfulFragment,
	None
}
