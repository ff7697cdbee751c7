/// <summary>
/// Pairs a scene object kind with an integer uid, and a default struct has the kind Patch, which is
/// zero.
/// </summary>
public struct MapObject
{
	public SceneObject type;

	public int uid;
}
