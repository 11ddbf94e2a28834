// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass: there is no Java VM off Android, so making one fails
// as it does in Unity on other platforms.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new InvalidOperationException("AndroidJavaObject is not supported on this platform: no Java VM (" + className + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public T Get<T>(string fieldName)
        {
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return default(T);
        }
    }
}
