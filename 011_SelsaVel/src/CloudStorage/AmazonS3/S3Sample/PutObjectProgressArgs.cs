using System;

namespace SelsaVel.CloudStorage.AmazonS3.S3Sample
{
    /// <summary>
    /// Progress of one object put through the S3 REST connection (com.amazon.s3.S3Object's
    /// PutObjectProgressEvent): bytes sent so far out of the total, and the whole percent that makes.
    /// </summary>
    public class PutObjectProgressArgs : EventArgs
    {
        public PutObjectProgressArgs(long transferredBytes, long totalBytes)
        {
            TransferredBytes = transferredBytes;
            TotalBytes = totalBytes;
            PercentDone = totalBytes > 0 ? (int)(transferredBytes * 100 / totalBytes) : 100;
        }

        public int PercentDone { get; private set; }

        public long TotalBytes { get; private set; }

        public long TransferredBytes { get; private set; }
    }
}
