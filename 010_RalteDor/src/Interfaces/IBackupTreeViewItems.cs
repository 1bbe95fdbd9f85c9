/*
 * Declares a contract over two backup selection lists, one of files and one of directories, with
 * read-only list properties, array-based setters, a save trigger and per-drive list queries for
 * each kind.
 */
using System.Collections.Generic;
using StorageTools.BackupData;

namespace RalteDor.Interfaces{
    public interface IBackupTreeViewItems{
        List<FileBackupItem> FilesBackupCollection{ get; }
        List<DirectoryBackupItem> DirectoriesBackupCollection{ get; }
        void SetFilesBackupCollection(FileBackupItem[] files);
        void SetDirectoriesBackupCollection(DirectoryBackupItem[] directories);
        void TriggerSaveItemsForBackup();
        List<FileBackupItem> GetFilesForBackupList(string driveName);
        List<DirectoryBackupItem> GetDirectoriesForBackupList(string driveName);
    }
}
