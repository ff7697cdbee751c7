/*
 * Persistent scene object that builds and positions the current character and pet models and hands
 * them to gameplay. The first CheckTeam loads models from Resources under this object; later calls
 * pull them back to their idle poses. CreateGameCharacter moves the character under a gameplay
 * parent and makes a hidden "_ST" copy, which ChangeCharacterMorph swaps in and out while keeping
 * the running animation clip. character.character names the model currently in use, and
 * TeamManager's other methods read it through that field.
 */
using UnityEngine;

public class TeamManager : MonoBehaviour
{
	private static TeamManager _instance = null;
    
	/// <summary>
	/// False until LoadTeam finishes; CheckTeam uses it to choose between loading and resetting.
	/// </summary>
	bool LoadDone = false;
	
	public static int CurrentLevel = 0;
    public static int CurrentSceneLevel = 0;
    
	private PetData pet;
	
    private CharacterData character;
    private GameObject characterInGame;
    private MecanimControl charMcInGame;
    private GameObject characterStInGame;
    private MecanimControl charMcStInGame;

	public PetData Pet {
		get {
			return pet;
		}
	}
    
    public CharacterData Character{
        get { 
            return character;
        }
    }
	
    public void Init()
    {
    }
    
	/// <summary>
	/// Instance this instance.
	/// </summary>
	public static TeamManager Instance {
		get {
			if (_instance == null)
            {
				// Created on first access as a new GameObject carrying this component, parented
				// under the object named Boot and kept across scene loads; without a Boot object,
				// Find returns null and this line throws.
				_instance=new GameObject (typeof(TeamManager).ToString (), typeof(TeamManager)).GetComponent<TeamManager> ();
                _instance.transform.parent = GameObject.Find("Boot").transform;
                DontDestroyOnLoad (_instance);
			}
			return _instance;
		}
	}
	
	public void CheckTeam()
    {
		
		if(!LoadDone){
			LoadTeam ();
		}else{
			ResetTeam();
		}
	}
	
	private void LoadTeam()
    {		
        character = CharacterModule.Instance.GetCurrentCharacterData();

        character.character = CommonFuns.InstantiateObject(Resources.Load("Characters/" + character.logicName) as GameObject, this.transform);
        character.character.name = character.logicName;

        character.character.transform.localPosition = GameDataManager.Instance.CharacterIdlePos;
        character.character.transform.localEulerAngles = new Vector3(0,-90,0);

		characterInGame = character.character;
        
        // With no owned pet equipped, a fixed pet id at level 1 is used; its model is still
        // created, then hidden below when its id is not the stored pet id.
        pet = PetModule.Instance.GetCurrentPetData();
        if (pet == null)
        {
            // Default pet.
            pet = PetModule.Instance.GetPetData(20001, 1);
        }
        pet.character = CommonFuns.InstantiateObject(Resources.Load("Pet/" + pet.logicName) as GameObject, this.transform);
        pet.character.name = pet.logicName;

		pet.character.transform.localPosition = GameDataManager.Instance.PetIdlePos;
		pet.character.transform.localEulerAngles = new Vector3(0,-90,0);

        if (!PlayerModule.Instance.EquipPet(pet.id))
        {
            pet.character.SetActive(false);
        }

        LoadDone = true;
	}

	public void SetPet(PetData pet)
	{
		this.pet = pet;
	}

	/// <summary>
	/// Destroys the menu, gameplay and strengthened models, then builds level 1 data for charId
	/// under the given transform at scale 10.
	/// </summary>
	public void ChangeTeamCharacter(Transform transform, int charId)
	{
        DestroyObject(characterInGame);
        DestroyObject(characterStInGame);
        DestroyObject(character.character);
        
        character = CharacterModule.Instance.GetCharacterDataByLevel(charId, 1);
        character.character = CommonFuns.InstantiateObject(Resources.Load("Characters/" + character.logicName) as GameObject, transform).gameObject;
        character.character.name = character.logicName;
        
        character.character.transform.localScale = new Vector3(10f, 10f, 10f);
        character.character.transform.localPosition = GameDataManager.Instance.CharacterIdlePos;
        character.character.transform.localEulerAngles = new Vector3(0,-90,0);
        
         character.character.SetActive(true);
		
		characterInGame = character.character;
	}
	
	public void ChangeTeamPet(Transform transform, int petId)
    {
        // pet must already be set, since its old model is destroyed before level 1 data for petId
        // replaces it.
        DestroyObject(pet.character);
        
        pet = PetModule.Instance.petConfig.GetPetDataByLevel(petId, 1);
		pet.character = CommonFuns.InstantiateObject(Resources.Load("Pet/" + pet.logicName) as GameObject, transform);
		pet.character.name = pet.logicName;
	}
    
    public void ResetTeamCharacter()
    {
        DestroyObject(characterInGame);
        DestroyObject(characterStInGame);
        DestroyObject(character.character);
        
        character.character = CommonFuns.InstantiateObject(Resources.Load("Characters/" + character.logicName) as GameObject, this.transform);
        // Rebuilds the model for the current character data under this object and stops any iTween
        // motion on it.
        iTween.Stop(character.character);
        
        character.character.transform.localPosition = GameDataManager.Instance.CharacterIdlePos;
        character.character.transform.localEulerAngles = new Vector3(0,-90,0);
        
        characterInGame = character.character;
    }
	
