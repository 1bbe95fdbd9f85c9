// Stand-in for Microsoft.WindowsAzure.StorageClient.BlobRequestOptions, BlobListingDetails,
// IListBlobItem and CloudBlobDirectory of the Windows Azure StorageClient 1.x.
using System;

namespace Microsoft.WindowsAzure.StorageClient
{
    /// <summary>
    /// What a listing returns with each blob.
    /// </summary>
    [Flags]
    public enum BlobListingDetails
    {
        None = 0,
        Metadata = 2,

        /// <summary>
        /// Every detail the local store keeps, that is the metadata.
        /// </summary>
        All = Metadata
    }

    /// <summary>
    /// Options of a listing: a flat listing returns every blob under the prefix, a hierarchical
    /// one rolls blobs below the next delimiter up into CloudBlobDirectory items.
    /// </summary>
    public class BlobRequestOptions
    {
        public BlobListingDetails BlobListingDetails { get; set; }

        public bool UseFlatBlobListing { get; set; }
    }

    /// <summary>
    /// An item of a listing: a CloudBlob or a CloudBlobDirectory.
    /// </summary>
    public interface IListBlobItem
    {
    }

    /// <summary>
    /// A virtual directory of a hierarchical listing; its address ends with the delimiter.
    /// </summary>
    public class CloudBlobDirectory : IListBlobItem
    {
        internal CloudBlobDirectory(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }
    }
}
