using UnityEngine;

/// <summary>
/// The run's item buttons (magnet, invincible spinach, helmet), on the Props object of the game
/// screen. A click uses one item from the bag and starts its power-up; with none left it opens the
/// buy panel. While a power-up runs, its button is covered by a shadow that empties over the
/// power-up's time (SetTotalTime, from PowerupsMainControllerCS). Buttons take no clicks during
/// the start countdown.
/// </summary>
public class Props : MonoBehaviour
{
    public GameObject magnetBtn;
    public GameObject invincibleBtn;
    public GameObject helmetBtn;
    public GameObject magnetShadow;
    public GameObject invincibleShadow;
    public GameObject helmetShadow;
    public UILabel magnetUILabel;
    public UILabel invincibleUILabel;
    public UILabel helmetUILabel;

    private int countdown;

    // Power-up time shown by each shadow: start (Time.time) and length in seconds.
    private float magnetStart, magnetTotal;
    private float invincibleStart, invincibleTotal;
    private float helmetStart, helmetTotal;

    void Awake()
    {
        // Buttons not assigned on the prefab are found by their paths.
        if (magnetBtn == null) magnetBtn = transform.Find("Magnet/MagnetBtn").gameObject;
        if (invincibleBtn == null) invincibleBtn = transform.Find("Invincible/InvincibleBtn").gameObject;
        if (helmetBtn == null) helmetBtn = transform.Find("Helmet/HelmetBtn").gameObject;
        if (magnetShadow == null) magnetShadow = transform.Find("Magnet/Shadow").gameObject;
        if (invincibleShadow == null) invincibleShadow = transform.Find("Invincible/Shadow").gameObject;
        if (helmetShadow == null) helmetShadow = transform.Find("Helmet/Shadow").gameObject;
        if (magnetUILabel == null) magnetUILabel = transform.Find("Magnet/Num").GetComponent<UILabel>();
        if (invincibleUILabel == null) invincibleUILabel = transform.Find("Invincible/Num").GetComponent<UILabel>();
        if (helmetUILabel == null) helmetUILabel = transform.Find("Helmet/Num").GetComponent<UILabel>();

        UIEventListener.Get(magnetBtn).onClick = ClickMagnet;
        UIEventListener.Get(invincibleBtn).onClick = ClickInvincible;
        UIEventListener.Get(helmetBtn).onClick = ClickHelmet;

        magnetShadow.SetActive(false);
        invincibleShadow.SetActive(false);
        helmetShadow.SetActive(false);
    }

    void Start()
    {
        updateState();
    }

    void Update()
    {
        UpdateShadow(magnetShadow, magnetStart, magnetTotal);
        UpdateShadow(invincibleShadow, invincibleStart, invincibleTotal);
        UpdateShadow(helmetShadow, helmetStart, helmetTotal);
    }

    public void ClickMagnet(GameObject go)
    {
        if (UseItem(ActiveItemType.Magnet, magnetShadow))
        {
            UISystem.Instance.gameUIMgr.PlayMagnetEffect();
        }
    }

    public void ClickInvincible(GameObject go)
    {
        if (UseItem(ActiveItemType.Spinach, invincibleShadow))
        {
            UISystem.Instance.gameUIMgr.PlaySpinachEffect();
        }
    }

    public void ClickHelmet(GameObject go)
    {
        if (UseItem(ActiveItemType.ProtectiveCap, helmetShadow))
        {
            UISystem.Instance.gameUIMgr.PlayProtectiveCapEffect();
        }
    }

    /// <summary>
    /// Takes one item of type from the bag. False when the countdown runs or the item's power-up
    /// is still on; with none in the bag it opens the buy panel and gives false.
    /// </summary>
    private bool UseItem(ActiveItemType type, GameObject shadow)
    {
        if (countdown > 0 || shadow.activeSelf)
        {
            return false;
        }
        if (ActiveItemModule.Instance.GetCurrentNum(type) <= 0)
        {
            GameUIMgr gameUIMgr = UISystem.Instance.gameUIMgr;
            gameUIMgr.bEnterBuyProps = true;
            gameUIMgr.gameUI.buyProps.SetActive(true);
            gameUIMgr.EnterBuyProps();
            return false;
        }
        ActiveItemModule.Instance.AddActiveItem(type, -1);
        updateState();
        return true;
    }

    /// <summary>
    /// Shows how many of each item the bag holds.
    /// </summary>
    public void updateState()
    {
        magnetUILabel.text = ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet).ToString();
        invincibleUILabel.text = ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Spinach).ToString();
        helmetUILabel.text = ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.ProtectiveCap).ToString();
    }

    /// <summary>
    /// The start countdown (3, 2, 1; 0 when over): the buttons take clicks only at 0.
    /// </summary>
    public void SetCountdown(int countdown)
    {
        this.countdown = countdown;
    }

    /// <summary>
    /// A power-up (PowerUps index) started for totalTime seconds: the matching item's shadow
    /// shows and empties over that time.
    /// </summary>
    public void SetTotalTime(float totalTime, int powerup)
    {
        switch ((PowerUps)powerup)
        {
            case PowerUps.Magnetism:
                magnetStart = Time.time;
                magnetTotal = totalTime;
                magnetShadow.SetActive(true);
                break;
            case PowerUps.Ghost:
                invincibleStart = Time.time;
                invincibleTotal = totalTime;
                invincibleShadow.SetActive(true);
                break;
            case PowerUps.ProtectiveCap:
                helmetStart = Time.time;
                helmetTotal = totalTime;
                helmetShadow.SetActive(true);
                break;
        }
    }

    private void UpdateShadow(GameObject shadow, float start, float total)
    {
        if (!shadow.activeSelf)
        {
            return;
        }
        float left = total > 0f ? 1f - (Time.time - start) / total : 0f;
        if (left <= 0f)
        {
            shadow.SetActive(false);
            return;
        }
        UISprite sprite = shadow.GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.fillAmount = left;
        }
    }
}
