// Stand-in for NGUI's UILabel (outside package); not NGUI's code.
using UnityEngine;

/// <summary>
/// A text widget. It keeps its text and style; its width follows the text as a label that
/// resizes to its content would: half the font size for a narrow character, the full font size
/// for a wide (CJK) one, plus spacingX between characters. NGUI colour codes such as [ff0000]
/// and [-] take no room.
/// </summary>
public class UILabel : UIWidget
{
	public Color effectColor = Color.black;
	public int fontSize = 16;
	public int spacingX;

	private string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public override int width
	{
		get { return mText.Length == 0 ? base.width : MeasureWidth(); }
		set { base.width = value; }
	}

	private int MeasureWidth()
	{
		int total = 0;
		int count = 0;
		for (int i = 0; i < mText.Length; i++)
		{
			char c = mText[i];
			if (c == '[')
			{
				int end = mText.IndexOf(']', i);
				if (end > i && IsColourCode(mText.Substring(i + 1, end - i - 1)))
				{
					i = end;
					continue;
				}
			}
			if (c == '\n' || c == '\r') continue;
			total += c >= 0x2E80 ? fontSize : (fontSize + 1) / 2;
			count++;
		}
		if (count > 1) total += spacingX * (count - 1);
		return total;
	}

	private static bool IsColourCode(string code)
	{
		if (code == "-") return true;
		if (code.Length != 6) return false;
		foreach (char c in code)
		{
			if (!System.Uri.IsHexDigit(c)) return false;
		}
		return true;
	}
}
