// Stand-in for UnityEngine.ImageConversion: LoadImage reads the size of a PNG or JPEG and resizes the texture to it.
namespace UnityEngine
{
    public static class ImageConversion
    {
        /// <summary>False (texture unchanged) when the data is neither PNG nor JPEG.</summary>
        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            if (!ReadSize(data, out int w, out int h)) return false;
            tex.width = w;
            tex.height = h;
            return true;
        }

        private static bool ReadSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24) return false;
            if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
                h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
                return true;
            }
            if (d[0] != 0xFF || d[1] != 0xD8) return false;
            // JPEG: walk the segments to the first start-of-frame marker (C0..CF, except C4, C8, CC).
            for (int i = 2; i + 9 < d.Length;)
            {
                if (d[i] != 0xFF) return false;
                int marker = d[i + 1], length = d[i + 2] << 8 | d[i + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    h = d[i + 5] << 8 | d[i + 6];
                    w = d[i + 7] << 8 | d[i + 8];
                    return true;
                }
                i += 2 + length;
            }
            return false;
        }
    }
}
