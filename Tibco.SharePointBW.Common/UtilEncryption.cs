using System;
using System.Linq;
using System.Text;

using System.Security;
using System.Security.Cryptography;
using System.IO;

namespace Tibco.SharePointBW.Common
{
    public class UtilEncryption
    {
        /// <summary>
        /// SymmetricAlgorithm.Create returns null for a name it doesn't know, and then Encrypt and
        /// Decrypt throw NullReferenceException.
        /// </summary>
        SymmetricAlgorithm provider; // encryption algorithm

        /// <summary>
        /// Always 24 bytes. UTF-8 bytes of the key string past the 24th are dropped, which can cut
        /// a multi-byte character in half.
        /// </summary>
        byte[] m_key; // encryption key
        /// <summary>
        /// 8 bytes, the TripleDES block size. An algorithm with a different block size rejects it
        /// in CreateEncryptor and CreateDecryptor.
        /// </summary>
        byte[] m_iv; // Initialization vector encryption

        private UTF8Encoding m_utf8 = new UTF8Encoding();

        // Constructor with the encryption key and algorithm 
        public UtilEncryption(string algorithmName, string key)
        {
            // encryption algorithm instance
            provider = SymmetricAlgorithm.Create(algorithmName);

            // key specified long, all get Chinese is also two bytes
            // TripleDES key 24, irrespective of which.
            m_key = new byte[24];

            // converting character string key into a byte array
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(key);

            // preferentially 24 key byte array storage 
            for (int i = 0; i < bytes.Length && i < m_key.Length; i++)
            {
                m_key[i] = bytes[i];
            }

            // sort of initialization vector set becomes 8
            m_iv = new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };
        }

        // constructor with the encryption key specification 
        public UtilEncryption(string key)
            : this("TripleDES", key)
        {
        }

        // encrypt a string
        public string Encrypt(string text)
        {
            // bytes to char string
            byte[] src = m_utf8.GetBytes(text);

            // Encryption
            byte[] dest = Transform(src, provider.CreateEncryptor(m_key, m_iv));

            // base64-code
            return Convert.ToBase64String(dest);
        }

        //  decrypt a string
        public string Decrypt(string text)
        {
            // base64-decoding decrypts 
            byte[] src = Convert.FromBase64String(text);

            // decryption.
            byte[] dest = Transform(src, provider.CreateDecryptor(m_key, m_iv));

            // byte to char.
            return m_utf8.GetString(dest);
        }

        // perform conversion is encrypted (decrypted) to 
        private byte[] Transform(byte[] input, ICryptoTransform cryptoTransform)
        {
            // memory is saved for conversion (encryption / decryption) the data
            MemoryStream memStream = new MemoryStream();

            // data written to memory in the stream
            CryptoStream cryptStream = new CryptoStream(memStream,
            cryptoTransform, CryptoStreamMode.Write);
            cryptStream.Write(input, 0, input.Length);
            // Writes the padded last block. Without it the ciphertext is short. When decrypting,
            // this is where wrong keys or damaged data throw CryptographicException.
            cryptStream.FlushFinalBlock();

            // obtaining byte [] type of the data and returned
            memStream.Position = 0;
            // ToArray returns the whole buffer whatever Position is.
            byte[] result = memStream.ToArray();

            // close each stream
            memStream.Close();
            cryptStream.Close();

            return result;
        }

        // encryption
        public static string Encrypt(string clearText, string key)
        {
            // Cipher object
            UtilEncryption des = new UtilEncryption(key);

            // encryption
            return des.Encrypt(clearText);
        }

        // decryption
        public static string Decrypt(string encryptedText, string key)
        {
            // Cipher object
            UtilEncryption des = new UtilEncryption(key);

            // decryption
            return des.Decrypt(encryptedText);
        }

        // encryption SHA1
        public static string EncryptSHA1(string clearText)
        {
            // Null or empty input gives "" rather than the hash of an empty string.
            if (string.IsNullOrEmpty(clearText))
            {
                return "";
            }

            HashAlgorithm ha = new SHA1Managed();
            byte[] clearData = System.Text.Encoding.UTF8.GetBytes(clearText);
            byte[] encrypted = ha.ComputeHash(clearData);
            // 20 hash bytes become 40 uppercase hex characters once the dashes from BitConverter
            // are removed.
            return BitConverter.ToString(encrypted).Replace("-", "");
        }

        // encryption MD5
        public static string EncryptMD5(string clearText)
        {
            if (string.IsNullOrEmpty(clearText))
            {
                return "";
            }

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] clearData = System.Text.Encoding.UTF8.GetBytes(clearText);
            byte[] encrypted = md5.ComputeHash(clearData);
            // 16 hash bytes become 32 uppercase hex characters.
            return BitConverter.ToString(encrypted).Replace("-", "");
        }
    }
}
