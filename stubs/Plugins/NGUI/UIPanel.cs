// Stand-in for NGUI's UIPanel (outside package); not NGUI's code.
using UnityEngine;

/// <summary>A panel groups widgets: draw depth, sorting order, render queue and an alpha for all of them.</summary>
public class UIPanel : MonoBehaviour
{
	public enum RenderQueue { Automatic }

	public int depth;
	public int sortingOrder;
	public RenderQueue renderQueue = RenderQueue.Automatic;

	private float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}
