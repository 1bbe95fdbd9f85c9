/*
 * Persists an account name and secret access key as Decrypt/Encrypt-processed values in an XML
 * file under the local application data folder. Construction resolves the path and tries Read
 * immediately, storing the outcome in CredentialsExist. Store rebuilds the whole file from the
 * current field values.
 */
using System.IO;
using System.Xml;

namespace CredentialStore.Security {
    /// <summary>
    /// Azure file credential store
    /// </summary>
    public sealed class AzureFileCredentialStore : AbstractCredentialStore {
        private readonly string _dataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
        private readonly string _desktopCredentialsFilename;
        private string _accountName;
        private string _secretAccessKey;

        public bool CredentialsExist { get; private set; }

        public string AccountName {
            get {
                return _accountName;
            }
            set {
                _accountName = value;
            }
        }

        public string SecretAccessKey {
            get {
                return _secretAccessKey;
            }
            set {
                _secretAccessKey = value;
            }
        }

        /// <summary>
        /// CredentialsExist is set only here. A store built before its file exists keeps false even
        /// after a successful Store.
        /// </summary>
        public AzureFileCredentialStore(string password, string filename) : base(password) {
            _desktopCredentialsFilename = Path.Combine(_dataFolder, filename);
            CredentialsExist = Read();
        }

        /// <summary>
        /// Returns false without throwing when the file is absent or malformed, when an element is
        /// missing, or when Decrypt fails. If accountName is missing, the secret read just before
        /// it has already been replaced.
        /// </summary>
        public override bool Read() {
            if (!DoesFileStoreExist()) return false;
            var doc = new XmlDocument();

            try {
                string xml = File.ReadAllText(_desktopCredentialsFilename);

                doc.LoadXml(xml);
                _secretAccessKey = Decrypt(doc.SelectSingleNode("credentials/secretAccessKey").InnerText);
                _accountName = Decrypt(doc.SelectSingleNode("credentials/accountName").InnerText);
                return true;
            }
            catch (System.Exception) {
                return false;
            }

        }

        public bool DoesFileStoreExist() {
            return File.Exists(_desktopCredentialsFilename);
        }

        public override void Store() {
            // Both values go through Encrypt, in the same element names that Read expects.
            // Renaming one side without the other makes every later Read return false.
            string credentials = CreateXmlDocument(Encrypt(_accountName), Encrypt(_secretAccessKey));
            using (var outputFile = new StreamWriter(_desktopCredentialsFilename)) {
                outputFile.Write(credentials);
            }
        }

        /// <summary>
        /// Private method to create the Xml document.
        /// </summary>
        private static string CreateXmlDocument(string accountName, string secretAccessKey) {
            var doc = new XmlDocument();
            var declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlElement root = doc.CreateElement("credentials");

            // The declaration has to be placed while the document is still empty, so it ends up
            // ahead of the root.
            doc.InsertBefore(declaration, doc.DocumentElement);
            doc.AppendChild(root);

            // Despite the variable name, this node holds the account name.
            XmlElement userTokenNode = doc.CreateElement("accountName");
            userTokenNode.InnerText = accountName;
            root.AppendChild(userTokenNode);

            XmlElement secretAccessKeyNode = doc.CreateElement("secretAccessKey");
            secretAccessKeyNode.InnerText = secretAccessKey;
            root.AppendChild(secretAccessKeyNode);
            return doc.InnerXml;
        }

        /// <summary>
        /// Prints out the store without its secrets.
        /// </summary>
        /// <returns>
        /// Returns the filename and accountName; the password and secretAccessKey are left out.
        /// </returns>
        public override string ToString() {
            return "Filename: " + _desktopCredentialsFilename +
                   " AccountName: " + _accountName;
        }
    }
}