	private void ResetTeam()
    {
	    // Both gameplay models are reparented without checks, so CreateGameCharacter must have
	    // created them first.
	    characterInGame.transform.parent = this.transform;
        characterStInGame.transform.parent = this.transform;
        
		character.character.transform.localScale = new Vector3(10f,10f,10f);
		
		character.character.transform.localPosition = GameDataManager.Instance.CharacterIdlePos;
		character.character.transform.localEulerAngles = new Vector3(0,-90,0);
		
	    if (pet != null)
        {
            // Unity's null comparison is true for a destroyed model, so a pet removed during
            // gameplay is recreated here before being set to scale 8 and the Idle pet_state.
            if (pet.character == null)
            {
                pet.character = CommonFuns.InstantiateObject(Resources.Load("Pet/" + pet.logicName) as GameObject, this.transform);
                pet.character.name = pet.logicName;
            }
            pet.character.transform.localScale = new Vector3(8f,8f,8f);
			pet.character.transform.localPosition = GameDataManager.Instance.PetIdlePos;
			pet.character.transform.localEulerAngles = new Vector3(0, -90, 0);
            

            pet.character.GetComponent<Animator>().SetInteger("pet_state", (int)PetState.Idle_State);
        }

	}

	/// <summary>
	/// Reset game character
	/// </summary>
	/// <returns>The game character.</returns>
	/// <param name="parent">Parent.</param>
	public GameObject CreateGameCharacter(Transform parent)
	{
        
        // Any other model held in character.character, such as the strengthened copy, is destroyed
        // so the menu model becomes the gameplay model.
        if (character.character != characterInGame)
        {
            Object.DestroyImmediate(character.character);
        }
        
        character.character = characterInGame;
        
        character.character.name = character.logicName;
        character.character.transform.localScale = new Vector3(10, 10, 10);
        
        character.character.SetActive(true);
        CommonFuns.ResetObjectParent(character.character.transform, parent);
        
        charMcInGame = characterInGame.GetComponent<MecanimControl>();
        
        // Strengthen morph process.
        Object.DestroyImmediate(characterStInGame);
        // A new strengthened copy named logicName + "_ST" replaces the previous one and starts
        // hidden.
        characterStInGame = Object.Instantiate(ResourceLoader.Instance.LoadPrefab("Characters/" + character.logicName + "_ST")) as GameObject;     // Instance
        characterStInGame.name = character.logicName + "_ST";
        
        CommonFuns.ResetObjectParent(characterStInGame.transform, parent);
        
        charMcStInGame = characterStInGame.GetComponent<MecanimControl>();
        
        characterStInGame.SetActive(false);
        
        return character.character;
	}
    
    public GameObject ChangeCharacterMorph (CharacterMorph morph)
    {
        // Each case swaps which model is active and starts it on the clip the other model was
        // playing; other values change nothing.
        switch (morph)
        {
            case CharacterMorph.Normal:
                characterStInGame.SetActive(false);
                characterInGame.SetActive(true);
                character.character = characterInGame;
                charMcInGame.Play(charMcStInGame.GetCurrentClipName());
                break;
                
            case CharacterMorph.Strengthen:
                characterInGame.SetActive(false);
                characterStInGame.SetActive(true);
                character.character = characterStInGame;
                charMcStInGame.Play(charMcInGame.GetCurrentClipName());
                break;
                
            default:
                break;
        }
        
        return character.character;
    }

	/// <summary>
	/// Reset game pet
	/// </summary>
	public PetData CreateCamePet()
	{
		// Returns the stored pet, not pd; when no owned pet is equipped, the pet model is
		// destroyed and null is returned.
		PetData pd = PetModule.Instance.GetCurrentPetData ();
		
		if (pd == null)
        {
            Object.DestroyImmediate(pet.character);
			return null;
		}

		return pet;
	}
	
	/// <summary>
	/// Sets the character anim state to idle to game ready.
	/// </summary>
	public void ReadyToStart()
	{
		character.character.transform.Find("Surface").gameObject.renderer.enabled = true;
		
        // For the Captain id, the telescope object at the end of the right-hand bone chain is
        // hidden.
        if (CheckCharacter(CharacterID.Captain))
        {
            string telePath = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bip001 R Finger1/telescope";
            character.character.transform.Find(telePath).gameObject.SetActive(false);
        }
    }

	public bool CheckCharacter(CharacterID type)
	{
        return character.id == (int)type;
	}

	public MecanimControl GetCharacterMecCtrl()
	{
		return (MecanimControl)character.character.transform.GetComponent(typeof(MecanimControl));
	}

	public bool CheckPet(PetID type)
	{
		return pet.id == (int)type;
	}

	public PetAddSkillData GetPetAddSkill()
	{
        return PetModule.Instance.GetPetAddSkillDataByIdAndLevel(pet.id, pet.level);
	}
    
    public void ResetCharacterScale ()
    {
        character.character.transform.localScale = new Vector3(10,10,10);
    }
}
