using UnityEngine;

/// <summary>
/// What a character and a pet have in common: the config id, the unique id of the save record,
/// the model name and the display name per language.
/// </summary>
public class BaseItem
{
    public int id;
    public ulong uid;
    public string logicName;
    public string physicalName_chij;
    public string physicalName_chif;
    public string physicalName_eng;
    public string physicalName_jap;
    public string physicalName_kor;
}
