/*
 * Holds one boss's settings: its ID, level and current maximum HP, the map objects it spawns as
 * obstacles and weapons, and an attack setting for each difficulty.
 */
using System.Collections.Generic;
public class BossBehavior
{
    public struct AttackState
    {
        public float frequency;      //频率

        public int createWeaponPro;  //武器概率
        public int createObjectNum;  //固定产生物体的数量
    }

    public int bossId;
    public int level;
    public int hp;//当前的最大血量
    public List<MapObject> createObstacle; //产生障碍物
    public List<MapObject> createWeapon;   //产生的武器
    public AttackState attackSimple;   //简单模式下出击频率
    public AttackState attackMedium;   //中等模式下出击频率
    public AttackState attackHard;     //困难模式下出击频率
}
