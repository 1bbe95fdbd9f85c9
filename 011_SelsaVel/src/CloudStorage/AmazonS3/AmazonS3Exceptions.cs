/*
 * Carries data for progress and error events: one EventArgs class holds per-file and overall
 * percentages, byte counts, file and part counters, and the current file name. The other pairs an
 * AmazonS3Exception with a message meant for display.
 */
namespace SelsaVel.CloudStorage.AmazonS3
{
    using Amazon.S3;
    using System;

    public class OperationProgressEventArgs : EventArgs
    {
        public bool ErrorOccured;
        public string ErrorMessageToDisplay;
        public long CompletedBytes;
        public int FileIteration;
        public bool IsMultiPartOperation;
        public int PercentDoneForFile;
        public int PercentDoneOverall;
        public ProgressBarDataType ProgressBarDataType;
        public long TotalBytes;
        public int TotalFilesToTransfer;
        public string CurrentFile;
        public long CurrentPart;
        public long TotalPartsToTransfer;
    }

    public class AmazonS3ExceptionEventArgs : EventArgs
    {
        public AmazonS3Exception AmazonS3Exception;
        public string ErrorMessageToDisplay;
    }
}
