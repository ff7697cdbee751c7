/*
 * Gathers the game's shared settings into one class of fields with no methods: resource folder
 * prefixes, UI prefab names, XML config names, scene and background-music names, save-flag keys,
 * server endpoint paths and return codes, item ids and tuning numbers. Most members are const, so
 * their values are fixed at compile time and inlined wherever they are used. A few public static
 * fields near the top and at the end are mutable switches and counters that every caller shares
 * for the whole run. The endpoint paths start with "/" and SERVER_URL has no trailing slash, so
 * plain concatenation joins them with exactly one separator.
 */
using UnityEngine;

/// <summary>
///     全局常量
/// </summary>
public class GlobalConst
{
    // 服务器url
    public static string UPDATE_APK_URL = string.Empty;
    // 测试地址
    public const string ASSERT_URL = "http://192.168.16.11";
    // 正式地址       
    public const string SERVER_URL = "http://app.server.example/zombiebrother";
    // 客户端的版本号
    public const int    VER_CODE = 1;
    /// <summary>
    /// Unlike the const members, these three are ordinary static fields, so any code can reassign
    /// them at runtime and every other reader sees the new value. They start with debug off, update
    /// checking on and PayKeyFlag off.
    /// </summary>
    public static bool DEBUG_MODE = false;
    public static bool CHECK_UPDATE = true;
    public static bool PayKeyFlag = false;
    // 声音目录
    public const string DIR_AUDIO = "Audio/";
    // 数据目录 
    public const string DIR_XML = "Xml/";
    // 其他预制目录
    public const string DIR_OTHER = "Other/";
    // 角色预制物目录
    public const string DIR_CHARACTERS = "Characters/";
    // 宠物预制物目录
    public const string DIR_PETS = "Pet/";
    // 场景预制物目录
    public const string DIR_SCENEOBJECTS = "SceneObjects/";
    // 纹理目录
    public const string DIR_TEXTURE = "Texture/";
    // 材质目录
    public const string DIR_MATERIAL = "Material/";

    // android资源目录
    public const string DIR_ANDROID = "Android/";
    // iphone资源目录
    public const string DIR_IPHONE = "Iphone/";
    // editor资源目录
    public const string DIR_EDITOR = "Editor/";
    // 资源列表名称
    public const string ASSETSLISTNAME = "AssetsList.xml";
    // 下载目录
    public const string DIR_DOWNLOAD_ASSET = "SXParkour/Assetbundles/";
    // 验证版本号 
    public const string GetGameConfig = "/logic/getGameConfig";
    // 验证兑换码 
    public const string GetExchangeCode = "/logic/checkCode";
    // 宝箱广告 
    public const string GetAdBoxConfig = "/logic/getAdvertiseConfig";

    // 数据库名称  
    public const string TB_USER_INFO = "TB_UserInfo";

    public const float OBJ_DIS_BREAK = 130f;
    /// <summary>
    /// 22500 equals 150 × 150, and OBJ_DIS_PASSED's 2500 equals 50 × 50. Before tuning them, check
    /// whether the caller compares them with a distance or with a squared distance. In the squared
    /// case, raising 22500 to 40000 moves the effective range only from 150 to 200 units.
    /// </summary>
    public const float OBJ_DIS_CATCH = 22500.0f;//怪兽俘获玩家的距离
    public const float OBJ_DIS_PASSED = 2500.0f;//怪兽和玩家碰撞的判断距离
    /// <summary>
    /// This holds the same 22500 as OBJ_DIS_CATCH but is a separate constant, so changing the
    /// capture distance leaves this value unchanged, and the reverse is also true.
    /// </summary>
    public const float OBJ_DIS_HIDE = 22500.0f;
      
