namespace FileProcessor.Delegates
{
    /// <summary>
    /// Callback shape for reporting progress as a percentage plus completed and total byte counts.
    /// </summary>
    public delegate bool OperationProgressData(int percentDone, long bytesCompleted, long bytesTotal);
}
