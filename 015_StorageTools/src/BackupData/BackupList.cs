using System.Collections.Generic;

namespace StorageTools.BackupData
{
    /// <summary>
    /// The backup list of one drive as it is saved to a backup list file (.blf) in XML. A file holds
    /// either the files or the directories of the drive.
    /// </summary>
    public class BackupList
    {
        /// <summary>
        /// Creates a backup list with both collections empty.
        /// </summary>
        public BackupList()
        {
            FileBackupItems = new List<FileBackupItem>();
            DirectoryBackupItems = new List<DirectoryBackupItem>();
        }

        /// <summary>
        /// Gets or sets files to backup.
        /// </summary>
        public List<FileBackupItem> FileBackupItems { get; set; }

        /// <summary>
        /// Gets or sets directories to backup.
        /// </summary>
        public List<DirectoryBackupItem> DirectoryBackupItems { get; set; }

        /// <summary>
        /// Sets the files to backup.
        /// </summary>
        /// <param name="fileBackupItems">files to backup</param>
        public void SetCollection(List<FileBackupItem> fileBackupItems)
        {
            FileBackupItems = fileBackupItems;
        }

        /// <summary>
        /// Sets the directories to backup.
        /// </summary>
        /// <param name="directoryBackupItems">directories to backup</param>
        public void SetCollection(List<DirectoryBackupItem> directoryBackupItems)
        {
            DirectoryBackupItems = directoryBackupItems;
        }
    }
}
