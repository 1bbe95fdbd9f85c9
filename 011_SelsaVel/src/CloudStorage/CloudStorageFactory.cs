/*
 * Maps a CloudService value to a new concrete CloudStorageBase: AmazonS3 yields
 * AmazonS3ToolsDevPay, Azure yields AzureTools, and any other value throws
 * ArgumentOutOfRangeException naming cloudService.
 */
namespace SelsaVel.CloudStorage
{
    using AttributesCodeInjector.AttsException;
    using SelsaVel.CloudStorage.AmazonS3;
    using SelsaVel.CloudStorage.Azure;
    using SelsaVel.Enums;
    using PostSharp.Aspects;
    using System;

    internal static class CloudStorageFactory
    {
        /// <summary>
        /// Each call constructs a fresh instance; nothing is cached or shared between callers.
        /// </summary>
        [CatchAllExceptionHandling(false)]
        internal static CloudStorageBase CreateCloudStorage(CloudService cloudService)
        {
            CloudStorageBase base2;
            try
            {
                CloudStorageBase base3;
                switch (cloudService)
                {
                    case CloudService.AmazonS3:
                        base3 = new AmazonS3ToolsDevPay();
                        break;

                    case CloudService.Azure:
                        base3 = new AzureTools();
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("cloudService");
                }
                base2 = base3;
            }
            catch (Exception)
            {
                // The bare throw keeps the original exception and stack trace intact for the
                // caller.
                throw;
            }
            return base2;
        }
    }
}
