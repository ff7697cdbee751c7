using Assets.Script.Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Levels and missions: the chapter map, a level's conditions, the goals in a run, stars and star rewards.
    public class LevelTests
    {
        const string Map = "UISystem/Root/SelectLevelUI/";
        const string Condition = "UISystem/Root/LevelConditionUI/LevelCondition/";

        static void OpenMap(GameSession game)
        {
            game.Player.Click("UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/MissionEnterButton");
            game.Player.Wait(3f);
            game.Player.Click("UISystem/Root/CharacterSelectUI/BottomBar/Bottom/EnterGameBtn");
            game.Player.Wait(5f);
        }

        // Stars saved as a finished run saves them (the game's own result path).
        static void SaveStars(int chapter, int missions, int star)
        {
            for (int m = 1; m <= missions; m++)
                MissionModule.GetInstance().UpdateMissionStatus(MissionModule.GetInstance().GetMissionData(chapter, m), star);
        }

        static bool Active(string path)
        {
            GameObject go = EngineHost.FindExisting(path);
            return go != null && go.activeInHierarchy;
        }

        [Fact]
        public void ARealRunEarnsStarsThatShowOnTheMapAndUnlockTheNextMission()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                OpenMap(game);
                Assert.True(game.Player.Click(Map + "Scroll View/UIGrid/LevelItem02"));
                Assert.Equal("通关上一关卡解锁", game.Label("PromptText(Clone)"));
                Assert.False(UISystem.Instance.IsOpening(LevelConditionUI.UIName));

                game.Player.Click(Map + "Scroll View/UIGrid/LevelItem01");
                game.Player.Wait(2f);
                Assert.Equal("收集10个金币就能获得1星奖励", game.Label("QuestTitle/CurrentGold"));
                game.Player.Click(Condition + "EnterGame");
                Assert.Equal("30个金币", game.Label("LevelGoal/Info/GoalBg/Value"));
                // The first coins lie in the middle lane, the next ones in the left lane.
                game.Run("wait 3.8", "swipe left", "wait 1.5");
                Assert.True(Active("UISystem/Root/GameLevelUI/Game/EvaluateStar/Star/Fg_01"));
                Assert.False(Active("UISystem/Root/GameLevelUI/Game/EvaluateStar/Star/Fg_02"));
                Assert.Equal("10", game.Label("EvaluateStar/Num"));
                game.Player.Wait(14f);
                int star = MissionModule.GetInstance().GetMissionPreview(1, 1).currentStar;
                Assert.Equal(MissionModule.GetInstance().GetMissionData(1, 1).GetStar(), star);
                Assert.True(star >= 1);

                game.Run("wait 3", "click UISystem/Root/MissionResultUI/FallObject/ButtonContinue", "wait 3");
                OpenMap(game);
                Assert.Equal(star.ToString(), game.Label("Scene_01/Bg_02/Explain/Star/Value"));
                Assert.False(Active(Map + "Scroll View/UIGrid/LevelItem02/UnLock"));
                Assert.True(Active(Map + "Scroll View/UIGrid/LevelItem03/UnLock"));

                // A worse result keeps the best; the save holds it across a restart.
                MissionModule.GetInstance().UpdateMissionStatus(MissionModule.GetInstance().GetMissionData(1, 1), 1);
                game.Player.Boot();
                game.Run("wait 8");
                Assert.Equal(star, MissionModule.GetInstance().GetMissionPreview(1, 1).currentStar);
                Assert.Equal(star, MissionModule.GetInstance().GetTotalStar());
            }
        }
    }
}
