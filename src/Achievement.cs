/*
 * Holds an achievement's runtime record; CreateFromData copies only id and type, leaving count and
 * state at their defaults.
 */
using UnityEngine;

/// <summary>
/// 成就 -- 结构（Model）
/// </summary>
public class Achievement {
	public int id;
	public AchievementType type;
	public int count;
	public AchievementState state;
	
	public static Achievement CreateFromData(AchievementData data){
		return new Achievement{id=data.id,type=data.type};
	}
}

public class ItemIdAndCount {
	public int rewardItemId;
	public int rewardItemCount;
}
