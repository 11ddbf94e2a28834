// Stand-in for UnityEngine.Networking.UnityWebRequest: a real HTTP GET through HttpClient, its operation completing on
// the first frame after the answer (this machine reaches no network, so requests end in a network error).
namespace UnityEngine.Networking
{
    public class UnityWebRequest : System.IDisposable
    {
        private readonly string m_Url;
        private HttpGet m_Get;

        private UnityWebRequest(string url)
        {
            m_Url = url;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public bool isDone
        {
            get { return m_Get != null && m_Get.isDone; }
        }

        public bool isNetworkError
        {
            get { return isDone && m_Get.networkError; }
        }

        public long responseCode
        {
            get { return isDone ? m_Get.responseCode : 0; }
        }

        public string error
        {
            get { return isDone ? m_Get.error : null; }
        }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            m_Get = new HttpGet(m_Url);
            var operation = new UnityWebRequestAsyncOperation();
            Poll(operation);
            return operation;
        }

        private void Poll(UnityWebRequestAsyncOperation operation)
        {
            if (!m_Get.isDone)
            {
                EngineLoop.beforeFrame.Add(() => Poll(operation));
                return;
            }
            downloadHandler.data = m_Get.data;
            operation.Complete();
        }

        /// <summary>Nothing native to release here.</summary>
        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }
}
