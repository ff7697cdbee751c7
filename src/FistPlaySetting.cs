/// <summary>
/// Values of the PlayerPrefs key "IsFirstPlay". While it holds 1 the first-play guide of mission
/// 1-4 runs; Completed ends it.
/// </summary>
public enum FistPlaySetting
{
    Completed = 2
}
