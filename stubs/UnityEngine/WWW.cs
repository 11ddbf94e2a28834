// Stand-in for UnityEngine.WWW: a real HTTP GET through HttpClient that never blocks a frame (this machine reaches no
// network, so requests end in an error).
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private readonly HttpGet m_Get;

        public WWW(string url)
        {
            m_Get = new HttpGet(url);
        }

        public bool isDone
        {
            get { return m_Get.isDone; }
        }

        /// <summary>Null while running or after a success.</summary>
        public string error
        {
            get { return isDone ? m_Get.error : null; }
        }

        /// <summary>Nothing native to release here.</summary>
        public void Dispose()
        {
        }

        /// <summary>Form-encodes the text as Unity does: spaces become '+', other reserved characters %xx (lower case).</summary>
        public static string EscapeURL(string s)
        {
            return HttpUtility.UrlEncode(s, Encoding.UTF8);
        }
    }

    /// <summary>One GET on the thread pool; its results are read once isDone holds.</summary>
    internal sealed class HttpGet
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly Task m_Task;

        internal HttpGet(string url)
        {
            m_Task = Run(url);
        }

        internal bool isDone
        {
            get { return m_Task.IsCompleted; }
        }

        internal byte[] data { get; private set; }
        internal long responseCode { get; private set; }
        internal string error { get; private set; }
        internal bool networkError { get; private set; }

        private async Task Run(string url)
        {
            try
            {
                using (HttpResponseMessage response = await s_Client.GetAsync(url).ConfigureAwait(false))
                {
                    responseCode = (long)response.StatusCode;
                    data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                networkError = true;
                error = e.GetBaseException().Message;
            }
        }
    }
}
