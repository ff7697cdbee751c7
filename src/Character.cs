/*
 * Builds a runtime character from its configured data for one level, copying identity, names,
 * stats and the material table.
 */
using UnityEngine;
using System.Collections.Generic;

public class Character : BaseItem {
	public bool isChecked;
	public int level;
	public int lives;
	public GameObject character;
	public float powerupAddition;
	public float goldAddition;
	public Dictionary<int, int> cmpMatList = new Dictionary<int, int>();

	/// <summary>
	/// The uid and isChecked are not set here. cmpMatList and character are shared references with
	/// the config entry, so changing them also changes the config data.
	/// </summary>
	public static Character CreateFromData(CharacterData data) {
		Character newCharacter = new Character();
		newCharacter.id = data.id;
		newCharacter.level = data.level;
		newCharacter.lives = data.lives;
		newCharacter.logicName = data.logicName;
		newCharacter.physicalName_chij = data.physicalName_chij;
		newCharacter.physicalName_chif = data.physicalName_chif;
		newCharacter.physicalName_eng = data.physicalName_eng;
		newCharacter.physicalName_jap = data.physicalName_jap;
		newCharacter.physicalName_kor = data.physicalName_kor;
		newCharacter.powerupAddition = data.powerUpAddition;
		newCharacter.goldAddition = data.goldAddition;
		newCharacter.cmpMatList = data.cmpMatList;
		newCharacter.character = data.character;
		return newCharacter;
	}
}
