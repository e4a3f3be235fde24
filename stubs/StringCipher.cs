// Stand-in for the outside Sage.cryptography assembly: AES-CBC with PKCS7 padding over UTF-8 text,
// key and IV given as hex, ciphertext written as hex.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Sage.cryptography
{
    public class StringCipher
    {
        byte[] _key;
        byte[] _iv;

        public string KeyFromHex
        {
            set { _key = FromHex(value); }
        }

        public string IV
        {
            set { _iv = FromHex(value); }
        }

        public string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(_key, _iv))
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                return BitConverter.ToString(cipher).Replace("-", "");
            }
        }

        static byte[] FromHex(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            return bytes;
        }
    }
}