    #region Face
    /// <summary>
    /// This has no trailing slash, while UI_DIR_SCENE, UI_DIR_ITEM, UI_DIR_ATLAS and UI_DIR_EFFECT
    /// all end in "/". Appending a name directly to this value therefore does not form a sub-path;
    /// add the separator explicitly if one is needed.
    /// </summary>
    public const string UI_DIR_SYSTEM = "UI/UISystem";
    // 场景UI目录
    public const string UI_DIR_SCENE = "UI/Scene/";
    //item目录
    public const string UI_DIR_ITEM = "UI/Item/";
    // 图集目录
    public const string UI_DIR_ATLAS = "UI/Atlas/";
    // 特效目录
    public const string UI_DIR_EFFECT = "EffectObjects/";

    // 道具列表(本期去掉) 
    public const string UI_NAME_GIFTCENTER = "GiftCenterUI";
    // 宠物界面 
    public const string UI_NAME_PET = "PetUI";
    // 角色升级 
    public const string UI_NAME_CHARACTERUPGRADE = "CharacterUpgradeUI";
    // 消息中心 
    public const string UI_NAME_MESSAGE = "MessageUI";
    // 选关 
    public const string UI_NAME_SELECTLEVEL = "SelectLevelUI";
    // 解锁条件 
    public const string UI_NAME_LEVELCONDITION = "LevelConditionUI";
    // 角色礼包(本期去掉) 
    public const string UI_NAME_CHARGIFT = "CharGiftUI";
    // 宠物礼包(本期去掉) 
    public const string UI_NAME_PETGIFT = "PetGiftUI";
    // 强化界面
    public const string UI_NAME_INTENSIFY = "IntensifyUI";
    // 月卡提示界面 
    public const string UI_NAME_MONTHCARDTIP = "MonthCardTipUI";
    // 充值礼包界面1050
    public const string UI_NAME_GOODGIFTONEUI = "GoodGiftOneUI";
    // 充值礼包界面750 
    public const string UI_NAME_GOODGIFTTWOUI = "GoodGiftTwoUI";
    // 充值礼包界面600
    public const string UI_NAME_GOODGIFTTHREEUI = "GoodGiftThreeUI";
    // 购买人物界面
    public const string UI_NAME_GOODGIFTPLAYERUI = "GoodGiftPlayerUI";
    // 购买宠物界面
    public const string UI_NAME_GOODGIFTPETUI = "GoodGiftPetUI";

    // 排行item 
    public const string UI_NAME_ITEM_RANK = "PartnerRankItem";
    // 消息item 
    public const string UI_NAME_ITEM_MESSAGE = "MessageItem";

	/// <summary>
	/// These are the achievement-list row and achievement-reward item names. Like the other
	/// UI_NAME_ITEM_ values, they are plain strings that must spell the target name exactly,
	/// including case, because nothing here checks them.
	/// </summary>
	public const string   UI_NAME_ITEM_ACHIEVEMENT			= "AchievementItem";
	public const string   UI_NAME_ITEM_ACHV_REWARD			= "ACHVRewardItem";
    // 奖励item 
    public const string UI_NAME_ITEM_REWARD = "RewardItem";

    // 游戏内Combo得分item
    public const string UI_NAME_ITEM_NPCSCORE = "ComboScore";

    // 宠物技能item
    public const string UI_NAME_ITEM_PETSKILL = "PetSkill";

    // 超人回复item 
    public const string UI_NAME_ITEM_REVESUPERMAN = "Reve_superman";
    // 月卡回复item 
    public const string UI_NAME_ITEM_REVEMONTHCARD = "Reve_monthcard";
    // 幸运回复item 
    public const string UI_NAME_ITEM_REVELUCKY = "Reve_lucky";
    // 签到item
    public const string UI_NAME_ITEM_GIFTBOXSIGN = "Sign";

    // 活动list中的活动item 
    public const string UI_NAME_ITEM_ACTIVITY = "ActivityItem";

