using System.Collections.Generic;
using System.Linq;
using Assets.Script.Common;
using Xunit;

namespace Game.Tests
{
    // The run, from the menu.
    public class RunTests
    {
        const string Grid = "UISystem/Root/SelectLevelUI/Scroll View/UIGrid/";

        // Menu -> mission -> character select -> the level -> its conditions -> enter, then the countdown.
        static void EnterMission(GameSession game, string levelItem)
        {
            game.Run("click UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/MissionEnterButton", "wait 3",
                "click UISystem/Root/CharacterSelectUI/BottomBar/Bottom/EnterGameBtn", "wait 5",
                "click " + Grid + levelItem, "wait 2",
                "click UISystem/Root/LevelConditionUI/LevelCondition/EnterGame", "wait 4");
        }

        static ControllerScriptCS Runner { get { return GameDataManager.Instance.hControllerScriptCS; } }

        [Fact]
        public void MissionRunSteersCollectsAndEndsWithStarsAndGold()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                EnterMission(game, "LevelItem01");
                Assert.True(int.Parse(game.Label("Game/Score/Value")) > 0);
                int gold = PlayerModule.Instance.GetGold();
                string distance = game.Label("Game/Distance/Value");

                // Lanes: left twice stops at the outer lane; the coins there raise the coin count.
                game.Run("swipe left", "swipe left");
                Assert.Equal(0, Runner.LanePosition);
                game.Run("wait 2");
                Assert.NotEqual(distance, game.Label("Game/Distance/Value"));
                Assert.True(int.Parse(game.Label("Game/Currency/Value")) > 0);
                game.Run("swipe up");
                Assert.True(Runner.InAirState);
                game.Run("wait 1", "swipe down");
                Assert.True(Runner.InDuckState);

                // The course ends: the result shows the stars the coins earned and banks the gold.
                game.Run("wait 14");
                Assert.True(UISystem.Instance.IsOpening(MissionResultUI.UIName));
                Assert.True(MissionModule.GetInstance().GetMissionPreview(1, 1).currentStar > 0);
                // The screen counts up the run's gold and the star rewards; the run's coins are granted once.
                game.Run("wait 5");
                int total = int.Parse(game.Label("ResultInfo/TotalGold/Label"));
                Assert.True(total > 200);
                Assert.InRange(PlayerModule.Instance.GetGold() - gold, 1, total);
                game.Run("click UISystem/Root/MissionResultUI/FallObject/ButtonContinue", "wait 4");
                Assert.True(UISystem.Instance.IsOpening(MenuUI.UIName));
            }
        }

        [Fact]
        public void RunItemButtonUsesAnItemAndTheRunLeadsBackToTheMenu()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                game.Player.Click("UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/MissionEnterButton");
                game.Player.Wait(3f);
                game.Player.Click("UISystem/Root/CharacterSelectUI/BottomBar/Bottom/EnterGameBtn");
                game.Player.Wait(5f);
                game.Player.Click("UISystem/Root/SelectLevelUI/Scroll View/UIGrid/LevelItem01");
                game.Player.Wait(2f);
                game.Player.Click("UISystem/Root/LevelConditionUI/LevelCondition/EnterGame");
                game.Player.Wait(4f);
                Assert.True(UISystem.Instance.IsOpening(GameUI.UIName));

                ActiveItemModule.Instance.AddActiveItem(ActiveItemType.Magnet, 2);
                int magnets = ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet);
                Assert.True(game.Player.Click("UISystem/Root/GameUI/Game/Props/Magnet/MagnetBtn"));
                Assert.Equal(magnets - 1, ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet));
                Assert.True(game.Shows("label UISystem/Root/GameUI/Game/Props/Magnet/Num: " + (magnets - 1)));
                Assert.True(UISystem.Instance.gameUIMgr.GetPropManager().magnetShadow.activeSelf);

                game.Player.Click("UISystem/Root/GameUI/Game/PauseButton");
                game.Player.Wait(1f);
                game.Player.Click("UISystem/Root/GameUI/Pause/Anim/BackButton");
                game.Player.Wait(1f);
                game.Player.Click("UISystem/Root/GameUI/TwoConfirm/Anim/SureButton");
                game.Player.Wait(3f);
                Assert.False(UISystem.Instance.IsOpening(GameUI.UIName));
                Assert.True(UISystem.Instance.IsOpening(MenuUI.UIName));
            }
        }
    }
}
    }
}
