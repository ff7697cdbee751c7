/*
 * Lists the kinds of achievement reward. Because money is zero, it is also the default value.
 */
using UnityEngine;

public enum AchievementRewardType
{
	money,
	diamond,
	item
}
