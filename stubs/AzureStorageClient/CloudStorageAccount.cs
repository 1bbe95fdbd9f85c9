// Stand-in for Microsoft.WindowsAzure.CloudStorageAccount of the Windows Azure StorageClient 1.x,
// with the CreateCloudBlobClient extension of Microsoft.WindowsAzure.StorageClient.
using System;
using System.Collections.Generic;
using Microsoft.WindowsAzure.StorageClient;

namespace Microsoft.WindowsAzure
{
    /// <summary>
    /// A storage account read from a connection string; it fixes the blob endpoint that blob
    /// addresses are built on.
    /// </summary>
    public class CloudStorageAccount
    {
        private CloudStorageAccount(Uri blobEndpoint)
        {
            BlobEndpoint = blobEndpoint;
        }

        internal Uri BlobEndpoint { get; private set; }

        /// <summary>
        /// Reads "UseDevelopmentStorage=true" (the local development account) or
        /// "DefaultEndpointsProtocol=...;AccountName=...;AccountKey=...". Setting names are not
        /// case-sensitive. Any other string raises FormatException.
        /// </summary>
        public static CloudStorageAccount Parse(string connectionString)
        {
            var settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var setting in (connectionString ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var split = setting.IndexOf('=');
                if (split <= 0)
                {
                    throw new FormatException("The storage connection string is not valid: " + setting);
                }
                settings[setting.Substring(0, split).Trim()] = setting.Substring(split + 1).Trim();
            }
            string value;
            if (settings.TryGetValue("UseDevelopmentStorage", out value) && value.Equals("true", StringComparison.OrdinalIgnoreCase))
            {
                return new CloudStorageAccount(new Uri("http://127.0.0.1:10000/devstoreaccount1/"));
            }
            string accountName;
            if (!settings.TryGetValue("AccountName", out accountName) || !settings.ContainsKey("AccountKey"))
            {
                throw new FormatException("The storage connection string names no account and key.");
            }
            string protocol;
            if (!settings.TryGetValue("DefaultEndpointsProtocol", out protocol))
            {
                protocol = "https";
            }
            return new CloudStorageAccount(new Uri(protocol + "://" + accountName + ".blob.core.windows.net/"));
        }
    }
}

namespace Microsoft.WindowsAzure.StorageClient
{
    public static class CloudStorageAccountStorageClientExtensions
    {
        public static CloudBlobClient CreateCloudBlobClient(this CloudStorageAccount account)
        {
            return new CloudBlobClient(account.BlobEndpoint);
        }
    }
}
