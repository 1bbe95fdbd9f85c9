/*
 * Tree-view model of a file, with its name with and without extension, size, last-modified time,
 * icon, tree directory path and the underlying file item.
 */
using System;
using System.Windows.Media.Imaging;
using DirectoryTreeInterfaces.Interfaces;

namespace RalvaFen.Interfaces.DirectoryViewInterfaces
{
    public interface IFileItemViewModel : ITreeViewItemViewModel
    {
        string TreeViewDirectoryPath { get; }
        string FileName { get; }
        string FileNameWithExtension { get; }
        long FileSize { get; }
        DateTime FileLastModified { get; }
        BitmapSource FileIcon { get; }

        IFileItem FileItem { get; }
    }
}
