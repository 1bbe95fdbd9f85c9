/*
 * Row of tblBucketNames holding one container name recorded by VerifyStorageContainerExist.
 */
namespace SelsaVel.CloudStorage.InternalTestDb
{
    public partial class tblBucketName
    {
        public string BucketName { get; set; }
    }
}
