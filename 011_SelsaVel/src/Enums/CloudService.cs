/*
 * Selects the storage back end: Amazon S3, Azure or InternalTestDb.
 */
namespace SelsaVel.Enums
{
    public enum CloudService
    {
        AmazonS3,
        Azure,
        InternalTestDb
    }
}
