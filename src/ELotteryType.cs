/// <summary>
/// Lists lottery draw kinds. None is two, so the zero default is Single.
/// </summary>
public enum ELotteryType
{
	Single,
	More,
	None
}
