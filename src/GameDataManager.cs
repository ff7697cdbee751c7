/*
 * Holds shared game state in a lazily created, non-component singleton: option flags, scene object
 * and controller references in public fields that other code reads and assigns, and fixed poses
 * for the lobby camera, character and pet. PreloadLobbyObject builds the lobby scene and four
 * mission-map objects under one root and leaves them inactive, caching the high-score text meshes
 * and the lobby camera. TurnTheCameraView depends on that cached camera. GetCurrentBossLevel caps
 * a boss's encounter count at the map's maximum level.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDataManager
{
    public bool payConfirmAgain;
    public bool forceUpdate;
    public string apkDownloadUrl;
    public string sUserGold;
    public bool lauchedGame;

    public GameObject sceneObjectRoot;
    public GameObject mainLobby;
    /// <summary>
    /// Four slots, filled with the map-select objects by PreloadLobbyObject.
    /// </summary>
    public GameObject[] missionMap = new GameObject[4];
    public GameObject camera;
    public TextMesh highscoreRecord1;
    public TextMesh highscoreRecord2;

    public List<BossEncounter> bossEncounter = new List<BossEncounter>();

    public Transform tPlayer;
    public Skybox skyBox;
    public Camera gameCamera;
    public PowerupsMainControllerCS hPowerupsMainControllerCS;
    public ControllerScriptCS hControllerScriptCS;
    public SwipeControllerCS hSwipeControllerCS;
    public InGameScriptCS hInGameScriptCS;
    public PlayerController hPlayerControllerCS;
    public PetController hPetControllerCS;
    public PatchesRandomizerCS hPatchesRandomizerCS;
    public BossBaseScriptCS hBossScriptCS;
    public CameraControllerCS hCameraControllerCS;
    public MecanimControl hMecanimControl;
    public TutorialController hTutorialControllerCS;
    public CharacterEffectController hCharEffectCtrl;

    // option animation
    public Vector3 CharacterIdlePos = new Vector3(-3.5f, 0, -7);
    public Vector3 CharacterBackPos = new Vector3(-3.5f, 0, 25);
    public Vector3 PetIdlePos = new Vector3(1.5f, 5.0f, -2.5f);
    public Vector3 PetOptionPos = new Vector3(-11, 7.8f, -7);
    public Vector3 PetBackPos = new Vector3(1.5f, 5, 25);
    /// <summary>
    /// Only the option position and rotation are used in this class, by TurnTheCameraView.
    /// </summary>
    public Vector3 CameraIdlePos = new Vector3(-12.5f, 10, 18.3f);
    public Vector3 CameraIdleRot = new Vector3(3.5f, 156, 0);
    public Vector3 CameraOptionPos = new Vector3(-25, 13f, -7f);
    public Vector3 CameraOptionRot = new Vector3(10, 90, 0);

    private static GameDataManager _instance = null;
    public static GameDataManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameDataManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Each part is built only while its field is null, so repeated calls create nothing twice. It
    /// needs the prefabs "Other/Scene_main" and "Other/MapSelect_001" to "_004", and child objects
    /// named "RecordDesc", "RecordValue" and "Camera".
    /// </summary>
    public void PreloadLobbyObject()
    {
        if (sceneObjectRoot == null)
        {
            sceneObjectRoot = new GameObject("SceneObjectRoot");
        }
        if (mainLobby == null)
        {
            mainLobby = Object.Instantiate(Resources.Load("Other/Scene_main") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            mainLobby.name = "Scene_main";
            mainLobby.transform.parent = sceneObjectRoot.transform;

            // RecordDesc goes into highscoreRecord2 and RecordValue into highscoreRecord1.
            highscoreRecord2 = mainLobby.transform.Find("RecordDesc").GetComponent<TextMesh>();
            highscoreRecord1 = mainLobby.transform.Find("RecordValue").GetComponent<TextMesh>();
            camera = mainLobby.transform.FindChild("Camera").gameObject;
            mainLobby.SetActive(false);
        }
        // Slot 0 alone decides whether all four maps are built.
        if (missionMap[0] == null)
        {
            for (int i = 0; i < 4; i++)
            {
                missionMap[i] = Object.Instantiate(Resources.Load("Other/MapSelect_00" + (i + 1)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                missionMap[i].name = "MapSelect_00" + (i + 1);
                // The object is still at scene root here, so this sets its world position to (0,
                // 20, 0); setting the parent afterwards keeps that world position.
                missionMap[i].transform.localPosition = new Vector3(0, 20, 0);
                missionMap[i].transform.parent = sceneObjectRoot.transform;
                missionMap[i].SetActive(false);
            }
        }
    }

    public void HandleHighScoreView(bool open)
    {

    }

    /// <summary>
    /// PreloadLobbyObject must have run first, or camera is null.
    /// </summary>
    public void TurnTheCameraView()
    {
        camera.transform.localPosition = CameraOptionPos;
        camera.transform.localEulerAngles = CameraOptionRot;
    }

    #region Boss

    public bool allowToCreateElement = true;
    public BossType bossType = BossType.None;

    /// <summary>
    /// Needs an entry with this id in bossEncounter. The level is the encounter count capped at the
    /// map's maximum: with times 5 and a maximum of 3 it returns 3, and with times 2 it returns 2.
    /// </summary>
    public int GetCurrentBossLevel(int bossid)
    {
        BossEncounter mBossEncounter = bossEncounter.Find(delegate(BossEncounter o)
        {
            return (o.id == bossid);
        });
        int maxBossLevel = MapModule.Instance.GetMaxBossLevel(bossid);
        if (mBossEncounter.times > maxBossLevel)
            return maxBossLevel;
        else
            return mBossEncounter.times;
    }

    #endregion
}
