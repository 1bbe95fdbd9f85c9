/*
 * Checks the switches a client sets on CloudServicesAPI and the cloud account keys it keeps in the
 * registry, each test inside a CloudSession for one provider. Compression settings are static and
 * apply to the next upload. Account keys are written to the local machine registry and a provider
 * reads them only when CloudServiceType is set. So each key test sets the keys, reselects the
 * provider, and removes the values in a finally block through DeleteValues.
 */
using System.Linq;
using FileProcessor;
using Microsoft.Win32;
using SelsaVel;
using SelsaVel.CloudStorage.CloudAccountRegistry;
using SelsaVel.CloudStorage.CloudAccountRegistry.Enums;
using SelsaVel.CloudStorage.CloudAccountRegistry.WCFCopies;
using SelsaVel.Enums;
using Xunit;

namespace Cloud.Tests
{
    /// <summary>
    /// The settings the client sends (compression, chunks, provider, development mode) and the
    /// cloud account keys.
    /// </summary>
    [Collection("Cloud")]
    public class SettingsTests
    {
        [Theory]
        [InlineData(CloudService.Azure, CompressionTypeEnum.MicrosoftGZipStream, ".gz")]
        [InlineData(CloudService.Azure, CompressionTypeEnum.DotNetZip, ".zip")]
        public void UseCompression_UploadsTheFileCompressedWithTheChosenType(CloudService provider, CompressionTypeEnum compressionType, string extension)
        {
            using (var session = new CloudSession(provider))
            {
                // Compression and chunked transfer are both switched on before the upload; the
                // extension asserted below depends only on CompressionType.
                CloudServicesAPI.UseCompression = true;
                CloudServicesAPI.CompressionType = compressionType;
                CloudServicesAPI.TransferInChunks = true;
                // 1000 repeats of a 12-character phrase give 12,000 characters that compress well,
                // so the stored size must come out below the content length.
                var content = string.Concat(Enumerable.Repeat("compress me ", 1000));

                Assert.True(session.UploadFile(session.WriteFile("a.txt", content)).Result);

                var item = Assert.Single(session.ListFiles(session.CloudFolder("ManualBackups")));
                // The stored name gains the extension of the compression type: a.txt.gz for GZip,
                // a.txt.zip for DotNetZip.
                Assert.Equal("a.txt" + extension, item.Name);
                Assert.True(item.FileSize < content.Length);
            }
        }

        [Fact]
        public void AmazonS3_WithBothKeysAndAUserTokenInTheRegistry_UploadIsRefused()
        {
            var names = new[] { CloudAcctRegistryEnums.AmazonAccessKey, CloudAcctRegistryEnums.AmazonSecretAccessKey, CloudAcctRegistryEnums.AmazonUserToken };
            using (var session = new CloudSession(CloudService.AmazonS3))
            {
                try
                {
                    // A user token the licence service did not issue, as one typed into the registry.
                    var values = new[] { "AKIAEXAMPLE", "example-secret", "{UserToken}example" };
                    // All three values go in one call, paired with their names by index.
                    Assert.True(CloudServicesAPI.SetCloudAccountRegistryKeys(new CloudAccountRegistry
                    {
                        CloudAccountRegistryKeys = names.Select((n, i) => new WcfCloudAccountRegistryKeys { RegistryName = n, RegistryValue = values[i] }).ToArray()
                    }));
                    // The provider reads the keys when it is chosen.
                    CloudServicesAPI.CloudServiceType = CloudService.AmazonS3;

                    // With both keys and a token present, the upload is expected to end at the
                    // purchase check and not go through.
                    Assert.True(session.EndedAtPurchaseCheck(session.UploadFile(session.WriteFile("a.txt", "a")).Result));
                }
                finally
                {
                    DeleteValues(names);
                }
            }
        }

        [Fact]
        public void CloudAccountKeys_AreStoredUnderRalteDor_AndAzureWithoutThemLeavesTheDevelopmentModeSetting()
        {
            var names = new[] { CloudAcctRegistryEnums.AzureAccountName, CloudAcctRegistryEnums.AzureSecretAccessKey };
            using (var session = new CloudSession(CloudService.Azure))
            {
                try
                {
                    var keys = new CloudAccountRegistry
                    {
                        CloudAccountRegistryKeys = new[]
                        {
                            new WcfCloudAccountRegistryKeys { RegistryName = names[0], RegistryValue = "backupaccount" },
                            new WcfCloudAccountRegistryKeys { RegistryName = names[1], RegistryValue = "c2VjcmV0" }
                        }
                    };
                    Assert.True(CloudServicesAPI.SetCloudAccountRegistryKeys(keys));
                    // The query carries names only; the read fills in each value and returns them
                    // in the order of the names.
                    var query = new CloudAccountRegistry { CloudAccountRegistryKeys = names.Select(n => new WcfCloudAccountRegistryKeys { RegistryName = n }).ToArray() };
                    var read = CloudServicesAPI.GetCloudAccountRegistryKeys(query);
                    Assert.Equal(new object[] { "backupaccount", "c2VjcmV0" }, read.ICloudAccountRegistryKeys.Select(k => k.RegistryValue));
                    // The value is read straight from the local machine key, under the name the
                    // enum prints, to prove it is stored there.
                    using (var key = Registry.LocalMachine.OpenSubKey(@"Software\RalteDor\"))
                    {
                        Assert.Equal("backupaccount", key.GetValue("AzureAccountName"));
                    }

                    // The provider reads the keys when it is chosen; with them it keeps to the account
                    // the client asks for, though the session started the provider without keys.
                    CloudServicesAPI.CloudServiceType = CloudService.Azure;
                    Assert.True(session.UploadFile(session.WriteFile("a.txt", "a")).Result);
                    // UseDevelopmentMode stays false while a real account is in use.
                    Assert.False(CloudServicesAPI.UseDevelopmentMode);
                }
                finally
                {
                    DeleteValues(names);
                }

                // Without keys Azure uses development storage for its calls, not for later ones.
                CloudServicesAPI.CloudServiceType = CloudService.Azure;
                Assert.True(session.UploadFile(session.WriteFile("b.txt", "b")).Result);
                Assert.False(CloudServicesAPI.UseDevelopmentMode);
            }
        }

        /// <summary>
        /// Removes each named value by its enum name; the false argument means a value that is
        /// already gone raises no error, so cleanup also works after a failed set.
        /// </summary>
        private static void DeleteValues(CloudAcctRegistryEnums[] names)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"Software\RalteDor\", true))
            {
                foreach (var name in names)
                {
                    key.DeleteValue(name.ToString(), false);
                }
            }
        }
    }
}
