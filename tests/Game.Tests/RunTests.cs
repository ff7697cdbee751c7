using System.Collections.Generic;
using System.Linq;
using Assets.Script.Common;
using Xunit;

namespace Game.Tests
{
    // The run, from the menu.
    public class RunTests
    {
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
