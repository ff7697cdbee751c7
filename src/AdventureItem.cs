/*
 * Makes the object a button that opens the lottery UI from level select. On Start it styles itself
 * and the sibling Bg sprite for the scene that the level-select manager reports.
 */
using UnityEngine;

public class AdventureItem : MonoBehaviour {

    private UISprite titleSprite;
    private UIButton titleBtn;
    private UISprite itemBg;
    private int currentScene;
    private void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnClickEnterAdventure;
        currentScene = UISystem.Instance.selectLevelUIMgr.getScene();
        SetTitleUI();
        SetItemBg();
    }
    private void Update()
    {

    }
    /// <summary>
    /// The button sound plays only for a real sender. A null sender skips the sound but still
    /// switches to the lottery UI and stops scene touch.
    /// </summary>
    private void OnClickEnterAdventure(GameObject go)
    {
        if (go != null)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);
        }
        UISystem.Instance.lotteryUIMgr.EnterLotteryType = EnterLottery.SelectLevel;
        UISystem.Instance.ShowUI(LotteryUI.UIName);
        UISystem.Instance.selectLevelUIMgr.StopTouchScene();
    }
    public void SetTitleUI()
    {
        if (titleSprite == null)
        {
            titleSprite = this.transform.GetComponent<UISprite>();
        }
        if (titleBtn == null)
        {
            titleBtn = this.transform.GetComponent<UIButton>();
        }
        // Scene 2 gives "bg_box_02". Copying the name to normalSprite keeps the button on this
        // sprite in its normal state. The sibling Bg then uses bg_01 for scenes 1 and 3 and bg_02
        // otherwise.
        titleSprite.spriteName = "bg_box_0"+currentScene;
        titleBtn.normalSprite = titleSprite.spriteName;
    }
    public void SetItemBg()
    {
        if (itemBg == null)
        {
            itemBg = this.transform.parent.Find("Bg").GetComponent<UISprite>();
        }
        if (currentScene == 1 || currentScene == 3)
        {
            itemBg.spriteName = "bg_01";
        }
        else
        {
            itemBg.spriteName = "bg_02";
        }
    }
}
