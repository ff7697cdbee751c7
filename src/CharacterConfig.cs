/*
 * Loads the character table from the Xml/CharacterConfig resource into a map keyed by id and then
 * by level. It also keeps a list of per-id maps in file order, used for UI indexing. Each Data
 * child becomes one CharacterData, and rows that share an id are grouped as that id's levels.
 * Lookups check presence first; a missing entry is logged as an error and returns null instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class CharacterData {
	public int id;
	public int level;
	public int lives;
	public float powerUpAddition;
	public float goldAddition;
	public string logicName;
	public string physicalName_chij;
	public string physicalName_chif;
	public string physicalName_eng;
	public string physicalName_jap;
	public string physicalName_kor;
	public AttachStat skillStat;
	public PayOrder upgradeExpense = new PayOrder();
	public PayOrder price = new PayOrder();
	public GameObject character;
	public Dictionary<int, int> cmpMatList = new Dictionary<int, int>();
}

public class CharacterConfig {
	// <id, (level, data)>
	private Dictionary<int, Dictionary<int, CharacterData>> charactersData = new Dictionary<int, Dictionary<int, CharacterData>>();
	/// <summary>
	/// Holds the same per-id maps as charactersData, in the order each id first appears, so list
	/// indices give a stable UI order.
	/// </summary>
	private List<Dictionary<int, CharacterData>> charactersDataList = new List<Dictionary<int, CharacterData>>();
	private bool isCached = false;

	public CharacterConfig() {
		ParseConfig();
	}

	private void ParseConfig() {
		charactersData.Clear();
		XmlDocument xmlDoc = new XmlDocument();
		TextAsset binAsset = Resources.Load("Xml/CharacterConfig") as TextAsset;
		// A missing resource leaves binAsset null, and the text access then throws.
		xmlDoc.LoadXml(binAsset.text);
		
		XmlNodeList nodeList = xmlDoc.SelectSingleNode("Data").ChildNodes;
		foreach (XmlElement nodeElement in nodeList) {
			CharacterData characterData = new CharacterData();
			foreach(XmlElement element in nodeElement) {
				if ( element.Name == "Id") {
					characterData.id = int.Parse(element.InnerText);
				} else if ( element.Name == "LogicName") {
					characterData.logicName = element.InnerText;
				}else if ( element.Name == "PhysicalName_ChiJ") {
					characterData.physicalName_chij = element.InnerText;
				}else if ( element.Name == "PhysicalName_ChiF") {
					characterData.physicalName_chif = element.InnerText;
				}else if ( element.Name == "PhysicalName_Eng") {
					characterData.physicalName_eng = element.InnerText;
				}else if ( element.Name == "PhysicalName_Jap") {
					characterData.physicalName_jap = element.InnerText;
				}else if ( element.Name == "PhysicalName_Kor") {
					characterData.physicalName_kor = element.InnerText;
				} else if ( element.Name == "Level" ) {
					characterData.level = int.Parse(element.InnerText);
				}  else if ( element.Name == "Lives" ) {
					characterData.lives = int.Parse(element.InnerText);
				} else if ( element.Name == "Price") {
					ParsePayData(characterData.price, element.InnerText);
				} else if ( element.Name == "UpgradeExpense") {
					ParsePayData(characterData.upgradeExpense, element.InnerText);
				} else if ( element.Name == "PowerUpAddition") {
					// The invariant culture makes a dot the decimal separator whatever the device
					// locale.
					characterData.powerUpAddition = float.Parse(element.InnerText, System.Globalization.CultureInfo.InvariantCulture);
				} else if ( element.Name == "GoldAddition") {
					characterData.goldAddition = float.Parse(element.InnerText, System.Globalization.CultureInfo.InvariantCulture);
				} else if ( element.Name == "SkillStat") {
					ParseAttachSkill(characterData, element.InnerText);
				} else if ( element.Name == "CmpStat" ) {
					ParseCharacterCmpStat(characterData, element.InnerText);
				}
			}

			// A repeated id with a repeated level makes Dictionary.Add throw, so each (id, level)
			// pair must be unique in the file.
			if ( !charactersData.ContainsKey(characterData.id) ) {
				Dictionary<int, CharacterData> chaDict = new Dictionary<int, CharacterData>();
				chaDict.Add(characterData.level, characterData);
				charactersData.Add(characterData.id, chaDict);
				charactersDataList.Add(chaDict);
			} else {
				charactersData[characterData.id].Add(characterData.level, characterData);
			}
		}

		isCached = true;
	}

	private void ParsePayData(PayOrder pay, string text) {
		// The text is currency:amount, with the currency given as the integer value of the
		// Currency enum. Fewer than two parts throws.
		string[] cmpStr = text.Split(new string[] { ":" }, StringSplitOptions.None);
		pay.currency = (Currency)int.Parse(cmpStr[0]);
		pay.amount = int.Parse(cmpStr[1]);
	}

	private void ParseCharacterCmpStat(CharacterData characterData, string cmpStr) {
		string[] cmps = cmpStr.Split(new string[] { ":" }, StringSplitOptions.None);
		// Only the first entry for a material id is kept; later CmpStat values with the same
		// material id are ignored.
		if (!characterData.cmpMatList.ContainsKey(int.Parse(cmps[0]))) {
			characterData.cmpMatList.Add(int.Parse(cmps[0]), int.Parse(cmps[1]));
		}
	}

	private void ParseAttachSkill(CharacterData characterData, string skillStr) {
		string[] cmps = skillStr.Split(new string[] { ":" }, StringSplitOptions.None);
		// Expects three colon-separated parts, passed in order to AttachStat.CreateStat.
		characterData.skillStat = AttachStat.CreateStat(cmps[0], cmps[1], cmps[2]);
	}

	/// <summary>
	/// The level defaults to 1, so a check on the id alone fails for characters with no level-1
	/// row.
	/// </summary>
	public bool Contain(int characterId, int characterLevel = 1) {
		if ( !isCached ) {
			ParseConfig();
		}

		if (charactersData.ContainsKey(characterId) && charactersData[characterId].ContainsKey(characterLevel)) {
			return true;
		} 

		Debug.LogError("Character config has no id: " + characterId + " level: " + characterLevel);
		return false;
	}

	public CharacterData GetCharacterDataByLevel(int characterId, int characterLevel) {
		if ( Contain(characterId, characterLevel) ) {
			return charactersData[characterId][characterLevel];
		}
		return null;
	}

	public Dictionary<int, Dictionary<int, CharacterData>> GetCharacterConfigDict() {
		return charactersData;
	}

	/// <summary>
	/// Starts at 1, so an unknown id and an id with only level 1 both give 1. Levels 1, 2 and 5
	/// give 5.
	/// </summary>
	public int FindCharacterMaxLevel(int charId) {
		int maxLevel = 1;
		foreach (KeyValuePair<int, Dictionary<int, CharacterData>> keyValue in  charactersData) {
			if ( keyValue.Key == charId ) {
				foreach ( KeyValuePair<int, CharacterData>  dictData in keyValue.Value ) {
					if ( dictData.Key > maxLevel ) {
						maxLevel = dictData.Key;
					}
				}
			}
		}

		return maxLevel;
	}

	public int GetCharactersListLength() {
		return charactersDataList.Count;
	}

	public int GetCharsIndexInUI(int value) {
		int maxLen = charactersDataList.Count;
		for ( int i = 0; i < maxLen; i ++ ) {
			// Identifies each entry by its level-1 row; an id without level 1 makes the indexer
			// throw. Returns -1 when the id is absent.
			if ( value == charactersDataList[i][1].id) {
				return i;
			}
		}
		return -1;
	}

	public int GetCharsUIValueByIndex(int index) {
		// Inverse of GetCharsIndexInUI: index 0 gives the first id in file order. An out-of-range
		// index throws.
		return charactersDataList[index][1].id;
	}
}
