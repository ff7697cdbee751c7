/*
 * Drives the player's character on the Player object: it builds the model, finds its bone attach
 * points, fires the character's distance skills, and turns collisions into damage, shields, ghost
 * windows and death. Awake caches sibling components and the main camera, creates the model, and
 * then looks up the bones, which needs characterData set by CreatePlayer first. FixedUpdate
 * samples mileage about once a second, as the pet does. HandleColliderElement dispatches by
 * element type; obstacle and trap hits go through CollidedWithObstacle, which either ends the life
 * with death effects or calls Revive for a short ghost window.
 */
using UnityEngine;
using System.Collections;
using System;

public class PlayerController : MonoBehaviour
{
    [HideInInspector]
    public GameObject character;
    [HideInInspector]
    public GameObject characterSurface;
    [HideInInspector]
    public Transform characterHead;
    [HideInInspector]
    public Transform characterLeftFoot;
    [HideInInspector]
    public Transform characterRightFoot;
    [HideInInspector]
    public Transform characterLeftHand;
    [HideInInspector]
    public Transform characterRightHand;
    [HideInInspector]
    public GameObject characterMagnatism;
    private const float fFrequencyTime = 1.0f;
    /// <summary>
    /// Seconds of ghost state that GhostState grants after a revive.
    /// </summary>
    private const float fReviveGhostTime = 3f;
    private ControllerScriptCS hControllerScriptCS;
    private PowerupsMainControllerCS hPowerupsMainControllerCS;
    private InGameScriptCS hInGameScriptCS;
    private CameraControllerCS hCameraControllerCS;
    private CharacterEffectController hCharEffectCtrl;
    private CharacterData characterData;
    /// <summary>
    /// Last obstacle handed to ColliderWithObstacle; it is read only to choose the death type.
    /// </summary>
    private GameObject hitPlayerObstacle;
    /// <summary>
    /// Frame time spent in the current ghost window; Revive zeroes it before GhostState starts
    /// counting.
    /// </summary>
    private float fReviveTime;
    private float fSkillRecordDistance;
    private float fLastPassedDistance;
    private float fRecordTime;
    /// <summary>
    /// Set once the KaiWeiNai revival in HandleDie has been used; nothing in this class clears it.
    /// </summary>
    private bool bSupermanActive;

    void Awake()
    {
        hControllerScriptCS = (ControllerScriptCS)GetComponent(typeof(ControllerScriptCS));
        hPowerupsMainControllerCS = (PowerupsMainControllerCS)GetComponent(typeof(PowerupsMainControllerCS));
        hInGameScriptCS = (InGameScriptCS)GetComponent(typeof(InGameScriptCS));
        hCharEffectCtrl = (CharacterEffectController)GetComponent(typeof(CharacterEffectController));
        hCameraControllerCS = (CameraControllerCS)GameObject.Find("Main Camera").GetComponent(typeof(CameraControllerCS));
        // CreatePlayer must run first: it sets characterData, whose logicName names the model node
        // that CreatePlayerCarry searches.
        CreatePlayer();
        CreatePlayerCarry(characterData.logicName);
    }

    void Start()
    {
        GameDataManager.Instance.hPlayerControllerCS = this;
    }

    void FixedUpdate()
    {
        if (!hInGameScriptCS.isGameRun())
        {
            return;
        }
		// Same once-a-second sampling as the pet: mileage since the last sample is added to the
		// skill counter, and skills are tried only while lives remain.
		if ((Time.time - fRecordTime) > fFrequencyTime)
        {
            fSkillRecordDistance+=GetPassedDistance();
			fRecordTime = Time.time;
			
			if (!hInGameScriptCS.isLifeZero())
			{
				CallCharSkill();
			}
			
		}
    }

	private float GetPassedDistance()
	{
		float fCurrentMileage = hControllerScriptCS.getCurrentMileage();
		float fPassedDistance = fCurrentMileage-fLastPassedDistance;
		fLastPassedDistance = fCurrentMileage;
		return fPassedDistance;
	}

