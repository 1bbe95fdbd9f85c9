// Stand-in for the S3 request classes of the Amazon SDK for .NET 1.x (Amazon.S3.Model), with the
// fluent With* setters and the progress events this program uses.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace Amazon.S3.Model
{
    #region Bases

    /// <summary>
    /// A request on a bucket; each With* setter returns the request itself for chaining.
    /// </summary>
    public abstract class S3Request<TRequest> where TRequest : S3Request<TRequest>
    {
        public string BucketName { get; set; }

        public TRequest WithBucketName(string bucketName)
        {
            BucketName = bucketName;
            return (TRequest)this;
        }
    }

    /// <summary>
    /// A request on one object of a bucket.
    /// </summary>
    public abstract class S3ObjectRequest<TRequest> : S3Request<TRequest> where TRequest : S3ObjectRequest<TRequest>
    {
        public string Key { get; set; }

        public TRequest WithKey(string key)
        {
            Key = key;
            return (TRequest)this;
        }
    }

    /// <summary>
    /// A request that writes an object: its storage class, which the local store does not keep,
    /// and the headers sent with it, whose x-amz-meta-* entries become the object's metadata.
    /// </summary>
    public abstract class S3WriteRequest<TRequest> : S3ObjectRequest<TRequest> where TRequest : S3WriteRequest<TRequest>
    {
        private readonly NameValueCollection _headers = new NameValueCollection();

        internal NameValueCollection Headers
        {
            get { return _headers; }
        }

        public TRequest WithStorageClass(S3StorageClass storageClass)
        {
            return (TRequest)this;
        }

        public void AddHeaders(NameValueCollection headers)
        {
            _headers.Add(headers);
        }
    }

    /// <summary>
    /// A request on one multipart upload of an object.
    /// </summary>
    public abstract class S3UploadRequest<TRequest> : S3ObjectRequest<TRequest> where TRequest : S3UploadRequest<TRequest>
    {
        public string UploadId { get; set; }

        public TRequest WithUploadId(string uploadId)
        {
            UploadId = uploadId;
            return (TRequest)this;
        }
    }
    #endregion

    #region Buckets

    public class ListObjectsRequest : S3Request<ListObjectsRequest>
    {
        public string Prefix { get; set; }

        public string Delimiter { get; set; }
    }

    public class PutBucketRequest : S3Request<PutBucketRequest>
    {
    }
    #endregion

    #region Objects

    public class GetObjectMetadataRequest : S3ObjectRequest<GetObjectMetadataRequest>
    {
    }

    public class GetObjectRequest : S3ObjectRequest<GetObjectRequest>
    {
    }

    public class DeleteObjectRequest : S3ObjectRequest<DeleteObjectRequest>
    {
    }

    /// <summary>
    /// Puts the content of InputStream, read from its current position to its end.
    /// </summary>
    public class PutObjectRequest : S3WriteRequest<PutObjectRequest>
    {
        public event EventHandler<PutObjectProgressArgs> PutObjectProgressEvent;

        public Stream InputStream { get; set; }

        public PutObjectRequest WithInputStream(Stream inputStream)
        {
            InputStream = inputStream;
            return this;
        }

        internal void OnPutObjectProgress(long transferredBytes, long totalBytes)
        {
            if (PutObjectProgressEvent != null)
            {
                PutObjectProgressEvent(this, new PutObjectProgressArgs(transferredBytes, totalBytes));
            }
        }
    }
    #endregion

    #region Multipart uploads

    public class InitiateMultipartUploadRequest : S3WriteRequest<InitiateMultipartUploadRequest>
    {
    }

    /// <summary>
    /// Uploads PartSize bytes (fewer for the last part) of the file at FilePath, from FilePosition.
    /// </summary>
    public class UploadPartRequest : S3UploadRequest<UploadPartRequest>
    {
        public event EventHandler<UploadPartProgressArgs> UploadPartProgressEvent;

        public int PartNumber { get; set; }

        public long PartSize { get; set; }

        public long FilePosition { get; set; }

        public string FilePath { get; set; }

        public UploadPartRequest WithPartNumber(int partNumber)
        {
            PartNumber = partNumber;
            return this;
        }

        public UploadPartRequest WithPartSize(long partSize)
        {
            PartSize = partSize;
            return this;
        }

        public UploadPartRequest WithFilePosition(long filePosition)
        {
            FilePosition = filePosition;
            return this;
        }

        public UploadPartRequest WithFilePath(string filePath)
        {
            FilePath = filePath;
            return this;
        }

        internal void OnUploadPartProgress(long transferredBytes, long totalBytes)
        {
            if (UploadPartProgressEvent != null)
            {
                UploadPartProgressEvent(this, new UploadPartProgressArgs(transferredBytes, totalBytes));
            }
        }
    }

    public class AbortMultipartUploadRequest : S3UploadRequest<AbortMultipartUploadRequest>
    {
    }

    /// <summary>
    /// Joins the uploaded parts, in the order of the given responses, into the object.
    /// </summary>
    public class CompleteMultipartUploadRequest : S3UploadRequest<CompleteMultipartUploadRequest>
    {
        private readonly List<UploadPartResponse> _partETags = new List<UploadPartResponse>();

        internal List<UploadPartResponse> PartETags
        {
            get { return _partETags; }
        }

        public CompleteMultipartUploadRequest WithPartETags(IEnumerable<UploadPartResponse> responses)
        {
            _partETags.AddRange(responses);
            return this;
        }
    }
    #endregion
}
