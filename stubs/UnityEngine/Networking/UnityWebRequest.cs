// Stand-in for UnityEngine.Networking's UnityWebRequest (GET only): handed on to .NET's HttpClient, finished on the frame after the answer comes.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] m_Data;

        public byte[] data { get { return m_Data; } }
        public string text { get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); } }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        AsyncOperation m_Operation;
        Task<byte[]> m_Task;
        CancellationTokenSource m_Cancel;
        volatile float m_Progress;

        public UnityWebRequest(string url)
        {
            this.url = url;
            downloadHandler = new DownloadHandler();
        }

        public static UnityWebRequest Get(string url)
        {
            return new UnityWebRequest(url);
        }

        public string url { get; private set; }
        // Seconds; 0 waits for ever.
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; }
        public string error { get; private set; }
        public bool isDone { get { return m_Operation != null && m_Operation.isDone; } }
        public float downloadProgress { get { return isDone && error == null ? 1f : m_Progress; } }

        public AsyncOperation SendWebRequest()
        {
            m_Operation = new AsyncOperation();
            m_Cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
            m_Task = Fetch(m_Cancel.Token);
            Player.Ticked += Poll;
            Player.Resetting += Drop;
            return m_Operation;
        }

        async Task<byte[]> Fetch(CancellationToken token)
        {
            using (HttpResponseMessage response = await s_Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, token))
            {
                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpRequestException("HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase);
                }
                long length = response.Content.Headers.ContentLength ?? -1;
                using (Stream stream = await response.Content.ReadAsStreamAsync(token))
                {
                    MemoryStream body = new MemoryStream();
                    byte[] buffer = new byte[8192];
                    int read;
                    while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                    {
                        body.Write(buffer, 0, read);
                        if (length > 0)
                        {
                            m_Progress = (float)body.Length / length;
                        }
                    }
                    return body.ToArray();
                }
            }
        }

        // On the main thread, once a frame: hands the answer on when it has come.
        void Poll(float deltaTime)
        {
            if (!m_Task.IsCompleted)
            {
                return;
            }
            Drop();
            if (m_Task.IsCompletedSuccessfully)
            {
                downloadHandler.m_Data = m_Task.Result;
            }
            else if (m_Task.IsCanceled)
            {
                error = "Request timeout";
            }
            else
            {
                Exception e = m_Task.Exception.GetBaseException();
                // Every failure that is not an HTTP status gets this one message in the stub,
                // whereas Unity reports other causes with other messages, such as a host name that
                // cannot be resolved.
                error = e is HttpRequestException && e.Message.StartsWith("HTTP/") ? e.Message : "Cannot connect to destination host";
            }
            m_Operation.SetDone();
        }

        void Drop()
        {
            Player.Ticked -= Poll;
            Player.Resetting -= Drop;
        }

        // Drops a request still under way.
        public void Dispose()
        {
            if (m_Cancel != null && !isDone)
            {
                m_Cancel.Cancel();
                Drop();
            }
        }
    }
}