    private void CreatePlayer()
    {
        characterData = CharacterModule.Instance.GetCurrentCharacterData();
        character = TeamManager.Instance.CreateGameCharacter(this.transform.Find("PlayerRotation/PlayerMesh"));

        RaycastHit vHitObject;
        Ray vRay = new Ray(transform.position, Vector3.down);
        // Casts straight down up to 10000 units and drops the player to the hit point's height;
        // with no hit the position is kept.
        if (Physics.Raycast(vRay, out vHitObject, 10000))
        {
            transform.position = new Vector3(transform.position.x, vHitObject.point.y, transform.position.z);
        }

        // Hands the model's MecanimControl to the movement controller so that animations play on
        // the new model.
        hControllerScriptCS.SetMecanimController(character.transform.GetComponent<MecanimControl>());
    }

    private void CreatePlayerCarry(string characterName)
    {
        // Every path here assumes the model has a child named characterName with Surface and the
        // Bip001 bone chain below it. A missing Surface or Magnatism throws on .gameObject, while
        // the other lookups just leave null.
        characterSurface = transform.Find("PlayerRotation/PlayerMesh/" + characterName + "/Surface").gameObject;
		characterHead = transform.Find("PlayerRotation/PlayerMesh/" + characterName + "/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head/Bip001 HeadNub");
		characterLeftFoot = transform.Find("PlayerRotation/PlayerMesh/" + characterName + "/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 L Thigh/Bip001 L Calf/Bip001 L Foot");
		characterRightFoot = transform.Find("PlayerRotation/PlayerMesh/" + characterName + "/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 R Thigh/Bip001 R Calf/Bip001 R Foot");
		characterLeftHand = transform.Find("PlayerRotation/PlayerMesh/" + characterName + "/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/Bip001 L Finger0");
		characterRightHand = transform.Find("PlayerRotation/PlayerMesh/" + characterName + "/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bip001 R Finger0");
        // Carries the magnet object's active state over from the previous model, so a morph does
        // not switch the magnet effect on or off; on the first call it starts inactive.
        bool active = characterMagnatism == null ? false : characterMagnatism.activeSelf;
        characterMagnatism = transform.Find("PlayerRotation/PlayerMesh/" + characterName + "/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bip001 R Finger1/Magnatism").gameObject;
        characterMagnatism.SetActive(active);
    }

    public void ChangeMorph(CharacterMorph morph)
    {
        // After the swap, the animation controller, the Animator and all bone lookups are rebound.
        // CreatePlayerCarry uses the new object's name, so that name must match its node under
        // PlayerMesh.
        character = TeamManager.Instance.ChangeCharacterMorph(morph);
        hControllerScriptCS.SetMecanimController(character.transform.GetComponent<MecanimControl>());
        hControllerScriptCS.characterAnimator = character.GetComponent<Animator>();
        CreatePlayerCarry(character.name);
    }

    private void CallCharSkill()
    {
		// Character 10002 gets a ProtectiveCap each time the counter passes 1000, tested once per
		// sample. Example: samples of 400, 400 and 300 reach 1100 on the third sample, and the
		// counter resets to 0.
		if (characterData.id == 10002)
		{
			if (fSkillRecordDistance > 1000)
			{
				hPowerupsMainControllerCS.collectedPowerup(Convert.ToInt32(PowerUps.ProtectiveCap),0,false);
				fSkillRecordDistance = 0;
			}
		}
		else if (characterData.id == 10006)
		{
			if (fSkillRecordDistance > 2000)
			{
				// While driving, the 2000 distance is spent with no powerup and counting restarts.
				if (hControllerScriptCS.GetDriveState()) 
				{
					fSkillRecordDistance = 0;
					return;
				}
				// Otherwise Aircraft is granted with 3f as the second argument, unlike the 0 that
				// the other calls pass.
				hPowerupsMainControllerCS.collectedPowerup(Convert.ToInt32(PowerUps.Aircraft),3f,false);
				fSkillRecordDistance = 0;
			}	
		}
    }

