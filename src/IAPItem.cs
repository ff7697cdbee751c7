/// <summary>
/// Lists in-app purchase items numbered from eNormal at zero to buyTeHuiuGift at nineteen. The
/// numbers in the names are not the values, so diamond_70 is eight.
/// </summary>
public enum IAPItem
{
	eNormal,
	allPowerful,
	allPlayerUpgrade,
	unlockPlayer_10002,
	unlockPlayer_10003,
	unlockPlayer_10099,
	monthCard,
	adventureReward_10,
	diamond_70,
	diamond_140,
	diamond_500,
	gold_10000,
	gold_50000,
	StarAura,
	SpinachGold,
	pet_20003,
	unlockPet_20099,
	buyFullGradeGift,
	buyJiSuGift,
	buyTeHuiuGift,
}
