// Stand-in for UnityEngine.SystemInfo: facts of the machine the stand-in runs on.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return Environment.MachineName; }
        }

        /// <summary>A stable id of this machine: the MD5 of its name, in hex, as Unity's ids look.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        /// <summary>0: the frequency is not known here (Unity reports 0 when it cannot tell).</summary>
        public static int processorFrequency
        {
            get { return 0; }
        }

        /// <summary>Memory in MB.</summary>
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }
    }
}
