// Stand-in for Amazon.S3.AmazonS3Exception of the Amazon SDK for .NET 1.x.
using System;

namespace Amazon.S3
{
    /// <summary>
    /// Raised when S3 refuses a request; ErrorCode names the reason (for example NoSuchBucket or
    /// NoSuchKey).
    /// </summary>
    public class AmazonS3Exception : Exception
    {
        public AmazonS3Exception(string message, string errorCode)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public string ErrorCode { get; private set; }
    }
}
