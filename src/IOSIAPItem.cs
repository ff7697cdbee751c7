/// <summary>
/// Lists iOS purchase items from monthCard at zero. The numbers in the names are not the values, so
/// diamond_70 is one.
/// </summary>
public enum IOSIAPItem
{
	monthCard,
	diamond_70,
	diamond_140,
	diamond_450,
	diamond_1000,
	gold_10000,
	gold_50000
}
