// Stand-in for the Unity player's start (host program): boot the game, then run typed commands
// from standard input, one a line; not Unity's code.
using System;

namespace StandIn.Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var player = new GamePlayer(Console.Out);
            player.Boot();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                Console.WriteLine("> " + line.Trim());
                if (!player.Execute(line)) break;
            }
            return 0;
        }
    }
}
