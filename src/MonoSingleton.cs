using UnityEngine;

/// <summary>
///		Monosinglecton基类
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    // 保存实例对象
    private static T m_Instance = null;

    // 外部可以获取唯一实例
    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // An instance already placed in the scene is preferred over creating a new one.
                m_Instance = FindObjectOfType(typeof(T)) as T;

                if (m_Instance == null)
                {
                    // Creating the instance requires a GameObject named "Boot" in the scene;
                    // without it, Find returns null and the parenting line throws.
                    m_Instance = new GameObject(typeof(T).ToString(),
                                                typeof(T)).GetComponent<T>();
                    m_Instance.transform.parent = GameObject.Find("Boot").transform;
                    // 加载场景时不要销毁唯一实例
                    DontDestroyOnLoad(m_Instance);
                }
                else
                {
                    // Init runs once here, when the getter first resolves a scene instance. A newly
                    // created instance already ran Init in Awake. If Awake set m_Instance first, this
                    // block is skipped, so Init is never called twice.
                    m_Instance.Init();
                }
            }

            return m_Instance;
        }
    }

    private void Awake()
    {
        // Only the first instance to wake becomes the singleton. Later copies stay alive but are
        // not registered and get no Init.
        if (m_Instance == null)
        {
            m_Instance = this as T;
            m_Instance.Init();
        }
    }

    #region 供继承的外部接口
    public virtual void Init()
    {
    }
    #endregion

    #region public 类内部接口
    void OnApplicationQuit()
    {
        // This clears the static reference on quit, so the getter does not hand out a destroyed
        // object during shutdown.
        m_Instance = null;
    }
    #endregion
}
