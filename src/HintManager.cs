/// <summary>
/// 出场提示: the loading-screen tips. Login calls Init as one of its loading steps; no code here
/// shows a tip (nothing calls LoadSceneUIMgr.SetTips), so Init has no tips to load.
/// </summary>
public class HintManager
{
    private static HintManager instance = null;
    public static HintManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HintManager();
            }
            return instance;
        }
    }

    public void Init()
    {
    }
}
