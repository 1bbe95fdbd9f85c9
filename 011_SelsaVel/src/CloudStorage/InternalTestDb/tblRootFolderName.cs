/*
 * Row of tblRootFolderNames holding one root key prefix, such as "ManualBackups/".
 */
namespace SelsaVel.CloudStorage.InternalTestDb
{
    public partial class tblRootFolderName
    {
        public string RootFolderName { get; set; }
    }
}