    // 难度级别中单个level的item 
    public const string UI_NAME_ITEM_LEVEL = "LevelItem";
    // 冒险item 
    public const string UI_NAME_ITEM_ADVENTURE = "AdventureItem";
    // 月卡item 
    public const string UI_NAME_ITEM_MONTHCARD = "MonthCardItem";
    // 奖励数值 
    public const string UI_NAME_ITEM_REWARDVALUE = "RewardValue";
    // 推荐文本 
    public const string UI_NAME_ITEM_PROMPTTEXT = "PromptText";
    // 月卡数值 
    public const string UI_NAME_ITEM_MONTHCARDVALUE = "MonthCardValue";
    // 选关 
    public const string UI_NAME_ITEM_SELECTPOINT = "SelectPoint";
    // 积分奖励item 
    public const string UI_NAME_ITEM_LOTTERY_PRIZE = "LotteryPrizeItem";
    // 月卡奖励item
    public const string UI_NAME_ITEM_MONTHCARDREWARD = "MonthCardReward";
    // 人物强化item
    public const string UI_NAME_ITEM_INTENSIFY = "IntensifyItem";
    #endregion

    #region XML需求
    // 人物列表
    public const string XML_DIR_CHARACTER = "CharacterConfig";
    // 无尽模式地图
    public const string XML_DIR_ENDLESS_MAP = "EndlessMap";
    // 无尽模式物品
    public const string XML_DIR_ENDLESS = "EndlessConfig";
    // 任务模式地图
    public const string XML_DIR_MISSION_MAP = "MissionMap";
    // 任务模式物品
    public const string XML_DIR_MISSION = "MissionConfig";
    // 每关达成条件
    public const string XML_DIR_CONDITION = "Condition";
    // BOSS出场方式
    public const string XML_DIR_BOSS_BEHAVIOR = "BossBehavior";
    // 物体配置
    public const string XML_DIR_SCENE_OBJECTS = "SceneObjects";
    // 宠物列表
    public const string XML_DIR_PET = "PetConfig";
    // 碎片列表
    public const string XML_DIR_FRAGMENT = "FragmentConfig";
    // 出场提示列表
    public const string XML_DIR_TIPS = "Tips";
    // 成就列表
    public const string XML_DIR_ACHIEVEMENT = "AchievementConfig";
    // 宠物固有技能配置
    public const string XML_DIR_PETCONSTSKILL = "PetConstSkillConfig";
    // 宠物附加技能配置
    public const string XML_DIR_PETADDSKILL = "PetAddSkillConfig";
    // VIP等级
    public const string XML_DIR_VIP = "VipConfig";
    // 积分兑换礼包
    public const string XML_DIR_LOTTERY = "LotteryConfig";
    // 登录奖励
    public const string XML_DIR_LOGIN_REWARD = "LoginReward";
    // 直购礼包
    public const string XML_DIR_RECHARGE_GIFT = "RechargeGift";
    // 月卡
    public const string XML_DIR_MONTHCARD = "MonthCard";
    // 主动道具
    public const string XML_DIR_ACTIVE_ITEM = "ActiveItemConfig";
    // 被动道具
    public const string XML_DIR_PASSIVE_ITEM = "PassiveItemConfig";
    // 钻石配置
    public const string XML_DIR_DIAMOND = "DiamondConfig";
    // 钻石配置(iPhone)
    public const string XML_DIR_DIAMOND_IPHONE = "DiamondConfig_IPhone";
    // 活动列表
    public const string XML_DIR_ACTIVITY = "ActivityConfig";
    // 五星奖励
    public const string XML_DIR_STAR_REWARD = "StarRewardConfig";
    #endregion

    #region 场景需求
    // 开机场景
    public const string SCENE_BOOT = "Boot";
    // 菜单场景
    public const string SCENE_MENU = "Menu";
    // 游戏场景
    public const string SCENE_GAME = "Parkour";
    #endregion

