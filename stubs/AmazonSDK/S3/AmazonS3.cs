// Stand-in for Amazon.S3.AmazonS3, the S3 client interface of the Amazon SDK for .NET 1.x: the
// bucket, object and multipart calls this program makes.
using System;
using Amazon.S3.Model;

namespace Amazon.S3
{
    /// <summary>
    /// The S3 calls; each failure the service reports is raised as an AmazonS3Exception.
    /// </summary>
    public interface AmazonS3 : IDisposable
    {
        ListObjectsResponse ListObjects(ListObjectsRequest request);

        GetObjectMetadataResponse GetObjectMetadata(GetObjectMetadataRequest request);

        PutObjectResponse PutObject(PutObjectRequest request);

        PutBucketResponse PutBucket(PutBucketRequest request);

        InitiateMultipartUploadResponse InitiateMultipartUpload(InitiateMultipartUploadRequest request);

        UploadPartResponse UploadPart(UploadPartRequest request);

        AbortMultipartUploadResponse AbortMultipartUpload(AbortMultipartUploadRequest request);

        CompleteMultipartUploadResponse CompleteMultipartUpload(CompleteMultipartUploadRequest request);

        GetObjectResponse GetObject(GetObjectRequest request);

        DeleteObjectResponse DeleteObject(DeleteObjectRequest request);
    }
}
