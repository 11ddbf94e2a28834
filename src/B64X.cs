/*
 * Applies a repeating-key XOR and wraps the result in UTF-8 and Base64. Because XOR undoes itself,
 * Encode and Decode share the same core routine, as do Encrypt and Decrypt.
 */
using System;
using System.Text;

public static class B64X
{
    /// <summary>
    /// A new random key is made each process start, so Encode output can only be decoded by Decode
    /// within the same run.
    /// </summary>
    public static byte[] Key = Guid.NewGuid().ToByteArray();

    #region Base64

    public static string Encode(string value)
    {
        return Convert.ToBase64String(Encode(Encoding.UTF8.GetBytes(value), Key));
    }

    public static string Decode(string value)
    {
        return Encoding.UTF8.GetString(Encode(Convert.FromBase64String(value), Key));
    }

    public static string Encrypt(string value, string key)
    {
        return Convert.ToBase64String(Encode(Encoding.UTF8.GetBytes(value), Encoding.UTF8.GetBytes(key)));
    }

    public static string Decrypt(string value, string key)
    {
        return Encoding.UTF8.GetString(Encode(Convert.FromBase64String(value), Encoding.UTF8.GetBytes(key)));
    }

    /// <summary>
    /// Changes the input array in place and returns it. The key index wraps around, so with a
    /// 3-byte key, byte 4 is XORed with key byte 0.
    /// </summary>
    private static byte[] Encode(byte[] bytes, byte[] key)
    {
        int index = 0;

        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] ^= key[index];
            if (++index == key.Length)
            {
                index = 0;
            }
        }

        return bytes;
    }

    #endregion
}
