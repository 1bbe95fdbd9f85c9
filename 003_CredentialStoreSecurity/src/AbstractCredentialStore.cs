namespace CredentialStore.Security {
    /// <summary>
    /// Abstract class representing a credential store.
    /// </summary>
    public abstract class AbstractCredentialStore {
        private readonly Encryption _enc;
        protected string Password;

        /// <summary>
        /// Store writes the encrypted credentials to the file store.
        /// </summary>
        public abstract void Store();

        /// <summary>
        /// Read the file store.
        /// </summary>
        public abstract bool Read();

        /// <summary>
        /// Constructor takes a password which is used for encryption/decryption.
        /// </summary>
        /// <param name="password">pass phrase</param>
        protected AbstractCredentialStore(string password) {
            Password = password;
            // The key is derived once here, so assigning Password later changes neither encryption
            // nor decryption.
            _enc = new Encryption(Password);
        }

        /// <summary>
        /// Encrypts a file store
        /// </summary>
        /// <param name="plainText">text to encrypt</param>
        /// <returns>return encrypted text</returns>
        protected string Encrypt(string plainText) {
            // Null or empty input becomes an empty string, not ciphertext. Decrypt maps empty back
            // to empty, so a null value comes back as an empty string.
            return string.IsNullOrEmpty(plainText) ? "" : _enc.Encrypt(plainText);
        }

        /// <summary>
        /// Decrypts a file store
        /// </summary>
        /// <param name="cipherText">text to decrypt</param>
        /// <returns>return decrypted text</returns>
        protected string Decrypt(string cipherText) {
            return string.IsNullOrEmpty(cipherText) ? "" : _enc.Decrypt(cipherText);
        }
    }
}
