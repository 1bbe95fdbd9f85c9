// Stand-in for Amazon.S3.AmazonS3, the S3 client interface of the Amazon SDK for .NET 1.x: the
// calls this program makes through it (the others it makes on AmazonS3Client).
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

        UploadPartResponse UploadPart(UploadPartRequest request);

        DeleteObjectResponse DeleteObject(DeleteObjectRequest request);
    }
}
