// Stand-in for NGUI's UIProgressBar (outside package); not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A bar filled from 0 to 1. Setting a different value runs the onChange callbacks.</summary>
public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	private float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (v == mValue) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}
