using System;
using System.IO;
using System.Linq;
using StandIn.Player;
using StandIn.Servers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // One game on a fresh save: the server stand-in on a copy of its data, the settings pointing at
    // it, and the player booted from the first scene.
    public sealed class GameSession : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter Log = new StringWriter();
        public readonly GamePlayer Player;
        readonly ServerHost server = new ServerHost();

        public GameSession()
        {
            CopyDir(Path.Combine(AppContext.BaseDirectory, "data"), Path.Combine(Dir, "server"));
            server.Start(0, Path.Combine(Dir, "server"));
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
            Environment.SetEnvironmentVariable("UPDATE_SERVER_URL", server.BaseUrl);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Dir, "save"));
            Player = new GamePlayer(Log);
            Player.Boot();
        }

        // Sets the server's game config ("tutorial,testVersion,payKey", read at login) and restarts.
        public void UseGameConfig(string config)
        {
            File.WriteAllText(Path.Combine(Dir, "server/game/gameConfig.txt"), config + "\n");
            Player.Boot();
        }

        // Runs the player's commands, one a line.
        public void Run(params string[] commands)
        {
            foreach (string c in commands) Player.Execute(c);
        }

        // The text of the active label whose path ends with the given suffix.
        public string Label(string pathEnd)
        {
            string line = Player.Show().FirstOrDefault(l => l.StartsWith("label ") && l.Substring(0, l.IndexOf(": ")).EndsWith(pathEnd));
            return line == null ? null : line.Substring(line.IndexOf(": ") + 2);
        }

        // Whether an on-screen line (as "show" prints it) starts with the given text.
        public bool Shows(string prefix)
        {
            return Player.Show().Any(l => l.StartsWith(prefix));
        }

        // Whether the object at the path is there and active.
        public static bool Active(string path)
        {
            UnityEngine.GameObject go = UnityEngine.GameObject.Find(path);
            return go != null && go.activeInHierarchy;
        }

        static void CopyDir(string from, string to)
        {
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, Path.GetRelativePath(from, f));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(f, target, true);
            }
        }

        public void Dispose()
        {
            server.Dispose();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
