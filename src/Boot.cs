/*
 * Keeps the boot object alive across scene loads, initializes the UI, scene, setting and language
 * singletons in that order in Start, then each frame ticks the scheduler before the state machine.
 */
using UnityEngine;

using Assets.Script.Common;
public class Boot : MonoBehaviour
{
    public StateMachine stateMachine = new StateMachine();
    public static Boot Instance = null;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        Object.DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        UISystem.Instance.Init();
        SceneManager.Instance.Init();
        GameSetting.Instance.Init();
        LanguageManager.Instance.Init();

        stateMachine.Initialize();
    }

    void Update()
    {
        Scheduler.Instance.Update();
        stateMachine.Update();
    }
}
