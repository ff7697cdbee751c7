using UnityEngine;

/// <summary>
/// Keeps what the whole game shares alive across scene loads. Boot is kept by its own Awake and
/// carries the managers made under it (TeamManager, AudioManager); the UI root that UISystem.Init
/// builds stands apart, so Init, which Boot runs right after UISystem.Init, keeps it too. Scene
/// objects (lobby, maps, run) are rebuilt after a load by their owners (GameDataManager).
/// </summary>
public class SceneManager
{
    private static SceneManager _instance = null;
    public static SceneManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SceneManager();
            }
            return _instance;
        }
    }

    public void Init()
    {
        GameObject uiRoot = GameObject.Find(typeof(UISystem).Name);
        if (uiRoot != null)
        {
            Object.DontDestroyOnLoad(uiRoot);
        }
    }
}
