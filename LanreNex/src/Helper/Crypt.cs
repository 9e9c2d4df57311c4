/*
 * Encrypts a string into Base64 DES ciphertext and reverses the process. Both methods use the
 * fixed Key and IV. Cipher appends a fixed suffix to the text before encrypting, and DeCipher
 * removes that suffix after decrypting, so a round trip returns the original text. Empty input
 * gives an empty string in both directions.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace LanreNex.Helper
{
    public class Crypt
    {
        /// <summary>
        /// IV and Key are 8 bytes long because DES uses a 64-bit key and a 64-bit block. Both
        /// methods must use the same pair, or DeCipher cannot read Cipher's output.
        /// </summary>
        static private byte[] IV = { 1, 2, 3, 4, 5, 6, 7, 8 };
        static private byte[] Key = { 1, 2, 3, 4, 5, 6, 7, 8 };

        /// <summary>
        /// Метод для шифрования строки
        /// </summary>
        /// <param name="_sourceStr">Строка которую надо зашифровать，Параметр типа string</param>
        /// <returns>Возвращает шифровку，string</returns>
        public static string Cipher(string _sourceStr)
        {
            string _encryptStr = "";

            if (_sourceStr.Length > 0)
            {
                // The suffix is added before UTF-8 encoding so that DeCipher can recognise it at
                // the end of the decrypted text and strip it.
                _sourceStr = _sourceStr + "Скажи-ка дядя";
                byte[] inputByteArray = Encoding.UTF8.GetBytes(_sourceStr);
                var des = new DESCryptoServiceProvider();
                var ms = new MemoryStream();
                var cs = new CryptoStream(ms, des.CreateEncryptor(Key, IV), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // Closing the CryptoStream flushes the final padded block into ms. Reading ms
                // before this would lose the last bytes of ciphertext.
                cs.Close();
                _encryptStr = Convert.ToBase64String(ms.ToArray());
                ms.Close(); ms.Dispose();
            }
            return _encryptStr;
        }
        /// <summary>
        /// Метод дешифровки
        /// </summary>
        /// <param name="_sourceCryptStr">Строка со шифровкой</param>
        /// <returns>Возвращает текст，string</returns>
        public static string DeCipher(string _sourceCryptStr)
        {
            string _decryptStr = "";

            if (_sourceCryptStr.Length > 0)
            {
                // Input that is not valid Base64 throws FormatException here.
                byte[] inputByteArray = Convert.FromBase64String(_sourceCryptStr);
                var ms = new MemoryStream(inputByteArray);
                var des = new DESCryptoServiceProvider();
                var cs = new CryptoStream(ms, des.CreateDecryptor(Key, IV), CryptoStreamMode.Read);
                var sr = new StreamReader(cs);
                _decryptStr = sr.ReadToEnd();
                // The suffix is removed only when it ends the text, using an ordinal comparison.
                // Decrypted text without it is returned unchanged.
                if (_decryptStr.EndsWith("Скажи-ка дядя", StringComparison.Ordinal))
                    _decryptStr = _decryptStr.Substring(0, _decryptStr.Length - "Скажи-ка дядя".Length);
                ms.Close(); ms.Dispose();
            }
            return _decryptStr;
        }
    }
}
