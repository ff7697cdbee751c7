using UnityEngine;

/// <summary>
/// The run. Enter hides the lobby and the menu screens, builds what the run's scripts find by name
/// ("Main Camera" with CameraControllerCS; "Player" with the controller, game, power-up, player,
/// swipe, course and tutorial scripts; the pet), fills GameDataManager's handles and shows GameUI
/// (and, in a mission, GameLevelUI with the mission's goal).
/// Exit gives the team models back to TeamManager, removes the run's objects and GameUI, so that
/// the menu (MenuState) or a new run starts clean.
/// </summary>
public class GameState : State
{
	public static string StateName { get { return typeof(GameState).Name; } }

	private const string PLAYER_PREFAB = "Scene/Player";
	private const string CAMERA_PREFAB = "Scene/Main Camera";
	private static readonly Vector3 v3FrontColliderSize = new Vector3(8f, 20f, 8f);
	private static readonly Vector3 v3FrontColliderCenter = new Vector3(2f, 10f, 0f);

	private GameObject player;
	private GameObject mainCamera;
	private GameObject pet;

	public override void Enter()
	{
		GameDataManager gdm = GameDataManager.Instance;
		if (gdm.mainLobby != null)
		{
			gdm.mainLobby.SetActive(false);
		}
		foreach (GameObject map in gdm.missionMap)
		{
			if (map != null)
			{
				map.SetActive(false);
			}
		}
		UISystem.Instance.CloseUI(MenuUI.UIName);
		UISystem.Instance.CloseUI(SelectLevelUI.UIName);
		UISystem.Instance.CloseUI(LevelConditionUI.UIName);
		UISystem.Instance.CloseUI(CharacterSelectUI.UIName);
		Time.timeScale = 1f;

		mainCamera = Object.Instantiate(Resources.Load(CAMERA_PREFAB)) as GameObject;
		mainCamera.name = "Main Camera";
		CameraControllerCS camera = mainCamera.GetComponent<CameraControllerCS>();

		player = Object.Instantiate(Resources.Load(PLAYER_PREFAB)) as GameObject;
		player.name = "Player";
		// A little above the ground: PlayerController drops the runner onto the ground its ray finds.
		player.transform.position = new Vector3(0f, 10f, 0f);
		gdm.tPlayer = player.transform;
		gdm.hCameraControllerCS = camera;

		GameObject front = player.transform.Find("PlayerFrontCollider").gameObject;
		// The prefab's size (missing art), kept: with the placeholder's unit box the runner misses the obstacles it runs into.
		BoxCollider box = front.GetComponent<BoxCollider>();
		box.size = v3FrontColliderSize;
		box.center = v3FrontColliderCenter;
		// The prefab's front collider carries its script (under the placeholder this call adds it).
		front.GetComponent<PlayerFrontColliderScriptCS>();

		// Siblings first: PlayerController and the course look for them when they wake.
		gdm.hSwipeControllerCS = player.GetComponent<SwipeControllerCS>();
		gdm.hControllerScriptCS = player.GetComponent<ControllerScriptCS>();
		gdm.hPowerupsMainControllerCS = player.GetComponent<PowerupsMainControllerCS>();
		gdm.hInGameScriptCS = player.GetComponent<InGameScriptCS>();
		gdm.hCharEffectCtrl = player.GetComponent<CharacterEffectController>();
		gdm.hPatchesRandomizerCS = player.GetComponent<PatchesRandomizerCS>();
		gdm.hPlayerControllerCS = player.GetComponent<PlayerController>();
		gdm.hTutorialControllerCS = player.GetComponent<TutorialController>();
		gdm.hMecanimControl = gdm.hControllerScriptCS.mecanimControl;

		pet = new GameObject("Pet");
		pet.transform.position = player.transform.position;
		pet.AddComponent<PetController>();

		UISystem.Instance.ShowUI(GameUI.UIName);
		if (ModeSelector.GetInstance().Mode == ParkourMode.Mission)
		{
			// The mission's goal and star targets show over the start of the run.
			UISystem.Instance.ShowUI(GameLevelUI.UIName);
		}
		AudioManager.Instance.PlayMusic("bgm_game");
	}

	public override void Exit()
	{
		TeamManager team = TeamManager.Instance;
		// The models were lent to the run under the player and the pet; they go back to the lobby.
		team.ChangeCharacterMorph(CharacterMorph.Normal);
		team.ReadyToStart();
		Animator anim = team.Character.character.GetComponent<Animator>();
		if (anim != null)
		{
			anim.speed = 1f;
		}
		if (team.Pet != null && team.Pet.character != null)
		{
			team.Pet.character.transform.parent = team.transform;
		}
		team.CheckTeam();

		PowerupsMainControllerCS hPowerups = GameDataManager.Instance.hPowerupsMainControllerCS;
		if (hPowerups != null)
		{
			hPowerups.LaunchGame();
		}
		Time.timeScale = 1f;
		UISystem.Instance.DelUI(GameUI.UIName);
		UISystem.Instance.DelUI(GameLevelUI.UIName);

		// Renamed and switched off first, so a run entered in the same frame finds only its own.
		Remove(player);
		Remove(mainCamera);
		Remove(pet);
		player = null;
		mainCamera = null;
		pet = null;
	}

	private static void Remove(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		go.name = go.name + "(Left)";
		go.SetActive(false);
		Object.Destroy(go);
	}
}
