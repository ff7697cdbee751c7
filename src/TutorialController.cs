using UnityEngine;

/// <summary>
/// Watches the running game for the spots where an in-run tutorial tip is due (TutorialManager
/// knows the spots) and lets TutorialManager pause the game and show the tip.
/// </summary>
public class TutorialController : MonoBehaviour
{
	private InGameScriptCS hInGameScriptCS;
	private ControllerScriptCS hControllerScriptCS;

	void Start()
	{
		GameDataManager.Instance.hTutorialControllerCS = this;
		hInGameScriptCS = GetComponent<InGameScriptCS>();
		hControllerScriptCS = GetComponent<ControllerScriptCS>();
	}

	void Update()
	{
		if (!hInGameScriptCS.isGameRun())
		{
			return;
		}
		if (TutorialManager.Instance.CheckLevelTutorial())
		{
			TutorialManager.Instance.LevelTutorial(hInGameScriptCS, hControllerScriptCS);
		}
		else if (TutorialManager.Instance.CheckEndlessTutorial())
		{
			TutorialManager.Instance.EndlessPetForTutorial(hInGameScriptCS);
		}
	}
}
