/*
 * Keeps the player's message boxes through a MessageConfig, whose messageList is the in-memory
 * list and whose XML methods save each change. The Add methods build a MessageBox with content and
 * reward text for each language, append it to the list and then save it. GetAchievement marks
 * matching boxes as collected, saves them and drops them from the list. GetReward builds the
 * reward text by asking each item module whether an id belongs to it. Init must run before any
 * other method, because it creates the MessageConfig.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageModule {
	private MessageConfig messageConfig;
	private List<Achievement> userList = new List<Achievement>();
	private static MessageModule instance = null;
	public static MessageModule GetInstance()
	{
		if(instance == null)
		{
			instance = new MessageModule();
		}
		return instance;
	}
	
	public MessageModule()
	{

	}

    public void Init()
    {
        // A new MessageConfig on each call, so calling Init again replaces the previous config
        // object.
        messageConfig = new MessageConfig();
        userList.Clear();
        userList = AchievementModlue.GetInstance().GetAchievementForUI();
    }

    /// <summary>
    /// The content is the achievement's names. Reward text is built for each language from the same
    /// data, so GetReward runs five times.
    /// </summary>
    public void AddAchievementToMessage(AchievementData data,MessageBoxType type)
    {
        MessageBox box = new MessageBox();
        box.id = data.id;
        box.isGet = false;
        box.type = type;
        box.content_chij = data.name_chij;
        box.content_chif = data.name_chif;
        box.content_eng = data.name_eng;
        box.content_jap = data.name_jap;
        box.content_kor = data.name_kor;
        box.reward_chij = GetReward(data, LanguageManager.LanguageType.CHIJ);
        box.reward_chif = GetReward(data, LanguageManager.LanguageType.CHIF);
        box.reward_eng = GetReward(data, LanguageManager.LanguageType.ENG);
        box.reward_jap = GetReward(data, LanguageManager.LanguageType.JAP);
        box.reward_kor = GetReward(data, LanguageManager.LanguageType.KOR);

        messageConfig.messageList.Add(box);
        messageConfig.AddXmlData(box);
    }

    /// <summary>
    /// A placeholder entry with id 0, achievement type and every text empty. It is saved like any
    /// other box.
    /// </summary>
    public void AddAchievementToMessage()
    {
        MessageBox box = new MessageBox();
        box.id = 0;
        box.isGet = false;
        box.type = MessageBoxType.Achievement;
        box.content_chij = string.Empty;
        box.content_chif = string.Empty;
        box.content_eng = string.Empty;
        box.content_jap = string.Empty;
        box.content_kor = string.Empty;
        box.reward_chij = string.Empty;
        box.reward_chif = string.Empty;
        box.reward_eng = string.Empty;
        box.reward_jap = string.Empty;
        box.reward_kor = string.Empty;

        messageConfig.messageList.Add(box);
        messageConfig.AddXmlData(box);
    }

    /// <summary>
    /// The reward text in every language is just the count; for example, a count of 50 gives 50 in
    /// all five fields.
    /// </summary>
    public void AddFreeRMessage(int id, string name_chij, string name_chif,
        string name_eng, string name_jap, string name_kor,int count)
    {
        MessageBox box = new MessageBox();
        box.id = id;
        box.isGet = false;
        box.type = MessageBoxType.Activities;
        box.content_chij = name_chij;
        box.content_chif = name_chif;
        box.content_eng = name_eng;
        box.content_jap = name_jap;
        box.content_kor = name_kor;
        box.reward_chij = count.ToString();
        box.reward_chif = count.ToString();
        box.reward_eng = count.ToString();
        box.reward_jap = count.ToString();
        box.reward_kor = count.ToString();

        messageConfig.messageList.Add(box);
        messageConfig.AddXmlData(box);
    }

    public void GetAchievement(int messageID)
    {
        // Every box with this id is handled, not only the first.
        for (int i = 0; i < messageConfig.messageList.Count; i++)
        {
            if (messageConfig.messageList[i].id == messageID)
            {
                messageConfig.messageList[i].isGet = true;
                // Saved with isGet true before removal, so the stored record keeps the collected
                // state while the list no longer shows it.
                messageConfig.UpdateData(messageConfig.messageList[i]);
                messageConfig.messageList.Remove(messageConfig.messageList[i]);
                // Stepping back keeps the element that slid into slot i from being skipped. With
                // ids 5, 5, 7 and messageID 5, both 5s are removed and 7 stays.
                i--;
                continue;
            }          
        }
    }

	public List<MessageBox> GetMessageBoxList()
	{
		// Returns the live list, not a copy: changes made by callers show up here, though only
		// UpdateMessageBox saves them.
		return messageConfig.messageList;
	}

	/// <summary>
	/// A reward entry can match several of the checks below and is then appended once per match; an
	/// id that matches none adds nothing. Each piece is the name, then the count, then two spaces,
	/// so the result ends in a double space.
	/// </summary>
	public string GetReward(AchievementData data, LanguageManager.LanguageType type)
	{
		string str = string.Empty;
		foreach (int id in data.itemDic.Keys)
		{
			// Reward ids are cast to the item enums. The module confirms the id is one of its
			// items before GetActiveItem is called.
			if (ActiveItemModule.Instance.IsActiveItem((ActiveItemType)data.itemDic[id].rewardItemId))
			{
				// A language type outside these five adds nothing for this item.
				if(type == LanguageManager.LanguageType.CHIJ)
				{
					str += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.itemDic[id].rewardItemId).name_chij + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.CHIF)
				{
					str += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.itemDic[id].rewardItemId).name_chif + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.ENG)
				{
					str += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.itemDic[id].rewardItemId).name_eng + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.JAP)
				{
					str += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.itemDic[id].rewardItemId).name_jap + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.KOR)
				{
					str += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.itemDic[id].rewardItemId).name_kor + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
			}
			// The same pattern for passive items, using the names from PassiveItemModule.
			if (PassiveItemModule.GetInstance().IsPassiveItem((PassiveItemType)data.itemDic[id].rewardItemId))
			{
				if(type == LanguageManager.LanguageType.CHIJ)
				{
					str += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.itemDic[id].rewardItemId).name_chij + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.CHIF)
				{
					str += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.itemDic[id].rewardItemId).name_chif + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.ENG)
				{
					str += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.itemDic[id].rewardItemId).name_eng + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.JAP)
				{
					str += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.itemDic[id].rewardItemId).name_jap + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.KOR)
				{
					str += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.itemDic[id].rewardItemId).name_kor + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
			}
			// Fragments take their names from the fragment record inside the result of
			// GetFragmentData.
			if (FragmentModule.GetInstance().IsFragment(data.itemDic[id].rewardItemId))
			{
				if(type == LanguageManager.LanguageType.CHIJ)
				{
					str += FragmentModule.GetInstance().GetFragmentData(data.itemDic[id].rewardItemId).fragment.name_chij + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.CHIF)
				{
					str += FragmentModule.GetInstance().GetFragmentData(data.itemDic[id].rewardItemId).fragment.name_chif + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.ENG)
				{
					str += FragmentModule.GetInstance().GetFragmentData(data.itemDic[id].rewardItemId).fragment.name_eng + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.JAP)
				{
					str += FragmentModule.GetInstance().GetFragmentData(data.itemDic[id].rewardItemId).fragment.name_jap + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.KOR)
				{
					str += FragmentModule.GetInstance().GetFragmentData(data.itemDic[id].rewardItemId).fragment.name_kor + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
			}
			if (data.itemDic[id].rewardItemId == 0)
			{
				// Id 0 uses the localized text key youxizhong004 for the given language.
				str += LanguageManager.Instance.XMLGetText("youxizhong004", type) + data.itemDic[id].rewardItemCount.ToString() + "  ";
			}
			if (data.itemDic[id].rewardItemId == 1)
			{
				// Id 1 appends the same fixed literal in all five languages.
				if(type == LanguageManager.LanguageType.CHIJ)
				{
					str += "钻石" + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.CHIF)
				{
					str += "钻石" + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.ENG)
				{
					str += "钻石" + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.JAP)
				{
					str += "钻石" + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
				else if(type == LanguageManager.LanguageType.KOR)
				{
					str += "钻石" + data.itemDic[id].rewardItemCount.ToString() + "  ";
				}
			}
		}
		return str;
	}

	public void UpdateMessageBox(MessageBox mb)
	{
		// Saves changes the caller made to a box, for example one taken from GetMessageBoxList.
		messageConfig.UpdateData(mb);
	}
}
