/*
 * Holds the pet gift popup's controls, found by fixed child paths under the scene root named after
 * the class. If a child is missing, reading gameObject or calling GetComponent on the null result
 * throws in the constructor.
 */
using UnityEngine;

public class GoodGiftPetUI {

    public GameObject getBtn;
    public GameObject exitBtn;
    public GameObject pet;
    public GameObject Pet_003;
    public UILabel getBtnLabel, titleLabel;

    public GoodGiftPetUI() {
        Transform uiRoot = UISystem.Instance.FindSceneRoot(UIName);

        getBtn = uiRoot.Find("GetBtn").gameObject;
        exitBtn = uiRoot.Find("ExitBtn").gameObject;
        pet = uiRoot.Find("Pet").gameObject;
        Pet_003 = uiRoot.Find("Pet/Pet_003").gameObject;
        getBtnLabel = uiRoot.Find("GetBtn/Value").GetComponent<UILabel>();
        titleLabel = uiRoot.Find("Title/Value").GetComponent<UILabel>();
    }

    public static string UIName {
        get { return typeof(GoodGiftPetUI).Name; }
    }
}
