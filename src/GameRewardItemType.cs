public enum GameRewardItemType
{
	Item,
	Fragment,
	Money1,
	Money2,
	Money3,
	/// <summary>
	/// None is 5; the zero default is Item.
	/// </summary>
	None,
	ActiveItem
}
