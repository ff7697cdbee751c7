// Stand-in for Unity's UnityEngine.WWW and WWWForm (engine API): real HTTP GET/POST through
// HttpClient on a background task, and file:// reads; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(new FormUrlEncodedContent(fields).ReadAsStringAsync().Result); }
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        internal readonly Task task;
        volatile bool done;
        byte[] result;
        string failure;

        public string url { get; private set; }

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Task.Run(() => Fetch(form == null ? null : new FormUrlEncodedContent(form.fields)));
            Engine.pendingWWW.Add(this);
        }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            task = Task.Run(() => Fetch(postData == null ? null : new ByteArrayContent(postData)));
            Engine.pendingWWW.Add(this);
        }

        void Fetch(HttpContent post)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = new Uri(url).LocalPath;
                    if (File.Exists(path)) result = File.ReadAllBytes(path);
                    else failure = "Couldn't open file " + path;
                }
                else
                {
                    HttpResponseMessage response = post == null ? client.GetAsync(url).Result : client.PostAsync(url, post).Result;
                    result = response.Content.ReadAsByteArrayAsync().Result;
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                Exception inner = e is AggregateException ae && ae.InnerException != null ? ae.InnerException : e;
                failure = inner.Message;
            }
            done = true;
        }

        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress is only 0 or 1 in this stub, unlike Unity, where it climbs through the
        /// download.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? failure : null; } }

        public string text
        {
            get
            {
                if (!done || result == null) return "";
                using (var reader = new StreamReader(new MemoryStream(result), Encoding.UTF8, true)) return reader.ReadToEnd();
            }
        }

        // The bundle's art is missing here: it yields placeholders named after what is asked.
        public AssetBundle assetBundle
        {
            get { return done && failure == null ? new AssetBundle { name = Path.GetFileNameWithoutExtension(new Uri(url).LocalPath) } : null; }
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

        /// <summary>
        /// Disposing here only drops the request from the engine's pending list and lets the
        /// background fetch run on; Unity's Dispose aborts the download.
        /// </summary>
        public void Dispose() { Engine.pendingWWW.Remove(this); }
    }
}
