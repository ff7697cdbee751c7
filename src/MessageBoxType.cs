/// <summary>
/// Lists message box categories numbered zero to three, with Achievement at zero as the default.
/// </summary>
public enum MessageBoxType
{
	Achievement,
	Activities,
	System,
	Message
}
