using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class Scratch
    {
        [Fact]
        public void Explore()
        {
            string[] lines = File.ReadAllLines("/tmp/jc/scratch.txt");
            using (var game = new GameSession())
            {
                foreach (string l in lines)
                {
                    if (l.StartsWith("frag ")) { var p = l.Split(' '); FragmentModule.GetInstance().SetFragmentNum(int.Parse(p[1]), int.Parse(p[2])); game.Log.WriteLine("> " + l); continue; }
                    if (l.StartsWith("gold ")) { PlayerModule.Instance.HandleGold(int.Parse(l.Substring(5)), true); continue; }
                    if (l.StartsWith("diamond ")) { PlayerModule.Instance.HandleDiamond(int.Parse(l.Substring(8)), true); continue; }
                    if (l == "paykey") { File.WriteAllText(Path.Combine(game.Dir, "server/game/gameConfig.txt"), "false,False,true\n"); game.Player.Boot(); continue; }
                    if (l == "notut") { File.WriteAllText(Path.Combine(game.Dir, "server/game/gameConfig.txt"), "false,False,false\n"); game.Player.Boot(); continue; }
                    if (l == "boot") { game.Player.Boot(); continue; }
                    game.Log.WriteLine("> " + l);
                    game.Run(l);
                }
                File.WriteAllText("/tmp/jc/scratch.out", game.Log.ToString());
            }
        }
    }
}
