/*
 * One cell that can show either an attendance (sign-in) reward or a recharge offer, with an icon,
 * a top description, a day button, a price button, a received marker and a discount badge. Child
 * lookups happen once, guarded by m_bInit. Every public setter calls Start itself when needed, so
 * setters also work before Unity's own Start. SetAttendanceDay and SetRechargePrice each show
 * their own button and hide the other, so whichever runs last decides the cell's mode. Click
 * handlers are stored by SetAttendanceEvent and SetRechargeEvent and invoked with the stored day
 * or recharge data.
 */
using UnityEngine;

public class AtdShopItem : MonoBehaviour
{
    public static string Name { get { return typeof(AtdShopItem).Name; } }

    private gClass.IntDelegate m_AttendanceEvent;
    private gClass.RechargeData m_RechargeData = new gClass.RechargeData();
    private gClass.RechargeDelegate m_RechargeEvent;

    private Transform m_Transform;

    private GameObject obj_Received;
    private GameObject obj_RechargeDiscount;
    private GameObject bt_RechargePrice;
    private GameObject bt_AttendanceDay;

    private UISprite sp_Icon;
    private UILabel lb_Description;
    private UILabel lb_RechargePrice;
    private UILabel lb_AttendanceDay;
    private UILabel lb_RechargeDiscount;

    private bool m_bInit;
    private int m_AttendanceDay;

    void Start()
    {
        // The flag stops a manual call and Unity's later call from repeating the lookups and the
        // listener setup.
        if (!m_bInit)
        {
            m_bInit = true;

            if (m_Transform == null)
            {
                m_Transform = this.transform;
            }

            this.obj_Received = m_Transform.FindChild("Received").gameObject;
            this.obj_RechargeDiscount = m_Transform.FindChild("RechargeDiscount").gameObject;
            this.bt_RechargePrice = m_Transform.FindChild("RechargePrice").gameObject;
            this.bt_AttendanceDay = m_Transform.FindChild("AttendanceDay").gameObject;

            this.sp_Icon = m_Transform.FindChild("Icon").GetComponent<UISprite>();
            this.lb_Description = m_Transform.FindChild("Description").GetComponent<UILabel>();
            this.lb_RechargePrice = m_Transform.FindChild("RechargePrice/Label").GetComponent<UILabel>();
            this.lb_AttendanceDay = m_Transform.FindChild("AttendanceDay/Label").GetComponent<UILabel>();
            this.lb_RechargeDiscount = m_Transform.FindChild("RechargeDiscount/Label").GetComponent<UILabel>();

            UIEventListener.Get(this.bt_AttendanceDay).onClick = AttendanceDayClicked;
            UIEventListener.Get(this.bt_RechargePrice).onClick = RechargePriceClicked;

            // The discount badge stays hidden until SetRechargeDiscount shows it.
            this.obj_RechargeDiscount.SetActive(false);
        }
    }

    void Update()
    {
    }

    // 设置物品图标;
    public void SetIcon(string spriteName, int itemNum = 0)
    {
        if (!m_bInit) { Start(); }
        sp_Icon.spriteName = IconSpriteName(spriteName, itemNum);
        sp_Icon.MakePixelPerfect();
    }
    
    public void SetIcon(string atlasName, string spriteName)
    {
        if (!m_bInit) { Start(); }
        sp_Icon.atlas = AtlasLoader.Instance.FindByName(atlasName);//获取碎片图集
        sp_Icon.spriteName = "icon_" + spriteName;//获取图片
        sp_Icon.MakePixelPerfect();
    }//碎片

    // 设置顶部说明文字;
    public void SetDescription(string itemName, int itemNum)
    {
        if (!m_bInit) { Start(); }
        lb_Description.text = TopDescription(itemName, itemNum);
    }

    //设置显示图标;
    private string IconSpriteName(string spriteName, int itemNum)
    {
        // Gold and diamond are matched against the lower-case enum names and get a size suffix
        // from the amount. Gold up to 10000 gets _01 and more gets _02. Diamond up to 100 gets
        // _01, up to 300 _02, up to 500 _03, and above that _04. So "diamond" with 250 gives
        // "icon_diamond_02". Any other name gets only the icon_ prefix.
        if (spriteName.Equals(CurrencyType.Gold.ToString().ToLower()))
        {
            if (itemNum <= 10000)
            {
                return "icon_" + spriteName + "_01";
            }
            return "icon_" + spriteName + "_02";
        }

        if (spriteName.Equals(CurrencyType.Diamond.ToString().ToLower()))
        {
            if (itemNum <= 100)
            {
                return "icon_" + spriteName + "_01";
            }
            else if (itemNum <= 300)
            {
                return "icon_" + spriteName + "_02";
            }
            else if ( itemNum <= 500)
            {
                return "icon_" + spriteName + "_03";
            }

            return "icon_" + spriteName + "_04";    
        }
        return "icon_" + spriteName;
    }