    #region 背景音乐
    // LOGO背景音乐
    public const string BGM_LOGO = "bgm_mainmenu";
    // 菜单背景音乐
    public const string BGM_MENU = "bgm_mainmenu";
    //BOOS背景音乐
    public const string BGM_BOSS = "bgm_boss";
    // 直升机背景音乐
    public const string BGM_AIRCRAFT = "bgm_aircraft";
    // 街道背景音乐
    public const string BGM_STREET = "bgm_street";
    // 超市背景音乐
    public const string BGM_SUPERMARKET = "bgm_supermarket";
    // 公园背景音乐
    public const string BGM_PARK = "bgm_park";
    #endregion

    #region 全局的对外的标识匹配符
    // 数值金币部分
    public const string FLAG_GOLD = "Gold";
    // 数值钻石部分
    public const string FLAG_DIAMOND = "Diamond";
    // 数值角色部分
    public const string FLAG_CHAR = "Character";
    // 数值宠物部分
    public const string FLAG_PET = "Pet";
    // 数值新人礼包部分
    public const string FLAG_FRESH = "Fresh";
    // 是否是第一次游戏 
    public const string FLAG_FIRSTPLAY = "FristPlay";
    // 匹配系统id的xx字符串 
    public const string FLAG_XX = "xx";
    // VIP 
    public const string FLAG_VIP = "VIP";
    // 是否是第一次复活
    public const string FLAG_FREEREVIVE = "FreeReveive";
    // 教学关卡
    public const string FLAG_TUTORIAL = "Tutorial";
    //历史最高距离
    public const string FLAG_BEST_DISTANCE = "BestDistance";
    //历史最高分数
    public const string FLAG_BEST_SCORE = "BestScore";
	// 历史第一次签到
	public const string FLAG_FIRST_ATTENDANCE 	= "FirstAttendance";
	// 签到时间
	public const string FLAG_ATTENDANCE_TIME 	= "AttendanceTime";
	// vip每日领取数量
	public const string FLAG_VIP_RECEIVE_TIMES 	= "VipReceiveTimes";
    //开枪
    public const string FLAG_CLICK_AD_SHOOT="AdShootFinish";
    #endregion

    #region 匹配符
    // 关卡 
    public const string PRE_LEVEL = "Lv.";
    // 关卡背景 
    public const string PRE_BG = "bg_";
    // 星星 
    public const string PRE_STAR = "star_";
    // 图标 
    public const string PRE_ICON = "icon_";
    // 标题 
    public const string PRE_TITLE = "title_";
    // 后缀名
    public const string SUF_AB_UNITY3D = ".unity3d";
    #endregion

    #region 服务器系统信息

    /// <summary>
    /// 10000 lies just below every character id (10001 to 10003, gift 10099), and the pet ids
    /// (20001 to 20003, gift 20099) lie higher still. ID_DEF_CHRACTER and ID_UI_CHARS_XIAOFEI share
    /// 10001, and ID_DEF_PET and ID_UI_PETS_COCO share 20001, so each default points at the first
    /// entry of its list. ID_DEF_CHARGIFTID and ID_UI_CHARS_CHARGIFT are both 10099. If you change
    /// one of a matched pair, change its partner too, or the default and the UI entry will point at
    /// different items.
    /// </summary>
    public const int ID_START_CREATE_ITEM = 10000;
    // 默认人物 
    public const int ID_DEF_CHRACTER = 10001;
    // 默认宠物
    public const int ID_DEF_PET = 20001;
    // 角色礼包 
    public const int ID_DEF_CHARGIFTID = 10099;

    // 角色消费 
    public const int ID_UI_CHARS_XIAOFEI = 10001;
    // 角色小侯
    public const int ID_UI_CHARS_XIAOHOU = 10002;
    // 角色开为奶 
    public const int ID_UI_CHARS_KAIWEINAI = 10003;

    // 礼包 
    public const int ID_UI_CHARS_CHARGIFT = 10099;

    // 宠物黑哥 
    public const int ID_UI_PETS_COCO = 20001;
    // 宠物火腿 
    public const int ID_UI_PETS_HAM = 20002;
    // 宠物小卢 
    public const int ID_UI_PETS_XIAOLU = 20003;

