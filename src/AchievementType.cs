/// <summary>
/// Lists achievement kinds numbered from zero, grouped by the player, game, pet and item prefixes.
/// Each member counts up by one, so item_gold_yellow is eighteen.
/// </summary>
public enum AchievementType
{
	player_baixiaofei = 0,
	player_sunxiaohou,
	player_kaiweinai,
	player_characters,
	game_distance,
	game_score,
	game_fail,
	game_hinder,
	pet_coco,
	pet_ham,
	pet_xiaolu,
	pet_totalnum,
	item_money,
	item_xitieshi,
	item_anquanmao,
	item_bocai,
	item_feixingqi,
	item_lead_aura,
	item_gold_yellow
}
