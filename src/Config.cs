/// <summary>
/// Character ids the character-select screen switches on; they are the ids of CharacterConfig.xml
/// and the same values GlobalConst gives the UI characters.
/// </summary>
public class Config
{
    // 白小飞, the default character
    public const int CHAR_BOY = GlobalConst.ID_UI_CHARS_XIAOFEI;
    // 孙小候
    public const int CHAR_SON = GlobalConst.ID_UI_CHARS_XIAOHOU;
    // 凯威奶
    public const int CHAR_GIRL = GlobalConst.ID_UI_CHARS_KAIWEINAI;
    // 角色礼包 slot
    public const int CHAR_GIFT = GlobalConst.ID_UI_CHARS_CHARGIFT;
}
