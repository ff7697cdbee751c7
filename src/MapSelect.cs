using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on a chapter's map (GameDataManager.missionMap). SelectLevelUIMgr hands it the tiles of
/// the first five levels, hidden. On the first visit of a chapter PlayShowAnim shows them one by
/// one, then marks the chapter as visited (GlobalConst.isFirstEnterMap) and gives touch back; on
/// later visits Init shows them at once. m_bFinish is false while the show runs.
/// </summary>
public class MapSelect : MonoBehaviour
{
    /// <summary>
    /// Number of level tiles the map shows itself.
    /// </summary>
    private const int ITEM_COUNT = 5;

    /// <summary>
    /// Seconds between two tiles appearing in the first-visit show.
    /// </summary>
    private const float SHOW_INTERVAL = 0.3f;

    public static bool m_bFinish = true;

    private GameObject[] items = new GameObject[ITEM_COUNT];
    private bool playing = false;

    public void SetItemObj(int index, GameObject item)
    {
        items[index] = item;
    }

    /// <summary>
    /// Shows every level tile at once.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] != null)
            {
                items[i].SetActive(true);
            }
        }
        m_bFinish = true;
    }

    /// <summary>
    /// The first-visit show. SelectLevelUIMgr may start it more than once for one build; only the
    /// first start plays.
    /// </summary>
    public IEnumerator PlayShowAnim()
    {
        if (playing)
        {
            yield break;
        }
        playing = true;
        m_bFinish = false;

        for (int i = 0; i < items.Length; i++)
        {
            yield return new WaitForSeconds(SHOW_INTERVAL);
            if (items[i] != null)
            {
                items[i].SetActive(true);
            }
        }

        SelectLevelUIMgr selectLevelUIMgr = UISystem.Instance.selectLevelUIMgr;
        GlobalConst.isFirstEnterMap[selectLevelUIMgr.getScene() - 1] = false;
        m_bFinish = true;
        playing = false;

        selectLevelUIMgr.OpenTouchScene();
        // The screen's intro may have ended during the show; it left the tip check to this point.
        if (selectLevelUIMgr.InitFinish)
        {
            TutorialManager.Instance.CheckSelectLevelTutorial();
        }
    }
}