    // 礼包 
    public const int ID_UI_PETS_PETGIFT = 20099;

    // 人物和宠物的技能
    // 队长 
    public const string CHARACTER_CAPITAN_SKILL = "磁铁效果时间增加50%";
    // 四眼超人 
    public const string CHARACTER_SUPERMAN_SKILL = "额外复活一次";
    // 不想当牛仔 
    public const string CHARACTER_COWBOY_SKILL = "菠菜效果时间增加50%";
    // 胸无大志 
    public const string CHARACTER_AMERICAN_SKILL = "每1000米释放一次护盾";
    // 不回批橙 
    public const string CHARACTER_PICHENG_SKILL = "每2000米跳起飞行5秒";
    #endregion

    #region 成就系统
    /// <summary>
    /// 成就列表奖励宝箱的最大数量
    /// </summary>
    public const int    ACHIEVEMENT_MAXREWARDITEM_COUNT              = 10;
    // 每次奖励的
    public const int REWARDMONEY = 10;

    /// <summary>
    /// 成就系统里每一个成就的奖励物品数量
    /// </summary>
    public const int K_NUM_THREE = 3;
    /// <summary>
    /// 关卡星球的数量
    /// </summary>
    public const int K_NUM_CHAPTER_MAX = 4;
    /// <summary>
    /// 关卡场景的数量（10个）
    /// </summary>
    public const int K_NUM_STAGE_STAR = 10;
    /// <summary>
    /// 进度条
    /// </summary>
    public const int K_NUM_PROGRESS_MAX = 100;
    #endregion

    #region 服务器字符串和数值字符
    // 类型匹配的XML参数名
    public const string XML_NODE_TYPE = "Type";
    // 对象匹配XML的参数名
    public const string XML_NODE_ID = "Id";
    // 对象匹配XML的参数名
    public const string XML_NODE_UID = "Uid";
    // 等级匹配XML的参数名
    public const string XML_NODE_LEVEL = "Level";
    // 成就匹配 
    public const string XML_NODE_CF = "CF";
    // 物品数量 
    public const string XML_NODE_NUM = "Num";
    // 成就匹配是否有标示
    public const string XML_MODE_HAVEFLAG = "HaveFlag";
    // 成就匹配技能数量
    public const string XML_MODE_COUNT = "Count";
    // 成就状态
    public const string XML_MODE_ACHIEVEMENTSTATE = "AchievementState";

    // 参数分割符 
    public const string STR_SPIT_PARAM = ";";
    // KV分割符
    public const string STR_SPIT_KV = ":";
    // 键值对分割符 
    public const string STR_SPIT_KVPAIR = ",";
    // 参数分割符 
    public const string STR_SPIT_V = "_";
    // 斜线
    public const string STR_SPIT_SLASH = "/";
    // 数量前缀
    public const string STR_NUM_PRE = "x";
    // + 
    public const string CHAR_ADD = "+";
    // % 
    public const string CHAR_PERCENT = "%";
    // ￥ 
    public const string CHAR_RMB = "￥";
    // 、 
    public const string CHAR_CN_TON = "、";

    // 服务器返回码_正确 
    public const int ERR_SUCCESS = 0;
    // 操作正常 
    public const int OPT_SUCCESS = 0;
    #endregion

