using UnityEngine;

/// <summary>
/// One message of the message box: its text and reward text per language, and whether its reward
/// has been taken.
/// </summary>
public class MessageBox
{
    public int id;
    public bool isGet;
    public MessageBoxType type;

    public string content_chij;
    public string content_chif;
    public string content_eng;
    public string content_jap;
    public string content_kor;

    public string reward_chij;
    public string reward_chif;
    public string reward_eng;
    public string reward_jap;
    public string reward_kor;
}
