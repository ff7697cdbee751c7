/// <summary>
/// Lists pet cost currencies numbered zero to two, with money at zero as the default.
/// </summary>
public enum PetCostType
{
	money,
	diamond,
	gold
}
