// Stands in for the Unity engine: UnityEngine.Networking (UnityWebRequest with upload and download handlers, over the WWW transport).
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] payload;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { payload = data; }
    }

    public class DownloadHandler
    {
        internal byte[] received = new byte[0];
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequest
    {
        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        readonly string url, method;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }

        public void SetRequestHeader(string name, string value) { headers.Add(new KeyValuePair<string, string>(name, value)); }

        public AsyncOperation Send()
        {
            var op = new AsyncOperation();
            WebFetch.Send(url, method, uploadHandler?.payload, headers).ContinueWith(t => Engine.Post(() =>
            {
                responseCode = t.Result.code;
                if (downloadHandler != null)
                {
                    downloadHandler.received = t.Result.data;
                }
                op.isDone = true;
            }));
            return op;
        }
    }
}
