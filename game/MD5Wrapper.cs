using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Helper class just to make our MD5 code look a little cleaner.
/// </summary>
[UnityEngine.NotRenamed]
[UnityEngine.NotConverted]
public static class MD5Wrapper
{
    /// <summary>
    /// Returns a Hex string MD5 checksum of the given string.
    /// The input is encoded as UTF-8 before hashing. A null input makes GetBytes throw.
    /// </summary>
    [UnityEngine.NotRenamed]
    public static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Padding keeps a leading zero on each byte, for example 0x0a becomes "0a", so 16
            // bytes give 32 hex characters.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}
