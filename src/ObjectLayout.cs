/*
 * Holds the placement record for one scene object. In a default struct the level is zero, which is
 * below Simple, the first PatchLevel value.
 */
using UnityEngine;

public struct ObjectLayout
{
	public int id;

	public int groupId;

	public int itemId;

	public float rotationY;

	public PatchLevel level;

	public PatchLocation location;

	public SceneObject type;

	public Vector3 v3Pos;

	public string physicalName;
}
