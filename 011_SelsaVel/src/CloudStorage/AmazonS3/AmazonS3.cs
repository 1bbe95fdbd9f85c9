namespace SelsaVel.CloudStorage.AmazonS3
{
    /// <summary>
    /// Called when a transfer to Amazon S3 fails.
    /// </summary>
    public delegate void TransferToAmazonS3ErrorEventHandler(object sender, AmazonS3ExceptionEventArgs e);
}
