/*
 * Lists element categories with None at zero, so an unset value reads as None.
 */
using UnityEngine;

public enum ElementType
{
	None,
	PowerUp,
	Trigger,
	Driver,
	NPC,
	Trap,
	Obstacle,
	Projectile
}
