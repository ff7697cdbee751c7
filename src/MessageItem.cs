/*
 * Shows one entry in the message list; setters fill its text, reward and icon and store its id,
 * count and type. For a System message, the get button closes the message UI and opens
 * achievements unless that panel is already active. For any other type, it adds this item's count
 * to the free revive total and marks the matching message as got. It then removes that message
 * from the module list, redraws the broadcast list and shows a dialog with the count.
 */
using UnityEngine;

public class MessageItem : MonoBehaviour {

	private UILabel messageLabel = null;
	private UILabel rewardLabel = null;
	private UISprite icon = null;
	private GameObject getbutton = null;
	private UILabel getBtnLabel = null;
	private MenuUI menuUI = null;
	private int count = 0;
	private int id = 0;
	private MessageBoxType type;

	/// <summary>
	/// Awake wires the button before any setter runs.
	/// </summary>
	private void Awake()
	{
		menuUI = new MenuUI ();
		if (getbutton == null)
		{
			getbutton = transform.FindChild("GetBtn").gameObject;
			getBtnLabel = getbutton.transform.Find("Label").GetComponent<UILabel>();
			getBtnLabel.text = LanguageManager.Instance.XMLGetText("shibai016");
		}
		UIEventListener.Get(getbutton).onClick = OnClickGetButton;
	}

	private void OnClickGetButton(GameObject go)
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
		if(type == MessageBoxType.System)
		{
			UISystem.Instance.CloseUI("MessageUI");
			if(!menuUI.achievementPanel.activeSelf)
			{
				UISystem.Instance.menuUIMgr.OnClickAchievement (null);
			}
		}
		else
		{
			// Adds this item's count to the stored total; for example, 2 stored plus 3 gives 5.
			int count = PlayerModule.Instance.GetFreeReveiveCount();
			count += this.count;
			PlayerModule.Instance.SetFreeReveiveCount(count);
			
			
			
			System.Collections.Generic.List<MessageBox> messageBoxList = MessageModule.GetInstance().GetMessageBoxList();
			// Marks and saves only the first entry with this id; the loop below removes entries
			// with that id from the list.
			foreach(MessageBox messageBox in MessageModule.GetInstance().GetMessageBoxList())
			{
				if(messageBox.id == this.id)
				{
					messageBox.isGet = true;
					MessageModule.GetInstance().UpdateMessageBox(messageBox);
					break;
				}
			}
			for(int i = 0; i<messageBoxList.Count;i++)
			{
				if(messageBoxList[i].id == this.id)
				{
					MessageModule.GetInstance().GetMessageBoxList().RemoveAt(i);				
				}
			}
			
			UISystem.Instance.messageUIMgr.UpdateBroadcastList();
			UISystem.Instance.ShowUI(MsgBoxUI.UIName);
			if(LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
			{
				UISystem.Instance.msgBoxUIMgr.SetDialogInfo("获得"+ this.count +"次免费复活",null,null);
			}
			else if(LanguageManager.Instance.GetLanguage().Equals("CHIF"))
			{
				UISystem.Instance.msgBoxUIMgr.SetDialogInfo("获得"+ this.count +"次免费复活",null,null);
			}
			else if(LanguageManager.Instance.GetLanguage().Equals("ENG"))
			{
				UISystem.Instance.msgBoxUIMgr.SetDialogInfo("获得"+ this.count +"次免费复活",null,null);
			}
			else if(LanguageManager.Instance.GetLanguage().Equals("JAP"))
			{
				UISystem.Instance.msgBoxUIMgr.SetDialogInfo("获得"+ this.count +"次免费复活",null,null);
			}
			else if(LanguageManager.Instance.GetLanguage().Equals("KOR"))
			{
				UISystem.Instance.msgBoxUIMgr.SetDialogInfo("获得"+ this.count +"次免费复活",null,null);
			}
		}
	}

	public void SetID(int id)
	{
		this.id = id;
	}

	public void SetCount(int count)
	{
		this.count = count;
	}

	#region Function
	
	public void SetIcon(int id)
	{
		if (icon == null)
		{
			icon = transform.Find("Icon_Bg/Icon").GetComponent<UISprite>();
		}
		AchievementData data = AchievementModlue.GetInstance ().GetAchievementDataById (id);
		// Each key overwrites the sprite, so the last entry in dictionary order decides the icon.
		foreach (int i in data.itemDic.Keys){
			icon.spriteName = "ach_reward_"+ data.itemDic[i].rewardItemId;
		}
	}

	public void SetIcon(UIAtlas iconAtlas, string iconName)
	{
		if (icon == null)
		{
			icon = transform.Find("Icon_Bg/Icon").GetComponent<UISprite>();
		}
		icon.atlas = iconAtlas;
		icon.spriteName = iconName;
	}

	public void SetMessageLabel(string Message, MessageBoxType type)
	{
		this.type = type;
		if (messageLabel == null)
		{
			messageLabel = transform.FindChild("MessageLabel").GetComponent<UILabel>();
			
		}
		// A type other than System or Activities stores the type but leaves the text unchanged.
		if(type == MessageBoxType.System)
		{
			messageLabel.text = LanguageManager.Instance.XMLGetText("xiaoxi006") + "：" + Message;
		}
		else if(type == MessageBoxType.Activities)
		{
			messageLabel.text = Message;
		}
	}

	public void SetRewardLabel(string Reward)
	{
		if (rewardLabel == null)
		{
			rewardLabel = transform.FindChild("RewardLabel").GetComponent<UILabel>();
		}
		rewardLabel.text = Reward;
	}
	
	#endregion
	
}
