using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using RalvaFen.Interfaces.DirectoryViewInterfaces;

namespace DirectoryTreeInterfaces.Interfaces
{
    /// <summary>
    /// A folder shown in the trees, local or in the cloud, that lists its child folders and files.
    /// </summary>
    public interface IDirectoryItem
    {
        /// <summary>
        /// Raised when the folder cannot be read.
        /// </summary>
        event EventHandler DirectoryAccessError;

        IDirectoryItemViewModel Parent { get; set; }
        string FullName { get; }
        string DirectoryName { get; }
        int GetDirectoriesCount { get; }
        BitmapImage FolderIconOpen { get; }
        bool IsPasswordProtected { get; }

        IEnumerable<IDirectoryItem> GetCurrentDirectoryChildDirectories();
        List<IDirectoryItem> GetDirectories();

        /// <summary>
        /// A null filter yields every file.
        /// </summary>
        IEnumerable<IFileItem> GetCurrentDirectoryFiles(Func<FileInfo, bool> filterBy);
        List<IFileItem> GetFiles();
    }
}
