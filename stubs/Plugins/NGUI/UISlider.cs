// Stand-in for NGUI's UISlider (outside package); not NGUI's code.

/// <summary>A progress bar with a thumb; it behaves as UIProgressBar here.</summary>
public class UISlider : UIProgressBar
{
}
