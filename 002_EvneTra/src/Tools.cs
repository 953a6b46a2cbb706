/*
 * Writes any object to a file with BinaryFormatter, creating its directory first, and reads it
 * back cast to the requested type. SecurityHelper hashes a file's bytes with MD5.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

namespace EvneTra
{
    /// <summary>
    /// File helpers of the face picker: the face cache written and read with a BinaryFormatter.
    /// </summary>
    public static class Tools
    {
        public static void BinarySerializer<T>(T obj, string path)
        {
            // For a bare file name the directory is empty, and CreateDir then does nothing.
            CreateDir(Path.GetDirectoryName(path));
            // FileMode.Create replaces an existing file, so each write holds only the new object.
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, obj);
            }
        }

        public static T BinaryDeserialize<T>(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                // A missing file throws from FileMode.Open, and stored data of another type throws
                // on the cast.
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }

        public static void CreateDir(string dir)
        {
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }
    }

    public static class SecurityHelper
    {
        /// <summary>
        /// MD5 of a file's content as lower-case hex digits.
        /// </summary>
        public static string GetMD5(string fileName)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(fileName))
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(stream))
                {
                    // "x2" gives two lower-case digits per byte, e.g. 0x0A becomes "0a", so the
                    // 16-byte hash gives 32 characters.
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
