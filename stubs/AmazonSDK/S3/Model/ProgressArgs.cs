// Stand-in for the transfer progress arguments of the Amazon SDK for .NET 1.x (Amazon.S3.Model):
// PutObjectProgressArgs, UploadPartProgressArgs and WriteObjectProgressArgs.
using System;

namespace Amazon.S3.Model
{
    /// <summary>
    /// Bytes moved so far out of the total, and the whole percent that makes.
    /// </summary>
    public class TransferProgressArgs : EventArgs
    {
        internal TransferProgressArgs(long transferredBytes, long totalBytes)
        {
            TransferredBytes = transferredBytes;
            TotalBytes = totalBytes;
            PercentDone = totalBytes > 0 ? (int)(transferredBytes * 100 / totalBytes) : 100;
        }

        public long TransferredBytes { get; private set; }

        public long TotalBytes { get; private set; }

        public int PercentDone { get; private set; }
    }

    public class PutObjectProgressArgs : TransferProgressArgs
    {
        internal PutObjectProgressArgs(long transferredBytes, long totalBytes)
            : base(transferredBytes, totalBytes)
        {
        }
    }

    public class UploadPartProgressArgs : TransferProgressArgs
    {
        internal UploadPartProgressArgs(long transferredBytes, long totalBytes)
            : base(transferredBytes, totalBytes)
        {
        }
    }

    public class WriteObjectProgressArgs : TransferProgressArgs
    {
        internal WriteObjectProgressArgs(long transferredBytes, long totalBytes)
            : base(transferredBytes, totalBytes)
        {
        }
    }
}
