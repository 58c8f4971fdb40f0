// Stand-in for Unity's web requests (UnityEngine.Networking, WWW, WWWForm): a URL reads the file
// UNITY_WEB_ROOT/<host><path>. No web root fails as with no network; no such file is an HTTP 404.
// Form fields are sent nowhere.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWWForm
    {
        public void AddField(string fieldName, string value) { }
    }

    public class WWW : AsyncOperation
    {
        public string error, text;
        public WWW(string url, WWWForm form)
        {
            error = Networking.UnityWebRequest.Fetch(url, out var data, out _);
            if (error == null) text = System.Text.Encoding.UTF8.GetString(data);
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data = new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        // Its size read from the PNG header.
        public Texture2D texture => new()
        {
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19],
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23],
        };
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        readonly string url;
        public bool isNetworkError, isHttpError;
        public string error;
        public DownloadHandler downloadHandler = new();

        public UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Post(string uri, WWWForm formData) => new(uri);
        public void Dispose() => downloadHandler = null;

        /// <summary>
        /// The file is read at once, so the request has finished before the returned operation is
        /// yielded, while Unity sends it in the background.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            error = Fetch(url, out downloadHandler.data, out isNetworkError);
            isHttpError = error != null && !isNetworkError;
            return new UnityWebRequestAsyncOperation();
        }

        internal static string Fetch(string url, out byte[] data, out bool network)
        {
            var path = Engine.WebPath(url);
            data = new byte[0];
            network = path == null;
            if (network) return "Cannot resolve destination host";
            if (!File.Exists(path)) return "HTTP/1.1 404 Not Found";
            data = File.ReadAllBytes(path);
            return null;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new(uri) { downloadHandler = new DownloadHandlerTexture() };
    }
}
