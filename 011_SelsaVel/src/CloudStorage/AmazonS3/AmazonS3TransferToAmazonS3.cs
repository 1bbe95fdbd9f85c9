namespace SelsaVel.CloudStorage.AmazonS3
{
    /// <summary>
    /// File operation progress.
    /// </summary>
    public delegate void OperationFileProgress(object sender, OperationProgressEventArgs e);
    /// <summary>
    /// Overall operation progress.
    /// </summary>
    public delegate void OperationOverallProgress(object sender, OperationProgressEventArgs e);
}
