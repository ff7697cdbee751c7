// Stand-in for the game's web server (the /logic/*.php calls of NetworkUtil.WebConnect); not its code.
// Each reply is "SUCCESS;<text>" or "FAIL;<reason>", read from the data files in its folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace StandIn.Servers
{
    public class GameServer
    {
        private readonly string dir;
        private readonly object codeLock = new object();

        public GameServer(string dir)
        {
            this.dir = dir;
        }

        // call: the name after /logic/ without ".php"; null for a call the game does not make.
        public string Answer(string call, Dictionary<string, string> fields)
        {
            switch (call)
            {
                case "getGameConfig":
                    return FirstLine("gameConfig.txt");
                case "getAdvertiseConfig":
                    return FirstLine("advertiseConfig.txt");
                case "checkCode":
                    fields.TryGetValue("Uid", out string uid);
                    fields.TryGetValue("Code", out string code);
                    return CheckCode(uid ?? string.Empty, (code ?? string.Empty).Trim());
                default:
                    return null;
            }
        }

        private string FirstLine(string file)
        {
            foreach (string[] line in Lines(file, 1))
                return "SUCCESS;" + line[0];
            return "FAIL;error";
        }

        // codes.txt: "CODE BATCH REWARDS"; usedCodes.txt (state): "CODE UID".
        // A code goes once; a player gets one code per batch.
        private string CheckCode(string uid, string code)
        {
            lock (codeLock)
            {
                var codes = new List<string[]>(Lines("codes.txt", 3));
                string[] entry = codes.FindLast(line => line[0] == code);
                if (code.Length == 0 || entry == null)
                    return "FAIL;error";

                var usedBy = new Dictionary<string, string>();
                foreach (string[] line in Lines("usedCodes.txt", 2))
                    usedBy[line[0]] = line[1];
                if (usedBy.TryGetValue(code, out string user))
                    return user == uid ? "FAIL;exchanged" : "FAIL;used";
                foreach (string[] other in codes)
                    if (other[1] == entry[1] && usedBy.TryGetValue(other[0], out user) && user == uid)
                        return "FAIL;exchanged";

                string state = Path.Combine(dir, "usedCodes.txt");
                if (!File.Exists(state))
                    File.WriteAllText(state, "# Gift codes already taken (state of /logic/checkCode): CODE UID\n");
                File.AppendAllText(state, code + " " + uid + "\n");
                return "SUCCESS;" + entry[2];
            }
        }

        // The non-empty lines of a data file that are not "#" comments, split on spaces into n parts
        // (missing trailing parts are empty).
        private IEnumerable<string[]> Lines(string file, int n)
        {
            string path = Path.Combine(dir, file);
            if (!File.Exists(path)) yield break;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] parts = line.Split(' ', n, StringSplitOptions.RemoveEmptyEntries);
                int got = parts.Length;
                Array.Resize(ref parts, n);
                for (int i = got; i < n; i++) parts[i] = string.Empty;
                yield return parts;
            }
        }
    }
}
