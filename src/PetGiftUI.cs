/*
 * Holds references to the pet gift panel's parts. They are looked up once, by child path, under
 * the scene root that UISystem finds for this UI's name.
 */
using UnityEngine;

public class PetGiftUI
{
    public GameObject closeBtn;
    public GameObject buyBtn;
    public GameObject shadow;
    public UILabel titleLabel;
    public UILabel buyBtnLabel;
    public Transform uiRoot;
    public GameObject petGiftAnim;

    public GameObject buyBtnLabel2Obj;
    public UILabel buyBtnLabel2Value;
    public GameObject tipsObj;
    public GameObject buyBtnDiamond;
    public GameObject buyBtnDiamondNum;
    public UILabel buyBtnDiamondNumLabel;
    /// <summary>
    /// The class name is the key used to find the scene root.
    /// </summary>
    public static string UIName
    {
        get
        {
            return typeof(PetGiftUI).Name;
        }
    }
    /// <summary>
    /// Every lookup goes through the Anim child, so the panel hierarchy must keep these paths; a
    /// missing child makes Find return null, and the member access that follows throws.
    /// buyBtnLabel, buyBtnLabel2Obj and buyBtnLabel2Value all point at the same BuyBtn/Label2 node.
    /// </summary>
    public PetGiftUI()
    {
        uiRoot = UISystem.Instance.FindSceneRoot(UIName);

        petGiftAnim = uiRoot.Find("Anim").gameObject;
        closeBtn = petGiftAnim.transform.Find("CloseButton").gameObject;
        buyBtn = petGiftAnim.transform.Find("BuyBtn").gameObject;
        shadow = petGiftAnim.transform.Find("Shadow2").gameObject;
        titleLabel = petGiftAnim.transform.Find("Title/Label").GetComponent<UILabel>();
        buyBtnLabel = petGiftAnim.transform.Find("BuyBtn/Label2").GetComponent<UILabel>();
        buyBtnLabel2Obj = petGiftAnim.transform.Find("BuyBtn/Label2").gameObject;
        buyBtnLabel2Value = petGiftAnim.transform.Find("BuyBtn/Label2").GetComponent<UILabel>();
        tipsObj = petGiftAnim.transform.Find("Tips").gameObject;
        buyBtnDiamond = petGiftAnim.transform.Find("BuyBtn/Diamond").gameObject;
        buyBtnDiamondNum = petGiftAnim.transform.Find("BuyBtn/DiamondNum").gameObject;
        buyBtnDiamondNumLabel = petGiftAnim.transform.Find("BuyBtn/DiamondNum").GetComponent<UILabel>();
    }
}
