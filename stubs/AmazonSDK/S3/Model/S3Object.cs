// Stand-in for Amazon.S3.Model.S3Object and Amazon.S3.Model.S3StorageClass of the Amazon SDK for
// .NET 1.x.
namespace Amazon.S3.Model
{
    /// <summary>
    /// One object of a bucket listing.
    /// </summary>
    public class S3Object
    {
        public string Key { get; set; }

        /// <summary>
        /// The time of the last write, in UTC, as yyyy-MM-ddTHH:mm:ss.fffZ.
        /// </summary>
        public string LastModified { get; set; }

        public long Size { get; set; }
    }

    /// <summary>
    /// The storage class an object is put with; the local store keeps every class alike.
    /// </summary>
    public enum S3StorageClass
    {
        ReducedRedundancy
    }
}