    public int GetPlayerLives()
    {
        // Reads the live character data on each call rather than the characterData cached in
        // Awake.
        return CharacterModule.Instance.GetCurrentCharacterData().lives;
    }

    public void Revive()
    {
        // No ghost window is given while the surface model is missing or inactive.
        if (characterSurface == null || !characterSurface.activeSelf)
        {
            return;
        }
        fReviveTime = 0f;

        PowerupsMainControllerCS.IsGhost = true;
        // Stops a GhostEffect coroutine running on the powerups controller by name, so only this
        // class's blink runs.
        hPowerupsMainControllerCS.StopCoroutine("GhostEffect");
        StartCoroutine(GhostEffect(characterSurface.transform));
        StartCoroutine(GhostState());
        TeamManager.Instance.ResetCharacterScale();
        hCharEffectCtrl.spinachEffect.SetActive(false);
        hCharEffectCtrl.PlayGiddyEffect(false);
        // Turns back on the head that HidePlayer turns off.
        characterHead.gameObject.SetActive(true);
    }

    private IEnumerator GhostState()
    {
        // When the ghost powerup is in use it already keeps IsGhost, so only the counter is reset.
        if (hPowerupsMainControllerCS.isUseGhostPowerUp())
        {
            fReviveTime = 0;
            yield return 0;
        }
        else
        {
            // IsGhost is set again every frame, so anything that clears it inside the window is
            // overridden until 3 seconds of frame time pass. Afterwards it is cleared only if the
            // ghost powerup has not taken over.
            while (fReviveTime < fReviveGhostTime)
            {
                PowerupsMainControllerCS.IsGhost = true;
                fReviveTime += Time.deltaTime;
                yield return 0;
            }
            if (!hPowerupsMainControllerCS.isUseGhostPowerUp())
            {
                PowerupsMainControllerCS.IsGhost = false;
            }
            fReviveTime = 0;
        }

      

    }

    /// <summary>
    /// Blinks the given object's renderer: after the frame ends it turns it off and on six times,
    /// 0.2 seconds apart, 2.2 seconds in all, and finishes visible. The parameter hides the
    /// component's own transform.
    /// </summary>
    private IEnumerator GhostEffect(Transform transform)
    {
        yield return new WaitForEndOfFrame();

        transform.gameObject.renderer.enabled = false;
        yield return new WaitForSeconds(0.2f);
        transform.gameObject.renderer.enabled = true;
        yield return new WaitForSeconds(0.2f);
        transform.gameObject.renderer.enabled = false;
        yield return new WaitForSeconds(0.2f);
        transform.gameObject.renderer.enabled = true;
        yield return new WaitForSeconds(0.2f);
        transform.gameObject.renderer.enabled = false;
        yield return new WaitForSeconds(0.2f);
        transform.gameObject.renderer.enabled = true;
        yield return new WaitForSeconds(0.2f);
        transform.gameObject.renderer.enabled = false;
        yield return new WaitForSeconds(0.2f);
        transform.gameObject.renderer.enabled = true;
        yield return new WaitForSeconds(0.2f);
        transform.gameObject.renderer.enabled = false;
        yield return new WaitForSeconds(0.2f);
        transform.gameObject.renderer.enabled = true;
        yield return new WaitForSeconds(0.2f);
        transform.gameObject.renderer.enabled = false;
        yield return new WaitForSeconds(0.2f);
        transform.gameObject.renderer.enabled = true;
    }

