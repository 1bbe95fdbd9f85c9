using StorageTools.BackupData;
using StorageTools.CloudData;
using System.Collections.Generic;
using System.Linq;

namespace SelsaVel
{
    /// <summary>
    /// Used by the Get Task to return a list of CloudItems representing StorageContainers and Files on the Cloud.
    /// </summary>
    public class RetrievedResults
    {
        /// <summary>
        /// Both lists stay null unless the producer assigns them.
        /// </summary>
        public List<string> DirectoriesFromCloud;
        public List<FileBackupItem> FilesFromCloud;
    }
    /// <summary>
    /// It holds a list of items removed from the Cloud.
    /// </summary>
    public class DeletedResults
    {
        /// <summary>
        /// Stays null until it is assigned.
        /// </summary>
        public List<DeleteFileCloudItem> DeletedCloudItemResults;
    }
}
