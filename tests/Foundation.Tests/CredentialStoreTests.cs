/*
 * Round-trips Amazon and Azure credentials through the file credential stores: set the properties,
 * call Store, then read them back in a new instance built with the same pass phrase and file name.
 * Every test gets a fresh file name built from a GUID in the local application data folder, and
 * Dispose deletes that file, so runs never see each other's stores. The asserts show that secrets
 * are kept encrypted on disk, that a wrong pass phrase or a missing file yields no credentials,
 * and that ToString shows the account but not the secrets.
 */
using System;
using System.IO;
using CredentialStore.Security;
using Xunit;

namespace Foundation.Tests
{
    /// <summary>
    /// The credential stores write to %LOCALAPPDATA%, which under Mono is $XDG_DATA_HOME or
    /// ~/.local/share. Each test uses its own file name there and deletes it afterwards.
    /// </summary>
    public class CredentialStoreTests : IDisposable
    {
        private const string Password = "test-pass-phrase";
        private readonly string _dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        /// <summary>
        /// The N format gives 32 hex digits with no dashes, which keeps the file name plain.
        /// </summary>
        private readonly string _fileName = "FoundationTestsCredentials_" + Guid.NewGuid().ToString("N") + ".xml";

        public CredentialStoreTests()
        {
            // The folder always exists on Windows; a fresh Linux account may not have it yet.
            Directory.CreateDirectory(_dataFolder);
        }

        private string StoreFile
        {
            get { return Path.Combine(_dataFolder, _fileName); }
        }

        public void Dispose()
        {
            // File.Delete does not throw for a missing file, so a test that never stores still
            // cleans up without error.
            File.Delete(StoreFile);
        }

        [Fact]
        public void AmazonStoreWritesEncryptedAndReadsBack()
        {
            var store = new AmazonFileCredentialStore(Password, _fileName);
            Assert.False(store.CredentialsExist);
            store.AccessKeyId = "AKIDEXAMPLE";
            store.SecretAccessKey = "secret/key+value";
            store.UserToken = "{UserToken}token";
            store.Store();

            var xml = File.ReadAllText(StoreFile);
            // The element name appears in plain text but its value does not, so the file is XML
            // with encrypted values.
            Assert.Contains("<accessKeyId>", xml);
            Assert.DoesNotContain("AKIDEXAMPLE", xml);

            var reread = new AmazonFileCredentialStore(Password, _fileName);
            Assert.True(reread.CredentialsExist);
            Assert.Equal("AKIDEXAMPLE", reread.AccessKeyId);
            Assert.Equal("secret/key+value", reread.SecretAccessKey);
            Assert.Equal("{UserToken}token", reread.UserToken);
        }

        [Fact]
        public void AzureStoreWritesEncryptedAndReadsBack()
        {
            var store = new AzureFileCredentialStore(Password, _fileName);
            // DoesFileStoreExist checks only for the file; the wrong-password test below shows
            // that CredentialsExist can be false while the file exists.
            Assert.False(store.DoesFileStoreExist());
            store.AccountName = "devstoreaccount";
            store.SecretAccessKey = "azure-secret==";
            store.Store();

            Assert.DoesNotContain("azure-secret==", File.ReadAllText(StoreFile));

            var reread = new AzureFileCredentialStore(Password, _fileName);
            Assert.True(reread.CredentialsExist);
            Assert.Equal("devstoreaccount", reread.AccountName);
            Assert.Equal("azure-secret==", reread.SecretAccessKey);
        }

        [Fact]
        public void AWrongPasswordReadsNothing()
        {
            var store = new AmazonFileCredentialStore(Password, _fileName);
            store.AccessKeyId = "AKIDEXAMPLE";
            store.SecretAccessKey = "secret/key+value";
            store.UserToken = "{UserToken}token";
            store.Store();

            var wrong = new AmazonFileCredentialStore("another-pass-phrase", _fileName);
            // The file is found, yet the wrong phrase yields no credentials and not the stored
            // secret.
            Assert.True(wrong.DoesFileStoreExist());
            Assert.False(wrong.CredentialsExist);
            Assert.NotEqual("secret/key+value", wrong.SecretAccessKey);

            // A separate file for the Azure store, deleted in its own finally because Dispose
            // removes only StoreFile.
            var azure = new AzureFileCredentialStore(Password, _fileName + ".azure");
            azure.AccountName = "devstoreaccount";
            azure.SecretAccessKey = "azure-secret==";
            azure.Store();
            try
            {
                var wrongAzure = new AzureFileCredentialStore("another-pass-phrase", _fileName + ".azure");
                Assert.False(wrongAzure.CredentialsExist);
                Assert.NotEqual("azure-secret==", wrongAzure.SecretAccessKey);
            }
            finally
            {
                File.Delete(StoreFile + ".azure");
            }
        }

        [Fact]
        public void ToStringLeavesTheSecretsOut()
        {
            var amazon = new AmazonFileCredentialStore(Password, _fileName) { AccessKeyId = "AKIDEXAMPLE", SecretAccessKey = "secret/key+value", UserToken = "{UserToken}token" };
            var azure = new AzureFileCredentialStore(Password, _fileName) { AccountName = "devstoreaccount", SecretAccessKey = "azure-secret==" };

            Assert.Contains("AKIDEXAMPLE", amazon.ToString());
            Assert.Contains("devstoreaccount", azure.ToString());
            // The pass phrase is checked too, not just the stored secrets.
            foreach (var secret in new[] { Password, "secret/key+value", "{UserToken}token", "azure-secret==" })
            {
                Assert.DoesNotContain(secret, amazon.ToString() + azure.ToString());
            }
        }

        [Fact]
        public void AMissingStoreReadsNothing()
        {
            var store = new AzureFileCredentialStore(Password, _fileName);
            Assert.False(store.DoesFileStoreExist());
            // Read returns false for a missing file and leaves AccountName null.
            Assert.False(store.Read());
            Assert.Null(store.AccountName);
        }
    }
}
