/*
 * Represents one shop list entry. It finds its child widgets, sets the localized button text, and
 * forwards buy and upgrade clicks to delegates along with the index given in SetClickEvent. Each
 * public setter first runs Start if it has not run yet, so values can be set before Unity calls
 * Start. The m_bInit flag keeps the lookup from running twice. SetLevel drives both a five-segment
 * progress bar and the choice between the upgrade button and the max-level marker.
 */
using UnityEngine;
using System.Collections.Generic;
using static gClass;

public class ShopItem : MonoBehaviour
{
	public static string Name { get { return typeof(ShopItem).Name; } }

	IntDelegate BuyClickEvent;
	IntDelegate UpgradeClickEvent;

	Transform	m_Transform;
	GameObject 	bt_Buy;
	GameObject 	bt_Upgrade;
	GameObject 	obj_MaxLevel;

	UISprite sp_Icon;
	UISprite sp_Currency;
	UILabel lb_Name;
	UILabel lb_Num;
	UILabel lb_Level;
	UILabel lb_Desc;
	UILabel lb_Price;
	UILabel lb_Upgrade;
	UILabel lb_Buy;
	UILabel lb_MaxLevel;

	List<GameObject> 	obj_LevelList = new List<GameObject>();

	/// <summary>
	/// This index is passed back to the buy and upgrade delegates; it stays zero until
	/// SetClickEvent is called.
	/// </summary>
	int m_Index;
	/// <summary>
	/// Counts the calls to SetName and SetNum. The number label is repositioned only from the
	/// second call on.
	/// </summary>
	private int m_NameNumCount;
	bool m_bInit = false;

	void Start()
	{
		if(!m_bInit)
		{
			m_bInit = true;
			m_Transform = transform;

			bt_Buy 		= m_Transform.FindChild("BuyBtn").gameObject;
			bt_Upgrade 	= m_Transform.FindChild("UpgradeBtn").gameObject;
			obj_MaxLevel = m_Transform.FindChild("MaxLevel").gameObject;

			// The segments are named Level01 to Level05; the "D2" format pads each number to two
			// digits.
			for(int i = 0; i < 5; i++)
			{
				GameObject obj_level = m_Transform.FindChild("ProgressBar/Level" + (i + 1).ToString("D2")).gameObject;
				obj_LevelList.Add(obj_level);
			}

			sp_Icon = m_Transform.FindChild("Icon/Sprite").GetComponent <UISprite>();
			sp_Currency = m_Transform.FindChild("Price/Icon").GetComponent <UISprite>();
			lb_Num = m_Transform.FindChild("Num").GetComponent <UILabel>();
			lb_Name = m_Transform.FindChild("Name").GetComponent <UILabel>();
			lb_Desc = m_Transform.FindChild("Desc").GetComponent <UILabel>();
			lb_Level = m_Transform.FindChild("Level").GetComponent <UILabel>();
			lb_Price = m_Transform.FindChild("Price/Label").GetComponent <UILabel>();
			lb_Buy = m_Transform.FindChild("BuyBtn/Label").GetComponent <UILabel>();
			lb_MaxLevel = m_Transform.FindChild("MaxLevel/Label").GetComponent <UILabel>();
			lb_Upgrade = m_Transform.FindChild("UpgradeBtn/Label").GetComponent <UILabel>();

			lb_Buy.text = LanguageManager.Instance.XMLGetText("Item_Buy");
			lb_Upgrade.text = LanguageManager.Instance.XMLGetText("Item_Level_Up");
			lb_MaxLevel.text = LanguageManager.Instance.XMLGetText("Item_Max_Level");
			
			UIEventListener.Get(bt_Buy).onClick = BuyButtonClicked;
			UIEventListener.Get(bt_Upgrade).onClick = UpgradeButtonClicked;
		}
	}

	void Update()
	{

	}

	#region Event

	void BuyButtonClicked(GameObject btn)
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
		// With no delegate set, a click only plays the sound.
		if(BuyClickEvent != null)
			BuyClickEvent(m_Index);
	}
	void UpgradeButtonClicked(GameObject btn)
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
		if(UpgradeClickEvent != null)
			UpgradeClickEvent(m_Index);
	}

	public void SetClickEvent(int index, IntDelegate buyEvent, IntDelegate upgradeEvent)
	{
		m_Index = index;
		BuyClickEvent = buyEvent;
		UpgradeClickEvent = upgradeEvent;
	}

	#endregion

	#region Set Values

	public void SetPrice(int price, CurrencyType type = CurrencyType.Gold)
	{
		if(!m_bInit)
			Start();

		// Any other currency type keeps whatever sprite was already shown.
		if(type == CurrencyType.Gold)
			sp_Currency.spriteName = "icon_gold";
		else if(type == CurrencyType.Diamond)
			sp_Currency.spriteName = "icon_diamond";

		lb_Price.text = price.ToString();
	}

	public void SetName(string name)
	{
		if(!m_bInit)
			Start();
		lb_Name.text = name;
		ResetNumPos();
	}

	public void SetNum(int num)
	{
		if(!m_bInit)
			Start();
		string str = string.Empty;
		// Zero or a negative count shows no text, and counts above 999 are capped. For example,
		// 1500 shows "x999" and 12 shows "x12".
		if(num > 0)
		{
			if(num > 999)
				str = "x999";
			else
				str = "x" + num;
		}
		else
			str = string.Empty;
		lb_Num.text = str;

		ResetNumPos();
	}

	public void SetDesc(string description)
	{
		if(!m_bInit)
			Start();
		lb_Desc.text = description;
	}

	public void SetIcon(string iconName)
	{
		if(!m_bInit)
			Start();
		sp_Icon.spriteName = gFunction.GetIconSpriteName(iconName);
	}

	public void SetLevel(int level, int total)
	{
		if(!m_bInit)
			Start();
		// The localized level text holds an "@@" placeholder, which is replaced by the level
		// number.
		lb_Level.text = LanguageManager.Instance.XMLGetText("Item_Level").Replace("@@", level.ToString());
		SetActiveProgress(level, total);

		// A level at or above total hides the upgrade button and shows the max-level marker.
		bool isLevelMax = ((level >= total)? true : false);

		bt_Upgrade.SetActive(!isLevelMax);
		obj_MaxLevel.SetActive(isLevelMax);
	}

	/// <summary>
	/// Only totals of 5 and 1 change anything, and any other total leaves the segments as they
	/// were. With 5, the first level segments light: level 3 lights Level01 to Level03. With 1, all
	/// five light once level reaches 1 and all go dark below it.
	/// </summary>
	void SetActiveProgress(int level, int total = 5)
	{
		for(int i = 0; i < obj_LevelList.Count; i++)
		{
			if(total == 5)
			{
				if(i < level)
				{
					obj_LevelList[i].SetActive(true);
				}
				else
				{
					obj_LevelList[i].SetActive(false);
				}
			}
			else if(total == 1)
			{
				if(level < total)
				{
					obj_LevelList[i].SetActive(false);
				}
				else 
				{
					obj_LevelList[i].SetActive(true);
				}
			}
		}
	}

	private void ResetNumPos()
	{
		m_NameNumCount++;
		if(m_NameNumCount >= 2)
		{
			Vector3 numPos = lb_Name.transform.localPosition;
			// The number is placed 10 units to the right of the name's far edge and 5 units lower.
			// Because it uses the name label's current width, the number follows the text.
			numPos.x = numPos.x + lb_Name.width + 10;
			numPos.y = numPos.y - 5;

			lb_Num.transform.localPosition = numPos;
		}
	}

	#endregion
}
