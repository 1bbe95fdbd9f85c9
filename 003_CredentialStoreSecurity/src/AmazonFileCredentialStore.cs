/*
 * Keeps an access key id, secret access key and user token in one XML file under the local
 * application data folder, passing each through the inherited Encrypt before writing and Decrypt
 * after reading. The constructor builds the path and calls Read at once. Callers set the
 * properties and then call Store; Store and Read must keep using the same element names under the
 * credentials root.
 */
using System.IO;
using System.Xml;

namespace CredentialStore.Security {
    /// <summary>
    /// Amazon file credential store
    /// </summary>
    public sealed class AmazonFileCredentialStore : AbstractCredentialStore {
        /// <summary>
        /// Only the filename argument tells one store's file apart from another's, because all of
        /// them share this base folder.
        /// </summary>
        private readonly string _dataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
        private readonly string _desktopCredentialsFilename;
        private string _userToken;
        private string _accessKeyId;
        private string _secretAccessKey;
        public bool CredentialsExist { get; private set; }

        public string UserToken {
            get {
                return _userToken;
            }
            set {
                _userToken = value;
            }
        }

        public string AccessKeyId {
            get {
                return _accessKeyId;
            }
            set {
                _accessKeyId = value;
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
        /// Path.Combine with "creds.xml" yields the data folder plus "creds.xml", but a rooted
        /// filename replaces the folder entirely. CredentialsExist reflects only this first Read;
        /// later Store or Read calls never update it.
        /// </summary>
        public AmazonFileCredentialStore(string password, string filename) : base(password) {
            _desktopCredentialsFilename = Path.Combine(_dataFolder, filename);
            CredentialsExist = Read();
        }

        public override bool Read() {
            if (!DoesFileStoreExist()) return false;
            var doc = new XmlDocument();

            // A missing element makes SelectSingleNode return null and InnerText throw. That, bad
            // XML or a Decrypt failure all land in the catch and return false, and fields assigned
            // before the failing line keep their new values.
            try {
                string xml = File.ReadAllText(_desktopCredentialsFilename);

                doc.LoadXml(xml);
                _accessKeyId = Decrypt(doc.SelectSingleNode("credentials/accessKeyId").InnerText);
                _secretAccessKey = Decrypt(doc.SelectSingleNode("credentials/secretAccessKey").InnerText);
                _userToken = Decrypt(doc.SelectSingleNode("credentials/userToken").InnerText);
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
            // StreamWriter creates the file or overwrites it whole, so each Store replaces the
            // prior content. Write errors propagate to the caller.
            string credentials = CreateXmlDocument(Encrypt(_userToken), Encrypt(_accessKeyId), Encrypt(_secretAccessKey));
            using (var outputFile = new StreamWriter(_desktopCredentialsFilename)) {
                outputFile.Write(credentials);
            }
        }

        /// <summary>
        /// Private method to create the Xml document.
        /// </summary>
        private static string CreateXmlDocument(string userToken, string accessKeyId, string secretAccessKey) {
            var doc = new XmlDocument();
            var declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlElement root = doc.CreateElement("credentials");

            // DocumentElement is still null here, so the declaration becomes the first child.
            // Appending the root first would put the declaration after it.
            doc.InsertBefore(declaration, doc.DocumentElement);
            doc.AppendChild(root);

            XmlElement userTokenNode = doc.CreateElement("userToken");
            userTokenNode.InnerText = userToken;
            root.AppendChild(userTokenNode);

            XmlElement accessKeyIdNode = doc.CreateElement("accessKeyId");
            accessKeyIdNode.InnerText = accessKeyId;
            root.AppendChild(accessKeyIdNode);

            XmlElement secretAccessKeyNode = doc.CreateElement("secretAccessKey");
            secretAccessKeyNode.InnerText = secretAccessKey;
            root.AppendChild(secretAccessKeyNode);
            // The result is unindented and includes the declaration. Read finds nodes by path, so
            // the element order written here does not matter.
            return doc.InnerXml;
        }

        /// <summary>
        /// Prints out the store without its secrets.
        /// </summary>
        /// <returns>
        /// Returns the filename and accessKeyId; the password, userToken and secretAccessKey are left out.
        /// </returns>
        public override string ToString() {
            return "Filename: " + _desktopCredentialsFilename +
                   " AccessKeyId: " + _accessKeyId;
        }
    }
}
