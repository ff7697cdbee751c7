/*
 * Runs the player's timed power-ups from pickup to expiry, keeping three arrays indexed by the
 * PowerUps value: an active flag, a start time and a total duration. collectedPowerup raises
 * events and plays pickup effects, then ActivatePowerUp stamps the start time, sends the duration
 * to the UI and runs the per-kind activation. FixedUpdate runs per-kind updates and calls
 * DeactivatePowerup once elapsed time passes the duration, while pausing shifts start times so
 * stopped time is not counted. Public static flags share the current state with other scripts, and
 * LaunchGame clears them. Durations are built once in Start from item config, character and pet
 * skills, VIP and month-card bonuses.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections;

public class PowerupsMainControllerCS : MonoBehaviour
{
	
	// Vars
	
	public static bool IsMagnetism = false;
	
	// This variable lets us know if we are currently using the ghost (flying invisible gnome) power up 
	public static bool IsGhost = false;
	//战斗机状态
	public static bool IsAircraft = false;
	
	//邦拜尔史
	public static bool IsSpringBoard = false;
	
	//正常跳避免重复加速
	public static bool IsBumbersoll = false;
	
	//正常跳单次效果
	public static bool BumbersollStateFlag = false;
	
	// This variable controls if the ribbon power up is activated or not
	public static bool IsAcceleratingRibbon = false;
	
	/// <summary>
	/// Flight height: set to 20 when the aircraft starts and back to 0 when it lands.
	/// </summary>
	[HideInInspector] public float fAircraftHeight;
	/// <summary>
	/// Set by SoundAerocraft once the looping flight sound starts; while true, a new aircraft
	/// pickup does not restart the background sound.
	/// </summary>
	[HideInInspector] public bool isPlayAircraftSound = false;
	
	/// <summary>
	/// Pickup radius with no magnet; magnet and aircraft raise the working radius to this plus
	/// 15000, so 15100.
	/// </summary>
	private float fMagnetismDefaultRadius = 100f;
	private float fMangetismRadius;
	
	// Powerups (effects)
	private int iPowerupCount;
	// the number of units of currency collected
	private int iCurrencyUnits;

	// check powerup status(TRUE or FALSE)
	private bool[] bPowerupStatus;
	
	// the time in which the powerup action started
	private float[] fPowerupStartTime;
	
	// the total duration of the powerup power in units of time
	private float[] fPowerupTotalDuration;
	
	private InGameScriptCS 	 hInGameScriptCS;
	private PlayerController hPlayerControllerCS;
	private ControllerScriptCS hControllerScriptCS;
	private CameraControllerCS  hCameraControllerCS;
	private CharacterEffectController hCharEffectCtrl;
	
	/// <summary>
	/// True when the flight is being extended or restarted, as AircraftEndRay does through
	/// SetAircraftAgain. It skips the takeoff sound and the camera change; DeactiveAircraft clears
	/// it.
	/// </summary>
	private bool isAircraftAgain = false;
	
	/// <summary>
	/// Coin sound mode set from outside through SetSaveOlliver; isOnlySaveOlliver makes its special
	/// sound play only once per activation.
	/// </summary>
	private bool isSaveOlliver = false;
	private bool isOnlySaveOlliver = false;
	
	/// <summary>
	/// Cap state that other scripts can clear through SetProtectiveCapActive;
	/// UpdateProtectiveCapState then ends the cap early.
	/// </summary>
	private bool bProtectiveCapActive = false;
	
	/// <summary>
	/// True while the GhostEffect flashing coroutine runs, so it starts once per activation and can
	/// be stopped by name.
	/// </summary>
	private bool isGhostEffect = false;
	
	private bool isCapEffect = false;
	
	/// <summary>
	/// Trail object spawned on the first aircraft activation and destroyed on landing; while it
	/// exists it is reused, not spawned again.
	/// </summary>
	private GameObject aircraft = null;
	
	// INTERNAL
	void Start()
	{
		// Registers this instance so other code can reach it through GameDataManager.
		GameDataManager.Instance.hPowerupsMainControllerCS = this;
		
		iCurrencyUnits = 0;
		fMangetismRadius = fMagnetismDefaultRadius;
		
		hInGameScriptCS = (InGameScriptCS)GetComponent( typeof(InGameScriptCS));
		hControllerScriptCS = (ControllerScriptCS)GetComponent(typeof(ControllerScriptCS));
		hPlayerControllerCS = (PlayerController)GetComponent( typeof(PlayerController));
		hCharEffectCtrl = (CharacterEffectController)GetComponent(typeof(CharacterEffectController));
		// Looks the camera up by object name; if no object is called "Main Camera", this line
		// throws.
		hCameraControllerCS = GameObject.Find("Main Camera").gameObject.GetComponent<CameraControllerCS>();
		
		// Init Powerups Stuff
		SetPowerUpStatus();	
	}
	
	void SetPowerUpStatus()
	{
		// Arrays are sized by the number of enum values, and each index i is cast back to
		// PowerUps, so this relies on the enum values running 0 to count-1.
		iPowerupCount = Enum.GetValues(typeof(PowerUps)).Length;
		bPowerupStatus = new bool[iPowerupCount];
		fPowerupStartTime = new float[iPowerupCount];
		fPowerupTotalDuration = new float[iPowerupCount];
		
		//道具需额外处理加成
		CharacterData character = hPlayerControllerCS.GetCharacterData();
		// petSkill may be null; the duration setters check it before reading pet.AddSkillID.
		PetData pet = PetModule.Instance.GetCurrentPetData();
		PetAddSkillData petSkill = PetModule.Instance.GetPetSkill(pet);
		
		for (int i = 0; i < iPowerupCount; ++i)
		{
			bPowerupStatus[i] = false;
						
			PowerUps powerup = (PowerUps)i;
			switch (powerup)
			{
				case PowerUps.Magnetism:
					SetMagnetDuration(character, pet, petSkill);
					break;
				case PowerUps.Ghost:
					SetGhostDuration(character, pet, petSkill);
					break;
				case PowerUps.Currency:
					SetCurrencyDuration();
					break;
				case PowerUps.ProtectiveCap:
					SetProtectiveCapDuration(pet, petSkill);
					break;
				case PowerUps.Aircraft:
					SetAircraftDuration();
					break;
				// Kinds with no duration setter get 0 seconds, so they are switched off by the
				// first running FixedUpdate after activation.
				default:
					fPowerupTotalDuration[i] = 0f;
					break;
			}
		}
	}
	
	void FixedUpdate()
	{
		if (!hInGameScriptCS.isGameRun())
		{
			// While the game is not running, each active start time is moved forward by the frame
			// time. For example, 3 seconds of pause moves the start 3 seconds later, which keeps
			// the remaining time the same.
			for(int i = 0; i< iPowerupCount; ++i)
			{
				if(bPowerupStatus[i])
				{
					fPowerupStartTime[i] += Time.deltaTime;
				}
			}
			return;
		}
		
		for(int i = 0; i< iPowerupCount;++i)
		{
			if(bPowerupStatus[i])
			{
				// The per-kind update runs before the expiry check, so ProtectiveCap can end
				// itself there when bProtectiveCapActive was cleared.
				UpdatePowerUp(i);
				
				// Example: duration 10 and start 5 give expiry on the first step after Time.time
				// passes 15.
				if( (Time.time - fPowerupStartTime[i]) > fPowerupTotalDuration[i] )
				{
					DeactivatePowerup((PowerUps)i);
				}
			}
		}
	}
	
	public void LaunchGame()
	{
		// The flags are static, so they keep their values across runs and scene loads. This clears
		// them for a new run; the per-kind arrays are not touched here.
		IsMagnetism = false;
		
		IsAircraft = false;
		
		IsGhost = false;
		
		IsSpringBoard = false;
		
		IsAcceleratingRibbon = false;
		
		IsBumbersoll = false;
		
		BumbersollStateFlag = false;
	}
	
	/// <summary>
	/// 收集道具
	/// </summary>
	/// <param name="index">索引 <see cref="System.Int32"/>道具对应的索引</param>
	/// <param name="forceDurationTime">表演时间 <see cref="System.Single"/>只在特殊情况下配置（如战斗机车后置时设置）</param>
	/// <param name="useProps">是否使用道具 <see cref="System.Boolean"/></param>
	public void collectedPowerup( int index, float forceDurationTime = 0, bool useProps = false )
	{
		PowerUps powerup = (PowerUps)index;
		
		//收集道具事件
		GameEvent.OnEvent("Collect"+powerup.ToString());
		GameEvent.OnEvent("CollectPowerup");
		//播放收集效果
		PlayCollectPowerUpEffect(powerup);
		
		ActivatePowerUp(powerup, forceDurationTime);
	}
	
	private void PlayCollectPowerUpEffect(PowerUps powerup)
	{
		switch (powerup)
		{
			case PowerUps.Crystal:
				hCharEffectCtrl.getCrystalEff.Play();
				break;
			
			case PowerUps.Currency:
				CollectCurrencyEffectLogic();
				break;
			
			case PowerUps.RedPacket:
				hCharEffectCtrl.getHongbaoEff.Play();
				break;
			
			case PowerUps.Magnetism:
			case PowerUps.Ghost:
			case PowerUps.ProtectiveCap:
			case PowerUps.GiftBox:
				hCharEffectCtrl.getPropEff.Play();
				break;

			default:
				break;
		}
	}
	
	/// <summary>
	/// Picks the first idle particle of three per stance, ducking or not, so up to three coin
	/// bursts can overlap. If all three are playing, no new burst starts.
	/// </summary>
	private void CollectCurrencyEffectLogic()
	{
		if(hControllerScriptCS.InDuckState)
		{
			if(hCharEffectCtrl.getCoin1.isPlaying)
			{
				if(hCharEffectCtrl.getCoin1_1.isPlaying)
				{
					if(!hCharEffectCtrl.getCoin1_2.isPlaying)
					{
						hCharEffectCtrl.getCoin1_2.Play();
					}
				}
				else
				{
					hCharEffectCtrl.getCoin1_1.Play();
				}
			}
			else
			{
				hCharEffectCtrl.getCoin1.Play();
			}
		}
		else
		{
			if(hCharEffectCtrl.getCoin2.isPlaying)
			{
				if(hCharEffectCtrl.getCoin2_1.isPlaying)
				{
					if(!hCharEffectCtrl.getCoin2_2.isPlaying)
					{
						hCharEffectCtrl.getCoin2_2.Play();
					}
				}
				else
				{
					hCharEffectCtrl.getCoin2_1.Play();
				}
			}
			else
			{
				hCharEffectCtrl.getCoin2.Play();
			}
		}
		
		// Each currency pickup is counted here; getCurrencyUnits exposes the total.
		iCurrencyUnits++;
		
		if(isSaveOlliver)
		{
			//第一次播放抉择音效
			if(isOnlySaveOlliver == false)
			{
				AudioManager.Instance.PlaySound(AudioManager.AudioName.se_saveoliver,false, 0f);
				isOnlySaveOlliver = true;
			}
			// Each coin in this mode restarts the 0.5 second timer that clears isSaveOlliver, so
			// the mode ends 0.5 seconds after a coin. Coins in that window play no normal currency
			// sound.
			StartCoroutine(SaveOlliver());
		}
		else
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_currency,false, 0f);
		}
	}
	
	private void UpdatePowerUp(int index)
	{
		PowerUps powerup = (PowerUps)index;
		switch (powerup)
		{
			case PowerUps.ProtectiveCap:
				UpdateProtectiveCapState();
				break;
			
			case PowerUps.Ghost:
				UpdateGhostState();
				break;
		}
	}
	
	private void UpdateProtectiveCapState()
	{
		// The cap visual is laid on its side and lowered by 4 while ducking, and reset to upright
		// otherwise.
		GameObject ghostOBJ = hCharEffectCtrl.ghostEffect1;
		if (hControllerScriptCS.InDuckState)
		{
			ghostOBJ.transform.localPosition = new Vector3(0f, -4f, 0f);
			ghostOBJ.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
		}
		else
		{
			ghostOBJ.transform.localPosition = new Vector3(0f, 0f, 0f);
			ghostOBJ.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		
		// Index 5 is the slot SetProtectiveCapDuration fills. At 80% of the duration the flashing
		// starts once; for example, with 10 seconds it starts after 8.
		float usedDuration = Time.time - fPowerupStartTime[5];
		if (!isCapEffect && usedDuration > fPowerupTotalDuration[5]*0.8f)
		{
			// Started by name so ActiveProtectiveCap can stop it with StopCoroutine("CapEffect")
			// on a new pickup.
			StartCoroutine("CapEffect",ghostOBJ);
			
			isCapEffect = true;
		}
		if(!bProtectiveCapActive)
		{
			DeactivatePowerup(PowerUps.ProtectiveCap);	
		}
	}
	
	private void UpdateGhostState()
	{
		// Index 1 is the slot SetGhostDuration fills. The same 80% rule starts the flashing of the
		// character surface.
		float usedDuration = Time.time - fPowerupStartTime[1];
		if (!isGhostEffect && usedDuration > fPowerupTotalDuration[1]*0.8f)
		{
			StartCoroutine("GhostEffect",hPlayerControllerCS.characterSurface);
			
			isGhostEffect = true;
		}
	}
	
	private void ActivatePowerUp(PowerUps powerup, float forceDurationTime)
	{
		int indxPowerup = (int)powerup;
		bPowerupStatus[indxPowerup] = true;
		fPowerupStartTime[indxPowerup] = Time.time;
		
		// The UI gets the duration held at this point. The aircraft path can replace that duration
		// later in ActiveAircraft.
		UISystem.Instance.gameUIMgr.GetPropManager().SetTotalTime(fPowerupTotalDuration[indxPowerup], indxPowerup);
		
		switch(powerup)
		{
			case PowerUps.Crystal:
				ActiveCrystal();
				break;
			
			case PowerUps.LuckyBlessing:	
				ActiveLuckBlessig();
				break;
			
			case PowerUps.RedPacket:
				ActiveRedPacket();
				break;
			
			case PowerUps.GiftBox:
				ActiveGiftBox();
				break;
				
			case PowerUps.Magnetism:
				ActiveMagnetism();
				break;
			
			case PowerUps.Ghost:
				ActiveGhost();
				break;
			
			case PowerUps.Springboard:
				ActiveSpringboard();
				break;
			
			// 节拍器
			case PowerUps.Bumbersoll:
				ActiveBumbersoll();
				break;
			
			case PowerUps.AcceleratingRibbon:
				ActiveAccelerateRibbon();
				break;
			
			case PowerUps.ProtectiveCap:
				ActiveProtectiveCap();
				break;
			
			case PowerUps.Aircraft:
				ActiveAircraft(forceDurationTime);
				break;
			
			case PowerUps.Currency:
				break;
		}
	}
	
	public void DeactivatePowerup(PowerUps powerup)
	{
		// The flag is cleared before the per-kind cleanup, so that cleanup already sees this kind
		// as inactive.
		bPowerupStatus[(int)powerup] = false;
		
		switch(powerup)
		{
			case PowerUps.Magnetism:
				DeactiveMagnetism();
				break;
			
			case PowerUps.Ghost:
				DeactiveGhost();
				break;
			
			case PowerUps.AcceleratingRibbon:
				DeactiveAccelerateRibbon();
				break;
			
			case PowerUps.ProtectiveCap:
				DeactiveProtectiveCap();
				break;
			
			case PowerUps.Aircraft:
				DeactiveAircraft();
				break;
		}
	}
	
	private void ActiveProtectiveCap()
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_props_collection,false, 0f);
		//角色语音
		if(TeamManager.Instance.CheckCharacter(CharacterID.XiaoFei))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_magnet_bxf,false, 3f);
		}
		else if(TeamManager.Instance.CheckCharacter(CharacterID.XiaoHou))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_magnet_sxh,false, 3f);
		}
		else if(TeamManager.Instance.CheckCharacter(CharacterID.KaiWeiNai))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_magnet_kwn,false, 3f);
		}
		
		bProtectiveCapActive = true;
		
		// A new pickup stops any flashing still running from the last cap and makes the visual
		// visible again.
		if(isCapEffect)
		{
			StopCoroutine("CapEffect");
			isCapEffect = false;
		}
		hCharEffectCtrl.ghostEffect1.SetActive(true);
	}
	
	private void DeactiveProtectiveCap()
	{
		hCharEffectCtrl.ghostEffect1.SetActive(false);
		bProtectiveCapActive = false;
	}
	
	private void ActiveAircraft(float forceDurationTime)
	{
		//background aircraft sound
		if(!isAircraftAgain && !isPlayAircraftSound)
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_aerocraft_bg,false, 0f);
			StartCoroutine(SoundAerocraft());
		}
		
		//加载获得战斗机隐身效果
		if(aircraft == null)
		{
			// Loads the trail prefab from Resources and attaches it to the player when it has a
			// SpeedFooter component.
			aircraft = Instantiate(Resources.Load("Other/SpeedFooter")) as GameObject;
			SpeedFooter speedFooter = aircraft.GetComponent<SpeedFooter>();
			
			if(speedFooter)
			{
				speedFooter.SetAttachPoint(hPlayerControllerCS);
			}
		}
		
		//角色语音
		if(TeamManager.Instance.CheckCharacter(CharacterID.XiaoFei))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_aircraft_bxf,false, 0f);
		}
		else if(TeamManager.Instance.CheckCharacter(CharacterID.XiaoHou))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_aircraft_sxh,false, 0f);
		}
		else if(TeamManager.Instance.CheckCharacter(CharacterID.KaiWeiNai))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_aircraft_kwn,false, 0f);
		}
		
		IsAircraft = true;
		fAircraftHeight = 20f;
		
		// Flying also sets IsGhost; the flag stays set after landing until WaitForAircarftGhost or
		// TransitionAircraft clears it.
		IsGhost = true;
		
		if(!isAircraftAgain)
		{
			hCameraControllerCS.isCameraBeginChange = true;
		}
		
		//停止隐身道具
		if(isGhostEffect)
		{
			StopCoroutine("GhostEffect");
			hPlayerControllerCS.characterSurface.gameObject.renderer.enabled = true;
			
			isGhostEffect = false;
		}
		// A nonzero forced time replaces the duration, for example 1 second from AircraftEndRay.
		// Otherwise the duration is rebuilt from config and bonuses, which sets the base first, so
		// the bonuses do not stack.
		if (forceDurationTime != 0)
		{
			fPowerupTotalDuration[(int)PowerUps.Aircraft] = forceDurationTime;
		}
		else
		{
			SetAircraftDuration();
		}

		hCharEffectCtrl.getAcceleratingRibbon1.gameObject.SetActive(true);
		IsMagnetism = true;
		fMangetismRadius = fMagnetismDefaultRadius + 15000f;
				
		//播放战机安全飞行动作
		hControllerScriptCS.HandleFlyStart();
		
		// Backup clear of the flight flags 5 seconds after the planned end; for example, with an 8
		// second flight it runs after 13 seconds.
		Invoke("TransitionAircraft", fPowerupTotalDuration[(int)PowerUps.Aircraft] + 5.0f);
	}
	
	/// <summary>
	/// 飞机结束位置判断
	/// </summary>
	private void DeactiveAircraft()
	{
		// If the ground probe finds a landing target, it moves the player and starts a 1 second
		// flight again, so the landing below is skipped for now.
		if(AircraftEndRay())
		{
			return;
		}
		
		AudioManager.Instance.StopSound(AudioManager.AudioName.se_aircraft);
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_aircraft_end,false, 0f);
					
		hCharEffectCtrl.getAcceleratingRibbon1.gameObject.SetActive(false);
		
		// Magnetism set by the flight is only removed when the magnet power-up itself is not
		// active.
		if (!isPowerupActive (PowerUps.Magnetism))
		{
			IsMagnetism = false;
			fMangetismRadius = fMagnetismDefaultRadius;
		}
		
		StartCoroutine(PlayMagentAfterFly());
		
		//销毁战机隐身特效
		if (aircraft != null)
		{
			Destroy(aircraft);
		}
		
		fAircraftHeight = 0f;
		isAircraftAgain = false;
		
		IsAircraft = false;
		isPlayAircraftSound = false;
		
		hCameraControllerCS.isCameraEndChange = true;
		// Keeps IsGhost for 2 seconds after landing unless the Ghost power-up is active.
		StartCoroutine(WaitForAircarftGhost());
		
		if (!isPowerupActive (PowerUps.Ghost))
		{
			hCharEffectCtrl.spinachEffect.SetActive(false);
		}
		
		//战机降落动作
		hControllerScriptCS.HandleFlyEnd();
	}
	
	private void ActiveAccelerateRibbon()
	{
		// Ignored while flying, so flight speed is not changed.
		if (PowerupsMainControllerCS.IsAircraft)
		{
			return;
		}
		
		//初始化飓风效果
		IsAcceleratingRibbon = true;
		
		//背景声音
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_accelerating_ribbon,false, 0.5f);
		
		hCharEffectCtrl.getAcceleratingRibbon1.Play();
		hCharEffectCtrl.getAcceleratingRibbon2.Play();
		// The old speed is saved only when it is not already the boost value, so collecting again
		// during the boost does not replace the saved speed with 350.
		if (hControllerScriptCS.CurrentWalkSpeed != 350)
		{
			hControllerScriptCS.CurrentWalkTempSpeed = hControllerScriptCS.CurrentWalkSpeed;
		}
		hControllerScriptCS.CurrentWalkSpeed = 350f;
	}
	
	private void DeactiveAccelerateRibbon()
	{
		// Speed and IsAcceleratingRibbon are restored 0.5 seconds later by the coroutine.
		StartCoroutine(WaitSomeTimeAfterAccelerating());
	}
	
	private void ActiveBumbersoll()
	{
		if(PowerupsMainControllerCS.IsAircraft == false)
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_hit_bumbersoll, false, 0f);
			
			// Jump force is the default plus 48, and the run speed drops to 100 for the jump.
			hControllerScriptCS.JumpPush = hControllerScriptCS.JumpDefaultPush+48f;
			hControllerScriptCS.JumpStart = true;
			
			// This one-shot flag stays true for 0.5 seconds, until WaitForBumsollFlag clears it.
			BumbersollStateFlag = true;
			
			StartCoroutine(WaitForBumsollFlag());
		
			hControllerScriptCS.InBigJumpState = false;
		
			hControllerScriptCS.JumpAnimationFirstTime = true;
		
			hControllerScriptCS.CurrentWalkSpeed = 100f;
		}
	
		// Set even while flying; within this class only LaunchGame clears it.
		IsBumbersoll = true;
		
		hControllerScriptCS.InJumpState = true;
	}
	
	private void ActiveSpringboard()
	{
		if(PowerupsMainControllerCS.IsAircraft == false)
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_hit_bumbersoll, false, 0f);
			
			hControllerScriptCS.HandleBigJump();
			
			IsSpringBoard = true;
			
			// The character voice line plays 0.1 seconds after the jump.
			StartCoroutine(WaitForSpringboard());
		}
	}
	
	private void ActiveGhost()
	{
		//背景声音
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_eat_spinach_bg,false, 0f);
		//角色语音
		if(TeamManager.Instance.CheckCharacter(CharacterID.XiaoFei))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_magnet_bxf,false, 3f);
		}
		else if(TeamManager.Instance.CheckCharacter(CharacterID.XiaoHou))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_magnet_sxh,false, 3f);
		}
		else if(TeamManager.Instance.CheckCharacter(CharacterID.KaiWeiNai))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_magnet_kwn,false, 3f);
		}
		
		hCharEffectCtrl.spinachEffect.SetActive(true);
		hPlayerControllerCS.ChangeMorph(CharacterMorph.Strengthen);
		hPlayerControllerCS.characterMagnatism.SetActive(PowerupsMainControllerCS.IsMagnetism);
		
		// Five linear tweens at 0, 0.3, 0.6, 0.9 and 1.2 seconds pulse the scale through 12, 11,
		// 13.5 and 12.5 to end at 15. GhostEffect later scales back to 10.
		iTween.ScaleTo(TeamManager.Instance.Character.character.gameObject,iTween.Hash(	"easeType", iTween.EaseType.linear,
		                                                                         		"scale", new Vector3(12f,12f,12f),
		                                                                         		"time", 0.2f));
		
		iTween.ScaleTo(TeamManager.Instance.Character.character.gameObject,iTween.Hash(	"easeType", iTween.EaseType.linear,
		                                                                         		"scale", new Vector3(11f,11f,11f), 
		                                                                         		"time", 0.1f,
		                                                                         		"delay", 0.3f));
		
		iTween.ScaleTo(TeamManager.Instance.Character.character.gameObject,iTween.Hash(	"easeType", iTween.EaseType.linear,
		                                                                         		"scale", new Vector3(13.5f,13.5f,13.5f), 
		                                                                         		"time", 0.2f,
		                                                                         		"delay", 0.6f));
		
		iTween.ScaleTo(TeamManager.Instance.Character.character.gameObject,iTween.Hash(	"easeType", iTween.EaseType.linear,
		                                                                         		"scale", new Vector3(12.5f,12.5f,12.5f), 
		                                                                         		"time", 0.1f,
		                                                                         		"delay", 0.9f));
		
		iTween.ScaleTo(TeamManager.Instance.Character.character.gameObject,iTween.Hash(	"easeType", iTween.EaseType.linear,
		                                                                         		"scale", new Vector3(15f,15f,15f), 
		                                                                         		"time", 0.2f,
		                                                                        		"delay", 1.2f));

		//停止残缺鬼影特效
		if (isGhostEffect)
		{
			StopCoroutine("GhostEffect");
			hPlayerControllerCS.characterSurface.gameObject.renderer.enabled = true;
			
			isGhostEffect = false;
		}
		
		// Set at the end, after the morph and tweens have started.
		IsGhost = true;
	}
	
	private void DeactiveGhost()
	{
		// Flying also grants IsGhost, so the flag is kept while the aircraft is up.
		if(!PowerupsMainControllerCS.IsAircraft)
		{
			IsGhost = false;
		}
		hPlayerControllerCS.ChangeMorph(CharacterMorph.Normal);
				
		if(bPowerupStatus[(int)PowerUps.Magnetism])
		{
			// The strengthen morph leaves the magnet animation, so it is replayed if the magnet is
			// still active.
			hControllerScriptCS.mecanimControl.Play("Char01_magnet");
		}
	}
	
	private void ActiveMagnetism()
	{
		//背景声音
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_eat_magnet_bg,false, 0f);
		//角色语音
		if(TeamManager.Instance.CheckCharacter(CharacterID.XiaoFei))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_magnet_bxf,false, 3f);
		}
		else if(TeamManager.Instance.CheckCharacter(CharacterID.XiaoHou))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_magnet_sxh,false, 3f);
		}
		else if(TeamManager.Instance.CheckCharacter(CharacterID.KaiWeiNai))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_magnet_kwn,false, 3f);
		}
		
		hPlayerControllerCS.characterMagnatism.SetActive(true);
		
		IsMagnetism = true;
		fMangetismRadius = fMagnetismDefaultRadius + 15000f;
		
		// The on-foot magnet animation only plays when running normally. While driving, the whale
		// variant is played instead.
		if(!PowerupsMainControllerCS.IsAircraft &&
		    !hControllerScriptCS.InDuckState &&
			!hControllerScriptCS.GetDriveState() &&
			!hControllerScriptCS.InAirState)
		{
			hControllerScriptCS.mecanimControl.Play("Char01_magnet");
		}
		if (hControllerScriptCS.GetDriveState())
		{
			hControllerScriptCS.mecanimControl.Play("whale_magnet");
		}
	}
	
	private void DeactiveMagnetism()
	{
		IsMagnetism = false;
		fMangetismRadius = fMagnetismDefaultRadius;
		hPlayerControllerCS.characterMagnatism.SetActive(false);
		// Only an animation the magnet started is swapped back, so other actions keep playing.
		if (hControllerScriptCS.mecanimControl.IsPlaying("Char01_magnet"))
		{
			hControllerScriptCS.mecanimControl.Play("Run");
		}
		if (hControllerScriptCS.mecanimControl.IsPlaying("whale_magnet"))
		{
			hControllerScriptCS.mecanimControl.Play("Char01_C03_bonus_run");
		}
	}
	
	//////////////////////////////////////////END POWERUPS	
	
	private void ActiveLuckBlessig()
	{
		//角色语音
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_eat_props,false, 0f);
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_props_collection,false, 0f);
		
		// Life count is read before and after the random blessing, so only the change is added.
		// For example, 2 before and 3 after gives IncreaseLife(1).
		int lives = LuckyBlessingModule.GetInstance().LifeItemCount;
		LuckyBlessingModule.GetInstance().RandomBlessing();

		hInGameScriptCS.IncreaseLife(LuckyBlessingModule.GetInstance().LifeItemCount - lives);
	}
	
	private void ActiveGiftBox()
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_gift,false, 0f);
		
		//奖励弹出
		if(ModeSelector.GetInstance().Mode == ParkourMode.Endless)
		{
			GamingRewardModule.GetInstance().GetRewardBox();
			UISystem.Instance.gameUIMgr.CreateGiftBox("icon_gift_02");
		}
	}
	
	private void ActiveRedPacket()
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_eat_redpacket, false, 0f);
		//龙猫增加现金表演
		UISystem.Instance.gameUIMgr.AddGiftMoney();
		
		//龙猫红包奖励弹出
		if(ModeSelector.GetInstance().Mode == ParkourMode.Mission)
		{
			GamingRewardModule.GetInstance().GetRewardBox();
			UISystem.Instance.gameUIMgr.CreateGiftBox("icon_gift");
		}
		
		// Reports 10 currency through the event system for this packet.
		GameEvent.OnAddEvent("CollectCurrency" , 10);
	}
	
	private void ActiveCrystal()
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_eat_crystal, false, 0f);
		StartCoroutine(CrystalToScore());
	}
	
	private IEnumerator CrystalToScore()
	{
		yield return new WaitForSeconds(0.2f);
		// The combo score of 100 is added 0.2 seconds after pickup.
		GameDataManager.Instance.hInGameScriptCS.SetComboScore(100);
	}
	
	private IEnumerator SaveOlliver()
	{
		yield return new WaitForSeconds(0.5f);
		isSaveOlliver = false;
	}
	
	private IEnumerator WaitForBumsollFlag()
	{
		yield return new WaitForSeconds(0.5f);
		BumbersollStateFlag = false;
	}
	
	private IEnumerator WaitSomeTimeAfterAccelerating()
	{
		yield return new WaitForSeconds(0.5f);
		IsAcceleratingRibbon = false;
		// Brings back the speed saved by ActiveAccelerateRibbon.
		hControllerScriptCS.CurrentWalkSpeed = hControllerScriptCS.CurrentWalkTempSpeed;
	}
	
	private IEnumerator PlayMagentAfterFly()
	{
		yield return new WaitForSeconds(1f);
		if (isPowerupActive(PowerUps.Magnetism))
		{
			hControllerScriptCS.mecanimControl.Play("Char01_magnet");
		}
	}
	
	private IEnumerator WaitForAircarftGhost()
	{
		yield return new WaitForSeconds(2f);
		if (!isPowerupActive(PowerUps.Ghost))
		{
			IsGhost = false;
		}
	}
	
	private IEnumerator WaitForSpringboard()
	{
		yield return new WaitForSeconds(0.1f);
			
		if (TeamManager.Instance.CheckCharacter (CharacterID.XiaoFei))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_springboard_bxf,false, 0f);
		}
		else if (TeamManager.Instance.CheckCharacter (CharacterID.XiaoHou))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_springboard_sxh,false, 0f);
		}
		else if (TeamManager.Instance.CheckCharacter(CharacterID.KaiWeiNai))
		{
			AudioManager.Instance.PlaySound(AudioManager.AudioName.se_springboard_kwn,false, 0f);
		}
	}
	
	//战机声音 1.5秒后开始检测，等到游戏UI层加载完后播放声音
	private IEnumerator SoundAerocraft()
	{
		// Waits 1.5 seconds, then polls every frame until the game runs, then starts the looping
		// flight sound.
		yield return new WaitForSeconds(1.5f);
		
		while (!hInGameScriptCS.isGameRun())
		{
			yield return 0;
		}
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_aircraft,true, 0f);
		
		isPlayAircraftSound = true;
	}
	
	/// <summary>
	/// Clears the flight flags only when neither Ghost nor Aircraft is active. Otherwise it does
	/// nothing and does not schedule itself again.
	/// </summary>
	private void TransitionAircraft()
	{
		if ( !isPowerupActive (PowerUps.Ghost) && !isPowerupActive(PowerUps.Aircraft) )
		{
			IsAircraft = false;
			
			IsGhost = false;
			
			CancelInvoke("TransitionAircraft");
		}
	}
	
	/// <summary>
	/// Aircraft goes through DeactiveAircraft, whose ground probe can start the aircraft again.
	/// </summary>
	public void deactivateAllPowerups()
	{
		for(int i=0; i< Enum.GetValues(typeof(PowerUps)).Length; ++i)
		{
			if(bPowerupStatus[i])
			{
				DeactivatePowerup( (PowerUps)i );
			}
		}
	}
	
	private void PowerupHUDVisual(float fCurrentTime, float fTotalTime)
	{
		
		if (fCurrentTime <= 0)
		{
			return;
		}
		
	}
	
	public float getMagnetismRadius()
	{
		return fMangetismRadius;
	}
	
	public int getCurrencyUnits()
	{
		return iCurrencyUnits;
	}
	
	/// <summary>
	/// Currency counts too: each coin activates it for its duration, about 10 seconds plus bonuses.
	/// </summary>
	public bool isPowerupActive()
	{
		for(int i = 0; i< iPowerupCount; ++i)
		{
			if(bPowerupStatus[i])
			{
				return true;
			}
		}
		return false;
	}
	
	/**
	 *****************************特效闪烁***************************
	 * 
	**/
	private IEnumerator GhostEffect(GameObject surface)
	{
		yield return new WaitForEndOfFrame();
		for(int i=0;i<5;++i)
		{
			if(i == 4)
			{
				hCharEffectCtrl.spinachEffect.SetActive(false);
				hCharEffectCtrl.ghostEndEffect.Play();
			}
			surface.gameObject.renderer.enabled = false;
			if (IsMagnetism && !IsAircraft)
			{
				hPlayerControllerCS.characterMagnatism.SetActive(false);
			}
			yield return new WaitForSeconds(0.2f);
			surface.gameObject.renderer.enabled = true;
			if (IsMagnetism && !IsAircraft)
			{
				hPlayerControllerCS.characterMagnatism.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
		}
		surface.gameObject.renderer.enabled = false;
		if (IsMagnetism && !IsAircraft)
		{
			hPlayerControllerCS.characterMagnatism.gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(0.2f);
		surface.gameObject.renderer.enabled = true;
		if (IsMagnetism && !IsAircraft)
		{
			hPlayerControllerCS.characterMagnatism.gameObject.SetActive(true);
		}
		
		iTween.ScaleTo(TeamManager.Instance.Character.character.gameObject,iTween.Hash("easeType", iTween.EaseType.linear,  "scale", new Vector3(10,10,10), "time", 0.1f ));
		isGhostEffect = false;
	}
	
	private IEnumerator CapEffect(GameObject go)
	{
		// Blinks the cap visual five times, about 0.4 seconds per cycle.
		yield return new WaitForEndOfFrame();
		for(int i=0;i<5;++i)
		{
			go.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			go.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			go.SetActive(false);
		}
	}
	
	public bool isPowerupActive(PowerUps ePUType)
	{
		return bPowerupStatus[(int)ePUType];
	}
	
	public bool isUseGhostPowerUp()
	{
		// True for the Ghost power-up or while flying.
		return (bPowerupStatus[(int)PowerUps.Ghost] || PowerupsMainControllerCS.IsAircraft);
	}
	
	public void SetPowerupActive(PowerUps ePUType, bool isActive)
	{
		bPowerupStatus[(int)ePUType] = isActive;
	}
	
	#region 飞机结束计算
	private bool AircraftEndRay()
	{
		RaycastHit hit;
		for(var i=0; i< 10 ;i++)
		{
			// Ten rays pointing down, 1000 units long, start at x offsets 0, 10 up to 90 from the
			// player. The first one that hits an object not on layer 9 decides the result.
			Ray ray = new Ray(new Vector3(transform.position.x + i*10, transform.position.y, transform.position.z), Vector3.down);              
			if( Physics.Raycast( ray, out hit, 1000 ) )
			{
				if (hit.transform.gameObject.layer != 9 )
				{
			    	transform.localPosition = hit.point;
					SetAircraftAgain(true);
					// Restarts the aircraft with a forced 1 second duration, after setting the
					// flag that skips takeoff sound and camera.
					collectedPowerup(Convert.ToInt32(PowerUps.Aircraft),1);
		
					return true;
				}
			}
		}
		return false;
	}
	#endregion
	
	#region 道具时间计算
	private void SetMagnetDuration(CharacterData character, PetData pet, PetAddSkillData petSkill)
	{
		// Base time comes from the item config. A character magnet skill adds a percent of it, so
		// base 10 with amount 20 adds 2. A matching pet skill adds flat seconds parsed with the
		// invariant culture, so "1.5" gives 13.5 before the shared bonuses.
		fPowerupTotalDuration[0] = ActiveItemModule.Instance.GetActiveItem(ActiveItemType.Magnet).parameter;
		//角色附加技能
		if(character.skillStat != null && character.skillStat.id == AttachStat.Identifier.Magnetism)
		{
			fPowerupTotalDuration[0] += Convert.ToSingle(fPowerupTotalDuration[0] * character.skillStat.amount * 0.01);
		}
		//宠物技能增加道具时间
		if(petSkill != null && int.Parse(pet.AddSkillID) == Convert.ToInt32(PetAddSkillDataType.MagnetTimeAddition))
		{
			fPowerupTotalDuration[0] += float.Parse(petSkill.num, CultureInfo.InvariantCulture);
		}
		
		AddOtherAddition(0);
	}
	
	private void SetGhostDuration(CharacterData character, PetData pet, PetAddSkillData petSkill)
	{
		// Same steps as the magnet: config base, character ghost skill percent, pet flat seconds,
		// then the shared bonuses.
		fPowerupTotalDuration[1] = ActiveItemModule.Instance.GetActiveItem(ActiveItemType.Spinach).parameter;
		//角色附加技能
		if(character.skillStat != null && character.skillStat.id == AttachStat.Identifier.Ghost)
		{
			fPowerupTotalDuration[1] += Convert.ToSingle(fPowerupTotalDuration[1] * character.skillStat.amount * 0.01);
		}
		//宠物技能增加道具时间
		if(petSkill != null && int.Parse(pet.AddSkillID) == Convert.ToInt32(PetAddSkillDataType.SpinachTimeAddition))
		{
			fPowerupTotalDuration[1] += float.Parse(petSkill.num, CultureInfo.InvariantCulture);
		}
		
		AddOtherAddition(1);
	}
	
	private void SetCurrencyDuration()
	{
		// Currency has a fixed base of 10 seconds before bonuses.
		fPowerupTotalDuration[(int)PowerUps.Currency] = 10f;
		
		AddOtherAddition((int)PowerUps.Currency);
	}
	
	private void SetProtectiveCapDuration(PetData pet, PetAddSkillData petSkill)
	{
		// No character skill applies to the cap; only the pet bonus and the shared bonuses change
		// it.
		fPowerupTotalDuration[5] = ActiveItemModule.Instance.GetActiveItem(ActiveItemType.ProtectiveCap).parameter;
		//宠物技能增加道具时间
		if(petSkill != null && int.Parse(pet.AddSkillID) == Convert.ToInt32(PetAddSkillDataType.CapTimeAddition))
		{
			fPowerupTotalDuration[5] += float.Parse(petSkill.num, CultureInfo.InvariantCulture);
		}
		
		AddOtherAddition(5);
	}

	private void SetAircraftDuration()
	{
		fPowerupTotalDuration[(int)PowerUps.Aircraft] = ActiveItemModule.Instance.GetActiveItem(ActiveItemType.Aircraft).parameter;
		AddOtherAddition((int)PowerUps.Aircraft);
	}
	
	private void AddOtherAddition(int index)
	{
		//VIP 道具附加
		fPowerupTotalDuration[index] += fPowerupTotalDuration[index] * ShopModule.Instance.vipConfig.GetAddPrecent (VipConfig.AddType.Time);
		
		//月卡道具附加
		if(ShopModule.Instance.GetMonthCardDays() > 0)
		{
			fPowerupTotalDuration[index] += fPowerupTotalDuration[index] * 20f * 0.01f;
		}
	}
	#endregion
	
	#region 灵魂出窍状态
	public bool isProtectiveCapActive()
	{
		return bProtectiveCapActive;
	}
	
	public void SetProtectiveCapActive(bool bProtectiveCap)
	{
		bProtectiveCapActive = bProtectiveCap;
	}
	#endregion
	
	#region 抉择金币状态
	public void SetSaveOlliver(bool bSaveOlliver)
	{
		// Resetting the latch lets the special coin sound play once again for this activation.
		isSaveOlliver = bSaveOlliver;
		
		isOnlySaveOlliver = false;
	}
	#endregion
	
	#region 复活战机状态
	public void SetAircraftAgain(bool bAircraftAgain)
	{
		isAircraftAgain = bAircraftAgain;
	}
	#endregion
	
	#region 鬼影状态
	public bool isGhostState()
	{
		// True for Ghost, flight or an active cap, unlike isUseGhostPowerUp, which does not count
		// the cap.
		return (IsGhost || IsAircraft || bProtectiveCapActive);
	}
	#endregion
}
