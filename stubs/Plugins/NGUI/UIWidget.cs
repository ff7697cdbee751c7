// Stand-in for NGUI's UIWidget (outside package); not NGUI's code.
using System;
using UnityEngine;

/// <summary>The base of everything NGUI draws: size, depth, color and pivot, kept as state.</summary>
public class UIWidget : MonoBehaviour
{
	public enum Pivot { Center, Left }

	public Color color = Color.white;
	public int depth;
	public Pivot pivot = Pivot.Center;

	private int mWidth = 100;
	private int mHeight = 100;

	public virtual int width
	{
		get { return mWidth; }
		set { mWidth = value < 2 ? 2 : value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value < 2 ? 2 : value; }
	}

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	/// <summary>Snaps the widget to whole pixels (art sizes are not known here, so the size stays).</summary>
	public void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(MathF.Round(pos.x), MathF.Round(pos.y), pos.z);
	}
}
