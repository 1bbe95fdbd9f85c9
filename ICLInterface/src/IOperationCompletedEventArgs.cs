namespace ICLInterface
{
    /// <summary>
    /// Outcome of a service operation (backup, upload, restore, delete), as the service's
    /// completion callback reports it.
    /// </summary>
    public interface IOperationCompletedEventArgs
    {
        bool OperationResult { get; }
        bool OperationCancelled { get; }
        int FailedCount { get; }
        int TotalCount { get; }
    }
}
