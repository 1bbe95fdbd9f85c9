// Stand-in for Microsoft.WindowsAzure.StorageClient.CloudBlobClient of the Windows Azure
// StorageClient 1.x. Containers and blobs live in the local folder store (service folder
// "AzureBlob"); the account's name and key are not checked.
using System;
using System.Collections.Generic;
using LocalCloudStore;

namespace Microsoft.WindowsAzure.StorageClient
{
    /// <summary>
    /// The entry point to the blob service of one account.
    /// </summary>
    public class CloudBlobClient
    {
        internal CloudBlobClient(Uri baseUri)
        {
            BaseUri = baseUri;
            Store = new LocalObjectStore("AzureBlob");
            DefaultDelimiter = "/";
        }

        /// <summary>
        /// The time a request may take; the local store answers without waiting.
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// The delimiter of hierarchical listings; "/" unless set.
        /// </summary>
        public string DefaultDelimiter { get; set; }

        internal Uri BaseUri { get; private set; }

        internal LocalObjectStore Store { get; private set; }

        public CloudBlobContainer GetContainerReference(string containerAddress)
        {
            return new CloudBlobContainer(containerAddress, this);
        }

        /// <summary>
        /// Lists the blobs of a container by a prefix written "container/blob prefix". A missing
        /// container raises StorageClientException.
        /// </summary>
        public IEnumerable<IListBlobItem> ListBlobsWithPrefix(string prefix, BlobRequestOptions options)
        {
            var split = prefix.IndexOf('/');
            var containerName = split < 0 ? prefix : prefix.Substring(0, split);
            var blobPrefix = split < 0 ? string.Empty : prefix.Substring(split + 1);
            return GetContainerReference(containerName).ListBlobsWithPrefix(blobPrefix, options);
        }
    }
}
