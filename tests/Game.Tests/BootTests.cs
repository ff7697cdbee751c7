using Xunit;

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void BootReachesTheMenuWithTheCurrencyBar()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 15");
                Assert.Contains("更新完成", game.Log.ToString());
                Assert.Contains(game.Player.Show(), l => l == "click UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/MissionEnterButton");
            }
        }
    }
}