    /// <summary>
    /// Handles death in order: the KaiWeiNai revival, used once per run, then a revive coin the run's
    /// lucky blessings gave, then the tutorial upgrade prompt, then the normal revive UI.
    /// </summary>
    public void HandleDie()
    {
        if (TeamManager.Instance.CheckCharacter(CharacterID.KaiWeiNai) && !bSupermanActive)
        {
            UISystem.Instance.gameUIMgr.CreateSuperManReve();
            bSupermanActive = true;
            // Each revive branch restarts the run through ReviveGame and shows its own UI.
            hInGameScriptCS.ReviveGame();
        }
        else if (LuckyBlessingModule.GetInstance().RebirthItemCount > 0)
        {
            UISystem.Instance.gameUIMgr.CreateLuckyReve();
            LuckyBlessingModule.GetInstance().RebirthItemCount--;
            hInGameScriptCS.ReviveGame();
        }
        else if (TutorialManager.Instance.CheckTutorialState(11) && UISystem.Instance.gameLevelUIMgr.IsUpgradeThisCharacter())
        {
            // This branch only shows the upgrade guide; it neither revives nor opens the revive
            // UI.
            TutorialManager.Instance.ShowGuideIntensify();
        }
        else
        {
            UISystem.Instance.gameUIMgr.Revive();
        }
    }

    public void OnGameVictory()
    {
        transform.Find("PlayerEffect/Eff_Spinach01").gameObject.SetActive(false);
        hCharEffectCtrl.ghostEffect1.SetActive(false);
        // Blends into the Victory clip over 1 second after the spinach and ghost effects are
        // hidden.
        hControllerScriptCS.mecanimControl.CrossFade("Victory", 1f);
    }

    public void HandleColliderElement(BaseElement element)
    {
        // HandleCollider runs on every element before dispatch; types without a case get nothing
        // more.
        element.HandleCollider();
        switch (element.elementType)
        {
            case ElementType.Obstacle:
                ColliderWithObstacle(element);
                break;
            case ElementType.NPC:
                CollidedWithNPC(element);
                break;
            case ElementType.Trap:
                CollidedWithTrap();
                break;
            case ElementType.Trigger:
                CollidedWithTrigger(element);
                break;
            case ElementType.Driver:
                CollidedWithDriver();
                break;
            case ElementType.Projectile:
                ColliderWithProjectile();
                break;
            default: break;
        }
    }

