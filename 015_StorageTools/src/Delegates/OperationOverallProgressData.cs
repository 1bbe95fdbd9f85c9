namespace StorageTools.Delegates
{
    /// <summary>
    /// Progress of an operation over several items; returning true asks the operation to stop.
    /// </summary>
    public delegate bool OperationOverallProgressData(int percentDoneOverall, int percentDoneItem, long bytesCompleted, long bytesTotal);
}
