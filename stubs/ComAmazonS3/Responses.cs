// Stand-in for the response classes of the S3 REST sample library (com.amazon.s3): Response,
// ListBucketResponse with ListEntry and CommonPrefixEntry, GetResponse with its write-to-file and
// WriteObjectProgressArgs, and InitiateMultipartUploadResponse. Compiled into the SelsaVel assembly.
using System;
using System.Collections.Generic;
using System.Net;
using LocalCloudStore;

namespace com.amazon.s3
{
    /// <summary>
    /// The HTTP status of a request that succeeded; failures are raised as WebException.
    /// </summary>
    public class Response : IDisposable
    {
        internal Response(HttpStatusCode status)
        {
            Status = status;
        }

        public HttpStatusCode Status { get; private set; }

        public void Dispose()
        {
        }
    }

    public class ListBucketResponse : Response
    {
        internal ListBucketResponse()
            : base(HttpStatusCode.OK)
        {
        }

        public List<ListEntry> Entries { get; internal set; }

        /// <summary>
        /// The prefixes that the delimiter rolled up, each ending with the delimiter.
        /// </summary>
        public List<CommonPrefixEntry> CommonPrefixEntries { get; internal set; }

        public bool IsTruncated { get; internal set; }

        public string NextMarker { get; internal set; }
    }

    public class ListEntry
    {
        public string Key { get; internal set; }

        /// <summary>
        /// The time of the last write, in UTC.
        /// </summary>
        public DateTime LastModified { get; internal set; }

        public long Size { get; internal set; }
    }

    public class CommonPrefixEntry
    {
        public string Prefix { get; internal set; }
    }

    /// <summary>
    /// The object found by Get: its metadata now, its content when it is written out.
    /// </summary>
    public class GetResponse : Response
    {
        private readonly StoredObject _storedObject;

        internal GetResponse(StoredObject storedObject, S3Object s3Object)
            : base(HttpStatusCode.OK)
        {
            _storedObject = storedObject;
            Object = s3Object;
        }

        public event EventHandler<WriteObjectProgressArgs> WriteObjectProgressEvent;

        public S3Object Object { get; private set; }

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

    /// <summary>
    /// Bytes written to the file so far out of the total, and the whole percent that makes.
    /// </summary>
    public class WriteObjectProgressArgs : EventArgs
    {
        internal WriteObjectProgressArgs(long transferredBytes, long totalBytes)
        {
            TransferredBytes = transferredBytes;
            TotalBytes = totalBytes;
            PercentDone = totalBytes > 0 ? (int)(transferredBytes * 100 / totalBytes) : 100;
        }

        public int PercentDone { get; private set; }

        public long TotalBytes { get; private set; }

        public long TransferredBytes { get; private set; }
    }

    public class InitiateMultipartUploadResponse : Response
    {
        internal InitiateMultipartUploadResponse(string uploadId)
            : base(HttpStatusCode.OK)
        {
            UploadId = uploadId;
        }

        public string UploadId { get; private set; }
    }
}
