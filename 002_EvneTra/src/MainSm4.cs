using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Utilities.Encoders;

namespace EvneTra
{
    /// <summary>
    /// SM4 in ECB mode with PKCS7 padding (BouncyCastle). The key is 16 bytes: the key text itself,
    /// or its hex digits when hexString is set; a longer text is cut and a shorter one padded with
    /// zeros. The cipher text is written as hex digits.
    /// </summary>
    public class MainSm4
    {
        private static byte[] getKey(string secretKey, bool hexString)
        {
            byte[] key = hexString ? Hex.Decode(secretKey) : Encoding.UTF8.GetBytes(secretKey);
            byte[] key16 = new byte[16];
            Array.Copy(key, key16, Math.Min(key.Length, key16.Length));
            return key16;
        }

        private static byte[] process(bool forEncryption, string secretKey, bool hexString, byte[] input)
        {
            PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new SM4Engine(), new Pkcs7Padding());
            cipher.Init(forEncryption, new KeyParameter(getKey(secretKey, hexString)));
            return cipher.DoFinal(input);
        }

        public string Encrypt_ECB(string secretKey, bool hexString, string plainText)
        {
            return Hex.ToHexString(process(true, secretKey, hexString, Encoding.UTF8.GetBytes(plainText)));
        }

        public string Decrypt_ECB(string secretKey, bool hexString, string cipherText)
        {
            return Encoding.UTF8.GetString(process(false, secretKey, hexString, Hex.Decode(cipherText)));
        }
    }
}
