public enum MessageBoxType
{
	Achievement,
	Activities
}