    #region 登录服务器返回码
    // 登录游戏版本错误
    public const int LOGIN_GAME_VERSION_ERROR = 100;
    // 资源版本错误
    public const int LOGIN_RESOURCE_VERSION_ERROR = 101;
    // session验证失败 
    public const int LOGIN_VERIFY_FAILED = 102;
    // 服务器关闭 
    public const int LOGIN_SERVER_CLOSED = 103;
    // 服务器正忙 
    public const int LOGIN_SERVER_BUSY = 104;
    // 服务器报错 
    public const int LOGIN_SERVER_ERROR = 105;
    // session无效
    public const int LOGIN_INVALID_SESSION = 106;
    // 账号验证失败 
    public const int LOGIN_ACCOUNT_FAILED = 107;
    // 服务器重名
    public const int LOGIN_SERVER_REPEAT = 108;
    // 空的账号名
    public const int LOGIN_EMPTY_ACCNAME = 109;
    // 密码错误
    public const int LOGIN_WROND_PASSWORD = 110;
    // 存在的账号
    public const int LOGIN_ALREADY_ACCOUNT = 111;
    // 不属于账号
    public const int LOGIN_ANOTHER_PLAYER = 112;
    // 使用平台授权码方式获取账户信息失败
    public const int LOGIN_PLAT_AUTHORIZE_FAILED = 113;

    // 账号不存在
    public const int LOGIN_ACCOUNT_NOT_EXIST = 114;
    #endregion

    #region 奖励赠送
    /// <summary>
    /// Because this is a const, 120 is copied into each place that uses it. The name gives no unit,
    /// so read the callers before changing it, and rebuild everything that refers to it.
    /// </summary>
    public const int FRESHMAN = 120;
    #endregion

    #region 道具名称
    /// <summary>
    /// This follows the PRE_ICON pattern ("icon_" plus a lowercase name) but is written out in
    /// full. Combining PRE_ICON with FLAG_DIAMOND would instead give "icon_Diamond", which differs
    /// in case and so is a different string.
    /// </summary>
    public const string PIC_NAME_ICON_DIAMOND = "icon_diamond";
    #endregion

    #region 道具概率
    /// <summary>
    /// 随机抽取主动道具的概率(%)
    /// </summary>
    public const int ACTIVEITEMPRECENT = 70;

    /// <summary>
    /// 随机抽取碎片的概率(%)
    /// </summary>
    public const int FRAGMENTPRECENT = 50;
    #endregion

    // 角色碎片
    public const int XIAOFEIFRAGMENTID = 1100;
    /// <summary>
    /// The fragment ids run 1100, 1103, 1106, in the same order as the character ids 10001, 10002,
    /// 10003 for the same three names. Keep both lists in the same order when you add or move an
    /// entry.
    /// </summary>
    public const int XIAOHOUFRAGMENTID = 1103;
    public const int KAIWEINAIFRAGMENTID = 1106;
    // 角色礼包更新间隔
    public const int CharGiftUpdateTime = 60*60*3*24;//3天（秒间隔）
    
    /// <summary>
    /// From here to the end are static fields with initializers. Each initializer runs once, when
    /// the class is first used, so these values are the startup state. Afterwards only assignments
    /// made elsewhere change them, because nothing in this class resets them.
    /// </summary>
    public static bool isUnLock=true;
    public static bool isSceneUnLock=true;
    /// <summary>
    /// This counter starts at 0 and stays in memory only. It is not one of the FLAG_ save keys, so
    /// it begins again at 0 whenever the class is loaded afresh.
    /// </summary>
    public static int iPlayNum=0;
    public static bool isOBT=false;
    /// <summary>
    /// The array has four entries, the same number as K_NUM_CHAPTER_MAX, and all start true. It is
    /// a single shared instance, so an element written through any reference changes it for every
    /// reader. Reading an index of 4 or more throws IndexOutOfRangeException unless the array is
    /// resized.
    /// </summary>
    public static bool[] isFirstEnterMap = { true, true, true, true };
    public static bool isShowFPS=false;
    /// <summary>
    /// The tutorial switch starts on and the endless-mode debug switch starts off. Like the other
    /// flags here, both are shared by all code and can be reassigned anywhere.
    /// </summary>
    public static bool TUTORIAL_KEY=true;
    public static bool Endless_Debug=false;
    public static bool bDeclare_Key = true;
    /// <summary>
    /// bDeclare_Key starts true and bWeiXin_Key starts false. Both are shared mutable bools, read
    /// and written the same way as the is-prefixed flags above.
    /// </summary>
    public static bool bWeiXin_Key = false;
}
