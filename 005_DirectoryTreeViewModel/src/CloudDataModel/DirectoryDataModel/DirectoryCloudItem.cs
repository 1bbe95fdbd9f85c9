/*
 * A directory node for a cloud-backed tree that keeps its name, full path and parent view model,
 * and asks the main window for its child directories and files, passing that parent and path,
 * every time they are requested. The enumerating methods wrap the list-returning ones, so each
 * enumeration triggers a fresh fetch. Folder icons are loaded once into static fields shared by
 * every instance. A recursive count walks the whole subtree, reporting progress and abandoning the
 * walk when cancellation is requested.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Media.Imaging;
using System.Drawing;
using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsMisc;
using DirectoryTreeViewModel.Properties;
using SolveDor;
using ICLInterface;
using DirCloudTreeViewModel.Interfaces;

namespace DirectoryTreeViewModel.CloudDataModel.DirectoryDataModel
{
    public class DirectoryCloudItem : DirectoryTreeInterfaces.Interfaces.IDirectoryItem, IDirectoryCloudItem
    {
        #region Properties

        /// <summary>
        /// Set after the first constructor loads both icons, so later instances reuse the same
        /// static images.
        /// </summary>
        private static bool _folderIconsLoaded;
        private static BitmapImage _folderIconOpen;
        private static BitmapImage _folderIconClosed;
        private bool _isPasswordProtected;

        public event System.EventHandler DirectoryAccessError;

        public virtual IMainWindow MainWindowParent { get; private set; }
        
        public RalvaFen.Interfaces.DirectoryViewInterfaces.IDirectoryItemViewModel Parent { get; set; }

        public string FullName { get; private set; }

        /// <summary>
        /// Always throws; the display name is in DirectoryName and the path in FullName.
        /// </summary>
        public string Name { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Fetches the whole directory list from the main window on each read just to take its
        /// count.
        /// </summary>
        public int GetDirectoriesCount { get { return GetDirectories().Count; } }

        public string DirectoryName { get; private set; }

         public BitmapImage FolderIconOpen
        {
            get { return _folderIconOpen; }
        }

        public BitmapImage FolderIconClosed
        {
            get { return _folderIconClosed; }
        }

        public bool IsPasswordProtected
        {
            get { return _isPasswordProtected; }
        }

        public bool DeletedOnCloud { get; set; }
        #endregion

        [CatchAllExceptionHandling]
        public DirectoryCloudItem(IMainWindow mainWindow,
                                  RalvaFen.Interfaces.DirectoryViewInterfaces.IDirectoryItemViewModel parent, 
                                  string directoryName, 
                                  string directoryFullName)
        {
            DirectoryName = directoryName;
            FullName = directoryFullName;
            Parent = parent;
            MainWindowParent = mainWindow;
             
            // Only the first construction converts the two resource bitmaps to transparent
            // BitmapImages.
            if (!_folderIconsLoaded)
            {
                var bmp = new Bitmap(Resources.folderIconOpen);
                _folderIconOpen    = bmp.ConvertToTransparentBitmapSource().ToBitmapImage();
                
                var bmp2 = new Bitmap(Resources.folderIconClosed);
                _folderIconClosed  = bmp2.ConvertToTransparentBitmapSource().ToBitmapImage();

                _folderIconsLoaded = true;
            }
        }

        #region Implementing IDirectoryItem

        [CatchAllExceptionHandling]
        [ShowWaitCursor]
        public  IEnumerable<DirectoryTreeInterfaces.Interfaces.IDirectoryItem> GetCurrentDirectoryChildDirectories()
        {
            // Because this is an iterator, GetDirectories is not called until enumeration begins.
            foreach (var directory in GetDirectories())
            {
                yield return directory;
            }
        }

        [CatchAllExceptionHandling]
        public  List<DirectoryTreeInterfaces.Interfaces.IDirectoryItem> GetDirectories()
        {
            var list = MainWindowParent.GetCloudDirectoriesForDirectory(Parent, FullName);
            return list;
        }

        [CatchAllExceptionHandling]
        [ShowWaitCursor]
        public  IEnumerable<DirectoryTreeInterfaces.Interfaces.IFileItem> GetCurrentDirectoryFiles(Func<FileInfo, bool> filterBy)
        {
            // Files come from GetFiles when enumeration begins.
            foreach (var directory in GetFiles())
            {
                yield return directory;
            }
        }

        [CatchAllExceptionHandling]
        public List<DirectoryTreeInterfaces.Interfaces.IFileItem> GetFiles()
        {
            var list = MainWindowParent.GetCloudFilesForDirectory(Parent, FullName);
            return list;
        }

        #endregion

        /// <summary>
        /// iterationCount starts at zero and is passed by reference through the recursion, so
        /// progress numbers keep rising across the whole tree rather than restarting in each
        /// subdirectory.
        /// </summary>
        public int GetTotalCountOfAllChildren(CancellationToken cancellationToken, Action<double> setProgressValue)
        {
            int iterationCount = 0;

            return GetTotalCountOfAllChildren(this, cancellationToken, ref iterationCount, setProgressValue);
        }

        /// <summary>
        /// Adds the subdirectory count, each subdirectory's own recursive total, then the file
        /// count. For example, a directory with two subdirectories holding one file each and three
        /// files of its own gives 2 + 1 + 1 + 3 = 7.
        /// </summary>
        private static int GetTotalCountOfAllChildren(DirectoryTreeInterfaces.Interfaces.IDirectoryItem directoryCloudItem, CancellationToken cancellationToken, 
                                                                   ref int iterationCount, Action<double> setProgressValue)
        {
            var totalCount = 0;

            var directoriesCount = directoryCloudItem.GetDirectories();

            if (directoriesCount != null)
            {
                totalCount += directoriesCount.Count;

                foreach (var directory in directoriesCount)
                {
                    if (setProgressValue != null)
                    {
                        // Post-increment, so the values reported are 0, 1, 2 and so on, one per
                        // directory visited.
                        setProgressValue(iterationCount++);
                    }

                    // The token is checked before each descent. The exception thrown here is
                    // caught at once, so this level returns 0 instead of propagating
                    // OperationCanceledException; enclosing levels keep their partial totals and
                    // meet the same check at their next subdirectory.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        try
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                        }
                        catch (OperationCanceledException)
                        {}

                        return 0;
                    }

                    if (directory != null)
                        totalCount += GetTotalCountOfAllChildren(directory, cancellationToken, ref iterationCount, setProgressValue);
                }
            }

            // Files are counted after all subdirectories; a null list adds nothing.
            var filesCount = directoryCloudItem.GetFiles();

            if (filesCount != null)
                totalCount += filesCount.Count;

            return totalCount;
        }
    }
}
