/*
 * Keeps the companion pet pinned above and behind the player and fires its constant skill. Start
 * asks TeamManager for the pet, turns the object off when there is none, and otherwise binds the
 * player's components in InitPet; AddPet can later swap in a pet by name and id. While the game
 * runs, FixedUpdate follows the player and, about once a second, adds the mileage covered since
 * the last sample to a counter that CallPetConstSkill checks against the skill's threshold.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

public class PetController : MonoBehaviour
{
    private const float fFrequencyTime = 1.0f;
    /// <summary>
    /// Offset added to the player position every fixed step: 10 units up and 5 back along world Z,
    /// not along the player's facing.
    /// </summary>
    private Vector3 v3PetOffset = new Vector3(0, 10, -5);
    private Transform tPet;
    private Transform tPlayer;
    private InGameScriptCS hInGameScriptCS;
    private ControllerScriptCS hControllerScriptCS;
    private PowerupsMainControllerCS hPowerupsMainControllerCS;
    private Animator petAnimator;
    public PetData petData;
    public PetConstSkillData constSkillData;
    /// <summary>
    /// Mileage summed since the distance skills last fired; it is reset to 0 only when one of them
    /// fires.
    /// </summary>
    private float fSkillRecordDistance;
    /// <summary>
    /// Mileage reading at the previous sample, so each sample adds only the new stretch.
    /// </summary>
    private float fLastPassedDistance;
    private float fRecordTime;
    /// <summary>
    /// One-shot guards for the skills that fire once; nothing in this class clears them, and AddPet
    /// leaves them as they are.
    /// </summary>
    private bool bFlyStart;
    private bool bAddOneLife;
    private bool bAddTwoLife;

    private IEnumerator Start()
    {
        GameDataManager.Instance.hPetControllerCS = this;
        petData = TeamManager.Instance.CreateCamePet();
        if (petData != null)
        {
            constSkillData = PetModule.Instance.GetPetConstSkillDataById(int.Parse(petData.constSkillID));
        }
        else
        {
            constSkillData = null;
            // With no pet the object is switched off, so FixedUpdate does not run against unset
            // references until AddPet reactivates it.
            gameObject.SetActive(false);
            yield break;
        }
        InitPet();
        // Waits until the end of the frame before the first snap, so the pet uses the player
        // position as placed during this frame.
        yield return new WaitForEndOfFrame();
        tPet.position = tPlayer.position + v3PetOffset;
    }

    void InitPet()
    {
        tPlayer = GameObject.Find("Player").transform;
        tPet = transform;

        hInGameScriptCS = (InGameScriptCS)tPlayer.GetComponent(typeof(InGameScriptCS));
        hControllerScriptCS = (ControllerScriptCS)tPlayer.GetComponent(typeof(ControllerScriptCS));
        hPowerupsMainControllerCS = (PowerupsMainControllerCS)tPlayer.GetComponent(typeof(PowerupsMainControllerCS));

        // Attaches the team pet model; the following lines parent it under this object so it moves
        // with the offset.
        TeamManager.Instance.ChangeTeamPet(transform, PlayerModule.Instance.GetPet());
        petData.character.transform.position = transform.position;
        petData.character.transform.parent = transform;
        petData.character.transform.rotation = transform.rotation;

        petAnimator = petData.character.GetComponent<Animator>();
        petAnimator.SetInteger("pet_state",1);
    }

    void FixedUpdate()
    {
        // Nothing moves or accrues while the game is not running.
        if (!hInGameScriptCS.isGameRun())
        {
            return;
        }
        tPet.position = tPlayer.position + v3PetOffset;
        // fRecordTime starts at 0, so the first sample lands once Time.time passes 1 second.
        // Example: mileage 120 at one sample and 250 at the next adds 120 and then 130, leaving
        // 250 in the counter.
        if ((Time.time - fRecordTime) > fFrequencyTime)
        {
            fSkillRecordDistance += GetPassedDistance();
            fRecordTime = Time.time;

            // Distance still accrues with no lives left; only skill firing is skipped.
            if (!hInGameScriptCS.isLifeZero())
            {
                CallPetConstSkill();
            }
        }
    }

    private float GetPassedDistance()
    {
        float fCurrentMileage = hControllerScriptCS.getCurrentMileage();
        float fPassedDistance = fCurrentMileage - fLastPassedDistance;
        fLastPassedDistance = fCurrentMileage;
        return fPassedDistance;
    }

    private void CallPetConstSkill()
    {
        if (constSkillData != null)
        {
            // Only one branch runs per sample, chosen by the skill id; an unknown id does nothing.
            if (constSkillData.id == Convert.ToInt32(PetConstSkillType.xitieshi))
            {
                // nums is parsed with the invariant culture, so a value like "500.5" reads the
                // same on any locale. With nums "500" the magnet fires once the counter reaches
                // 500, and the counter restarts at 0, dropping any overshoot.
                if (fSkillRecordDistance >= float.Parse(constSkillData.nums, CultureInfo.InvariantCulture))
                {
                    UISystem.Instance.gameUIMgr.CreatePetSkill();
                    hPowerupsMainControllerCS.collectedPowerup(Convert.ToInt32(PowerUps.Magnetism),0, false);
                    fSkillRecordDistance = 0;
                }
            }

            else if (constSkillData.id == Convert.ToInt32(PetConstSkillType.protectCap))
            {
                if (fSkillRecordDistance >= float.Parse(constSkillData.nums, CultureInfo.InvariantCulture))
                {
                    UISystem.Instance.gameUIMgr.CreatePetSkill();
                    hPowerupsMainControllerCS.collectedPowerup(Convert.ToInt32(PowerUps.ProtectiveCap), 0, false);
                    fSkillRecordDistance = 0;
                }
            }
            else if (constSkillData.id == Convert.ToInt32(PetConstSkillType.flyStart))
            {
                // Fires at most once, and only after the countdown has ended and the player's Run
                // clip is playing; it then grants the Aircraft powerup.
                if (!bFlyStart && hInGameScriptCS.isCountDownEnd() && hControllerScriptCS.mecanimControl.IsPlaying("Run"))
                {
                    UISystem.Instance.gameUIMgr.CreatePetSkill();
                    hPowerupsMainControllerCS.collectedPowerup(Convert.ToInt32(PowerUps.Aircraft), 0, false);
                    bFlyStart = true;
                }
            }
            else if (constSkillData.id == Convert.ToInt32(PetConstSkillType.addOneLife))
            {
                // Checked on the first sample that has lives left, so the extra life comes near
                // the start of the run.
                if (!bAddOneLife)
                {
                    UISystem.Instance.gameUIMgr.CreatePetSkill();
                    bAddOneLife = true;
                    // The life is added one second later by ResumeLife rather than in this step.
                    StartCoroutine(ResumeLife(1));
                }
            }
            else if (constSkillData.id == Convert.ToInt32(PetConstSkillType.addTwoLife))
            {
                if (!bAddTwoLife)
                {
                    Debug.Log("<color=blue>addTwoLife</color>");
                    UISystem.Instance.gameUIMgr.CreatePetSkill();
                    bAddTwoLife = true;
                    StartCoroutine(ResumeLife(2));
                }
            }
        }
    }

    IEnumerator ResumeLife(int lifes)
    {
        yield return new WaitForSeconds(1);
        hInGameScriptCS.IncreaseLife(lifes);
    }

    public void AddPet(string petname, int petid)
    {
        // Removes the current pet model at once, so the new one replaces it under the same parent.
        if (petData != null)
        {
            DestroyImmediate(petData.character);
        }
        // Reactivates the object in case Start turned it off for lacking a pet.
        gameObject.SetActive(true);
        tPlayer = GameDataManager.Instance.tPlayer;
        tPet = transform;

        hInGameScriptCS = (InGameScriptCS)tPlayer.GetComponent(typeof(InGameScriptCS));
        hControllerScriptCS = (ControllerScriptCS)tPlayer.GetComponent(typeof(ControllerScriptCS));
        hPowerupsMainControllerCS = (PowerupsMainControllerCS)tPlayer.GetComponent(typeof(PowerupsMainControllerCS));

        // Loads the prefab from Resources at Pet/<petname>; a missing prefab leaves character
        // null, and the next line then throws.
        GameObject character = Instantiate(Resources.Load("Pet/" + petname)) as GameObject;
        character.transform.parent = tPet;
        character.transform.position = tPet.transform.position;
        character.transform.rotation = tPet.transform.rotation;
        Animator petAnimator = character.GetComponent<Animator>();
        petAnimator.SetInteger("pet_state",1);

        // Pet data is taken at level 1 for petid, and its constant skill is looked up from the id
        // string, which must parse as an int.
        petData = PetModule.Instance.petConfig.GetPetDataByLevel(petid,1);
        petData.character = character;
        constSkillData = PetModule.Instance.petConstSkillConfig.GetPetConstSkillDataById(int.Parse(petData.constSkillID));
    }

}
