/// <summary>
/// Chinese UI texts. {0}, {1} and {2} are filled with string.Format. In TIPS_UPRES_STATE they are
/// the total file count, the current file number and the percent.
/// </summary>
public class ConstString
{
    /// <summary>
    /// 提示部分 
    /// </summary>
    public const string TIPS_LOADING = "加载中: ";

    /// <summary>
    /// 获得提示
    /// </summary>
    public const string TIPS_GOT = "获得:";

    /// <summary>
    /// 货币不足提示
    /// </summary>
    public const string TIPS_CURRENCY_SHOTAGE = "不足，是否充值?";

    /// <summary>
    /// 磁铁属性描述
    /// </summary>
    public const string STAT_DESC_MAGNETISM = "磁铁持续时间增加{0}。";

    /// <summary>
    /// 金币名字
    /// </summary>
    public const string CURRENCY_NAME_GOLD = "金币";

    /// <summary>
    /// 钻石名字
    /// </summary>
    public const string CURRENCY_NAME_DIAMOND = "钻石";

    /// <summary>
    /// 游戏初始化
    /// </summary>
    public const string CHECK_UPDATE_INIT = "游戏初始化中,请稍后...";

    /// <summary>
    /// 游戏检查更新资源
    /// </summary>
    public const string CHECK_RES_START = "正在检查更新,请稍后...";

    /// <summary>
    /// 游戏连接服务器失败
    /// </summary>
    public const string CHECK_RES_FAIL = "连接失败，等待进入游戏";


    /// <summary>
    /// 游戏开始更新资源
    /// </summary>
    public const string RES_UPDATE_START = "开始更新资源";

    /// <summary>
    /// 游戏更新资源
    /// </summary>
    public const string RES_UPDATE = "正在更新资源";

    /// <summary>
    /// 游戏更新资源完成
    /// </summary>
    public const string RES_UPDATE_DONE = "更新完成，等待进入游戏";

    /// <summary>
    /// 游戏版本需要更新
    /// </summary>
    public const string VER_NEED_UPDATE = "当前游戏版本需要更新";

    /// <summary>
    /// 游戏加载资源
    /// </summary>
    public const string RES_LOADING = "正在加载资源...";

    /// <summary>
    /// 游戏加载资源完成
    /// </summary>
    public const string RES_LOAD_DONE = "资源加载完成";

    /// <summary>
    /// 游戏更新资源状态显示
    /// </summary>
    public const string TIPS_UPRES_STATE = "文件总数:{0} 正在下载第{1}个文件> {2}%";

    /// <summary>
    /// General notice for bad data; it asks the user to retry later.
    /// </summary>
    public const string INFO_EXCEPTION = "数据异常，稍后重试";

    /// <summary>
    /// {0} is the error code that was received.
    /// </summary>
    public const string INFO_ERROR_UNKNOW = "通信失败，错误代码：{0}";

    /// <summary>
    /// Notice for a network connection failure; it asks the user to retry.
    /// </summary>
    public const string INFO_CONN_FAIL = "网络连接失败，请重试！";

}
