/*
 * Static description of one achievement: names and descriptions per language, type, reward type,
 * reward items keyed by int, a description count and an icon name.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementData {

	public int id;
	public string name_chij;
	public string name_chif;
	public string name_eng;
	public string name_jap;
	public string name_kor;
	public AchievementType type;
	public AchievementRewardType rewardType;

	public Dictionary<int,ItemIdAndCount> itemDic;

	public string desc_chij;
	public string desc_chif;
	public string desc_eng;
	public string desc_jap;
	public string desc_kor;
	public int descCount;
	public string icon;
}
