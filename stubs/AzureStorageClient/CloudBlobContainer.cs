// Stand-in for Microsoft.WindowsAzure.StorageClient.CloudBlobContainer of the Windows Azure
// StorageClient 1.x.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Microsoft.WindowsAzure.StorageClient
{
    /// <summary>
    /// A reference to a container; it need not exist until a call needs it to.
    /// </summary>
    public class CloudBlobContainer
    {
        private readonly CloudBlobClient _client;

        internal CloudBlobContainer(string name, CloudBlobClient client)
        {
            Name = name;
            _client = client;
        }

        internal string Name { get; private set; }

        internal CloudBlobClient Client
        {
            get { return _client; }
        }

        /// <summary>
        /// Returns true when the container was created, false when it already existed.
        /// </summary>
        public bool CreateIfNotExist()
        {
            return _client.Store.CreateContainer(Name);
        }

        public void FetchAttributes()
        {
            VerifyExists();
        }

        /// <summary>
        /// Deletes the container and every blob in it.
        /// </summary>
        public void Delete()
        {
            if (!_client.Store.DeleteContainer(Name))
            {
                throw ContainerNotFound();
            }
        }

        public CloudBlob GetBlobReference(string blobAddress)
        {
            return new CloudBlob(blobAddress, this, new NameValueCollection());
        }

        public IEnumerable<IListBlobItem> ListBlobs(BlobRequestOptions options)
        {
            return ListBlobsWithPrefix(string.Empty, options);
        }

        /// <summary>
        /// Blobs and directories in name order. Blobs come as CloudBlockBlob, with their metadata
        /// when the options ask for it.
        /// </summary>
        internal IEnumerable<IListBlobItem> ListBlobsWithPrefix(string prefix, BlobRequestOptions options)
        {
            var delimiter = options.UseFlatBlobListing ? null : _client.DefaultDelimiter;
            var listing = _client.Store.List(Name, prefix, delimiter, null, int.MaxValue);
            if (listing == null)
            {
                throw ContainerNotFound();
            }
            var items = new List<KeyValuePair<string, IListBlobItem>>();
            foreach (var directory in listing.CommonPrefixes)
            {
                items.Add(new KeyValuePair<string, IListBlobItem>(directory, new CloudBlobDirectory(BlobUri(directory))));
            }
            foreach (var storedObject in listing.Objects)
            {
                var blob = new CloudBlockBlob(storedObject.Key, this, new NameValueCollection());
                if ((options.BlobListingDetails & BlobListingDetails.Metadata) != 0)
                {
                    blob.LoadMetadata(storedObject);
                }
                items.Add(new KeyValuePair<string, IListBlobItem>(storedObject.Key, blob));
            }
            return items.OrderBy(i => i.Key, StringComparer.Ordinal).Select(i => i.Value).ToList();
        }

        /// <summary>
        /// The address of a blob or directory: the container's address, then each '/'-separated
        /// part of the name escaped.
        /// </summary>
        internal Uri BlobUri(string blobName)
        {
            var path = string.Join("/", blobName.Split('/').Select(Uri.EscapeDataString));
            return new Uri(_client.BaseUri.AbsoluteUri + Uri.EscapeDataString(Name) + "/" + path);
        }

        internal void VerifyExists()
        {
            if (!_client.Store.ContainerExists(Name))
            {
                throw ContainerNotFound();
            }
        }

        private static StorageClientException ContainerNotFound()
        {
            return StorageClientException.NotFound("ContainerNotFound", "The specified container does not exist.");
        }
    }
}
