// Stand-in for UnityEngine.TextAsset: the bytes of a file under Resources/ (Resources.Load finds it by path, any extension).

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public byte[] bytes { get; private set; }
    }
}
