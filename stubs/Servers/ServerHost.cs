// Stand-in for the game's web server and its resource-update server, both answered by one HttpListener
// on 127.0.0.1 (the code reads their base addresses from GAME_SERVER_URL and UPDATE_SERVER_URL); not their code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace StandIn.Servers
{
    public class ServerHost : IDisposable
    {
        private HttpListener listener;
        private GameServer game;
        private UpdateServer update;

        public string BaseUrl { get; private set; }
        public int Port { get; private set; }

        // port 0 takes a free port; dataDir holds game/ (web server data) and update/ (files the update server serves).
        public void Start(int port, string dataDir)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            string root = Path.GetFullPath(dataDir);
            game = new GameServer(Path.Combine(root, "game"));
            update = new UpdateServer(Path.Combine(root, "update"));
            Port = port;
            BaseUrl = "http://127.0.0.1:" + port;
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            Task.Run(Loop);
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Close();
            listener = null;
        }

        public void Dispose() { Stop(); }

        private async Task Loop()
        {
            HttpListener l = listener;
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await l.GetContextAsync(); }
                catch (Exception) { break; }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            byte[] body = null;
            string type = "application/octet-stream";
            try
            {
                if (path.StartsWith("/logic/", StringComparison.Ordinal))
                {
                    string call = path.Substring("/logic/".Length);
                    if (call.EndsWith(".php", StringComparison.Ordinal)) call = call.Substring(0, call.Length - 4);
                    string reply = game.Answer(call, ReadFields(ctx.Request));
                    if (reply != null) { body = Encoding.UTF8.GetBytes(reply); type = "text/plain; charset=utf-8"; }
                }
                else
                {
                    body = update.Get(path);
                    if (body != null && path.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)) type = "text/xml; charset=utf-8";
                }
                ctx.Response.StatusCode = body == null ? 404 : 200;
                ctx.Response.ContentType = type;
                body = body ?? Encoding.UTF8.GetBytes("not found");
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine("[servers] error " + path + ": " + e.Message);
                ctx.Response.StatusCode = 500;
            }
            Console.WriteLine("[servers] " + ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " -> " + ctx.Response.StatusCode);
            ctx.Response.Close();
        }

        // Form fields from the query string and from a urlencoded or multipart POST body.
        private static Dictionary<string, string> ReadFields(HttpListenerRequest req)
        {
            var fields = new Dictionary<string, string>();
            AddUrlEncoded(fields, req.Url.Query.TrimStart('?'));
            if (!req.HasEntityBody) return fields;
            string text;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
            string ctype = req.ContentType ?? string.Empty;
            int b = ctype.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (ctype.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase) && b >= 0)
            {
                string boundary = "--" + ctype.Substring(b + 9).Trim('"');
                foreach (string part in text.Split(boundary))
                {
                    int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                    int n = part.IndexOf("name=\"", StringComparison.Ordinal);
                    if (split < 0 || n < 0 || n > split) continue;
                    string name = part.Substring(n + 6, part.IndexOf('"', n + 6) - n - 6);
                    string value = part.Substring(split + 4);
                    fields[name] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
                }
            }
            else
            {
                AddUrlEncoded(fields, text);
            }
            return fields;
        }

        private static void AddUrlEncoded(Dictionary<string, string> fields, string text)
        {
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                fields[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
        }
    }
}
