// Stand-in for UnityEngine.Networking and WWWForm: real HTTP, finished off the main thread and
// polled by the frame loop through the request's operation.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Not commented.
    /// </summary>
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data = new byte[0];

        public string text
        {
            get { return Encoding.UTF8.GetString(data); }
        }
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        internal string name;

        /// <summary>
        /// The readable flag is ignored here. In Unity it decides whether scripts can read the
        /// downloaded texture's pixels.
        /// </summary>
        public DownloadHandlerTexture(bool readable)
        {
        }

        /// <summary>
        /// The downloaded PNG's size comes from its header.
        /// </summary>
        public Texture2D texture
        {
            // Each read builds a new Texture2D that holds only the PNG's size and a name. Unity's
            // handler instead returns the image decoded from the downloaded bytes.
            get { return new Texture2D(PngSize.width(data), PngSize.height(data)) { name = name }; }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Every request here gives up after 10 seconds, while a UnityWebRequest has no timeout
        /// unless one is set.
        /// </summary>
        private static HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private HttpMethod _method = HttpMethod.Get;
        private HttpContent _content;

        public string url;
        public DownloadHandler downloadHandler;
        public string error;
        public bool isNetworkError;
        public bool isHttpError;

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public static UnityWebRequest Get(string url)
        {
            return new UnityWebRequest(url) { downloadHandler = new DownloadHandler() };
        }

        /// <summary>
        /// The form goes as UTF-8 url-encoded fields.
        /// </summary>
        public static UnityWebRequest Post(string url, WWWForm form)
        {
            return new UnityWebRequest(url)
            {
                _method = HttpMethod.Post,
                _content = new FormUrlEncodedContent(form.fields),
                downloadHandler = new DownloadHandler(),
            };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await _client.SendAsync(new HttpRequestMessage(_method, url) { Content = _content });
                    byte[] data = await response.Content.ReadAsByteArrayAsync();
                    if (downloadHandler != null)
                    {
                        downloadHandler.data = data;
                        if (downloadHandler is DownloadHandlerTexture texture)
                        {
                            texture.name = url.Substring(url.LastIndexOf('/') + 1);
                        }
                    }
                    isHttpError = (int)response.StatusCode >= 400;
                    error = isHttpError ? "HTTP/1.1 " + (int)response.StatusCode : null;
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    error = e.Message;
                }
                operation._isDone = true;
            });
            return operation;
        }

        public void Dispose()
        {
            _content?.Dispose();
        }
    }
}
