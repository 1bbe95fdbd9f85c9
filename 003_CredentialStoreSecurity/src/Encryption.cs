using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace CredentialStore.Security {
    /// <summary>
    /// Encryption performs the encoding and decoding from a given pass phrase.
    /// </summary>
    internal class Encryption {
        // iv is the initialization vector.
        private const string Iv = "0000000000000000";

        // salt is used to derive the key from the pass phrase.
        private const string Salt = "<key-derivation-salt>";

        // KeyLength is the length of the derived key in bytes.
        private const int KeyLength = 32;

        /// <summary>
        /// One encryptor and one decryptor are shared by every Encrypt and Decrypt call on this
        /// instance.
        /// </summary>
        private readonly ICryptoTransform _encryptor;
        private readonly ICryptoTransform _decryptor;

        /// <param name="passPhrase">Constructor takes a pass phrase</param>
        public Encryption(string passPhrase) {
            var en = new ASCIIEncoding();
            byte[] saltBytes = en.GetBytes(Salt);
            // Sixteen ASCII characters give 16 bytes, one 128-bit block.
            byte[] ivBytes = en.GetBytes(Iv);
            var pdb = new PasswordDeriveBytes(passPhrase, saltBytes);
            // 32 bytes gives a 256-bit key. The same pass phrase and salt always derive the same
            // key, so a file opens only with the password that wrote it.
            byte[] keyBytes = pdb.GetBytes(KeyLength);
            RijndaelManaged symmetricKey = null;

            symmetricKey = new RijndaelManaged();
            _encryptor = symmetricKey.CreateEncryptor(keyBytes, ivBytes);
            _decryptor = symmetricKey.CreateDecryptor(keyBytes, ivBytes);
        }

        /// <summary>
        /// Encrypt plain text
        /// </summary>
        /// <param name="plainText">plain text to encrypt</param>
        /// <returns>
        /// return encrypted text
        /// </returns>
        public string Encrypt(string plainText) {
            MemoryStream ms = null;
            CryptoStream cs = null;
            StreamWriter sw = null;
            try {
                ms = new MemoryStream();
                cs = new CryptoStream(ms, _encryptor, CryptoStreamMode.Write);
                sw = new StreamWriter(cs);
                sw.Write(plainText);
            }
            finally {
                // Closing the writer first flushes into the CryptoStream and writes the final
                // padded block. For example, 5 bytes of text pad to 16 cipher bytes, which become
                // 24 Base64 characters.
                if (null != sw) sw.Close();
                if (null != cs) cs.Close();
                if (null != ms) ms.Close();
            }
            // ToArray still works after the MemoryStream is closed.
            string cipherText = System.Convert.ToBase64String(ms.ToArray());
            return cipherText;
        }

        /// <summary>
        /// Decrypt cipher text
        /// </summary>
        /// <param name="cipherText">cipher text to decrypt</param>
        /// <returns>
        /// return decrypted text
        /// </returns>
        public string Decrypt(string cipherText) {
            // Invalid Base64 throws here. A wrong key or altered bytes normally throw when the
            // padding is checked during reading.
            byte[] cipherBytes = System.Convert.FromBase64String(cipherText);
            MemoryStream ms = null;
            CryptoStream cs = null;
            StreamReader sr = null;
            string plainText;

            try {
                ms = new MemoryStream(cipherBytes);
                cs = new CryptoStream(ms, _decryptor, CryptoStreamMode.Read);
                sr = new StreamReader(cs);
                plainText = sr.ReadToEnd();
            }
            finally {
                if (null != sr) sr.Close();
                if (null != cs) cs.Close();
                if (null != ms) ms.Close();
            }
            return plainText;
        }
    }
}
