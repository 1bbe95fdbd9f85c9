// Stand-in for the S3 response classes of the Amazon SDK for .NET 1.x (Amazon.S3.Model): the
// members this program reads, and GetObjectResponse's write-to-file with its progress event.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using LocalCloudStore;

namespace Amazon.S3.Model
{
    /// <summary>
    /// Every S3 response is disposable; Headers holds the response headers.
    /// </summary>
    public class S3Response : IDisposable
    {
        private readonly WebHeaderCollection _headers = new WebHeaderCollection();

        public WebHeaderCollection Headers
        {
            get { return _headers; }
        }

        public void Dispose()
        {
        }
    }

    public class ListObjectsResponse : S3Response
    {
        /// <summary>
        /// The prefixes that the delimiter rolled up, each ending with the delimiter.
        /// </summary>
        public List<string> CommonPrefixes { get; internal set; }

        public bool IsTruncated { get; internal set; }

        public string NextMarker { get; internal set; }

        public List<S3Object> S3Objects { get; internal set; }
    }

    public class GetObjectMetadataResponse : S3Response
    {
        /// <summary>
        /// The object's user metadata, keyed by header name (x-amz-meta-*).
        /// </summary>
        public NameValueCollection Metadata { get; internal set; }
    }

    public class PutObjectResponse : S3Response
    {
    }

    public class PutBucketResponse : S3Response
    {
    }

    public class InitiateMultipartUploadResponse : S3Response
    {
        public string UploadId { get; internal set; }
    }

    public class UploadPartResponse : S3Response
    {
        internal int PartNumber { get; set; }
    }

    public class AbortMultipartUploadResponse : S3Response
    {
    }

    public class CompleteMultipartUploadResponse : S3Response
    {
    }

    /// <summary>
    /// Is true only when the deleted version was a delete marker; buckets of this stand-in keep
    /// no versions, so it stays false.
    /// </summary>
    public class DeleteObjectResponse : S3Response
    {
        public bool IsDeleteMarker { get; internal set; }
    }

    /// <summary>
    /// The object found by GetObject; its content is read when it is written out.
    /// </summary>
    public class GetObjectResponse : S3Response
    {
        private readonly StoredObject _storedObject;

        internal GetObjectResponse(StoredObject storedObject)
        {
            _storedObject = storedObject;
        }

        public event EventHandler<WriteObjectProgressArgs> WriteObjectProgressEvent;

        /// <summary>
        /// Writes the content to the file, creating its folder and replacing a file already there.
        /// </summary>
        public void WriteResponseStreamToFile(string filePath)
        {
            _storedObject.WriteToFile(filePath, written =>
            {
                if (WriteObjectProgressEvent != null)
                {
                    WriteObjectProgressEvent(this, new WriteObjectProgressArgs(written, _storedObject.Size));
                }
            });
        }
    }
}
