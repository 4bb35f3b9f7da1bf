// Stands in for the Unity engine: WWW and WWWForm (real HTTP on a background task; GAME_HOST_MAP sends named hosts to local addresses).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal static class WebFetch
    {
        internal sealed class Result
        {
            public long code;
            public byte[] data = new byte[0];
            public string error;
        }

        static readonly HttpClient client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.All, UseCookies = false }) { Timeout = TimeSpan.FromSeconds(30) };
        static Dictionary<string, string> hostMap;

        static Dictionary<string, string> HostMap
        {
            get
            {
                if (hostMap == null)
                {
                    hostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (string pair in (Environment.GetEnvironmentVariable("GAME_HOST_MAP") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] kv = pair.Split('=', 2);
                        if (kv.Length == 2)
                        {
                            hostMap[kv[0].Trim()] = kv[1].Trim();
                        }
                    }
                }
                return hostMap;
            }
        }

        // Gives the URL to send to, or null (with the error) when its host is neither mapped nor this machine.
        internal static Uri Map(string url, out string error)
        {
            error = null;
            if (!Uri.TryCreate(url?.Trim(), UriKind.Absolute, out Uri u))
            {
                error = "Invalid URL";
                return null;
            }
            if (u.IsFile)
            {
                return u;
            }
            if (HostMap.TryGetValue(u.Host, out string to))
            {
                var b = new UriBuilder(u);
                string[] hp = to.Split(':');
                b.Host = hp[0];
                if (hp.Length > 1)
                {
                    b.Port = int.Parse(hp[1]);
                }
                return b.Uri;
            }
            if (u.IsLoopback)
            {
                return u;
            }
            // Any other host fails without a request being sent, where Unity's WWW would contact
            // it.
            error = "Cannot resolve destination host";
            return null;
        }

        internal static async Task<Result> Send(string url, string method, byte[] body, IEnumerable<KeyValuePair<string, string>> headers)
        {
            var r = new Result();
            try
            {
                Uri u = Map(url, out r.error);
                if (u == null)
                {
                    return r;
                }
                if (u.IsFile)
                {
                    if (File.Exists(u.LocalPath))
                    {
                        r.data = File.ReadAllBytes(u.LocalPath);
                    }
                    else
                    {
                        r.error = "Cannot connect to destination host";
                    }
                    return r;
                }
                var req = new HttpRequestMessage(new HttpMethod(method), u);
                if (body != null)
                {
                    req.Content = new ByteArrayContent(body);
                }
                foreach (KeyValuePair<string, string> h in headers ?? Enumerable.Empty<KeyValuePair<string, string>>())
                {
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                    {
                        req.Content.Headers.Remove(h.Key);
                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                using (HttpResponseMessage resp = await client.SendAsync(req))
                {
                    r.code = (long)resp.StatusCode;
                    r.data = await resp.Content.ReadAsByteArrayAsync();
                    if (!resp.IsSuccessStatusCode)
                    {
                        r.error = r.code + " " + resp.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                r.error = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
            return r;
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly Dictionary<string, byte[]> cached = new Dictionary<string, byte[]>();
        bool done, bundleMade;
        byte[] data = new byte[0];
        string err;
        AssetBundle bundle;

        public WWW(string url) : this(url, null, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers, null) { }

        WWW(string url, byte[] postData, Dictionary<string, string> headers, string cacheKey)
        {
            this.url = url;
            if (cacheKey != null && cached.TryGetValue(cacheKey, out byte[] hit))
            {
                data = hit;
                done = true;
                return;
            }
            Task<WebFetch.Result> t = WebFetch.Send(url, postData == null ? "GET" : "POST", postData, headers);
            t.ContinueWith(x => Engine.Post(() =>
            {
                data = x.Result.data;
                err = x.Result.error;
                if (cacheKey != null && err == null)
                {
                    cached[cacheKey] = data;
                }
                done = true;
            }));
        }

        /// <summary>
        /// The cache is an in-memory map from url#version to the bytes, filled only by successful
        /// downloads, unlike Unity, which keeps downloaded bundles on disk across runs.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, null, null, url + "#" + version); }
        internal static void ClearCache() { cached.Clear(); }

        readonly string url;
        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress jumps from 0 to 1 on completion; Unity reports partial progress during the
        /// download.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return err; } }
        public string text { get { using (var r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) return r.ReadToEnd(); } }
        public override bool keepWaiting { get { return !done; } }

        public AssetBundle assetBundle
        {
            get
            {
                if (!bundleMade && done && err == null)
                {
                    bundleMade = true;
                    bundle = AssetBundle.FromBytes(data, Resources.Segment(url));
                }
                return bundle;
            }
        }

        /// <summary>
        /// The data is not decoded: each call gives a new empty texture named after the URL's last
        /// segment, where Unity builds it from the downloaded image.
        /// </summary>
        public Texture2D texture { get { return done ? new Texture2D { name = Resources.Segment(url) } : null; } }

        /// <summary>
        /// Does nothing, so a request still running goes on to finish; Unity's Dispose aborts an
        /// in-progress download.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        internal byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); } }
        internal Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
    }
}
