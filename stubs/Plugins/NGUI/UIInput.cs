// Stand-in for NGUI's UIInput (outside package); not NGUI's code.
using UnityEngine;

/// <summary>A text input field; value is the text typed into it.</summary>
public class UIInput : MonoBehaviour
{
	private string mValue = "";

	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; }
	}
}
