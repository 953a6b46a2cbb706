/*
 * Converts objects to and from XML with XmlSerializer and to and from JSON with
 * DataContractJsonSerializer, and encrypts or decrypts strings with TripleDES. Deserialize and
 * Serializer let exceptions reach the caller. The generic methods and both crypto methods catch
 * every exception and return null or an empty string. MapPathManagerLine relies on Deserialize
 * throwing so that it can log a failed load.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace SelraRix
{
    public class XmlUtil
    {
        public static object Deserialize(Type type, string xml)
        {
            using (StringReader sr = new StringReader(xml))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(type);
                // Throws if the XML does not match the given type or is malformed, since nothing
                // here catches.
                return xmlSerializer.Deserialize(sr);
            }
        }
        public static string Serializer(Type type, Object obj)
        {
            MemoryStream ms = new MemoryStream();
            XmlSerializer xmldes = new XmlSerializer(type);
            xmldes.Serialize(ms, obj);
            // Rewinds after writing so the reader starts at the first byte; otherwise ReadToEnd
            // would return nothing.
            ms.Position = 0;
            StreamReader sr = new StreamReader(ms);
            string str = sr.ReadToEnd();
            sr.Dispose();
            ms.Dispose();
            return str;
        }

        public static string JsonSerialize<T>(T obj) where T : class
        {
            if (obj == null) return null;
            try
            {
                // Uses the runtime type of obj rather than T, so a derived object is written with
                // its own members.
                DataContractJsonSerializer json = new DataContractJsonSerializer(obj.GetType());
                using (MemoryStream stream = new MemoryStream())
                {
                    json.WriteObject(stream, obj);
                    stream.Position = 0;
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static T JsonDeserialize<T>(string strSerialize) where T : class
        {
            if (strSerialize == null)
                return null;

            DataContractJsonSerializer ds = new DataContractJsonSerializer(typeof(T));
            try
            {
                // The string is encoded as UTF-8 bytes for the reader. Malformed JSON, or JSON
                // that does not fit T, yields null.
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(strSerialize)))
                {
                    return (T)ds.ReadObject(ms);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        public static T XmlDeserialize<T>(string strSerialize) where T : class
        {
            // Returns null for null input, for malformed XML, or for a root that does not match T.
            if (strSerialize == null)
                return null;
            try
            {
                using (StringReader sr = new StringReader(strSerialize))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    return (T)serializer.Deserialize(sr);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string XmlSerializer<T>(T obj) where T : class
        {
            if (obj == null) return null;
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    // Uses the runtime type of obj, like JsonSerialize.
                    var xmldes = new XmlSerializer(obj.GetType());
                    xmldes.Serialize(stream, obj);
                    stream.Position = 0;
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        public static string EncryptString(string Value, string sKey, string sIV)
        {
            try
            {
                // The key and IV arrive as Base64. Bad Base64, or a key length TripleDES rejects,
                // throws and yields an empty string. The text is UTF-8 encoded, encrypted in ECB
                // mode with PKCS7 padding, and returned as Base64.
                SymmetricAlgorithm mCSP = new TripleDESCryptoServiceProvider();
                mCSP.Key = System.Convert.FromBase64String(sKey);
                mCSP.IV = System.Convert.FromBase64String(sIV);
                mCSP.Mode = CipherMode.ECB;
                mCSP.Padding = PaddingMode.PKCS7;
                ICryptoTransform ct = mCSP.CreateEncryptor(mCSP.Key, mCSP.IV);
                byte[] byt = Encoding.UTF8.GetBytes(Value);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
                cs.Write(byt, 0, byt.Length);
                // FlushFinalBlock writes the padded last block; without it the output would be
                // short.
                cs.FlushFinalBlock();
                cs.Close();

                // MemoryStream.ToArray still works after closing the CryptoStream has also closed
                // ms.
                return System.Convert.ToBase64String(ms.ToArray());
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 解密字符串
        /// </summary>
        /// <param name="Value">解密的字符串</param>
        /// <returns>解密后的字符串</returns>
        public static string DecryptString(string Value, string sKey, string sIV)
        {
            try
            {
                // Mirrors EncryptString, so the same Base64 key and IV must be given. A wrong key
                // or altered input makes Base64 decoding or the padding check fail. The empty
                // string returned on failure cannot be told apart from decrypting an empty text.
                SymmetricAlgorithm mCSP = new TripleDESCryptoServiceProvider();
                mCSP.Key = System.Convert.FromBase64String(sKey);
                mCSP.IV = System.Convert.FromBase64String(sIV);
                mCSP.Mode = CipherMode.ECB;
                mCSP.Padding = PaddingMode.PKCS7;
                ICryptoTransform ct = mCSP.CreateDecryptor(mCSP.Key, mCSP.IV);
                byte[] byt = System.Convert.FromBase64String(Value);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
                cs.Write(byt, 0, byt.Length);
                cs.FlushFinalBlock();
                cs.Close();

                return Encoding.UTF8.GetString(ms.ToArray());
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }
    }
}
