// Stand-in for com.amazon.s3.AWSAuthConnection of the S3 REST sample library (with its DevPay
// token headers): the bucket, object and multipart calls this program makes. Compiled into the
// SelsaVel assembly. It works on the local folder store that the Amazon SDK stand-in uses
// (service folder "S3"), so objects either surface writes are seen by the other. As over HTTP,
// a request the service refuses raises a WebException. DevPay user tokens come only from the
// DevPay activation, whose stand-in never issues one, so every request that carries DevPay
// tokens is refused as S3 refuses an invalid user token.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using LocalCloudStore;

namespace com.amazon.s3
{
    /// <summary>
    /// Works on the local store; the keys are not checked. A request that carries DevPay tokens
    /// is refused with 403 Forbidden: no user token it carries was issued.
    /// </summary>
    public class AWSAuthConnection
    {
        #region Fields

        /// <summary>
        /// The most entries and prefixes one listing returns when maxKeys is 0.
        /// </summary>
        private const int DefaultMaxKeys = 1000;

        private readonly LocalObjectStore _store = new LocalObjectStore("S3");

        private readonly bool _carriesDevPayTokens;
        #endregion

        public AWSAuthConnection(string awsAccessKeyId, string awsSecretAccessKey, string[] devPayTokens, bool isSecure)
        {
            _carriesDevPayTokens = devPayTokens != null && devPayTokens.Length > 0;
        }

        /// <summary>
        /// The request timeout in milliseconds; the local store answers without waiting.
        /// </summary>
        public int WithTimeout { get; set; }

        #region Buckets

        public bool CheckBucketExists(string bucket)
        {
            VerifyAuthorized();
            return _store.ContainerExists(bucket);
        }

        /// <summary>
        /// Creating a bucket that exists already succeeds and leaves it as it is. The location is
        /// not used by the local store.
        /// </summary>
        public Response CreateBucket(string bucket, string location, SortedList headers)
        {
            VerifyAuthorized();
            _store.CreateContainer(bucket);
            return new Response(HttpStatusCode.OK);
        }

        public ListBucketResponse ListBucket(string bucket, string prefix, string marker, int maxKeys, string delimiter, SortedList headers)
        {
            VerifyAuthorized();
            var listing = _store.List(bucket, prefix, delimiter, marker, maxKeys > 0 ? maxKeys : DefaultMaxKeys);
            if (listing == null)
            {
                throw NotFound("NoSuchBucket");
            }
            return new ListBucketResponse
            {
                Entries = listing.Objects.Select(o => new ListEntry { Key = o.Key, LastModified = o.LastModified, Size = o.Size }).ToList(),
                CommonPrefixEntries = listing.CommonPrefixes.Select(p => new CommonPrefixEntry { Prefix = p }).ToList(),
                IsTruncated = listing.IsTruncated,
                NextMarker = listing.NextMarker
            };
        }
        #endregion

        #region Objects

        public Response Put(string bucket, string key, S3Object obj, SortedList headers)
        {
            VerifyAuthorized();
            VerifyBucketExists(bucket);
            var totalBytes = obj.Data.LongLength;
            _store.WriteObject(bucket, key, new MemoryStream(obj.Data, false), ToPairs(obj.Metadata),
                               transferred => obj.OnPutObjectProgress(transferred, totalBytes));
            return new Response(HttpStatusCode.OK);
        }

        public GetResponse Get(string bucket, string key, SortedList headers)
        {
            VerifyAuthorized();
            VerifyBucketExists(bucket);
            var storedObject = _store.ReadObject(bucket, key);
            if (storedObject == null)
            {
                throw NotFound("NoSuchKey");
            }
            var metadata = new SortedList();
            foreach (var pair in storedObject.Metadata)
            {
                metadata[pair.Key] = pair.Value;
            }
            return new GetResponse(storedObject, new S3Object(null, metadata));
        }

        /// <summary>
        /// Deleting a key that does not exist succeeds, as S3 does.
        /// </summary>
        public Response Delete(string bucket, string key, SortedList headers)
        {
            VerifyAuthorized();
            VerifyBucketExists(bucket);
            _store.DeleteObject(bucket, key);
            return new Response(HttpStatusCode.NoContent);
        }
        #endregion

        #region Multipart uploads

        public InitiateMultipartUploadResponse InitiateMultipartUpload(string bucket, string key, SortedList metadata)
        {
            VerifyAuthorized();
            VerifyBucketExists(bucket);
            return new InitiateMultipartUploadResponse(_store.CreateUpload(bucket, key, ToPairs(metadata)));
        }
        #endregion

        #region Helpers

        private static List<KeyValuePair<string, string>> ToPairs(SortedList metadata)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            if (metadata != null)
            {
                foreach (DictionaryEntry entry in metadata)
                {
                    pairs.Add(new KeyValuePair<string, string>(Convert.ToString(entry.Key, CultureInfo.InvariantCulture),
                                                               Convert.ToString(entry.Value, CultureInfo.InvariantCulture)));
                }
            }
            return pairs;
        }

        /// <summary>
        /// Refuses a DevPay request: its user token was not issued by the licence service.
        /// </summary>
        private void VerifyAuthorized()
        {
            if (_carriesDevPayTokens)
            {
                throw new WebException("The remote server returned an error: (403) Forbidden. InvalidUserToken", WebExceptionStatus.ProtocolError);
            }
        }

        private void VerifyBucketExists(string bucket)
        {
            if (!_store.ContainerExists(bucket))
            {
                throw NotFound("NoSuchBucket");
            }
        }

        private static WebException NotFound(string errorCode)
        {
            return new WebException("The remote server returned an error: (404) Not Found. " + errorCode, WebExceptionStatus.ProtocolError);
        }
        #endregion
    }
}
