/*
 * Wraps a DirectoryInfo as a folder item for the tree, yielding child folder and file items lazily
 * and counting every descendant recursively. Folder listings go through GetSystemDirectories or
 * the static GetDirectories. Each catches access, security and IO exceptions, raises
 * DirectoryAccessError and returns an empty array, so an unreadable folder looks empty. Only
 * GetSystemDirectories updates the password flag, so IsPasswordProtected reflects the latest
 * listing of this item's own folder. Folder icons are built on first use and cached in static
 * fields shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security;
using System.Windows.Media.Imaging;
using AttributesCodeInjector.AttsException;
using DirectoryTreeInterfaces.Interfaces;
using SolveDor;
using RalvaFen.Interfaces.DirectoryViewInterfaces;
using System.Threading;

namespace DirectoryTreeViewModel.DesktopDataModel.DirectoryDataModel
{
    public class DirectoryInfoItem : IDirectoryItem
    {
        private readonly DirectoryInfo _directoryInfoI;
        private static bool _folderIconsLoaded;
        private static BitmapImage _folderIconOpen;
        private static BitmapImage _folderIconClosed;
        /// <summary>
        /// Set to true by GetSystemDirectories on access or security failures and reset to false
        /// before each attempt; an IOException leaves it false.
        /// </summary>
        private bool _isPasswordProtected;
        public event EventHandler DirectoryAccessError;

        public IDirectoryItemViewModel Parent { get; set; }

        public string FullName
        {
            get { return _directoryInfoI != null ? _directoryInfoI.FullName : string.Empty; }
        }

        public string Name
        {
            get { return _directoryInfoI != null ? _directoryInfoI.Name : string.Empty; }
        }

        public int GetDirectoriesCount
        {
            // Read through GetSystemDirectories, so an unreadable folder counts 0 and raises
            // DirectoryAccessError instead of throwing here.
            get { return _directoryInfoI != null ? GetSystemDirectories().Length : 0; }
        }

        /// <summary>
        /// Captured once in the constructor, while Name reads the wrapped DirectoryInfo each time.
        /// </summary>
        public string DirectoryName { get; private set; }

        public BitmapImage FolderIconOpen
        {
            [CatchAllExceptionHandling]
            get
            {
                if (_folderIconOpen == null)
                {
                    // Open and closed icons come from the same resource; the static field is
                    // filled on first access and then reused by all instances.
                    CreateFileBitmapIcon(Properties.Resources.folder_documents_icon, out _folderIconOpen);
                }
                return _folderIconOpen;
            }
        }

        public BitmapImage FolderIconClosed
        {
            [CatchAllExceptionHandling]
            get
            {
                if (_folderIconClosed == null)
                {
                    CreateFileBitmapIcon(Properties.Resources.folder_documents_icon, out _folderIconClosed);
                }
                return _folderIconClosed;
            }
        }

        public bool IsPasswordProtected
        {
            get { return _isPasswordProtected; }
        }

        [CatchAllExceptionHandling]
        public DirectoryInfoItem(DirectoryInfo directoryInfo)
        {
            _directoryInfoI = directoryInfo;
            DirectoryName = directoryInfo.Name;
        }

        [CatchAllExceptionHandling]
        public IEnumerable<IDirectoryItem> GetCurrentDirectoryChildDirectories()
        {
            // This is an iterator, so the listing, the password flag update and any error event
            // happen only when enumeration starts, not when the method is called.
            var directories = GetSystemDirectories();

            foreach (DirectoryInfo directory in directories)
            {
                yield return new DirectoryInfoItem(directory);
            }
        }

        [CatchAllExceptionHandling]
        public List<IDirectoryItem> GetDirectories()
        {
            var directories = new List<IDirectoryItem>();
            foreach (var childDirectory in GetCurrentDirectoryChildDirectories())
            {
                if (childDirectory != null)
                {
                    directories.Add(childDirectory);
                }
            }
            return directories;
        }

        [CatchAllExceptionHandling]
        public IEnumerable<IFileItem> GetCurrentDirectoryFiles(Func<FileInfo, bool> filterBy)
        {
            // Runs when enumeration starts; a null filter keeps every file, otherwise only files
            // for which the filter returns true are yielded.
            var fileInfos = _directoryInfoI.GetFiles();
            foreach (FileInfo fileInfo in fileInfos)
            {
                if (filterBy != null && !filterBy(fileInfo))
                {
                    continue;
                }
                var file = new FileInfoItem(fileInfo);

                yield return file;
            }
        }

        [CatchAllExceptionHandling]
        public List<IFileItem> GetFiles()
        {
            var files = new List<IFileItem>();
            foreach (var childFile in GetCurrentDirectoryFiles(null))
            {
                if (childFile != null)
                {
                    files.Add(childFile);
                }
            }
            return files;
        }

        [CatchAllExceptionHandling]
        public int GetTotalCountOfAllChildren(CancellationToken cancellationToken, Action<double> setProgressValue)
        {
            int iterationCount = 0;
            // The counter is passed by ref so every recursion level shares it, giving the progress
            // callback a running count of folders visited across the whole tree.
            return GetTotalCountOfAllChildren(this, cancellationToken, ref iterationCount, setProgressValue, _directoryInfoI);
        }

        /// <summary>
        /// Adds the folders directly under directoryItem, everything below each of them, and its
        /// own files; for example a folder with one file and two subfolders of three files each
        /// gives 2 + 3 + 3 + 1 = 9.
        /// </summary>
        private static int GetTotalCountOfAllChildren(DirectoryInfoItem directoryInfoItem, CancellationToken cancellationToken, ref int iterationCount, Action<double> setProgressValue, DirectoryInfo directoryItem)
        {
            var count = 0;
            // Each GetDirectories call lists the folder again, and any access failure raises
            // DirectoryAccessError on the root item once per call.
            if (GetDirectories(directoryInfoItem, directoryItem) != null)
            {
                count = GetDirectories(directoryInfoItem, directoryItem).Length;
                foreach (DirectoryInfo d in GetDirectories(directoryInfoItem, directoryItem))
                {
                    if (setProgressValue != null)
                    {
                        // The value passed is the number of folders visited before this one, not a
                        // fraction.
                        setProgressValue(iterationCount++);
                    }
                    // Cancellation returns 0 from this level instead of throwing; a parent on its
                    // last child then adds its own file count and returns a partial total, while a
                    // parent with more children returns 0 at its next check.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        try
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        return 0;
                    }
                    if (d != null)
                    {
                        count += GetTotalCountOfAllChildren(directoryInfoItem, cancellationToken, ref iterationCount, setProgressValue, d);
                    }
                }
            }
            // A null file count is treated as zero.
            var itemCount = GetFilesCount(directoryItem);
            count += itemCount.HasValue ? itemCount.Value : 0;

            return count;
        }

        [CatchAllExceptionHandling]
        private void OnDirectoryAccessError()
        {
            if (DirectoryAccessError != null)
            {
                // The sender is null, so handlers cannot tell which folder failed.
                DirectoryAccessError(null, EventArgs.Empty);
            }
        }

        [CatchAllExceptionHandling]
        private static void CreateFileBitmapIcon(Bitmap bitmapResourceToUse, out BitmapImage bitmapSource)
        {
            Bitmap imageBitmap = new Bitmap(bitmapResourceToUse);
            // The converted image is written through the out parameter straight into the caller's
            // static cache field.
            bitmapSource = imageBitmap.ConvertToTransparentBitmapSource().ToBitmapImage();
        }

        [CatchAllExceptionHandling]
        private DirectoryInfo[] GetSystemDirectories()
        {
            try
            {
                // Resetting first lets a folder that has become readable clear an earlier
                // protected flag.
                _isPasswordProtected = false;
                return _directoryInfoI.GetDirectories();
            }
            catch (UnauthorizedAccessException)
            {
                _isPasswordProtected = true;
                OnDirectoryAccessError();
            }
            catch (SecurityException)
            {
                _isPasswordProtected = true;
                OnDirectoryAccessError();
            }
            catch (IOException)
            {
                // An IO failure reports the error but does not mark the folder as protected.
                OnDirectoryAccessError();
            }
            // Reached only after a caught failure, so the folder is treated as having no children.
            return new DirectoryInfo[0];
        }

        [CatchAllExceptionHandling]
        private static DirectoryInfo[] GetDirectories(DirectoryInfoItem directoryInfoItem, DirectoryInfo directoryInfo)
        {
            try
            {
                // Unlike GetSystemDirectories, this leaves the password flag alone; it lists any
                // folder in the tree and reports failures through the root item's event.
                return directoryInfo.GetDirectories();
            }
            catch (UnauthorizedAccessException)
            {
                directoryInfoItem.OnDirectoryAccessError();
            }
            catch (SecurityException)
            {
                directoryInfoItem.OnDirectoryAccessError();
            }
            catch (IOException)
            {
                directoryInfoItem.OnDirectoryAccessError();
            }
            return new DirectoryInfo[0];
        }

        [CatchAllExceptionHandling]
        [DirectoryInfoExceptionHandling]
        private static int? GetFilesCount(DirectoryInfo directoryInfoItem)
        {
            // Counts only the files directly in this folder, not in its subfolders.
            return directoryInfoItem.GetFiles().Length;
        }
    }
}
