/// <summary>
/// Lists event kinds numbered zero to ten, with MissionChallenge at zero and Other last.
/// </summary>
public enum TXCEventType
{
	MissionChallenge,
	MissionChallengeGuys,
	MissionPassCount,
	MissionPassGuysCount,
	MissionReviveCount,
	MissionThreeStars,
	Pay,
	Endless,
	PlayerGold,
	PlayerDiamond,
	Other
}