    // 设置顶部说明;
    private string TopDescription(string itemName, int itemNum)
    {
        string nameStr = RewardTools.GetSingleRewardName(itemName);
        // Here the match is on the enum names as written, case included. Currency reads as amount
        // then name, while other items read as name, "x", then amount.
        if (itemName.Equals(CurrencyType.Gold.ToString())
            || itemName.Equals(CurrencyType.Diamond.ToString()))
        {
            return itemNum + nameStr;
        }
        return nameStr + "x" + itemNum;
    }

    // 设置签到事件;
    public void SetAttendanceEvent(int day, gClass.IntDelegate clickEvent)
    {
        m_AttendanceDay = day;
        // The day is always updated, but a null event keeps the handler set earlier.
        if (clickEvent != null)
        {
            m_AttendanceEvent = clickEvent;
        }
    }

    // 设置签到天数;
    public void SetAttendanceDay(int day = 1)
    {
        if (!m_bInit) { Start(); }
        lb_AttendanceDay.text = AttendanceDayInfo(day);

        bt_AttendanceDay.SetActive(true);
        if (bt_RechargePrice.activeSelf)
        {
            bt_RechargePrice.SetActive(false);
        }
    }

    // 设置签到领取状态;
    public void SetAttendanceReceived(bool received = false)
    {
        if (!m_bInit) { Start(); }
        // Only true changes anything. It disables the button and its collider so the day button
        // stops reacting, and shows the Received marker. Passing false does not undo an earlier
        // true.
        if (received)
        {
            UIButton btn = bt_AttendanceDay.GetComponent<UIButton>();
            BoxCollider collider = bt_AttendanceDay.GetComponent<BoxCollider>();
            if (btn != null)
            {
                btn.enabled = false;
            }
            if (collider != null)
            {
                collider.enabled = false;
            }
            obj_Received.SetActive(true);
        }
    }

    // 签到点击事件;
    private void AttendanceDayClicked(GameObject btn)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);
        if (m_AttendanceEvent != null)
        {
            m_AttendanceEvent(m_AttendanceDay);
        }
    }

    // 设置签到天数文字;
    private string AttendanceDayInfo(int day)
    {
        // Days above 10 return null, which leaves the label without text.
        if (day > 10)
        {
            return null;
        }

        string 累计签到 = LanguageManager.Instance.XMLGetText("Attendance_Day");

        // The day is zero-padded to two digits, so day 3 looks up Chi_Num_03. That text then
        // replaces the @@ placeholder.
        string chiNum = LanguageManager.Instance.XMLGetText("Chi_Num_" + day.ToString("D2"));

        return 累计签到.Replace("@@", chiNum);
    }

    // 设置充值点击事件;
    public void SetRechargeEvent(gClass.RechargeData data, gClass.RechargeDelegate clickEvent)
    {
        // The data is always replaced; when clickEvent is null, the previous handler stays.
        m_RechargeData = data;
        if (clickEvent != null)
        {
            m_RechargeEvent = clickEvent;
        }
    }

    // 设置充值金额;
    public void SetRechargePrice(int price)
    {
        if (!m_bInit) { Start(); }
        lb_RechargePrice.text = LanguageManager.Instance.XMLGetText("Recharge_Item_Price").Replace("@@", price.ToString());

        bt_RechargePrice.SetActive(true);
        if (bt_AttendanceDay.activeSelf)
        {
            bt_AttendanceDay.SetActive(false);
        }
    }

    // 设置充值优惠文字显示;
    public void SetRechargeDiscount(string itemName, int discountNum)
    {
        if (!m_bInit) { Start(); }
        string nameStr = RewardTools.GetSingleRewardName(itemName);
        lb_RechargeDiscount.text = discountNum + nameStr; 

        // Only the exact Gold enum name gets size 18; every other name gets 20.
        int fontSize = 20;
        if (itemName.Equals(CurrencyType.Gold.ToString()))
        {
            fontSize = 18;
        }
        lb_RechargeDiscount.fontSize = fontSize;
        obj_RechargeDiscount.SetActive(true);
    }

    // 充值点击事件;
    private void RechargePriceClicked(GameObject btn)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);
        if (m_RechargeEvent != null)
        {
            m_RechargeEvent(m_RechargeData);
        }
    }
}
