/*
 * Row of tblBackupDatas: a file's key relative to its root folder, that root folder, the container
 * name and the file's full bytes.
 */
namespace SelsaVel.CloudStorage.InternalTestDb
{
    public partial class tblBackupData
    {
        public string Key { get; set; }
        public string RootFolderName { get; set; }
        public string BucketName { get; set; }
        public byte[] Blob { get; set; }
    }
}
