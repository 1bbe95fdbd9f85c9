// Stand-in for Amazon.S3.AmazonS3Client of the Amazon SDK for .NET 1.x. Buckets are containers of
// the local folder store (service folder "S3", shared with the com.amazon.s3 REST stand-in); the
// user metadata of an object is kept under its name without the x-amz-meta- header prefix.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using Amazon.S3.Model;
using LocalCloudStore;

namespace Amazon.S3
{
    /// <summary>
    /// Works on the local store; the keys are accepted and not checked.
    /// </summary>
    public class AmazonS3Client : AmazonS3
    {
        #region Fields

        private const string MetadataHeaderPrefix = "x-amz-meta-";

        /// <summary>
        /// The most objects and prefixes one listing returns.
        /// </summary>
        private const int MaxKeys = 1000;

        private readonly LocalObjectStore _store = new LocalObjectStore("S3");
        #endregion

        /// <summary>
        /// Both keys are ignored in this stub. The SDK client sends them to S3, which refuses a
        /// call signed with an unknown key or a wrong secret.
        /// </summary>
        public AmazonS3Client(string awsAccessKeyId, string awsSecretAccessKey)
        {
        }

        #region Buckets

        public ListObjectsResponse ListObjects(ListObjectsRequest request)
        {
            // This stub ignores the request's Marker and MaxKeys, always starting from the first
            // key and stopping at 1000. The SDK passes both to S3, which starts after the marker
            // and returns at most MaxKeys entries. Later pages therefore cannot be fetched here.
            var listing = _store.List(request.BucketName, request.Prefix, request.Delimiter, null, MaxKeys);
            if (listing == null)
            {
                throw NoSuchBucket();
            }
            return new ListObjectsResponse
            {
                CommonPrefixes = listing.CommonPrefixes,
                IsTruncated = listing.IsTruncated,
                NextMarker = listing.NextMarker,
                S3Objects = listing.Objects.Select(o => new S3Object
                {
                    Key = o.Key,
                    LastModified = o.LastModified.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture),
                    Size = o.Size
                }).ToList()
            };
        }

        /// <summary>
        /// Putting a bucket that exists already succeeds and leaves it as it is.
        /// </summary>
        public PutBucketResponse PutBucket(PutBucketRequest request)
        {
            _store.CreateContainer(request.BucketName);
            return new PutBucketResponse();
        }
        #endregion

        #region Objects

        public GetObjectMetadataResponse GetObjectMetadata(GetObjectMetadataRequest request)
        {
            var storedObject = ReadExistingObject(request.BucketName, request.Key);
            var metadata = new NameValueCollection();
            foreach (var pair in storedObject.Metadata)
            {
                metadata.Add(MetadataHeaderPrefix + pair.Key, pair.Value);
            }
            return new GetObjectMetadataResponse { Metadata = metadata };
        }

        public PutObjectResponse PutObject(PutObjectRequest request)
        {
            VerifyBucketExists(request.BucketName);
            var stream = request.InputStream;
            var totalBytes = stream.Length - stream.Position;
            _store.WriteObject(request.BucketName, request.Key, stream, MetadataFromHeaders(request.Headers),
                               transferred => request.OnPutObjectProgress(transferred, totalBytes));
            return new PutObjectResponse();
        }

        public GetObjectResponse GetObject(GetObjectRequest request)
        {
            return new GetObjectResponse(ReadExistingObject(request.BucketName, request.Key));
        }

        /// <summary>
        /// Deleting a key that does not exist succeeds, as S3 does.
        /// </summary>
        public DeleteObjectResponse DeleteObject(DeleteObjectRequest request)
        {
            VerifyBucketExists(request.BucketName);
            _store.DeleteObject(request.BucketName, request.Key);
            return new DeleteObjectResponse();
        }
        #endregion

        #region Multipart uploads

        public InitiateMultipartUploadResponse InitiateMultipartUpload(InitiateMultipartUploadRequest request)
        {
            VerifyBucketExists(request.BucketName);
            var uploadId = _store.CreateUpload(request.BucketName, request.Key, MetadataFromHeaders(request.Headers));
            return new InitiateMultipartUploadResponse { UploadId = uploadId };
        }

        public UploadPartResponse UploadPart(UploadPartRequest request)
        {
            VerifyUploadExists(request.UploadId);
            using (var file = new FileStream(request.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                file.Position = request.FilePosition;
                var totalBytes = Math.Min(request.PartSize, file.Length - request.FilePosition);
                _store.WritePart(request.UploadId, request.PartNumber, file, request.PartSize,
                                 transferred => request.OnUploadPartProgress(transferred, totalBytes));
            }
            return new UploadPartResponse { PartNumber = request.PartNumber };
        }

        public AbortMultipartUploadResponse AbortMultipartUpload(AbortMultipartUploadRequest request)
        {
            VerifyUploadExists(request.UploadId);
            _store.AbortUpload(request.UploadId);
            return new AbortMultipartUploadResponse();
        }

        public CompleteMultipartUploadResponse CompleteMultipartUpload(CompleteMultipartUploadRequest request)
        {
            VerifyUploadExists(request.UploadId);
            VerifyBucketExists(request.BucketName);
            // Only the part numbers are checked here; the ETags and part sizes are not. S3 also
            // rejects an ETag that does not match the uploaded part (InvalidPart), and any part
            // but the last that is smaller than 5 MB (EntityTooSmall).
            if (!_store.CompleteUpload(request.UploadId, request.PartETags.Select(p => p.PartNumber)))
            {
                throw new AmazonS3Exception("One or more of the specified parts could not be found.", "InvalidPart");
            }
            return new CompleteMultipartUploadResponse();
        }
        #endregion

        public void Dispose()
        {
        }

        #region Helpers

        private static List<KeyValuePair<string, string>> MetadataFromHeaders(NameValueCollection headers)
        {
            return headers.AllKeys
                          .Where(name => name.StartsWith(MetadataHeaderPrefix, StringComparison.OrdinalIgnoreCase))
                          .Select(name => new KeyValuePair<string, string>(name.Substring(MetadataHeaderPrefix.Length), headers[name]))
                          .ToList();
        }

        private StoredObject ReadExistingObject(string bucketName, string key)
        {
            VerifyBucketExists(bucketName);
            var storedObject = _store.ReadObject(bucketName, key);
            if (storedObject == null)
            {
                throw new AmazonS3Exception("The specified key does not exist.", "NoSuchKey");
            }
            return storedObject;
        }

        private void VerifyBucketExists(string bucketName)
        {
            if (!_store.ContainerExists(bucketName))
            {
                throw NoSuchBucket();
            }
        }

        private void VerifyUploadExists(string uploadId)
        {
            if (!_store.UploadExists(uploadId))
            {
                throw new AmazonS3Exception("The specified upload does not exist.", "NoSuchUpload");
            }
        }

        private static AmazonS3Exception NoSuchBucket()
        {
            return new AmazonS3Exception("The specified bucket does not exist.", "NoSuchBucket");
        }
        #endregion
    }
}
