/*
 * Caches the game screen's objects found under its scene root, namely the star rating group under
 * Game/EvaluateStar and the level goal panel under LevelGoal, and exposes them as public fields
 * for other code to show, hide or update. All lookups run once, in the constructor, so the scene
 * root named after the class must exist first. A missing path that is followed by gameObject or
 * GetComponent throws there.
 */
using UnityEngine;

/// <summary>
/// 游戏界面
/// </summary>
public class GameLevelUI
{

	/// <summary>
	/// Class name used as the key to find this screen's scene root.
	/// </summary>
	public static string UIName 
	{
		get 
		{
			return typeof(GameLevelUI).Name;
		}
	}

	public GameLevelUI()
	{
		Transform tf = UISystem.Instance.FindSceneRoot(UIName);
		root = tf.gameObject;

		// The star rating lookups start from this Game child, while the level goal lookups start
		// from the root.
		gamePanel = tf.FindChild("Game").gameObject;

		//评级星星
		evaluateStar = gamePanel.transform.FindChild("EvaluateStar/Star").gameObject;
		// Same child as evaluateStarDistanceSign below, kept once as its sprite and once as its
		// GameObject.
		playerSignIcon = gamePanel.transform.FindChild("EvaluateStar/DistanceSign").GetComponent<UISprite>();
		// Suffixes 01 to 03 pair each star's foreground, background, target number and prompt
		// text.
		evaluateStarFg_01 = gamePanel.transform.FindChild("EvaluateStar/Star/Fg_01").gameObject;
		evaluateStarFg_02 = gamePanel.transform.FindChild("EvaluateStar/Star/Fg_02").gameObject;
		evaluateStarFg_03 = gamePanel.transform.FindChild("EvaluateStar/Star/Fg_03").gameObject;
		evaluateStarBg_01 = gamePanel.transform.FindChild("EvaluateStar/Star/Bg_01").gameObject;
		evaluateStarBg_02 = gamePanel.transform.FindChild("EvaluateStar/Star/Bg_02").gameObject;
		evaluateStarBg_03 = gamePanel.transform.FindChild("EvaluateStar/Star/Bg_03").gameObject;
		evaluateStarTargetNum_01 = gamePanel.transform.FindChild("EvaluateStar/Star/TargetNum_01").GetComponent<UILabel>();
		evaluateStarTargetNum_02 = gamePanel.transform.FindChild("EvaluateStar/Star/TargetNum_02").GetComponent<UILabel>();
		evaluateStarTargetNum_03 = gamePanel.transform.FindChild("EvaluateStar/Star/TargetNum_03").GetComponent<UILabel>();
		evaluateStarPromptText_01 = gamePanel.transform.FindChild("EvaluateStar/Star/PromptText_01").gameObject;
		evaluateStarPromptText_02 = gamePanel.transform.FindChild("EvaluateStar/Star/PromptText_02").gameObject;
		evaluateStarPromptText_03 = gamePanel.transform.FindChild("EvaluateStar/Star/PromptText_03").gameObject;
		evaluateStarScheduleBg = gamePanel.transform.FindChild("EvaluateStar/Schedule_bg").gameObject;
		// The progress foreground sprite is a child of the progress background.
		evaluateStarScheduleFg = gamePanel.transform.FindChild("EvaluateStar/Schedule_bg/Schedule_fg").GetComponent<UISprite>();
		evaluateStarTitle = gamePanel.transform.FindChild("EvaluateStar/Title/Fg").GetComponent<UISprite>();
		evaluateStarTitleObj = gamePanel.transform.FindChild("EvaluateStar/Title").gameObject;
		evaluateStarNum = gamePanel.transform.FindChild("EvaluateStar/Num").GetComponent<UILabel>();

		evaluateStarDistanceSign = gamePanel.transform.FindChild("EvaluateStar/DistanceSign").gameObject;
		//关卡目标
		levelGoal = tf.FindChild ("LevelGoal").gameObject;
		levelGoalValue = levelGoal.transform.FindChild ("Info/GoalBg/Value").GetComponent<UILabel> ();
		levelGoalSign = levelGoal.transform.FindChild ("Info/Sign/Fg").GetComponent<UISprite> ();
		// Four arrows per side, numbered 01 to 04.
		levelGoalLeftArrow_01 = levelGoal.transform.FindChild("Arrow/LeftArrow/Arrow_01").gameObject;
		levelGoalLeftArrow_02 = levelGoal.transform.FindChild("Arrow/LeftArrow/Arrow_02").gameObject;
		levelGoalLeftArrow_03 = levelGoal.transform.FindChild("Arrow/LeftArrow/Arrow_03").gameObject;
		levelGoalLeftArrow_04 = levelGoal.transform.FindChild("Arrow/LeftArrow/Arrow_04").gameObject;
		levelGoalRightArrow_01 = levelGoal.transform.FindChild("Arrow/RightArrow/Arrow_01").gameObject;
		levelGoalRightArrow_02 = levelGoal.transform.FindChild("Arrow/RightArrow/Arrow_02").gameObject;
		levelGoalRightArrow_03 = levelGoal.transform.FindChild("Arrow/RightArrow/Arrow_03").gameObject;
		levelGoalRightArrow_04 = levelGoal.transform.FindChild("Arrow/RightArrow/Arrow_04").gameObject;
		// Found by its full path from the root, which reaches the same object as a lookup from
		// levelGoal would.
		levelGoalTitleLabel = tf.FindChild ("LevelGoal/Info/Title/Label").GetComponent<UILabel> ();
		levelGoalInfo = tf.FindChild ("LevelGoal/Info").gameObject;
	}



	//评级星星
	public GameObject evaluateStarFg_01;
	public GameObject evaluateStarFg_02;
	public GameObject evaluateStarFg_03;
	public GameObject evaluateStarBg_01;
	public GameObject evaluateStarBg_02;
	public GameObject evaluateStarBg_03;
	public UILabel evaluateStarTargetNum_01;
	public UILabel evaluateStarTargetNum_02;
	public UILabel evaluateStarTargetNum_03; 
	public GameObject evaluateStarPromptText_01;
	public GameObject evaluateStarPromptText_02;
	public GameObject evaluateStarPromptText_03;
	public GameObject evaluateStarScheduleBg;
	public UISprite evaluateStarScheduleFg;
	public UISprite evaluateStarTitle;
	public GameObject evaluateStarTitleObj;
	public UILabel evaluateStarNum;
	public GameObject evaluateStarDistanceSign;

	/// <summary>
	/// The scene root itself, as found by UIName.
	/// </summary>
	public UnityEngine.GameObject root;
	
	public UnityEngine.GameObject gamePanel;
	public UnityEngine.GameObject evaluateStar;

	//关卡目标
	public GameObject levelGoal;
	public UILabel levelGoalValue;
	public UISprite levelGoalSign;
	public GameObject levelGoalLeftArrow_01;
	public GameObject levelGoalLeftArrow_02;
	public GameObject levelGoalLeftArrow_03;
	public GameObject levelGoalLeftArrow_04;
	public GameObject levelGoalRightArrow_01;
	public GameObject levelGoalRightArrow_02;
	public GameObject levelGoalRightArrow_03;
	public GameObject levelGoalRightArrow_04;
	public UILabel levelGoalTitleLabel;
	public GameObject levelGoalInfo;
	/// <summary>
	/// Same transform as evaluateStarDistanceSign, held as a sprite.
	/// </summary>
	public UISprite playerSignIcon;
}
