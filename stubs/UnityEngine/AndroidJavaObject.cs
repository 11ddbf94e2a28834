// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass: there is no Java VM here, so every call and field read gives the default value.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public T Get<T>(string fieldName) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
