/*
 * Drives the character-selection screen in the main lobby. It builds a list of selectable
 * characters from the character config and shows one at a time with its stats, its upgrade or
 * purchase state and its fragment count, and it moves the 3D team character in and out when the
 * player steps left or right. Open builds the list and picks the first slot, and every later
 * change of slot goes through UpdateCharacterInfo, which fills the shared fields charTemp and
 * chars that the button handlers read. Button handlers do nothing until the opening tween sets
 * bAnimationFinish, and most of them first cancel the timed gift pop-up. Open subscribes to the
 * static MecanimControl animation events and Close unsubscribes, so the two calls must be paired.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Assets.Script.Common;

/// <summary>
/// Overrides Init, Open and Close of BaseUIMgr: Init binds the button handlers, and Open rebuilds
/// the list and the shown slot every time the screen is opened.
/// </summary>
public class CharacterSelectUIMgr : BaseUIMgr {
	public CharacterSelectUI characterSelcetUI;

	private CharacterConfig characterConfig;
	
	/// <summary>
	/// Slot currently shown, an index into chars and tempList; the value GetCharactersListLength()
	/// - 1 is treated as the gift slot throughout this class.
	/// </summary>
	public int index = 0;

	/// <summary>
	/// Array copy of tempList, refreshed by Open, UpdateCharacterInfo and GetCharGiftSuccess; the
	/// left and right switches wrap around at its length.
	/// </summary>
	private CharacterData[] chars;
	
	/// <summary>
	/// Data of the character in the current slot; it is set only in the non-gift branch of
	/// UpdateCharacterInfo and is read by the upgrade, buy and enter-game paths.
	/// </summary>
	private CharacterData charTemp;
	
	/// <summary>
	/// Holds one level-1 CharacterData per config entry, in config order, with its level
	/// overwritten by the owned character's level; the gift entry is dropped once every character
	/// is owned.
	/// </summary>
	public List<CharacterData> tempList = new List<CharacterData>();

	/// <summary>
	/// Team character id captured in Open and used to pick the first slot to show.
	/// </summary>
	private int id_temp;

	/// <summary>
	/// While this or isPetToChar is true, UpdateCharacterInfo leaves the current team model in
	/// place instead of swapping it. Open clears both after its first display, and WaitForClose
	/// sets this one again.
	/// </summary>
	private bool isMenuToChar = true;

	private MecanimControl mecanimControl;

	/// <summary>
	/// Set while a left or right switch coroutine runs, so further arrow clicks are ignored until
	/// that coroutine finishes.
	/// </summary>
	private bool isChangeChar = false;

	/// <summary>
	/// Set when the player leaves for the pet screen, so the first display on return keeps the
	/// existing model.
	/// </summary>
	private bool isPetToChar = false;
	
	/// <summary>
	/// Transform of Boot/TeamManager; the character and gift models are placed under it.
	/// </summary>
	private Transform Formation;
	
	private GameObject camera;
	
	/// <summary>
	/// Lobby objects are looked up once in Open and then reused; EnterGame turns the light and help
	/// objects on for the run-out.
	/// </summary>
	private GameObject startSceneObj;
	private GameObject phoneLight;
	private GameObject helpSound;
	/// <summary>
	/// Model for the gift slot. It is created on the first display of that slot and destroyed when
	/// the player leaves it with the arrows, closes the screen or obtains the gift. Open treats a
	/// surviving instance as a reason to reopen on the gift slot.
	/// </summary>
	private GameObject charGift;
	/// <summary>
	/// Pet model, found by path on the first mission start and hidden while the level select is
	/// shown.
	/// </summary>
	public GameObject petObj;

	private bool isEnterGame = false;
	
	/// <summary>
	/// When true, UpdateFragmentNum uses UpdateFragementNum, which compares the held fragments
	/// against the cost at the current level.
	/// </summary>
	private bool isUseAllpowerful = false;

	/// <summary>
	/// Set through SetEnterEndlessLevel and cleared by EndlessEnterGame after it switches state
	/// directly.
	/// </summary>
	private bool bEnterEndlessLevel = false;				// 进入线路选择过程无需重复设置
	public bool bGameStart = false;							// 是否已开始游戏

	public int lastPlayCharId = Config.CHAR_BOY;			// 上一次使用的人物的id

	/// <summary>
	/// Last choice made on the screen. UpdateCharacterInfo resets it to None at its end, so a value
	/// set before that call lasts only while the call runs.
	/// </summary>
	public choiceType ct = choiceType.None;

	/// <summary>
	/// Model that was shown before a switch; it is destroyed at the end of the switch coroutine,
	/// after the new model has taken its place.
	/// </summary>
	private GameObject needTodelete;

	/// <summary>
	/// Cleared in Open and set when the opening tween of the top status bar finishes; the click
	/// handlers return early until then, so no input acts while the opening tweens run.
	/// </summary>
	private bool bAnimationFinish = false;

	/// <summary>
	/// Name of the model shown before the last switch; UpdateCharacterInfo finds the model by this
	/// name when the team has no character object.
	/// </summary>
	public string perCharName;

	private LanguageManager language;

	public CharacterSelectUIMgr() {
		// 注册UI管理器到UISystem
		UISystem.Instance.RegisterUIMgr(CharacterSelectUI.UIName, this);
	}

	/// <summary>
	/// Creates the view, caches the config and the language manager, and binds each button to its
	/// handler once; the bindings are reused on every later Open.
	/// </summary>
	public override void Init() {
		characterSelcetUI = new CharacterSelectUI ();
		characterConfig = CharacterModule.Instance.GetCharacterConfig();
		language = LanguageManager.Instance;

		UIEventListener.Get(characterSelcetUI.enterGameBtn).onClick = OnClickEnterGameButton;
		UIEventListener.Get(characterSelcetUI.shopBtn).onClick = OnClickShopButton;
		UIEventListener.Get(characterSelcetUI.leftBtn).onClick = OnClickLeftButton;
		UIEventListener.Get(characterSelcetUI.rightBtn).onClick = OnClickRightButton;
		UIEventListener.Get(characterSelcetUI.upgradeBtn).onClick = OnClickUpgradeButton;
		UIEventListener.Get(characterSelcetUI.endlessBtn).onClick = OnClickEnterEndless;
		UIEventListener.Get(characterSelcetUI.allPowerful).onClick = OnClickAllPowerful;
		UIEventListener.Get (characterSelcetUI.petButton).onClick = OnClickPetButton;
		//获取新人物礼包
		UIEventListener.Get (characterSelcetUI.charGiftBtn).onClick = OnClickCharGiftButton;
		UIEventListener.Get (characterSelcetUI.getBtn).onClick = OnClickGetButton;
		//玩家指导
		UIEventListener.Get (characterSelcetUI.playerguideBg).onClick = OnClickPlayerGuideBg;
		UISystem.Instance.ResetUITween(characterSelcetUI.enterGameXin_01);
		UISystem.Instance.ResetUITween(characterSelcetUI.enterGameXin_02);
	}

	/// <summary>
	/// Drives the idle sequence: when IdleUp ends, Idle_1 plays, and when Idle_1 or Default ends,
	/// Idle_2 plays. The control is fetched again on each call, so it acts on whatever character
	/// the TeamManager returns at that moment.
	/// </summary>
	private void OnAnimationEnd(AnimationData animData) 
	{		
		mecanimControl = TeamManager.Instance.GetCharacterMecCtrl ();
		if(animData.clipName.Equals("IdleUp"))
		{
			mecanimControl.Play("Idle_1");
		}

		if(animData.clipName.Equals("Idle_1") || animData.clipName.Equals("Default"))
		{
			mecanimControl.Play ("Idle_2");
		}
	}
	/// <summary>
	/// Crossfades only when a control was cached earlier, because this handler does not fetch one
	/// itself.
	/// </summary>
	private void OnAnimationBegin(AnimationData animData)
	{
		if( animData.clipName.Equals("Default") && mecanimControl != null)
		{
			mecanimControl.CrossFade("Idle_2",0.3f);
		}
	}

	/// <summary>
	/// Alternates the two idle clips on loop: Idle_1 crossfades to Idle_2 on its early loops, and
	/// Idle_2 goes back to Idle_1 after one play. The events are static, so any MecanimControl
	/// raising a clip with these names triggers the switch on the team character.
	/// </summary>
	private void OnAnimationLoop(AnimationData animData)
	{
		mecanimControl = (MecanimControl)TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl));
		if(animData.clipName.Equals("Idle_1"))
		{
			//ps：第一次播完的循环不算，第二次播完的循环减少为1次
			if(animData.timesPlayed == 0 || animData.timesPlayed == 1)
			{			
				mecanimControl.CrossFade("Idle_2",0.3f);
			}
		}
		else if(animData.clipName.Equals("Idle_2"))
		{
			if(animData.timesPlayed == 1)
			{
				mecanimControl.CrossFade("Idle_1",0.3f);
			}
		}

	}

	private void ShowCharGiftUI()
	{
		// Tells the gift screen that it was opened from character selection. The arrow coroutines
		// schedule this method as the timer callback.
		UISystem.Instance.charGiftUIMgr.enterType = CharGiftUIMgr.EnterCharGiftType.CharacterSelect;
		UISystem.Instance.ShowUI ("CharGiftUI");
	}

	/// <summary>
	/// Determines whether this instance has all char.
	/// </summary>
	/// <returns><c>true</c> if this instance has all char; otherwise, <c>false</c>.</returns>
	public bool HaveAllChar()
	{
		// Compares the number of owned characters with the number of config entries; with 4
		// entries, for example, the result is true only once 4 or more characters are owned.
		int count = CharacterModule.Instance.GetCharacterConfig ().GetCharactersListLength();
		if(CharacterModule.Instance.GetCharacters().Count >= count)
		{
			return true;
		}
		return false;
	}

	private void OnClickPlayerGuideBg(GameObject go)
	{
		if (!bAnimationFinish) {
			return;
		}
		// Acts as if the upgrade button had been pressed, then stores the guide progress value in
		// PlayerPrefs and saves it at once.
		OnClickUpgradeButton (characterSelcetUI.upgradeBtn);
		PlayerPrefs.SetInt ("IsFirstPlay", 7);
		PlayerPrefs.Save ();
	}

	public void PlayerGuideInfo()
	{
		// Shows the player guide overlay; a click on its background is handled by
		// OnClickPlayerGuideBg.
		characterSelcetUI.playerguide.SetActive (true);
	}

	/// <summary>
	/// Updates the time info.
	/// </summary>
	private void UpdateTimeInfo()
	{
		// Starts the countdown on the gift button from the remaining time of the CharGift
		// schedule, cast to long for the label.
		UITimeLabel timeLabel = characterSelcetUI.charGiftBtn.transform.Find ("LabelTime").GetComponent<UITimeLabel>();
		timeLabel.Value = (long)Schedule<string>.GetRemainTime ("CharGift");
		timeLabel.Run = true;
	}

	/// <summary>
	/// Restarts the time info.
	/// </summary>
	public void RestartTimeInfo()
	{
		// Does the same as UpdateTimeInfo, but is public for callers outside this class.
		UITimeLabel timeLabel = characterSelcetUI.charGiftBtn.transform.Find ("LabelTime").GetComponent<UITimeLabel>();
		timeLabel.Value = (long)Schedule<string>.GetRemainTime ("CharGift");
		timeLabel.Run = true;
	}

	IEnumerator UpgradeBtnWaitIE()
	{
		// Keeps the upgrade button unclickable for 1.5 seconds after opening. Afterwards it is
		// re-enabled only when the shown character is below its maximum level, reading charTemp as
		// set by the rest of Open by then.
		characterSelcetUI.upgradeBtn.GetComponent<BoxCollider> ().enabled	= false;
		yield return new WaitForSeconds (1.5f);
		if (charTemp.level != characterConfig.FindCharacterMaxLevel (charTemp.id)) {
			characterSelcetUI.upgradeBtn.GetComponent<BoxCollider> ().enabled	= true;
		}
	}

	public override void Open() 
	{
		// Shows the top status bar and passes the close and recharge handlers that the bar calls
		// back.
		gFunction.ShowTopStatusUI (characterSelcetUI.mainRoot, 
		                           EnterRechargeShop.CharaterSelect, 
		                           CloseCharacterSelectUI, 
		                           ToRechargeShopEvent);

		Formation = GameObject.Find("Boot/TeamManager").transform;

		// Lobby child objects are looked up only on the first Open and cached; the light and the
		// help animation stay off until EnterGame.
		if(startSceneObj == null)
		{
			startSceneObj = GameDataManager.Instance.mainLobby;
			phoneLight = startSceneObj.transform.Find("scene_main_light03").gameObject;
			helpSound = startSceneObj.transform.Find("help_ani").gameObject;
		}
		startSceneObj.SetActive (true);
		phoneLight.SetActive (false);
		helpSound.SetActive (false);
		
		if(camera == null)
		{
			camera = startSceneObj.transform.Find("Camera").gameObject;
		}
		
		// If every character is already owned, rebuilds the list without the gift entry before
		// anything reads it.
		if (HaveAllChar ()) {
			GetCharGiftSuccess ();
		}

		if(TeamManager.Instance.Character.character != null)
		{
			mecanimControl = (MecanimControl)TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl));
		}

		// Input stays blocked until OpenAnimCharacterSelect finishes, and the upgrade button waits
		// a further 1.5 seconds.
		bAnimationFinish = false;
		Boot.Instance.StartCoroutine (UpgradeBtnWaitIE ());

		bGameStart = false;

		// The gift countdown matters only while some character is still missing.
		if(!HaveAllChar()) UpdateTimeInfo();
		
		SetConstLabelText();
		GameDataManager.Instance.HandleHighScoreView (false);

		// Runs the opening tween a frame later; when it finishes it sets bAnimationFinish.
		Boot.Instance.StartCoroutine (CharacterSelectAnim ());
		
		//去礼包界面玩,玩回来看礼包界面有没有超时如果没超时继续倒计时
		if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish) {
			// Marks the three good-gift managers as shown over this screen.
			ShopModule.Instance.goodGiftConfig.ShowGoodGift ();
			GoodGiftOneUIMgr.isInCharSelectUI = true;
			GoodGiftTwoUIMgr.isInCharSelectUI = true;
			GoodGiftThreeUIMgr.isInCharSelectUI = true;
		}
		
		if(TeamManager.Instance.Character.character != null)
		{
			mecanimControl = (MecanimControl)TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl));
		}
		// Static event subscriptions. Close removes them, so each Open must be matched by a Close,
		// or the handlers run more than once per event.
		MecanimControl.OnAnimationEnd += this.OnAnimationEnd;
		MecanimControl.OnAnimationBegin += this.OnAnimationBegin;
		MecanimControl.OnAnimationLoop += this.OnAnimationLoop;

		isEnterGame = false;
		
		// Restores the current pet under the character's transform in the view.
		if (PetModule.Instance.GetCurrentPet() != null) {
			TeamManager.Instance.ChangeTeamPet (characterSelcetUI.character.transform, PetModule.Instance.GetCurrentPet ().id);
		}
		
		//这儿是为了显示角色选择界面初始时显示当前人物
		id_temp = TeamManager.Instance.Character.id;
		
		// Adds the level-1 entry of each config character once. Repeated Opens add no duplicates
		// because of the Contains check, and the gift entry is left out when everything is owned.
		// The level-copy loop runs after each addition, so each listed owned character ends with
		// its owned level, while unowned ones keep their config level.
		foreach (KeyValuePair<int, Dictionary<int, CharacterData>> temp in characterConfig.GetCharacterConfigDict())
		{
			if (!tempList.Contains (temp.Value [1])) {
				if (!HaveAllChar ())
				{
					tempList.Add (temp.Value [1]);
				}
				else
				{
					if(temp.Value[1].id != Config.CHAR_GIFT)
						tempList.Add (temp.Value [1]);
				}
			}
			for(int i = 0; i < tempList.Count; i ++)
			{
				foreach(Character character in CharacterModule.Instance.GetCharacters())
				{
					if(tempList[i].id == character.id)
					{
						tempList[i].level = character.level;
						break;
					}
				}
			}
		}
		
		// Picks the first slot: the gift slot if its model still exists and a character is
		// missing, the current character on a normal visit, or ChooseNoHaveChar right after the
		// game was launched, which also clears the launch flag.
		chars = tempList.ToArray ();
		if (charGift != null && !HaveAllChar()) {
			UpdateCharacterInfo (CharacterModule.Instance.GetCharacterConfig().GetCharsIndexInUI(Config.CHAR_GIFT));
			index = CharacterModule.Instance.GetCharacterConfig().GetCharsIndexInUI(Config.CHAR_GIFT);
		} else if (!GameDataManager.Instance.lauchedGame) { 
			UpdateCharacterInfo (CharacterModule.Instance.GetCharacterConfig ().GetCharsIndexInUI (id_temp));
			index = CharacterModule.Instance.GetCharacterConfig ().GetCharsIndexInUI (id_temp);

			// Plays the voice line of the shown character; other ids stay silent.
			if (id_temp == Config.CHAR_BOY) {
				AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_01, false, 0.0f);
			} else if (id_temp == Config.CHAR_SON) {
				AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_02, false, 0.0f);
			} else if (id_temp == Config.CHAR_GIRL) {
				AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_03, false, 0.0f);
			}
		} else {
			ChooseNoHaveChar();
			GameDataManager.Instance.lauchedGame = false;
		}
		
		// Cleared only after the first UpdateCharacterInfo above, so that call keeps the existing
		// model while later slot changes swap it.
		isMenuToChar = false;
		isPetToChar = false;
	}

	/// <summary>
	/// After launch, shows the current character in three cases: all characters are owned, the
	/// endless tutorial is not finished, or exactly one config entry is unowned (for example 3
	/// owned of 4 entries). Otherwise it shows a random unowned character and makes it the player's
	/// character.
	/// </summary>
	public void ChooseNoHaveChar()
	{
		if (HaveAllChar() || !TutorialManager.Instance.CheckEndLessTutorialFinish) {
			UpdateCharacterInfo (CharacterModule.Instance.GetCharacterConfig ().GetCharsIndexInUI (id_temp));
			index = CharacterModule.Instance.GetCharacterConfig ().GetCharsIndexInUI (id_temp);
			PlayerModule.Instance.SetCharacter (id_temp);
			
			if (id_temp == Config.CHAR_BOY) {
				AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_01, false, 0.0f);
			} else if (id_temp == Config.CHAR_SON) {
				AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_02, false, 0.0f);
			} else if (id_temp == Config.CHAR_GIRL) {
				AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_03, false, 0.0f);
			}
		} else {
			if (CharacterModule.Instance.GetCharacters ().Count == CharacterModule.Instance.GetCharacterConfig ().GetCharactersListLength () - 1) {
				UpdateCharacterInfo (CharacterModule.Instance.GetCharacterConfig ().GetCharsIndexInUI (id_temp));
				index = CharacterModule.Instance.GetCharacterConfig ().GetCharsIndexInUI (id_temp);
				PlayerModule.Instance.SetCharacter (id_temp);
				
				if (id_temp == Config.CHAR_BOY) {
					AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_01, false, 0.0f);
				} else if (id_temp == Config.CHAR_SON) {
					AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_02, false, 0.0f);
				} else if (id_temp == Config.CHAR_GIRL) {
					AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_03, false, 0.0f);
				}
			} else {
				// Collects the config keys that match no owned character id. A key gets flag true
				// only if the owned list is non-empty and no id in it matches, so with no owned
				// characters the list stays empty.
				List<int> temp = new List<int> ();
				foreach (KeyValuePair<int, Dictionary<int, CharacterData>> raw in characterConfig.GetCharacterConfigDict()) {
					bool flag = false;
					for (int i = 0; i < CharacterModule.Instance.GetCharacters ().Count; i++) {
						if (CharacterModule.Instance.GetCharacters () [i].id == raw.Key) {
							flag = false;
							break;
						} else {
							flag = true;
						}
					}
					if (flag) {
						temp.Add (raw.Key);
					}
				}
				// Random.Range with int bounds excludes the upper bound, so num is an index from 0
				// to Count - 1 when the list is not empty; for example, 2 candidates give 0 or 1.
				int num = UnityEngine.Random.Range (0, temp.Count);
				UpdateCharacterInfo (CharacterModule.Instance.GetCharacterConfig ().GetCharsIndexInUI (temp [num]));
				index = CharacterModule.Instance.GetCharacterConfig ().GetCharsIndexInUI (temp [num]);
				PlayerModule.Instance.SetCharacter (temp [num]);
				
				// In this branch only the two paid characters have a voice line.
				if (temp [num] == Config.CHAR_SON) {
					AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_02, false, 0.0f);
				} else if (temp [num] == Config.CHAR_GIRL) {
					AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_03, false, 0.0f);
				}
			}
		}
	}
	
	/// <summary>
	/// Unsubscribes the static animation handlers that Open added.
	/// </summary>
	public override void Close()
	{
		base.Close();

		MecanimControl.OnAnimationEnd -= this.OnAnimationEnd;
		MecanimControl.OnAnimationBegin -= this.OnAnimationBegin;
		MecanimControl.OnAnimationLoop -= this.OnAnimationLoop;
	}
	
	/// <summary>
	/// Refreshes the whole screen for slot index. The parameter shadows the index field, so callers
	/// set the field themselves, either before or after the call. The gift slot shows only the
	/// offer panel; any other slot swaps in the model and pet, fills the labels, lives, skill text
	/// and button state, and sets charTemp.
	/// </summary>
	public void UpdateCharacterInfo(int index)
	{
		// The gift button and the gift frame list are shown only while some character is missing;
		// the alternate frame list serves the case where all are owned.
		if (HaveAllChar ()) {
			characterSelcetUI.charGiftBtn.SetActive(false);
			characterSelcetUI.KuangList.SetActive(false);
			characterSelcetUI.KuangListAll.SetActive(true);
		} else {
			characterSelcetUI.charGiftBtn.SetActive (true);
			characterSelcetUI.KuangList.SetActive (true);
			characterSelcetUI.KuangListAll.SetActive (false);
		}
		//显示新人物礼包
		if(index == CharacterModule.Instance.GetCharacterConfig().GetCharactersListLength() - 1)
		{
			// The gift model is created once and kept until it is destroyed elsewhere; its
			// position and facing are fixed local values under the TeamManager transform.
			if(charGift == null)
			{
				charGift = CommonFuns.InstantiateObject(Resources.Load("Characters/" + characterConfig.GetCharacterDataByLevel(Config.CHAR_GIFT,1).logicName) as GameObject,Formation);
				charGift.transform.localPosition = new Vector3(-2,0,-7);
				charGift.transform.localEulerAngles = new Vector3(0,-90,0);
			}
			// The gift slot hides the stats and the play buttons, shows only the get button, and
			// highlights only the rightKuang frame.
			characterSelcetUI.life.SetActive(false);
			characterSelcetUI.infoPanel1.SetActive(false);
			characterSelcetUI.infoPanel2.SetActive(true);
			characterSelcetUI.UpgradeInfo.gameObject.SetActive(false);
			characterSelcetUI.getBtn.SetActive(true);

			characterSelcetUI.upgradeBtn.SetActive(false);
			characterSelcetUI.petButton.SetActive(false);
			characterSelcetUI.enterGameBtn.SetActive(false);

			characterSelcetUI.leftTwoKuang.gameObject.SetActive(false);
			characterSelcetUI.leftKuang.gameObject.SetActive(false);
			characterSelcetUI.middleKuang.gameObject.SetActive(false);
			characterSelcetUI.rightKuang.gameObject.SetActive(true);
			characterSelcetUI.rightTwoKuang.gameObject.SetActive(false);
			characterSelcetUI.rightThreeKuang.gameObject.SetActive(false);
			characterSelcetUI.rightFourKuang.gameObject.SetActive(false);
		}
		else
		{
			characterSelcetUI.life.SetActive(true);
			characterSelcetUI.infoPanel1.SetActive(true);
			characterSelcetUI.infoPanel2.SetActive(false);
			characterSelcetUI.UpgradeInfo.gameObject.SetActive(true);
			characterSelcetUI.getBtn.SetActive(false);
			
			characterSelcetUI.upgradeBtn.SetActive(true);
			characterSelcetUI.petButton.SetActive(true);
			characterSelcetUI.enterGameBtn.SetActive(true);

			// Swaps the team model for the slot's character, unless the screen was just reached
			// from the menu or from the pet screen.
			if (!isMenuToChar && !isPetToChar) {
				TeamManager.Instance.ChangeTeamCharacter (Formation, tempList.ToArray () [index].id);
			}

			// If the team has lost its character object, falls back to the model named in
			// perCharName from the last switch.
			if(TeamManager.Instance.Character.character != null)
			{
				mecanimControl = (MecanimControl)TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl));
			}
			else
			{
				TeamManager.Instance.Character.character = GameObject.Find(perCharName).gameObject;
				mecanimControl = (MecanimControl)TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl));
			}
			if(null != mecanimControl)
			{
				mecanimControl.Play("Idle_1");
			}

			// A pet that the player owns is shown, re-placed and set to animator state 2 when
			// EquipPet returns true; a pet the player does not own is hidden.
			if (TeamManager.Instance.Pet != null) {
				if (PetModule.Instance.HasPet (TeamManager.Instance.Pet.id)) {
					if (TeamManager.Instance.Pet.character != null && PlayerModule.Instance.EquipPet(TeamManager.Instance.Pet.id)) {
						TeamManager.Instance.Pet.character.gameObject.SetActive (true);
						TeamManager.Instance.ChangeTeamPet (Formation, TeamManager.Instance.Pet.id);
						TeamManager.Instance.Pet.character.transform.localScale = new Vector3 (8, 8, 8);
						TeamManager.Instance.Pet.character.transform.localPosition = GameDataManager.Instance.PetIdlePos;
						TeamManager.Instance.Pet.character.transform.localEulerAngles = new Vector3 (0, -90, 0);
						TeamManager.Instance.Pet.character.GetComponent<Animator> ().SetInteger ("pet_state", 2);
					}
				} else {
					TeamManager.Instance.Pet.character.gameObject.SetActive (false);
				}
			}

			// Takes a new copy of the list so that charTemp reflects the latest levels in
			// tempList.
			chars = tempList.ToArray ();	
			charTemp = chars[index];

			// Picks the name by language code; an unknown code leaves the previous name in the
			// label.
			if (LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
			{		
				characterSelcetUI.characterNameLabel.text = chars [index].physicalName_chij;
			}
			else if (LanguageManager.Instance.GetLanguage().Equals("CHIF"))
			{		
				characterSelcetUI.characterNameLabel.text = chars [index].physicalName_chif;
			}
			else if (LanguageManager.Instance.GetLanguage().Equals("ENG"))
			{		
				characterSelcetUI.characterNameLabel.text = chars [index].physicalName_eng;
			}
			else if (LanguageManager.Instance.GetLanguage().Equals("JAP"))
			{
				characterSelcetUI.characterNameLabel.text = chars [index].physicalName_jap;
			}
			else if (LanguageManager.Instance.GetLanguage().Equals("KOR"))
			{
				characterSelcetUI.characterNameLabel.text = chars [index].physicalName_kor;
			}
			
			characterSelcetUI.characterLevelLabel.text = "Lv." + chars [index].level;

			// The lives at the current level decide how many pips are lit, while the lives at
			// level 5 decide how many pip frames exist.
			int cur_charlife = characterConfig.GetCharacterDataByLevel (chars [index].id, chars[index].level).lives;
			int max_charlife = characterConfig.GetCharacterDataByLevel (chars [index].id, 5).lives;

			//生命值根据配置限制显示的最大值
			switch(max_charlife)
			{
			case 1:
				characterSelcetUI.lifeOne.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeTwo.transform.parent.gameObject.SetActive(false);
				characterSelcetUI.lifeThree.transform.parent.gameObject.SetActive(false);
				characterSelcetUI.lifeFour.transform.parent.gameObject.SetActive(false);
				characterSelcetUI.lifeFive.transform.parent.gameObject.SetActive(false);
				break;
			case 2:
				characterSelcetUI.lifeOne.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeTwo.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeThree.transform.parent.gameObject.SetActive(false);
				characterSelcetUI.lifeFour.transform.parent.gameObject.SetActive(false);
				characterSelcetUI.lifeFive.transform.parent.gameObject.SetActive(false);
				break;
			case 3:
				characterSelcetUI.lifeOne.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeTwo.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeThree.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeFour.transform.parent.gameObject.SetActive(false);
				characterSelcetUI.lifeFive.transform.parent.gameObject.SetActive(false);
				break;
			case 4:
				characterSelcetUI.lifeOne.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeTwo.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeThree.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeFour.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeFive.transform.parent.gameObject.SetActive(false);
				break;
			case 5:
				characterSelcetUI.lifeOne.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeTwo.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeThree.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeFour.transform.parent.gameObject.SetActive(true);
				characterSelcetUI.lifeFive.transform.parent.gameObject.SetActive(true);
				break;
			}

			//相应生命值的节点显示出来
			switch(cur_charlife)
			{
			case 1:
				characterSelcetUI.lifeOne.gameObject.SetActive(true);
				characterSelcetUI.lifeTwo.gameObject.SetActive(false);
				characterSelcetUI.lifeThree.gameObject.SetActive(false);
				characterSelcetUI.lifeFour.gameObject.SetActive(false);
				characterSelcetUI.lifeFive.gameObject.SetActive(false);
				break;
			case 2:
				characterSelcetUI.lifeOne.gameObject.SetActive(true);
				characterSelcetUI.lifeTwo.gameObject.SetActive(true);
				characterSelcetUI.lifeThree.gameObject.SetActive(false);
				characterSelcetUI.lifeFour.gameObject.SetActive(false);
				characterSelcetUI.lifeFive.gameObject.SetActive(false);
				break;
			case 3:
				characterSelcetUI.lifeOne.gameObject.SetActive(true);
				characterSelcetUI.lifeTwo.gameObject.SetActive(true);
				characterSelcetUI.lifeThree.gameObject.SetActive(true);
				characterSelcetUI.lifeFour.gameObject.SetActive(false);
				characterSelcetUI.lifeFive.gameObject.SetActive(false);
				break;
			case 4:
				characterSelcetUI.lifeOne.gameObject.SetActive(true);
				characterSelcetUI.lifeTwo.gameObject.SetActive(true);
				characterSelcetUI.lifeThree.gameObject.SetActive(true);
				characterSelcetUI.lifeFour.gameObject.SetActive(true);
				characterSelcetUI.lifeFive.gameObject.SetActive(false);
				break;
			case 5:
				characterSelcetUI.lifeOne.gameObject.SetActive(true);
				characterSelcetUI.lifeTwo.gameObject.SetActive(true);
				characterSelcetUI.lifeThree.gameObject.SetActive(true);
				characterSelcetUI.lifeFour.gameObject.SetActive(true);
				characterSelcetUI.lifeFive.gameObject.SetActive(true);
				break;
			}
			
			// The bonuses come from the config row for the current level and are shown as +n%.
			characterSelcetUI.characterAdditionOneCountLabel.text = "+" + characterConfig.GetCharacterDataByLevel(chars [index].id, chars [index].level).powerUpAddition + "%";		
			characterSelcetUI.characterAdditionTwoCountLabel.text = "+" + characterConfig.GetCharacterDataByLevel(chars [index].id, chars [index].level).goldAddition + "%";		

			// Shows the levels still to gain; for example, max 5 at level 2 shows 3.
			characterSelcetUI.characterCanUpgradeLevelCountLabel.text = (characterConfig.FindCharacterMaxLevel(chars [index].id) - chars [index].level).ToString();

			// Picks the skill text by skill id; the Fly case and the no-skill case use fixed
			// strings instead of localized keys.
			if(charTemp.skillStat != null)
			{
				if(charTemp.skillStat.id == AttachStat.Identifier.Magnetism)
				{
					characterSelcetUI.characterSkillDesLabel.text = LanguageManager.Instance.XMLGetText("juese014");
				}
				else if(charTemp.skillStat.id == AttachStat.Identifier.Revive)
				{
					characterSelcetUI.characterSkillDesLabel.text = LanguageManager.Instance.XMLGetText("juese017");
				}
				else if(charTemp.skillStat.id == AttachStat.Identifier.Ghost)
				{
					characterSelcetUI.characterSkillDesLabel.text = LanguageManager.Instance.XMLGetText("juese015");
				}
				else if(charTemp.skillStat.id == AttachStat.Identifier.shield)
				{
					characterSelcetUI.characterSkillDesLabel.text = LanguageManager.Instance.XMLGetText("juese016");
				}
				else if(charTemp.skillStat.id == AttachStat.Identifier.Fly)
				{
					characterSelcetUI.characterSkillDesLabel.text = "每2000米跳起飞行5秒";
				}
			}
			else
			{
				characterSelcetUI.characterSkillDesLabel.text = "我叫白小飞，我要活着拯救人类";
			}
			
			//如果没有此人物
			if(!CharacterModule.Instance.FindCharacter(chars [index].id))
			{
				// For an unowned character the button becomes a buy button. The price label
				// appears only when PayKeyFlag is off, and the buy text is then shifted to make
				// room for it.
				characterSelcetUI.upgradeBtnLabel2.color = new UnityEngine.Color(255,255,255);
				characterSelcetUI.upgradeBtnLabel2.effectColor = new UnityEngine.Color(78/255f,104/255f,22/255f);
				if(charTemp.level == characterConfig.FindCharacterMaxLevel (charTemp.id))
				{
					characterSelcetUI.upgradeBtn.GetComponent<BoxCollider>().enabled = true;
				}
				characterSelcetUI.upgradeBtnLabel.gameObject.SetActive(false);
				characterSelcetUI.UpgradeInfo.gameObject.SetActive(false);
				characterSelcetUI.upgradeBtnLabel2.gameObject.SetActive(true);
				characterSelcetUI.upgradeBtnLabel2.text = LanguageManager.Instance.XMLGetText("Item_Buy");
				if(GlobalConst.PayKeyFlag)
				{
					characterSelcetUI.upgradeBtnLabel3.gameObject.SetActive(false);
					characterSelcetUI.upgradeBtnLabel2.transform.localPosition = new Vector3(-2f, 3.2f, 0f);
				}else
				{
					characterSelcetUI.upgradeBtnLabel3.gameObject.SetActive(true);
					characterSelcetUI.upgradeBtnLabel2.transform.localPosition = new Vector3(28f, 3.2f, 0f);
					if(chars[index].id == Config.CHAR_SON)
					{
						characterSelcetUI.upgradeBtnLabel3.text = "¥10";	
					}
					else if(chars[index].id == Config.CHAR_GIRL)
					{
						characterSelcetUI.upgradeBtnLabel3.text = "¥15";
					}
				}

				characterSelcetUI.upgradeBtnIcon.gameObject.SetActive(false);
			}
			else
			{
				// For an owned character at max level, the button is greyed out, gets sprite
				// cm_btn_04 and loses its collider and its scale tween. Below max level it shows
				// the upgrade label and icon.
				characterSelcetUI.upgradeDiamond.SetActive(false);
				characterSelcetUI.upgradeDiamondNum.SetActive(false);
				characterSelcetUI.UpgradeInfo.gameObject.SetActive(true);
				if(charTemp.level == characterConfig.FindCharacterMaxLevel (charTemp.id))
				{
					characterSelcetUI.upgradeBtnLabel.gameObject.SetActive(false);
					characterSelcetUI.upgradeBtnLabel2.gameObject.SetActive(true);
					characterSelcetUI.upgradeBtnLabel3.gameObject.SetActive(false);
					characterSelcetUI.UpgradeInfo.gameObject.SetActive(false);
					characterSelcetUI.upgradeBtnLabel2.text = LanguageManager.Instance.XMLGetText("juese013");
					characterSelcetUI.upgradeBtnLabel2.color = new Color(106/255f,106/255f,106/255f);
					characterSelcetUI.upgradeBtnLabel2.effectColor = new Color(255,255,255);
					characterSelcetUI.upgradeBtn.GetComponent<UISprite>().spriteName = "cm_btn_04";
					characterSelcetUI.upgradeBtn.GetComponent<UIButton>().normalSprite = "cm_btn_04";
					characterSelcetUI.upgradeBtn.GetComponent<BoxCollider>().enabled = false;
					characterSelcetUI.upgradeBtnLabel2.transform.localPosition = new Vector3(0, 0, 0);
					characterSelcetUI.upgradeBtnIcon.gameObject.SetActive(false);
					characterSelcetUI.upgradeBtn.GetComponent<TweenScale>().enabled = false;
				}
				else
				{
					characterSelcetUI.upgradeBtnLabel2.color = new Color(255,255,255);
					characterSelcetUI.upgradeBtnLabel2.effectColor = new Color(78/255f,104/255f,22/255f);
					if(charTemp.level == characterConfig.FindCharacterMaxLevel (charTemp.id))
					{
						characterSelcetUI.upgradeBtn.GetComponent<BoxCollider>().enabled = true;
					}
					characterSelcetUI.upgradeBtnLabel.gameObject.SetActive(true);
					characterSelcetUI.upgradeBtnLabel2.gameObject.SetActive(false);
					characterSelcetUI.upgradeBtnLabel3.gameObject.SetActive(false);
					characterSelcetUI.UpgradeInfo.gameObject.SetActive(true);
					characterSelcetUI.upgradeBtnLabel.text = LanguageManager.Instance.XMLGetText("juese004");
					characterSelcetUI.upgradeBtnIcon.gameObject.SetActive(true);
				}
			}

			// Refreshes the fragment label for charTemp; OnClickAllPowerful below does it again
			// once input is allowed.
			UpdateFragmentNum ();
		
			// Highlights the frame of the shown character in whichever frame list is active. Below
			// max level it restores the normal button sprite, because a max-level character may
			// have left cm_btn_04 set.
			if(charTemp.id == Config.CHAR_BOY)
			{
				if (HaveAllChar ()) {
					characterSelcetUI.leftTwoKuangAll.gameObject.SetActive (true);
					characterSelcetUI.leftKuangAll.gameObject.SetActive (false);
					characterSelcetUI.middleKuangAll.gameObject.SetActive (false);
					characterSelcetUI.rightKuangAll.gameObject.SetActive (false);
					characterSelcetUI.rightTwoKuangAll.gameObject.SetActive (false);
					characterSelcetUI.rightThreeKuangAll.gameObject.SetActive (false);

				} else {
					characterSelcetUI.leftTwoKuang.gameObject.SetActive (true);
					characterSelcetUI.leftKuang.gameObject.SetActive (false);
					characterSelcetUI.middleKuang.gameObject.SetActive (false);
					characterSelcetUI.rightKuang.gameObject.SetActive (false);
					characterSelcetUI.rightTwoKuang.gameObject.SetActive (false);
					characterSelcetUI.rightThreeKuang.gameObject.SetActive (false);
					characterSelcetUI.rightFourKuang.gameObject.SetActive (false);
				}

				if (charTemp.level != characterConfig.FindCharacterMaxLevel (charTemp.id)) {			
					characterSelcetUI.upgradeBtn.GetComponent<UISprite>().spriteName = "cm_btn_01";
					characterSelcetUI.upgradeBtn.GetComponent<UIButton>().normalSprite = "cm_btn_01";
				}				
				characterSelcetUI.upgradeBtnLabel5.gameObject.SetActive(false);
				
				characterSelcetUI.charFragment.gameObject.SetActive(false);
				characterSelcetUI.fragmentLabel.gameObject.SetActive(false);
			}
			else if(charTemp.id == Config.CHAR_SON)
			{			
				if (HaveAllChar ()) {
					characterSelcetUI.leftTwoKuangAll.gameObject.SetActive (false);
					characterSelcetUI.leftKuangAll.gameObject.SetActive (true);
					characterSelcetUI.middleKuangAll.gameObject.SetActive (false);
					characterSelcetUI.rightKuangAll.gameObject.SetActive (false);
					characterSelcetUI.rightTwoKuangAll.gameObject.SetActive (false);
					characterSelcetUI.rightTwoKuangAll.gameObject.SetActive (false);
					characterSelcetUI.rightThreeKuangAll.gameObject.SetActive (false);
					
				} else {
					characterSelcetUI.leftTwoKuang.gameObject.SetActive (false);
					characterSelcetUI.leftKuang.gameObject.SetActive (true);
					characterSelcetUI.middleKuang.gameObject.SetActive (false);
					characterSelcetUI.rightKuang.gameObject.SetActive (false);
					characterSelcetUI.rightTwoKuang.gameObject.SetActive (false);
					characterSelcetUI.rightThreeKuang.gameObject.SetActive (false);
					characterSelcetUI.rightFourKuang.gameObject.SetActive (false);
				}

				if (charTemp.level != characterConfig.FindCharacterMaxLevel (charTemp.id)) {
					characterSelcetUI.upgradeBtn.GetComponent<UISprite>().spriteName = "cm_btn_01";
					characterSelcetUI.upgradeBtn.GetComponent<UIButton>().normalSprite = "cm_btn_01";
				}
				characterSelcetUI.upgradeBtnLabel5.gameObject.SetActive(false);
				characterSelcetUI.charFragment.gameObject.SetActive(false);
				characterSelcetUI.fragmentLabel.gameObject.SetActive(false);
				// Points the fragment icon at this character's fragment entry, although the icon
				// stays hidden here.
				characterSelcetUI.charFragment.GetComponent<UISprite>().spriteName = FragmentModule.GetInstance().fragmentConfig.GetFragment(1103).iconName;
			}
			else if(charTemp.id == Config.CHAR_GIRL)
			{
				if (HaveAllChar ()) {
					characterSelcetUI.leftTwoKuangAll.gameObject.SetActive (false);
					characterSelcetUI.leftKuangAll.gameObject.SetActive (false);
					characterSelcetUI.middleKuangAll.gameObject.SetActive (true);
					characterSelcetUI.rightKuangAll.gameObject.SetActive (false);
					characterSelcetUI.rightTwoKuangAll.gameObject.SetActive (false);
					characterSelcetUI.rightThreeKuangAll.gameObject.SetActive (false);

				} else {
					characterSelcetUI.leftTwoKuang.gameObject.SetActive (false);
					characterSelcetUI.leftKuang.gameObject.SetActive (false);
					characterSelcetUI.middleKuang.gameObject.SetActive (true);
					characterSelcetUI.rightKuang.gameObject.SetActive (false);
					characterSelcetUI.rightTwoKuang.gameObject.SetActive (false);
					characterSelcetUI.rightThreeKuang.gameObject.SetActive (false);
					characterSelcetUI.rightFourKuang.gameObject.SetActive (false);
				}

				if (charTemp.level != characterConfig.FindCharacterMaxLevel (charTemp.id)) {
					characterSelcetUI.upgradeBtn.GetComponent<UISprite>().spriteName = "cm_btn_01";
					characterSelcetUI.upgradeBtn.GetComponent<UIButton>().normalSprite = "cm_btn_01";
				}
				characterSelcetUI.upgradeBtnLabel5.gameObject.SetActive(false);
				characterSelcetUI.charFragment.gameObject.SetActive(false);		
				characterSelcetUI.fragmentLabel.gameObject.SetActive(false);
				characterSelcetUI.charFragment.GetComponent<UISprite>().spriteName = FragmentModule.GetInstance().fragmentConfig.GetFragment(1106).iconName;
			}

			// Calls the handler directly; the call does nothing until bAnimationFinish is set.
			OnClickAllPowerful (characterSelcetUI.allPowerful.gameObject);
		}

		// The scale is applied after MakePixelPerfect, which sizes the sprite to its texture, so
		// the icon ends up at 70% of that size.
		characterSelcetUI.charFragment.GetComponent<UISprite>().MakePixelPerfect ();
		
		characterSelcetUI.charFragment.transform.localScale = new Vector3(0.7f, 0.7f, 1f);

		ct = choiceType.None;

	}

	/// <summary>
	/// Return-to-menu sequence: blocks each button and resets the team character if the gift slot
	/// is shown. One frame later it re-enables the buttons and hands over to the menu, then plays
	/// IdleDown on the next frame and tweens the camera back over 2 seconds.
	/// </summary>
	IEnumerator WaitForClose() {

		UISystem.Instance.topStatusUIMgr.SetClickButton (false);

		characterSelcetUI.upgradeBtn.GetComponent<BoxCollider>().enabled = false;
		characterSelcetUI.charGiftBtn.GetComponent<UIButton>().collider.enabled = false;
		characterSelcetUI.shopBtn.GetComponent<UIButton>().collider.enabled = false;
		characterSelcetUI.petButton.GetComponent<UIButton>().collider.enabled = false;
		characterSelcetUI.enterGameBtn.GetComponent<UIButton>().collider.enabled = false;
		characterSelcetUI.leftBtn.GetComponent<UIButton>().collider.enabled = false;
		characterSelcetUI.rightBtn.GetComponent<UIButton>().collider.enabled = false;
		if(index == CharacterModule.Instance.GetCharacterConfig().GetCharactersListLength() - 1)
		{
			TeamManager.Instance.ResetTeamCharacter();
		}

		yield return new WaitForEndOfFrame();

		// The control is captured in a local before the UI swap, so IdleDown plays on the
		// character present at this point.
		MecanimControl mecanimControl = (MecanimControl)TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl));
		UISystem.Instance.topStatusUIMgr.SetClickButton (true);

		if (charTemp.level != characterConfig.FindCharacterMaxLevel (charTemp.id)) {
			characterSelcetUI.upgradeBtn.GetComponent<BoxCollider>().enabled = true;
		}
		characterSelcetUI.charGiftBtn.GetComponent<UIButton>().collider.enabled = true;
		characterSelcetUI.shopBtn.GetComponent<UIButton>().collider.enabled = true;
		characterSelcetUI.petButton.GetComponent<UIButton>().collider.enabled = true;
		characterSelcetUI.enterGameBtn.GetComponent<UIButton>().collider.enabled = true;
		characterSelcetUI.leftBtn.GetComponent<UIButton>().collider.enabled = true;
		characterSelcetUI.rightBtn.GetComponent<UIButton>().collider.enabled = true;
		// CloseCharacterSelectUI disabled swiping; it is allowed again now that the menu takes
		// over.
		BackgroundChar.bCanSwiep = true;

		UISystem.Instance.DelUI(TopStatusUI.UIName);
		UISystem.Instance.CloseUI(CharacterSelectUI.UIName);
		UISystem.Instance.ShowUI(MenuUI.UIName);
		
		yield return new WaitForEndOfFrame();
		
		mecanimControl.Play("IdleDown");
		
		iTween.MoveTo(camera, GameDataManager.Instance.CameraIdlePos, 2.0f);
		iTween.RotateTo(camera, GameDataManager.Instance.CameraIdleRot, 2.0f);
		
		// Marks the next Open as coming from the menu, so its first display keeps the model.
		isMenuToChar = true;
	}

	/// <summary>
	/// On the gift slot this opens the gift screen instead of starting. On any other slot the
	/// slot's character becomes the player's character, and the game starts if it is owned;
	/// otherwise a purchase prompt appears.
	/// </summary>
	public void OnClickEnterGameButton(GameObject go) {
		if (!bAnimationFinish) {
			return;
		}
		if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish) {
			// Cancels the gift pop-up that an arrow switch may have scheduled; the other handlers
			// do the same before leaving or changing the screen.
			Scheduler.Instance.RemoveTimer(ShowCharGiftUI);
		}
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_start_game, false, 0.0f);
		if(index == CharacterModule.Instance.GetCharacterConfig().GetCharactersListLength() - 1)
		{
			UISystem.Instance.ShowUI("CharGiftUI");
			return;
		}
		
		PlayerModule.Instance.SetCharacter (CharacterModule.Instance.GetCharacterConfig().GetCharsUIValueByIndex(index));
		
		if (CharacterModule.Instance.FindCharacter (charTemp.id)) {
			StartEnterGame();
		} else {
			BuyChar();
		}
	}

	/// <summary>
	/// Mission mode closes this screen for the level select and hides the pet model. Endless mode
	/// hands over to the mode selector and clears the Android back handler. In every mode the shown
	/// character is set as the player's character last.
	/// </summary>
	public void StartEnterGame()
	{
		if (ModeSelector.GetInstance ().Mode == ParkourMode.Mission) {
			
			// 移除角色选择相关的UI
			UISystem.Instance.DelUI (TopStatusUI.UIName);
			UISystem.Instance.CloseUI (CharacterSelectUI.UIName);
			
			UISystem.Instance.ShowUI (SelectLevelUI.UIName);

			if (PetModule.Instance.GetCurrentPet () != null) {
				if (petObj == null) {
					petObj = GameObject.Find ("Boot/TeamManager/" + TeamManager.Instance.Pet.logicName).gameObject;
				}
				petObj.SetActive (false);
			}
			
		} else if (ModeSelector.GetInstance ().Mode == ParkourMode.Endless) {
			ModeSelector.GetInstance ().SelectEndless ();
			DeviceManager.Instance.AndroidBackEvent = null;
		}
		
		// 设置玩家角色
		PlayerModule.Instance.SetCharacter (charTemp.id);
	}

	// 无尽模式开始游戏
	public void EndlessEnterGame()
	{
		// If the endless flow is already under way, switches straight to the game state; otherwise
		// runs EnterGame with the run-out animation. The flag is cleared after use, so the next
		// entry plays the animation again.
		DeviceManager.Instance.TXCEventReport (TXCEventType.Endless);
		if (bEnterEndlessLevel) {
			
			// 移除角色选择相关的UI
			UISystem.Instance.DelUI (CharacterSelectUI.UIName);
			
			Boot.Instance.stateMachine.ChangeState(GameState.StateName);
			GameObject.DestroyObject (GameObject.Find ("main_help"));
			
			bEnterEndlessLevel = false;
			
		} else {
			Boot.Instance.StartCoroutine (this.EnterGame());
		}
	}
	
	public void SetEnterEndlessLevel(bool isLevel)
	{
		bEnterEndlessLevel = isLevel;
	}

	/// <summary>
	/// Run-out sequence: blocks input, removes the screens, turns on the lobby light and help
	/// objects, and plays RunOut on the character and state 3 on the pet. It then waits 4.2 seconds
	/// in total, restores the colliders and changes to the game state.
	/// </summary>
	IEnumerator EnterGame()
	{
		UISystem.Instance.topStatusUIMgr.SetClickButton (false);

		characterSelcetUI.upgradeBtn.GetComponent<BoxCollider>().enabled = false;
		characterSelcetUI.charGiftBtn.GetComponent<UIButton>().collider.enabled = false;
		characterSelcetUI.shopBtn.GetComponent<UIButton>().collider.enabled = false;
		characterSelcetUI.petButton.GetComponent<UIButton>().collider.enabled = false;
		characterSelcetUI.enterGameBtn.GetComponent<UIButton>().collider.enabled = false;
		characterSelcetUI.leftBtn.GetComponent<UIButton>().collider.enabled = false;
		characterSelcetUI.rightBtn.GetComponent<UIButton>().collider.enabled = false;
		BackgroundChar.bCanSwiep = false;
		mecanimControl = (MecanimControl)TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl));
		
		// 移除角色选择相关的UI
		UISystem.Instance.DelUI (TopStatusUI.UIName);
		UISystem.Instance.CloseUI (CharacterSelectUI.UIName);
		
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_help_xh, false, 0.0f);
		
		phoneLight.SetActive (true);
		helpSound.SetActive (true);
		mecanimControl.Play("RunOut");
		if (PetModule.Instance.GetCurrentPet () != null) {
			TeamManager.Instance.Pet.character.GetComponent<Animator> ().SetInteger ("pet_state", 3);
		}
		yield return new WaitForSeconds (2.0f);
		
		yield return new WaitForSeconds (2.2f);
		
		UISystem.Instance.topStatusUIMgr.SetClickButton (true);

		// Restores the colliders the same way as after a switch, with the upgrade button only
		// below max level.
		if (charTemp.level != characterConfig.FindCharacterMaxLevel (charTemp.id)) {
			characterSelcetUI.upgradeBtn.GetComponent<BoxCollider>().enabled = true;
		}
		characterSelcetUI.charGiftBtn.GetComponent<UIButton>().collider.enabled = true;
		characterSelcetUI.shopBtn.GetComponent<UIButton>().collider.enabled = true;
		characterSelcetUI.petButton.GetComponent<UIButton>().collider.enabled = true;
		characterSelcetUI.enterGameBtn.GetComponent<UIButton>().collider.enabled = true;
		characterSelcetUI.leftBtn.GetComponent<UIButton>().collider.enabled = true;
		characterSelcetUI.rightBtn.GetComponent<UIButton>().collider.enabled = true;
		BackgroundChar.bCanSwiep = true;

		// 移除角色选择相关的UI
		UISystem.Instance.DelUI (CharacterSelectUI.UIName);
		Boot.Instance.stateMachine.ChangeState(GameState.StateName);
		// Removes the lobby help object by name once the game state is entered.
		GameObject.DestroyObject (GameObject.Find ("main_help"));
	}
	
	public void EnterEndlessGame()
	{
		// Uses the cached control, so Open or a switch must have set it first.
		mecanimControl.Play("RunOut");
	}

	public GameObject GetEnterBtnObj()
	{
		return characterSelcetUI.enterGameBtn;
	}

	void OnClickCancel(GameObject go)
	{
		UISystem.Instance.CloseUI (MsgBoxUI.UIName);
	}
	
	/// <summary>
	/// Leaves for the prop shop and records SelectLevel in ct.
	/// </summary>
	void OnClickShopButton(GameObject go) {
		if (!bAnimationFinish) {
			return;
		}
		if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish) {
			Scheduler.Instance.RemoveTimer(ShowCharGiftUI);
		}
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);
		ct = choiceType.SelectLevel;
		UISystem.Instance.CloseUI (CharacterSelectUI.UIName);
		UISystem.Instance.ShowUI (PropShopUI.UIName);
	}

	/// <summary>
	/// Left arrow: blocks the other buttons and the top bar, destroys any gift model and runs the
	/// switch coroutine. The arrow itself stays clickable, but isChangeChar makes repeated clicks
	/// do nothing.
	/// </summary>
	public void OnClickLeftButton(GameObject go) {
		if (!bAnimationFinish) {
			return;
		}
		ct = choiceType.Left;
		if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish) {
			Scheduler.Instance.RemoveTimer(ShowCharGiftUI);
		}
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_change_player, false, 0.0f);
		if (!isChangeChar) {
			isChangeChar = true;
			characterSelcetUI.enterGameBtn.GetComponent<UIButton>().collider.enabled = false;
			characterSelcetUI.upgradeBtn.GetComponent<BoxCollider>().enabled = false;
			characterSelcetUI.petButton.GetComponent<UIButton>().collider.enabled = false;
			characterSelcetUI.shopBtn.GetComponent<UIButton>().collider.enabled = false;
			UISystem.Instance.topStatusUIMgr.SetClickButton (false);
			if (charGift != null) {
				GameObject.DestroyObject (charGift);
			}
			Boot.Instance.StartCoroutine (this.OnClickLeftButtonIE ());
		}
	}
	
	/// <summary>
	/// Right arrow; mirrors OnClickLeftButton.
	/// </summary>
	public void OnClickRightButton(GameObject go) {
		if (!bAnimationFinish) {
			return;
		}
		ct = choiceType.Right;
		if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish) {
			Scheduler.Instance.RemoveTimer(ShowCharGiftUI);
		}
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_change_player, false, 0.0f);
		if (!isChangeChar) {
			isChangeChar = true;
			characterSelcetUI.enterGameBtn.GetComponent<UIButton>().collider.enabled = false;
			characterSelcetUI.upgradeBtn.GetComponent<BoxCollider>().enabled = false;
			characterSelcetUI.petButton.GetComponent<UIButton>().collider.enabled = false;
			characterSelcetUI.shopBtn.GetComponent<UIButton>().collider.enabled = false;
			UISystem.Instance.topStatusUIMgr.SetClickButton (false);
			if (charGift != null) {
				GameObject.DestroyObject (charGift);
			}
			Boot.Instance.StartCoroutine (this.OnClickRightButtonIE ());
		}
	}

	/// <summary>
	/// Sends the current model running off, waits 0.3 seconds, steps back one slot with wraparound
	/// and runs the new model in. When the target is the gift slot, no model runs in and the gift
	/// pop-up is scheduled instead.
	/// </summary>
	IEnumerator OnClickLeftButtonIE() {
		if(index != CharacterModule.Instance.GetCharacterConfig().GetCharactersListLength() - 1)
		{
			mecanimControl = (MecanimControl)TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl));
			mecanimControl.Play("Run");
			iTween.RotateTo(TeamManager.Instance.Character.character, Vector3.right, 0.3f);
			iTween.MoveTo(TeamManager.Instance.Character.character, GameDataManager.Instance.CharacterBackPos, 2.5f);
			perCharName = TeamManager.Instance.Character.character.name;
		}
		else
		{
			ct = choiceType.Gift;
		}
		yield return new WaitForSeconds (0.3f);
		// Captured before UpdateCharacterInfo swaps the team model, so the old object can be
		// destroyed at the end.
		needTodelete = TeamManager.Instance.Character.character;
		// Wraps from the first slot to the last; with 4 entries, for example, index 0 becomes 3.
		if(index != 0)
		{
			UpdateCharacterInfo(index -= 1);
		}
		else 
		{
			UpdateCharacterInfo(chars.Length - 1);
			index = chars.Length - 1;
		}
		if(index != CharacterModule.Instance.GetCharacterConfig().GetCharactersListLength() - 1)
		{		
			PlayerModule.Instance.SetCharacter (charTemp.id);
		
			mecanimControl = (MecanimControl)TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl));
			mecanimControl.Play("Run");
			TeamManager.Instance.Character.character.transform.position = GameDataManager.Instance.CharacterBackPos;
			// Faces the model along the run-in path, then after a 0.48 second delay turns it to
			// -90 within 0.2 seconds while the move is still running.
			iTween.RotateTo(TeamManager.Instance.Character.character, new Vector3(0, 180, 0), 0.1f);
			iTween.MoveTo(TeamManager.Instance.Character.character, GameDataManager.Instance.CharacterIdlePos, 1f);
			
			Hashtable ht = new Hashtable();
			ht.Add("rotation",new Vector3(0, -90, 0));
			ht.Add("time",0.2f);
			ht.Add("delay",0.48f);
			iTween.RotateTo(TeamManager.Instance.Character.character, ht);
			
			// The voice line and Idle_1 follow after 0.5 seconds, while the 1 second move is still
			// running.
			yield return new WaitForSeconds (0.5f);
			if (charTemp.id == Config.CHAR_BOY) {
				AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_01, false, 0.0f);
			} else if (charTemp.id == Config.CHAR_SON) {
				AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_02, false, 0.0f);
			} else if (charTemp.id == Config.CHAR_GIRL) {
				AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_03, false, 0.0f);
			}
			mecanimControl.Play("Idle_1");
		}
		else
		{
			// Shows the gift screen 3 seconds after landing on the gift slot, unless a handler
			// removes the timer first.
			if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish && !HaveAllChar()) {
				Scheduler.Instance.AddTimer (3f, false, ShowCharGiftUI);
			}
		}
		// Re-enables what the click disabled, the upgrade button only below max level, and
		// destroys the previous model.
		isChangeChar = false;
		characterSelcetUI.enterGameBtn.GetComponent<UIButton>().collider.enabled = true;
		UISystem.Instance.topStatusUIMgr.SetClickButton (true);
		if (charTemp.level != characterConfig.FindCharacterMaxLevel (charTemp.id)) {
			characterSelcetUI.upgradeBtn.GetComponent<BoxCollider>().enabled = true;
		}
		characterSelcetUI.petButton.GetComponent<UIButton>().collider.enabled = true;
		characterSelcetUI.shopBtn.GetComponent<UIButton>().collider.enabled = true;
		GameObject.DestroyObject(needTodelete);
	}

	/// <summary>
	/// Right-hand counterpart of OnClickLeftButtonIE: it steps forward one slot and wraps from the
	/// last slot to 0; for example, index 3 of 4 becomes 0.
	/// </summary>
	IEnumerator OnClickRightButtonIE() {
		if(index != CharacterModule.Instance.GetCharacterConfig().GetCharactersListLength() - 1)
		{
			mecanimControl = (MecanimControl)TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl));
			mecanimControl.Play("Run");
			iTween.RotateTo(TeamManager.Instance.Character.character, Vector3.right, 0.3f);
			iTween.MoveTo(TeamManager.Instance.Character.character, GameDataManager.Instance.CharacterBackPos, 2.5f);
			perCharName = TeamManager.Instance.Character.character.name;
		}
		else
		{
			ct = choiceType.Gift;
		}
		yield return new WaitForSeconds (0.3f);
		needTodelete = TeamManager.Instance.Character.character;
		if(index != chars.Length - 1)
		{
			UpdateCharacterInfo(index += 1);
		}
		else 
		{
			UpdateCharacterInfo(0);
			index = 0;
		}
		if(index != CharacterModule.Instance.GetCharacterConfig().GetCharactersListLength() - 1)
		{		
			PlayerModule.Instance.SetCharacter (charTemp.id);
			mecanimControl = (MecanimControl)TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl));
			mecanimControl.Play("Run");
			TeamManager.Instance.Character.character.transform.position = GameDataManager.Instance.CharacterBackPos;
			iTween.RotateTo(TeamManager.Instance.Character.character, new Vector3(0, 180, 0), 0.1f);
			iTween.MoveTo(TeamManager.Instance.Character.character, GameDataManager.Instance.CharacterIdlePos, 1f);
			
			Hashtable ht = new Hashtable();
			ht.Add("rotation",new Vector3(0, -90, 0));
			ht.Add("time",0.2f);
			ht.Add("delay",0.48f);
			iTween.RotateTo(TeamManager.Instance.Character.character, ht);
			
			yield return new WaitForSeconds (0.5f);
			if (charTemp.id == Config.CHAR_BOY) {
				AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_01, false, 0.0f);
			} else if (charTemp.id == Config.CHAR_SON) {
				AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_02, false, 0.0f);
			} else if (charTemp.id == Config.CHAR_GIRL) {
				AudioManager.Instance.PlaySound (AudioManager.AudioName.se_player_03, false, 0.0f);
			}
			mecanimControl.Play("Idle_1");
		}
		else
		{
			if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish && !HaveAllChar()) {
				Scheduler.Instance.AddTimer (3f, false, ShowCharGiftUI);
			}
		}
		isChangeChar = false;
		characterSelcetUI.enterGameBtn.GetComponent<UIButton>().collider.enabled = true;
		UISystem.Instance.topStatusUIMgr.SetClickButton (true);
		if (charTemp.level != characterConfig.FindCharacterMaxLevel (charTemp.id)) {
			characterSelcetUI.upgradeBtn.GetComponent<BoxCollider>().enabled = true;
		}
		characterSelcetUI.petButton.GetComponent<UIButton>().collider.enabled = true;
		characterSelcetUI.shopBtn.GetComponent<UIButton>().collider.enabled = true;
		if(needTodelete != null)
		{
			GameObject.DestroyObject(needTodelete);
		}
	}

	void OnClickEnterEndless(GameObject go)
	{
		if (!bAnimationFinish) {
			return;
		}
		if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish) {
			Scheduler.Instance.RemoveTimer(ShowCharGiftUI);
		}
		ModeSelector.GetInstance ().SelectEndless ();
	}
	
	/// <summary>
	/// For an owned character this opens the upgrade screen with the current data and list. For an
	/// unowned one it tries to unlock the character with fragments. The cost is the upgrade amount
	/// at the current level, paid in the fragment type named by the level-1 row's currency. With
	/// too few fragments it falls back to the purchase prompt.
	/// </summary>
	void OnClickUpgradeButton(GameObject go) {
		if (!bAnimationFinish) {
			return;
		}
		if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish) {
			Scheduler.Instance.RemoveTimer(ShowCharGiftUI);
		}
		AudioManager.Instance.PlaySound (AudioManager.AudioName.se_button, false, 0.0f);
		if (!CharacterModule.Instance.FindCharacter (chars [index].id)) {
			int remainFragmentNum = characterConfig.GetCharacterDataByLevel(charTemp.id,charTemp.level).upgradeExpense.amount;
			int currFragmentNum = FragmentModule.GetInstance().GetFragmentData(Convert.ToInt32(characterConfig.GetCharacterDataByLevel(charTemp.id,1).upgradeExpense.currency)).currentNum;
			if(currFragmentNum < remainFragmentNum)
			{
				BuyChar();
				UISystem.Instance.characterUpgradeUIMgr.SetCharacterData(charTemp, tempList);
				return;
			}
			
			// Unlocks the character and deducts the cost; for example, 45 held and a cost of 30
			// leave 15.
			CharacterModule.Instance.AddItem(chars [index].id, false, 1);
			FragmentModule.GetInstance().SetFragmentNum(Convert.ToInt32(characterConfig.GetCharacterDataByLevel(charTemp.id,1).upgradeExpense.currency),currFragmentNum-remainFragmentNum );
			
			BuySuccessTheChar();
			UISystem.Instance.characterUpgradeUIMgr.SetCharacterData(charTemp, tempList);
			return;
		}
		UISystem.Instance.characterUpgradeUIMgr.SetCharacterData (charTemp, tempList);
		UISystem.Instance.CloseUI(CharacterSelectUI.UIName);
		UISystem.Instance.ShowUI ("CharacterUpgradeUI");
	}
	
	/// <summary>
	/// Buies the char.
	/// </summary>
	void BuyChar()
	{
		// Builds the purchase prompt for the two paid characters, 10 for CHAR_SON and 15 for
		// CHAR_GIRL, filling @@ with the price and XX with the name; any other id shows no prompt.
		int price = 10;
		string msg = string.Empty;
		string charName = string.Empty;
		if(chars [index].id == Config.CHAR_SON)
		{
			price = 10;
			charName = tempList.Find(ob=>ob.id == Config.CHAR_SON).physicalName_chij;
		}
		else if(chars [index].id == Config.CHAR_GIRL)
		{
			price = 15;
			charName = tempList.Find(ob=>ob.id == Config.CHAR_GIRL).physicalName_chij;
		}
		msg = LanguageManager.Instance.XMLGetText("Recharge_Buy_Tip");
		if(chars [index].id == Config.CHAR_SON || chars [index].id == Config.CHAR_GIRL)
		{
			msg = msg.Replace("@@", price.ToString());
			msg = msg.Replace("XX", charName);
			gFunction.BuyItem(msg, MsgBoxUIMgr.CallType.BuyChar, chars [index].id, price);
		}
	}

	/// <summary>
	/// After a purchase, refreshes the currency and the achievements. If the good-gift screen was
	/// opened in game or from the level select, it closes that screen. Otherwise it rebuilds the
	/// list if all characters are now owned, refreshes the slot and plays the level-up effect.
	/// </summary>
	public void BuySuccessTheChar()
	{
		UISystem.Instance.topStatusUIMgr.UpdateCurrency ();
		AchievementModlue.GetInstance ().IncrementAchievementCount (AchievementType.player_characters, 1);
		// 如果是需求中特殊判定成就的角色，加成另外的成就
		if (charTemp.id == Config.CHAR_SON) {
			AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_sunxiaohou, 1);
		}
		if (charTemp.id == Config.CHAR_GIRL) {
			AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_kaiweinai, 1);
		}
		if (UISystem.Instance.goodGiftPlayerUIMgr.enterType == GoodGiftPlayerUIMgr.EnterPlayerGiftType.InGame || 
		    UISystem.Instance.goodGiftPlayerUIMgr.enterType == GoodGiftPlayerUIMgr.EnterPlayerGiftType.SelectLevel) {
			UISystem.Instance.goodGiftPlayerUIMgr.OnClickExitBtn (null);
		} else{
			if (HaveAllChar ()) {
				GetCharGiftSuccess ();
			}
			
			ct = choiceType.Buy;
			UpdateCharacterInfo (index);
			
			CommonFuns.CreateObject ("EffectObjects/Eff_levelup", GameObject.Find ("Boot/TeamManager").transform, new Vector3 (-3, 0, -7));
		}
	}

	/// <summary>
	/// Shows the tip for half a second, then the gift screen when payments are on and the endless
	/// tutorial is done.
	/// </summary>
	IEnumerator TipShow()
	{
		characterSelcetUI.tip.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		characterSelcetUI.tip.gameObject.SetActive (false);
		if(GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish)
		{
			UISystem.Instance.ShowUI("CharGiftUI");
		}
	}
 
	/// <summary>
	/// True only for Gold or Diamond with a balance of at least num; any other currency type gives
	/// false.
	/// </summary>
	bool IsCurrencyEnough(CurrencyType type, int num) {
		bool isEnough = false;
		switch (type) {
		case CurrencyType.Gold:
			if (PlayerModule.Instance.GetGold() >= num) {
				isEnough = true;
			}
			break;
		case CurrencyType.Diamond:
			if (PlayerModule.Instance.GetDiamond() >= num) {
				isEnough = true;
			}
			break;
		}
		return isEnough;
	}
	
	/// <summary>
	/// Deducts only when the balance covers num; otherwise nothing changes and nothing reports the
	/// failure.
	/// </summary>
	void ReduceCurrency(CurrencyType type, int num) {
		switch (type) {
		case CurrencyType.Gold:
			if (PlayerModule.Instance.GetGold() >= num) {
				PlayerModule.Instance.HandleGold(-num, true);
			}
			break;
		case CurrencyType.Diamond:
			if (PlayerModule.Instance.GetDiamond() >= num) {
				PlayerModule.Instance.HandleDiamond(-num, true);
			}
			break;
		}
	}
	
	/// <summary>
	/// Null until UpdateCharacterInfo has shown a non-gift slot.
	/// </summary>
	public CharacterData GetCurCharacterData() {
		if(charTemp != null) {
			return charTemp;
		}
		return null;
	}
	
	/// <summary>
	/// Refreshes the fragment label once the opening tween is done; UpdateCharacterInfo calls it
	/// after each refresh.
	/// </summary>
	public void OnClickAllPowerful(GameObject go)
	{		
		if (!bAnimationFinish) {
			return;
		}
		
		UpdateFragmentNum ();
	}

	/// <summary>
	/// Compares the held fragments with the cost at the current level. Above the cost it shows
	/// held/cost; below it, it shows held/cost and sets the all-powerful label to 0; at the cost it
	/// shows cost/cost. For example, 12 held and a cost of 20 give 12/20 and 0.
	/// </summary>
	public void UpdateFragementNum()
	{
		int remainFragmentNum = characterConfig.GetCharacterDataByLevel(charTemp.id,charTemp.level).upgradeExpense.amount;
		int currFragmentNum = FragmentModule.GetInstance().GetFragmentData(Convert.ToInt32(characterConfig.GetCharacterDataByLevel(charTemp.id,1).upgradeExpense.currency)).currentNum;
		string currNum = string.Empty;
		if (currFragmentNum > remainFragmentNum) {
			currNum = currFragmentNum+"/"+remainFragmentNum;
			characterSelcetUI.fragmentLabel.text = currNum.ToString();
		} else {
			if (currFragmentNum < remainFragmentNum) {
				currNum = currFragmentNum+"/"+remainFragmentNum;
				characterSelcetUI.allPowerfulLabel.text = "0";
			}else{
				currNum = remainFragmentNum+"/"+remainFragmentNum;
			}
			characterSelcetUI.fragmentLabel.text = currNum;
		}
	}
	
	/// <summary>
	/// Shows the held fragments over the next upgrade cost, or over the current level's amount once
	/// at max level. For example, 7 held, level 2 of 5 and a level-3 amount of 20 give 7/20.
	/// Characters other than the three known ids show -1 as held.
	/// </summary>
	public void UpdateFragmentNum()
	{
		if(isUseAllpowerful)
		{			
			UpdateFragementNum();
		}else 
		{
			int fragmentNum = -1;
			switch (charTemp.id) {
			case Config.CHAR_BOY:
				fragmentNum = FragmentModule.GetInstance().GetFragmentData(1100).currentNum;
				break;
			case Config.CHAR_SON:
				fragmentNum = FragmentModule.GetInstance().GetFragmentData(1103).currentNum;
				break;
			case Config.CHAR_GIRL:
				fragmentNum = FragmentModule.GetInstance().GetFragmentData(1106).currentNum;
				break;
			default:
				break;
			}
			
			if (charTemp.level >= characterConfig.FindCharacterMaxLevel(charTemp.id)) {
				characterSelcetUI.fragmentLabel.text = fragmentNum + "/"
					+ characterConfig.GetCharacterDataByLevel (charTemp.id, charTemp.level).upgradeExpense.amount;						
			} else {
				characterSelcetUI.fragmentLabel.text = fragmentNum + "/"
					+ characterConfig.GetCharacterDataByLevel (charTemp.id, charTemp.level+1).upgradeExpense.amount;
			}
		}
	}

	/// <summary>
	/// Sets isPetToChar so the first refresh on return keeps the model, then shows the pet screen
	/// before closing this one.
	/// </summary>
	void OnClickPetButton(GameObject go) {
		if (!bAnimationFinish) {
			return;
		}
		AudioManager.Instance.PlaySound (AudioManager.AudioName.se_button, false, 0.0f);
		if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish) {
			Scheduler.Instance.RemoveTimer(ShowCharGiftUI);
		}
		isPetToChar = true;
		UISystem.Instance.ShowUI ("PetUI");
		UISystem.Instance.CloseUI(CharacterSelectUI.UIName);
	}

	/// <summary>
	/// Opens the gift screen marked as entered from character selection; OnClickGetButton below
	/// does the same for the get button on the gift slot.
	/// </summary>
	void OnClickCharGiftButton (GameObject go)
	{
		if (!bAnimationFinish) {
			return;
		}
		AudioManager.Instance.PlaySound (AudioManager.AudioName.se_button, false, 0.0f);
		if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish) {
			Scheduler.Instance.RemoveTimer(ShowCharGiftUI);
		}
		UISystem.Instance.charGiftUIMgr.enterType = CharGiftUIMgr.EnterCharGiftType.CharacterSelect;
		UISystem.Instance.ShowUI ("CharGiftUI");
	}

	public void OnClickGetButton (GameObject go)
	{
		if (!bAnimationFinish) {
			return;
		}
		AudioManager.Instance.PlaySound (AudioManager.AudioName.se_button, false, 0.0f);
		if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish) {
			Scheduler.Instance.RemoveTimer(ShowCharGiftUI);
		}
		UISystem.Instance.charGiftUIMgr.enterType = CharGiftUIMgr.EnterCharGiftType.CharacterSelect;
		UISystem.Instance.ShowUI ("CharGiftUI");
	}

	/// <summary>
	/// Rebuilds tempList without the gift entry and with the owned levels. If the gift slot was
	/// shown, it moves to slot 0; otherwise it refreshes the current slot. Then it destroys the
	/// gift model.
	/// </summary>
	public void GetCharGiftSuccess()
	{
		tempList.Clear();
		foreach (KeyValuePair<int, Dictionary<int, CharacterData>> temp in characterConfig.GetCharacterConfigDict()) {
			if (!tempList.Contains (temp.Value [1])) {
				if(temp.Value[1].id == Config.CHAR_GIFT)
				{
					continue;
				}
				tempList.Add (temp.Value [1]);
			}
			for(int i = 0; i < tempList.Count; i ++)
			{
				foreach(Character character in CharacterModule.Instance.GetCharacters())
				{
					if(tempList[i].id == character.id)
					{
						tempList[i].level = character.level;
						break;
					}
				}
			}
		}
		chars = tempList.ToArray ();
		if(index == CharacterModule.Instance.GetCharacterConfig().GetCharactersListLength() - 1)
		{
			ct = choiceType.BuyCharGiftAtPos;
			UpdateCharacterInfo (0);
			index = 0;
		}
		else
		{
			ct = choiceType.Buy;
			UpdateCharacterInfo(index);
		}
		if(charGift != null)
		{
			GameObject.DestroyObject(charGift);
		}
	}

	/// <summary>
	/// Fills the fixed localized labels; with bDeclare_Key the get label takes the declare template
	/// with @@ replaced by 20, and the tip object is hidden.
	/// </summary>
	private void SetConstLabelText()
	{
		characterSelcetUI.enterGameBtnLabel.text = language.XMLGetText ("juese008");
		characterSelcetUI.petBtnLabel.text = language.XMLGetText ("juese007");
		characterSelcetUI.charGiftBtnLabel.text = language.XMLGetText ("juese005");
		if (GlobalConst.bDeclare_Key) {
			characterSelcetUI.getBtnLabel.text = language.XMLGetText ("Buy_Declare").Replace ("@@", "20");
			characterSelcetUI.getBtnTipsObj.gameObject.SetActive(false);
		} else {
			characterSelcetUI.getBtnLabel.text = "立刻拥有";
		}
		characterSelcetUI.charGiftNameLabel.text = language.XMLGetText ("juese024");
		characterSelcetUI.charGiftDescLabel.text = language.XMLGetText ("juese025");
	}

	/// <summary>
	/// Spreads the position reset and the tween start over the two frames after Open returns.
	/// </summary>
	IEnumerator CharacterSelectAnim()
	{
		yield return new WaitForEndOfFrame ();
		
		ResetSpritesPos ();
		
		yield return new WaitForEndOfFrame ();
		
		OpenAnimCharacterSelect (0.6f);
	}

	/// <summary>
	/// Sets the start positions for the opening tweens, off to the sides or above the final spots;
	/// for example, the info panel starts at y 430 and settles at 300, and the arrows start at ±400
	/// and settle at ±230.
	/// </summary>
	void ResetSpritesPos()
	{
		//角色信息框
		characterSelcetUI.infoPanel1.transform.localPosition = new Vector3 (170, 430, 0);
		//左右切换按钮
		characterSelcetUI.leftBtn.transform.localPosition = new Vector3 (-400, -15, 0);
		characterSelcetUI.rightBtn.transform.localPosition = new Vector3 (400, -15, 0);
		//派遣和商店
		characterSelcetUI.charGiftBtn.transform.localPosition = new Vector3 (400, 180, 0);
		characterSelcetUI.shopBtn.transform.localPosition = new Vector3 (-400, 180, 0);
		//宠物
		characterSelcetUI.petButton.transform.localPosition = new Vector3 (-165, -160, 0);
		characterSelcetUI.enterGameBtn.transform.localPosition = new Vector3 (140, -160, 0);
	}

	/// <summary>
	/// Bounces the top bar and each widget into place over time seconds. Only the top bar's finish
	/// is handled here: it opens the next tutorial step and sets bAnimationFinish, which unlocks
	/// the click handlers.
	/// </summary>
	void OpenAnimCharacterSelect(float time)
	{
		TweenPosition TP0 = TweenPosition.Begin (UISystem.Instance.topStatusUIMgr.GetMainObject(), time, new Vector3(0, 0, 0));
		TP0.method = UITweener.Method.BounceIn;
		//角色信息框
		TweenPosition TP1 = TweenPosition.Begin (characterSelcetUI.infoPanel1, time, new Vector3(170, 300, 0));
		TP1.method = UITweener.Method.BounceIn;
		//左右切换按钮
		TweenPosition TP2 = TweenPosition.Begin (characterSelcetUI.leftBtn, time, new Vector3(-230, -15, 0));
		TP2.method = UITweener.Method.BounceIn;
		TweenPosition TP3 = TweenPosition.Begin (characterSelcetUI.rightBtn, time, new Vector3(230, -15, 0));
		TP3.method = UITweener.Method.BounceIn;
		//派遣和商店
		TweenPosition TP4 = TweenPosition.Begin (characterSelcetUI.charGiftBtn, time, new Vector3(234, 171, 0));
		TP4.method = UITweener.Method.BounceIn;
		TweenPosition TP5 = TweenPosition.Begin (characterSelcetUI.shopBtn, time, new Vector3(-205, 180, 0));
		TP5.method = UITweener.Method.BounceIn;
		//宠物
		TweenPosition TP6 = TweenPosition.Begin(characterSelcetUI.petButton, time, new Vector3(-165, 5, 0));
		TP6.method = UITweener.Method.BounceIn;
		TweenPosition TP7 = TweenPosition.Begin(characterSelcetUI.enterGameBtn, time, new Vector3(140, 5, 0));	
		TP7.method = UITweener.Method.BounceIn;
		TP7.callWhenFinished = "StopAnim";
		// Clears earlier finish handlers first, so repeated Opens leave just this one on the top
		// bar's tween.
		TP0.onFinished.Clear ();
		EventDelegate.Add (TP0.onFinished, delegate() {
			if(TutorialManager.Instance.CheckLastTutorial(15)) 
			{
				TutorialManager.Instance.OpenTutorialMore(16);
			}
			else if(TutorialManager.Instance.CheckLastTutorial(17)) 
			{
				TutorialManager.Instance.OpenTutorialMore(18);
			}
			else if(TutorialManager.Instance.NextTutorialState) {
				TutorialManager.Instance.OpenTutorialMore(1);
			}
			bAnimationFinish = true;
		});
	}

	/// <summary>
	/// Recharge shortcut from the top bar; closes this screen before showing the recharge shop.
	/// </summary>
	void ToRechargeShopEvent()
	{
		if (!bAnimationFinish) {
			return;
		}
		if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish) {
			Scheduler.Instance.RemoveTimer(ShowCharGiftUI);
		}
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);
		UISystem.Instance.CloseUI (CharacterSelectUI.UIName);
		UISystem.Instance.ShowUI (RechargeShopUI.UIName);
	}
	
	/// <summary>
	/// Close callback of the top bar: resets the mode to None, destroys the gift model, disables
	/// swiping and runs WaitForClose, which re-enables swiping after the hand-over.
	/// </summary>
	public void CloseCharacterSelectUI()
	{
		if (!bAnimationFinish) {
			return;
		}
		if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish) {
			Scheduler.Instance.RemoveTimer(ShowCharGiftUI);
		}
		ModeSelector.GetInstance().Mode = ParkourMode.None;
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);
		if (charGift != null) {
			GameObject.DestroyObject (charGift);
		}
		BackgroundChar.bCanSwiep = false;
		Boot.Instance.StartCoroutine (this.WaitForClose());
	}

	/// <summary>
	/// Kinds of choice stored in ct.
	/// </summary>
	public enum choiceType
	{
		None = 0,
		Left = 1,
		Right = 2,
		Buy = 3,
		SelectLevel = 4,
		BuyCharGiftAtPos = 5,
		Gift = 6,
		BuyCancel = 7,
	}
}
