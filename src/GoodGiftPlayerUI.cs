/*
 * Holds the character gift popup's controls, found by fixed child paths under the scene root named
 * after the class. The two character models sit under Player, and the Title_Bg banner and its
 * label are only shown for the in-game entry.
 */
using UnityEngine;

public class GoodGiftPlayerUI {

    public GameObject getBtn;
    public GameObject exitBtn;
    public GameObject player;
    public GameObject Player_002, Player_003;
    public UILabel getBtnLabel, titleLabel;
	public GameObject titleBg;
	public UILabel titleBgValueLabel;

    public GoodGiftPlayerUI() {
        Transform uiRoot = UISystem.Instance.FindSceneRoot(UIName);

        getBtn = uiRoot.Find("GetBtn").gameObject;
        exitBtn = uiRoot.Find("ExitBtn").gameObject;
        player = uiRoot.Find("Player").gameObject;
        Player_002 = uiRoot.Find("Player/Char_002").gameObject;
        Player_003 = uiRoot.Find("Player/Char_003").gameObject;
        getBtnLabel = uiRoot.Find("GetBtn/Value").GetComponent<UILabel>();
        titleLabel = uiRoot.Find("Title/Value").GetComponent<UILabel>();
        titleBg = uiRoot.Find("Title_Bg").gameObject;
        titleBgValueLabel = uiRoot.Find("Title_Bg/Value").GetComponent<UILabel>();
    }

    public static string UIName {
        get { return typeof(GoodGiftPlayerUI).Name; }
    }
}
