// Stand-in for the game's web server and resource-update server: the console start of ServerHost.
// Usage: Servers [--port N] [--data DIR]; then run the game with GAME_SERVER_URL and UPDATE_SERVER_URL set to the printed address.
using System;
using System.IO;
using System.Threading;

namespace StandIn.Servers
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8765;
            string data = Path.Combine(AppContext.BaseDirectory, "data");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--data") data = args[i + 1];
                else { Console.Error.WriteLine("usage: Servers [--port N] [--data DIR]"); return 2; }
            }
            if (args.Length % 2 != 0) { Console.Error.WriteLine("usage: Servers [--port N] [--data DIR]"); return 2; }

            var host = new ServerHost();
            host.Start(port, data);
            Console.WriteLine("[servers] listening on " + host.BaseUrl + " (data " + Path.GetFullPath(data) + ")");
            Console.WriteLine("[servers] GAME_SERVER_URL=" + host.BaseUrl + " UPDATE_SERVER_URL=" + host.BaseUrl);
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.Wait();
            host.Stop();
            return 0;
        }
    }
}
