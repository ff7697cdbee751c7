/*
 * Builds and fills the broadcast message list screen. MessageUI looks up scene objects under the
 * root found by its type name. MessageUIMgr registers itself under that same name, creates the
 * MessageUI in Init, and on each Open sets the fixed labels and rebuilds the list. A rebuild
 * clears the old rows, then creates one MessageItem per MessageBox from MessageModule and fills it
 * with the text for the current language code. Closing by button or Android back removes the UI
 * through UISystem and asks the menu to refresh its message tip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 广播界面的类
/// </summary>
public class MessageUI
{
    public GameObject mesgAnim;
    public GameObject broadcastCloseBtn;
    public Transform broadcastItemParent;
    public UIScrollView broadcastScrollView;
    public GameObject emptyLabel;
    public GameObject nullMsgObj;

    public Transform SuccessPanel;

    public UISprite msgShadow;

    public UILabel titleLabel;

    public Transform uiRoot;
    /// <summary>
    /// Resolves every reference once from the scene root. Most paths are relative to the Anim
    /// child, so it is looked up first; Shadow sits directly under the root.
    /// </summary>
    public MessageUI()
    {
        uiRoot = UISystem.Instance.FindSceneRoot(UIName);
        mesgAnim = uiRoot.transform.Find("Anim").gameObject;

        msgShadow = uiRoot.FindChild("Shadow").GetComponent<UISprite>();
        broadcastCloseBtn = mesgAnim.transform.FindChild("CloseButton").gameObject;
        broadcastItemParent = mesgAnim.transform.FindChild("Scroll View/UIGrid");
        emptyLabel = mesgAnim.transform.Find("Background/Label").gameObject;
        broadcastScrollView = mesgAnim.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        SuccessPanel = mesgAnim.transform.FindChild("SuccessPanel");

        titleLabel = mesgAnim.transform.Find("Title/Value").GetComponent<UILabel>();
        nullMsgObj = mesgAnim.transform.Find("NullMsgSprite").gameObject;
    }

    /// <summary>
    /// The type name is the key for finding the scene root, registering the manager and deleting
    /// the UI, so renaming the class changes all three.
    /// </summary>
    public static String UIName
    {
        get
        {
            return typeof(MessageUI).Name;
        }
    }
}

/// <summary>
/// 广播UI管理类
/// </summary>
public class MessageUIMgr : BaseUIMgr
{
    public MessageUI messageUI;
    private GameObject broadcastItemPreb;

    /// <summary>
    /// Registration happens at construction, so UISystem can reach this manager under
    /// MessageUI.UIName before Init has run.
    /// </summary>
    public MessageUIMgr()
    {
        // 注册UI
        UISystem.Instance.RegisterUIMgr(MessageUI.UIName, this);
    }
	/// <summary>
	/// Init must run before Open: it creates messageUI, which Open and both close handlers use, and
	/// loads the row prefab. It also replaces the device manager's Android back callback with this
	/// screen's handler.
	/// </summary>
	public override void Init()
	{
        DeviceManager.Instance.AndroidBackEvent = OnClickAndroidBackButton;
		
        messageUI = new MessageUI();
		
        broadcastItemPreb = Resources.Load("UI/Item/MessageItem") as GameObject;

        UIEventListener.Get(messageUI.broadcastCloseBtn).onClick = OnClickCloseBroadcast;
	}

    /// <summary>
    /// The labels are set before the list is rebuilt, and the list is rebuilt from scratch on every
    /// open.
    /// </summary>
    public override void Open()
    {
        SetConstLabelText();

        UpdateBroadcastList();
    }

    /// <summary>
    /// 动态添加广播物体
    /// </summary>
    public void UpdateBroadcastList()
    {
        // Children are destroyed from the last index down. DestroyImmediate removes each one at
        // once, so counting down keeps the remaining indices valid.
        int cur = messageUI.broadcastItemParent.childCount;
        for (int i = cur; i > 0; i--)
        {
            MonoBehaviour.DestroyImmediate(messageUI.broadcastItemParent.GetChild(i - 1).gameObject);
        }

        int position = 0;
        List<MessageBox> messageBoxList = MessageModule.GetInstance().GetMessageBoxList();
        int num = messageBoxList.Count;
        // The empty-state sprite shows only when the module returns no messages.
        if (num == 0)
        {
            messageUI.nullMsgObj.SetActive(true);
        }
        else
        {
            messageUI.nullMsgObj.SetActive(false);
        }
        for (int i = 0; i < num; i++)
        {
            GameObject broadcastItem = CommonFuns.InstantiateObject(broadcastItemPreb, messageUI.broadcastItemParent);
            // Rows are placed by hand 115 units apart, starting at y = 210. Rows 0, 1 and 2 land
            // at 210, 95 and -20.
            broadcastItem.transform.localPosition = new Vector3(3, 210 - 115 * position, 0);
            MessageItem messageItem = broadcastItem.GetComponent<MessageItem>();
            // The content field is chosen by the language code. A code other than these five
            // leaves the row's message label unset.
            if (LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
            {
                messageItem.SetMessageLabel(messageBoxList[i].content_chij, messageBoxList[i].type);
            }
            else if (LanguageManager.Instance.GetLanguage().Equals("CHIF"))
            {
                messageItem.SetMessageLabel(messageBoxList[i].content_chif, messageBoxList[i].type);
            }
            else if (LanguageManager.Instance.GetLanguage().Equals("ENG"))
            {
                messageItem.SetMessageLabel(messageBoxList[i].content_eng, messageBoxList[i].type);
            }
            else if (LanguageManager.Instance.GetLanguage().Equals("JAP"))
            {
                messageItem.SetMessageLabel(messageBoxList[i].content_jap, messageBoxList[i].type);
            }
            else if (LanguageManager.Instance.GetLanguage().Equals("KOR"))
            {
                messageItem.SetMessageLabel(messageBoxList[i].content_kor, messageBoxList[i].type);
            }
            // Reward text is set only for the Message and Activities types. Activities rows also
            // get a suffix after the reward value.
            if (messageBoxList[i].type == MessageBoxType.Message)
            {
                if (LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
                {
                    messageItem.SetRewardLabel("获得：" + messageBoxList[i].reward_chij);
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("CHIF"))
                {
                    messageItem.SetRewardLabel("获得：" + messageBoxList[i].reward_chif);
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("ENG"))
                {
                    messageItem.SetRewardLabel("获得：" + messageBoxList[i].reward_eng);
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("JAP"))
                {
                    messageItem.SetRewardLabel("获得：" + messageBoxList[i].reward_jap);
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("KOR"))
                {
                    messageItem.SetRewardLabel("获得：" + messageBoxList[i].reward_kor);
                }
            }
            else if (messageBoxList[i].type == MessageBoxType.Activities)
            {
                if (LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
                {
                    messageItem.SetRewardLabel("获得：" + messageBoxList[i].reward_chij + "次免费复活次数");
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("CHIF"))
                {
                    messageItem.SetRewardLabel("获得：" + messageBoxList[i].reward_chif + "次免费复活次数");
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("ENG"))
                {
                    messageItem.SetRewardLabel("获得：" + messageBoxList[i].reward_eng + "次免费复活次数");
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("JAP"))
                {
                    messageItem.SetRewardLabel("获得：" + messageBoxList[i].reward_jap + "次免费复活次数");
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("KOR"))
                {
                    messageItem.SetRewardLabel("获得：" + messageBoxList[i].reward_kor + "次免费复活次数");
                }
            }
            // For Activities rows the reward text is also parsed as a count, so that field must
            // hold a whole number or Convert.ToInt32 throws. Only these rows receive their id.
            if (messageBoxList[i].type == MessageBoxType.Activities)
            {
                if (LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
                {
                    messageItem.SetCount(Convert.ToInt32(messageBoxList[i].reward_chij));
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("CHIF"))
                {
                    messageItem.SetCount(Convert.ToInt32(messageBoxList[i].reward_chif));
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("ENG"))
                {
                    messageItem.SetCount(Convert.ToInt32(messageBoxList[i].reward_eng));
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("JAP"))
                {
                    messageItem.SetCount(Convert.ToInt32(messageBoxList[i].reward_jap));
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("KOR"))
                {
                    messageItem.SetCount(Convert.ToInt32(messageBoxList[i].reward_kor));
                }
                messageItem.SetID(messageBoxList[i].id);
            }
            position++;
        }
    }
    /// <summary>
    /// Shared by the close button and the Android back handler. It plays the click sound, removes
    /// this UI and asks the menu to refresh its message tip.
    /// </summary>
    private void OnClickCloseBroadcast(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        UISystem.Instance.DelUI(MessageUI.UIName);
        UISystem.Instance.menuUIMgr.SetMsgTip();
    }
    /// <summary>
    /// Passes the close button as the sender so the same close path runs, then tells the menu about
    /// the back press.
    /// </summary>
    private void OnClickAndroidBackButton()
    {
        this.OnClickCloseBroadcast(messageUI.broadcastCloseBtn);
        UISystem.Instance.menuUIMgr.SetAndroidBack();
    }

    /// <summary>
    /// Text comes from the language XML by key, and the empty label gets a trailing tilde.
    /// </summary>
    private void SetConstLabelText()
    {
        messageUI.titleLabel.text = LanguageManager.Instance.XMLGetText("xiaoxi001");
        messageUI.emptyLabel.GetComponent<UILabel>().text = LanguageManager.Instance.XMLGetText("xiaoxi005") + "~";
    }

}
