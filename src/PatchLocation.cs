/// <summary>
/// Lists patch locations numbered zero to eight, with _LocationMax set apart at 1000.
/// </summary>
public enum PatchLocation
{
	Fresh = 0,
	Street,
	Supermarket,
	Str_for_Park,
	Park_for_Str,
	Sup_for_Park,
	Park_for_Sup,
	Str_Boss,
	Sup_Boss,
	_LocationMax = 1000
}
