/// <summary>
/// Lists character identifiers with None at zero, XiaoFei at 10001, then 10002 and 10003, and
/// Captain at 10004.
/// </summary>
public enum CharacterID
{
	None = 0,
	XiaoFei = 10001,
	XiaoHou,
	KaiWeiNai,
	Captain
}
