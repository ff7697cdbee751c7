/*
 * Boots a fresh session through the update check and login to the menu, checking the log, the
 * config bundle written to the save folder and which screens are open. Later reboots check that an
 * edited save still starts and which bundles a restart downloads again.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    // The start: logo, update check, login, menu.
    public class BootTests
    {
        /// <summary>
        /// Contains compares whole lines of the screen dump, so this exact line means the menu's
        /// mission button is showing.
        /// </summary>
        const string MissionButton = "click UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/MissionEnterButton";

        [Fact]
        public void BootRunsTheUpdateCheckAndLoginToTheMenu()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                Assert.Contains("更新完成，进入游戏", game.Log.ToString());
                Assert.True(File.Exists(Path.Combine(game.Dir, "save/SXParkour/Assetbundles/Editor/Config.unity3d")));
                Assert.Contains(MissionButton, game.Player.Show());
                Assert.True(UISystem.Instance.IsOpening(MenuUI.UIName));
                Assert.False(UISystem.Instance.IsOpening(LoginUI.UIName));

                // A saved fragment that the tables no longer hold is passed over at the next start.
                string fragments = Path.Combine(game.Dir, "save/FragmentConfig.xml");
                // Puts a fragment whose ID the tables don't define first inside the root element;
                // the reboot must still reach the menu and still load fragment 1011.
                File.WriteAllText(fragments, File.ReadAllText(fragments).Replace("<FragmentConfig>",
                    "<FragmentConfig><Fragment ID=\"9999\"><CurrentNum>Jgw1422eiuQ=</CurrentNum></Fragment>"));
                game.Player.Boot();
                game.Run("wait 8");
                Assert.True(UISystem.Instance.IsOpening(MenuUI.UIName));
                Assert.NotNull(FragmentModule.GetInstance().GetFragmentData(1011));
            }
        }

        [Fact]
        public void ARestartFetchesOnlyFilesWhoseMd5DiffersFromTheList()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                string config = Path.Combine(game.Dir, "save/SXParkour/Assetbundles/Editor/Config.unity3d");
                byte[] served = File.ReadAllBytes(config);

                // Emptying the log leaves only the next boot's messages for the checks below.
                game.Log.GetStringBuilder().Clear();
                game.Player.Boot();
                game.Run("wait 8");
                // Only lines that start a resource update are joined, so an unchanged
                // Config.unity3d must not be among the files fetched.
                Assert.DoesNotContain("Config.unity3d][", game.Log.ToString().Split('\n').Where(l => l.StartsWith("开始更新资源")).Aggregate("", (a, b) => a + b));
                Assert.Contains(MissionButton, game.Player.Show());

                // Overwriting the saved bundle makes it differ from the list: the next boot
                // fetches it again and restores the served bytes, while MenuAtlas stays out of the
                // update lines.
                File.WriteAllText(config, "changed");
                game.Log.GetStringBuilder().Clear();
                game.Player.Boot();
                game.Run("wait 8");
                Assert.Contains("Config.unity3d][", game.Log.ToString());
                Assert.Equal(served, File.ReadAllBytes(config));
                Assert.DoesNotContain("MenuAtlas.unity3d][", game.Log.ToString().Split('\n').Where(l => l.StartsWith("开始更新资源")).Aggregate("", (a, b) => a + b));
            }
        }
    }
}
