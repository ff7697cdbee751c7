/*
 * Holds the gift center's view. The constructor looks up the scene root registered under the class
 * name. It caches the three purchase buttons, their labels, the close button and the success panel
 * widgets. GiftCenterUIMgr builds it in Init and drives everything through these fields, so a path
 * change in the prefab must be mirrored here.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftCenterUI  {
    public static string UIName
    {
        get
        {
            return typeof(GiftCenterUI).Name;
        }
    }

    public GameObject giftCenterAnim;
    public GameObject btn1,btn2,btn3;
    public GameObject closeBtn;
    public UILabel la1,la2,la3;

    public Transform uiMain;
    public GiftCenterUI()
    {
        uiMain = UISystem.Instance.FindSceneRoot(UIName);
        giftCenterAnim = uiMain.FindChild("Anim").gameObject;
        btn1 = giftCenterAnim.transform.Find("TopBg/btn_one").gameObject;
        btn2 = giftCenterAnim.transform.Find("MiddleBg/btn_two").gameObject;
        btn3 = giftCenterAnim.transform.Find("BottomBg/btn_three").gameObject;
        closeBtn = giftCenterAnim.transform.Find("close_btn").gameObject;
        la1 = giftCenterAnim.transform.Find("TopBg/btn_one/la").GetComponent<UILabel>();
        la2 = giftCenterAnim.transform.Find("MiddleBg/btn_two/la").GetComponent<UILabel>();
        la3 = giftCenterAnim.transform.Find("BottomBg/btn_three/la").GetComponent<UILabel>();
		
		Debug.Log("--------------------------------------------" + la1.text);

        giftCenterSuccessPanel = uiMain.FindChild("SuccessPanel").gameObject;
        successAnim = giftCenterSuccessPanel.transform .FindChild("Anim").gameObject;
        confirmBtn = successAnim.transform.FindChild("ConfirmBtn").gameObject;
        // Three reward slots, named with a two-digit index; for i = 0 the paths are
        // "Reward01/Icon", "Reward01/Name" and "Reward01/Num". The lists below are field
        // initializers, so they already exist when this loop runs, and index i of each list
        // belongs to the same slot.
        for (int i = 0; i < 3; i++)
        {
            obj_rewardIconList.Add(successAnim.transform.FindChild("Reward" + (i + 1).ToString("D2") + "/Icon").GetComponent<UISprite>());
            obj_rewardNameList.Add(successAnim.transform.FindChild("Reward" + (i + 1).ToString("D2") + "/Name").GetComponent<UILabel>());
            obj_rewardNumList.Add(successAnim.transform.FindChild("Reward" + (i + 1).ToString("D2") + "/Num").GetComponent<UILabel>());
        }
    }
    #region SuccessPanel
    public List<UISprite> obj_rewardIconList = new List<UISprite>();
    public List<UILabel> obj_rewardNameList = new List<UILabel>();
    public List<UILabel> obj_rewardNumList = new List<UILabel>();
    public GameObject giftCenterSuccessPanel;
    public GameObject successAnim;
    public GameObject confirmBtn;
    #endregion
}
