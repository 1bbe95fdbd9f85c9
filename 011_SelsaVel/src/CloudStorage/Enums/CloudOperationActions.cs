/*
 * Lists the cloud operations that can be requested, from listing to transfer, deletion and
 * restore.
 */
namespace SelsaVel.CloudStorage.Enums
{
    internal enum CloudOperationActions
    {
        /// <summary>
        /// None is the zero value, so an unset action reads as None.
        /// </summary>
        None,
        RetrieveRootDirectories,
        RetrieveDirectories,
        RetrieveFiles,

        TransferFile,
        TransferFilesByDirectoryPath,
        TransferFilesByDriveName,

        DeleteFile,
        DeleteFiles,

        RestoreFiles
    }
}
