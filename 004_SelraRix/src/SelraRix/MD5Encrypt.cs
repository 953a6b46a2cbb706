using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SelraRix
{
    /// <summary>
    /// MD5 digests: the 16-character short form keys the language lookup of UI texts
    /// (MultiLanguage.ConvertString2); the file digest checks transferred files.
    /// </summary>
    public static class MD5Encrypt
    {
        public static string GetMd5String16(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                return BitConverter.ToString(hash, 4, 8).Replace("-", "");
            }
        }

        public static string GetMD5HashFromFile(string fileName)
        {
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(file);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