    //obstacles and traps
    public void CollidedWithTrap()
    {
        if (!(hInGameScriptCS.isLifeZero()))
        {
            // Pit falling is set before the hit so that CollidedWithObstacle picks the fall sound.
            // Traps skip the ghost and cap checks that ColliderWithObstacle makes and always deal
            // a Critical hurt.
            hControllerScriptCS.SetPitFalling(true);
            CollidedWithObstacle(HurtType.Critical );
        }
    }
    //obstacles
    public void CollidedWithObstacle(HurtType type)
    {
        // When decrementLife reports that no life was taken, no hurt, UI change or revive happens.
        if (!hInGameScriptCS.decrementLife(type))
        {
            return;
        }
        hControllerScriptCS.HandleHurt();
        UISystem.Instance.gameUIMgr.SetCurrentLife(hInGameScriptCS.getCurrentLife());

        if (hInGameScriptCS.isLifeZero())
        {
            // hitPlayerObstacle stays null until ColliderWithObstacle runs; while it is null,
            // DeathType is left as it was.
            if (hitPlayerObstacle != null)
            {
                if (hitPlayerObstacle.GetComponent<BaseObstacle>().stumble)
                {
                    hControllerScriptCS.DeathType = DeathType.Stumble;
                }
                else
                {
                    hControllerScriptCS.DeathType = DeathType.Normal;
                }
            }
            if (hControllerScriptCS.isPitFalling())
            {
                AudioManager.Instance.PlaySound(AudioManager.AudioName.se_afraidofheight, false, 0f);
            }
            else
            {
                // Random.Range with ints excludes the top bound, so n is 0 or 1 and picks one of
                // two death voices; characters other than the three listed get none.
                int n = UnityEngine.Random.Range(0, 2);
                if (n == 0)
                {
                    if (TeamManager.Instance.CheckCharacter(CharacterID.XiaoFei))
                    {
                        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_dead01_bxf, false, 0f);
                    }
                    else if (TeamManager.Instance.CheckCharacter(CharacterID.XiaoHou))
                    {
                        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_dead01_sxh, false, 0f);
                    }
                    else if (TeamManager.Instance.CheckCharacter(CharacterID.KaiWeiNai))
                    {
                        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_dead02_kwn, false, 0f);
                    }
                }
                else if (n == 1)
                {
                    if (TeamManager.Instance.CheckCharacter(CharacterID.XiaoFei))
                    {
                        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_dead02_bxf, false, 0f);
                    }
                    else if (TeamManager.Instance.CheckCharacter(CharacterID.XiaoHou))
                    {
                        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_dead02_sxh, false, 0f);
                    }
                    else if (TeamManager.Instance.CheckCharacter(CharacterID.KaiWeiNai))
                    {
                        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_dead02_kwn, false, 0f);
                    }
                }
            }
            // Death feedback: camera shake, background music at half volume, and a DeathCount
            // event.
            hCameraControllerCS.setCameraShakeImpulseValue(1);
            AudioManager.Instance.ChangeBgmVolume(0.5f);
            GameEvent.OnEvent("DeathCount");
        }
        else
        {
            // A hit that leaves lives gives the ghost window from Revive.
            Revive();
        }
    }

    private void ColliderWithProjectile()
    {
        // Acts only when a boss exists and reports itself dead; the cast assumes it is a
        // BossZombie. Clearing the dead flag makes this run once per boss death.
        if (GameDataManager.Instance.hBossScriptCS != null)
        {
            BossZombie boss = (BossZombie)GameDataManager.Instance.hBossScriptCS;
            if (boss.IsBossDead())
            {
                PowerupsMainControllerCS.IsGhost = true;
                hCameraControllerCS.KillBoss();
                boss.SetBossDeadFlag(false);
            }
        }

    }

    // obstacle
    private void ColliderWithObstacle(BaseElement element)
    {
        // The obstacle is recorded even in ghost state, so a later death reads its stumble flag.
        hitPlayerObstacle = element.gameObject;
        if (!PowerupsMainControllerCS.IsGhost)
        {
            // A protective cap absorbs the hit: it is switched off, and Revive gives the ghost
            // window with no life lost.
            if (hPowerupsMainControllerCS.isProtectiveCapActive())
            {
                hPowerupsMainControllerCS.SetProtectiveCapActive(false);
                Revive();
            }
            else
            {
                CollidedWithObstacle(HurtType.Normal);
            }
        }
    }

    //npcs
    private void CollidedWithNPC(BaseElement element)
    {
        Npc npc = (Npc)element;
        // Ghost state doubles as invincibility for NPCs; the Npc decides the outcome.
        bool isInvincible = PowerupsMainControllerCS.IsGhost;
        npc.CollidedWithSomething(isInvincible);
    }

    private void CollidedWithDriver()
    {
        hControllerScriptCS.CallDriver();
    }

    //trigger
    private void CollidedWithTrigger(BaseElement element)
    {
        // The cast assumes every Trigger element is a BaseTrigger; any other type throws
        // InvalidCastException.
        BaseTrigger trigger = (BaseTrigger)element;
        trigger.TriggerEvent();
    }

    public CharacterData GetCharacterData()
    {
        return characterData;
    }

    public void HidePlayer()
    {
        // Hides the model only once lives are zero: the magnet, the surface renderer and the head,
        // which Revive turns back on.
        if (hInGameScriptCS.isLifeZero())
        {
            characterMagnatism.SetActive(false);
            characterSurface.renderer.enabled = false;
            characterHead.gameObject.SetActive(false);
        }
    }
}
