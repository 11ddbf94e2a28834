using System;
using UnityEngine;

namespace Assets.Scripts.Server
{
    /// <summary>
    /// Connection to the game's servers. This build has none (offline stand-in): it never connects
    /// and every request fails, answering null, so callers take their no-connection branch.
    /// </summary>
    public class Server
    {
        private static Server _instance;

        public static Server Instance
        {
            get { return _instance ?? (_instance = new Server()); }
        }

        /// <summary>
        /// False: there is no server. Only a test's own call sets it, for the game's online branches; requests
        /// still fail.
        /// </summary>
        public bool IsConnected { get; set; }

        /// <summary>
        /// Sends a command; onResponse gets the answer, or null when the request failed.
        /// </summary>
        public void Send(string command, string body, Action<string> onResponse)
        {
            Debug.LogFormat("Server: no connection, '{0}' not sent", command);
            if (onResponse != null)
            {
                onResponse(null);
            }
        }
    }
}
