/*
 * Keeps the player's owned characters in memory and in a local Character.xml, where each record
 * holds a uid, an id and a level. Each Character is built from the CharacterConfig data for its
 * level. Init must run first, because it creates the config and sets filePath, which AddItem and
 * the upgrade methods write to. Upgrades change the level in memory and rewrite only the Level
 * attribute of the record that matches the character's uid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Xml;
using System.Collections;

public class CharacterModule {
	private static CharacterModule instance = null;
	public static CharacterModule Instance {
		get {
			if(instance == null) {
				instance = new CharacterModule();
			}
			return instance;
		}
	}

	private List<Character> characters = new List<Character>();
	/// <summary>
	/// A scratch value reused by loading and by AddItem. AddToList reads its uid, so it must be
	/// filled in before each AddToList call.
	/// </summary>
	private CharacterHolder charaterHolder;
	private CharacterConfig characterConfig;
	private string filePath;

	public struct CharacterHolder {
		public ulong uid;
		public int id;
		public int level;
	}

	public void Init() {
		characterConfig = new CharacterConfig();

		LoadFromLocalFile();
	}

	private void LoadFromLocalFile() {
		filePath = XmlUtility.GetLocalFilePath("Character.xml");
		// On first run no file exists, so the default characters are created, and creating them
		// also writes them to the file.
		if ( File.Exists(filePath) == false ) {
			AttachDefaultCharacter();
		} else {
			XmlNodeList nodeList = XmlUtility.GetItemFromXml(filePath);
			foreach ( XmlElement nodeElement in nodeList ) {
				// Each attribute is stored encrypted and is decrypted with BaseTable.DecryptDES
				// before parsing. A bad value throws.
				charaterHolder.uid = System.UInt64.Parse(BaseTable.DecryptDES(nodeElement.GetAttribute("Uid"),BaseTable.keyss));
				charaterHolder.id = int.Parse(BaseTable.DecryptDES(nodeElement.GetAttribute("Id"),BaseTable.keyss));
				charaterHolder.level = int.Parse(BaseTable.DecryptDES(nodeElement.GetAttribute("Level"),BaseTable.keyss));
				AddToList(charaterHolder);
			}
		}
	}

	private void AttachDefaultCharacter() {
		AddItem(10001, true, 1);
        AddItem(10099, true, 1);
	}

	public void AddItem(int characterId, bool isChecked = false, int level = 1) {
		// Adding an id that is already owned does nothing, and ids without a level-1 config row
		// are rejected.
		if (characters.Find(delegate(Character o){
			return (o as Character).id == characterId;
		}) != null) {
			return;
		}

		if (characterConfig.Contain(characterId) == false) return;

		// A fresh uid keys the record so that later level updates can find it.
		ulong uid = PlayerModule.Instance.CreateUniqueID();

		charaterHolder.id = characterId;
		charaterHolder.level = level;
		charaterHolder.uid = uid;
		AddToList(charaterHolder);
		XmlUtility.AddAttrToItem(filePath, CreateTable(charaterHolder));
	}

	private Hashtable CreateTable(CharacterHolder charHolder) {
		Hashtable table = new Hashtable();
		table.Add("Uid", charHolder.uid);
		table.Add("Id", charHolder.id);
		table.Add("Level", charHolder.level);
		return table;
	}

	private void AddToList(CharacterHolder charHolder) {
		// If the config has no row for this id and level, the data is null and CreateFromData
		// throws.
		CharacterData characterData = characterConfig.GetCharacterDataByLevel(charHolder.id, charHolder.level);
		Character character = Character.CreateFromData(characterData);
        character.uid = charaterHolder.uid;
		characters.Add(character);
	}

	public void CharacterUpgradeToMaxLevel(int charId) {
		Hashtable tempTable = new Hashtable();
		Character character = characters.Find(delegate(Character o){
			return o.id == charId;
		});
		if ( null != character) {
			// Jumps straight to the highest configured level, for example 5 when levels 1 to 5
			// exist.
			character.level = characterConfig.FindCharacterMaxLevel(charId);
			tempTable.Add("Level", character.level);
			XmlUtility.UpdateAttrToItem(filePath, character.uid, tempTable);
		}
	}

	public void CharacterUpgrade(int charId) {
		Hashtable tempTable = new Hashtable();
		Character character = characters.Find(delegate(Character o){
			return o.id == charId;
		});
		if ( null != character) {
			// Not capped here at FindCharacterMaxLevel; the new level must exist in the config for
			// later lookups by level to succeed.
			character.level++;
			tempTable.Add("Level", character.level);
			XmlUtility.UpdateAttrToItem(filePath, character.uid, tempTable);
		}
	}

    public void CharacterUpgrade(int charId, bool isUseAllPowerful, int curNum, int needNum)
    {
        Hashtable tempTable = new Hashtable();
        Character character = characters.Find(delegate(Character o)
        {
            return o.id == charId;
        });
        if (null != character) {
            character.level++;
            tempTable.Add("Level", character.level);
            if (isUseAllPowerful == false) {
                // The level-1 upgrade currency, read as an int, names the fragment kind. The
                // remaining count is curNum minus needNum, so 30 - 20 leaves 10; it is 0 when
                // isUseAllPowerful is set.
                FragmentModule.GetInstance().SetFragmentNum(Convert.ToInt32(characterConfig.GetCharacterDataByLevel(charId, 1).upgradeExpense.currency), curNum - needNum);
            }
            else
            { 
                FragmentModule.GetInstance().SetFragmentNum(Convert.ToInt32(characterConfig.GetCharacterDataByLevel(charId, 1).upgradeExpense.currency), 0);
            }
            XmlUtility.UpdateAttrToItem(filePath, character.uid, tempTable);
        }
    }

	public List<Character> GetCharacters() {
		return characters;
	}

	public Character GetCurrentCharacter() {
		int charId = PlayerModule.Instance.GetCharacter();
		Character charTable = characters.Find(delegate(Character o){
			return o.id == charId;
		});

		// Falls back to id 10001, one of the defaults. The result is still null if that character
		// is not owned either, and GetCurrentCharacterData would then dereference null.
		if ( null == charTable ) {
			return characters.Find(delegate(Character o){
				return o.id == 10001;
			});
		}

		return charTable;
	}

	public CharacterData GetCurrentCharacterData() {
		Character userCharactrer = GetCurrentCharacter();
		return characterConfig.GetCharacterDataByLevel(userCharactrer.id, userCharactrer.level);
	}

	public Character GetCharacter(int charId) {
		Character tempChar = characters.Find(delegate(Character o){
			return o.id == charId;
		});
		if(null == tempChar) {
			UnityEngine.Debug.Log("Not found character id: " + charId);
		}
		return tempChar;
	}

	public CharacterData GetCharacterDataByLevel(int characterId, int characterLevel = 1 ) {
		return characterConfig.GetCharacterDataByLevel(characterId, characterLevel);
	}
	/// <summary>
	/// True only when the owned character is at exactly that level.
	/// </summary>
	public bool FindCharacter(int charId, int charLevel) {
		Character tempChar = characters.Find(delegate(Character o){
			return o.id == charId;
		});

		if ( tempChar != null && tempChar.level == charLevel ) {
			return true;
		}

		return false;
	}

	public bool FindCharacter(int charId) {
		Character tempChar = characters.Find(delegate(Character o){
			return o.id == charId;
		});

		if (tempChar != null) {
			return true;
		}

		return false;
	}

	public bool FindCharacterFromConfig(int charId) {
		return characterConfig.Contain(charId);
	}

	public int FindCharacterMaxLevel(int charId) {
		return characterConfig.FindCharacterMaxLevel(charId);
	}

	public CharacterConfig GetCharacterConfig() {
		return characterConfig;
	}
}
