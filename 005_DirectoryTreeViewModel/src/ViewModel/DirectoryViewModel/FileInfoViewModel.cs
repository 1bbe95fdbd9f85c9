/*
 * Presents one file as a node of a directory tree view. It wraps an IFileItem with null-safe
 * display properties and ties the node's check box and schedule number to a FileCheckedItem kept
 * in a shared checked collection. The constructor resolves that collection through the main
 * window's Unity container, keyed by the view model type. It either reuses the stored item for the
 * file's full path or registers a new one. It then listens to the parent directory's events, so
 * ticking a directory or changing its schedule number is pushed down to each child file. Selecting
 * a node raises a static event carrying the file name.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media.Imaging;
using AttributesCodeInjector.AttsException;
using DirectoryTreeInterfaces.Interfaces;
using DirectoryTreeViewModel.DesktopDataModel.CheckedDataModel;
using DirectoryTreeViewModel.Delegates;
using SolveDor;
using ICLInterface;
using RalvaFen;
using Unity;
using DirectoryViewModelBase.BaseClasses;
using DirectoryViewModelBase.Enums;
using RalvaFen.Interfaces;
using RalvaFen.Interfaces.DirectoryViewInterfaces;
using RalvaFen.CheckedDataModel;
using DirectoryTreeViewModel.Properties;

namespace DirectoryTreeViewModel.ViewModel.DirectoryViewModel
{
    public sealed class FileInfoViewModel : TreeViewItemViewModel, IFileItemViewModel
    {
        private readonly IFileItem _fileItem;
        /// <summary>
        /// One bitmap serves every file node; it is built on the first read of FileIcon and then
        /// reused.
        /// </summary>
        private static BitmapSource _fileIcon;
        private readonly FileCheckedItem _fileCheckedItem;
        /// <summary>
        /// Set in ReconnectCheckedItems during construction; the IsChecked and ScheduleNumber
        /// setters record their changes through it.
        /// </summary>
        private CheckedCollection<IFileItem, IDirectoryItem> _checkedCollection;

        /// <summary>
        /// Static, so one handler receives selections from every file node in every tree.
        /// </summary>
        public static event SelectedItemEventHandler FileSelected;
        public event EventHandler CheckedValueChanged;

        public IFileItem FileItem
        {
            get
            {
                return _fileItem;
            }
        }
        public string TreeViewDirectoryPath
        {
            get
            {
                // Joins the parent directory's tree path, a backslash and the file name, e.g.
                // parent "C:\Docs" and file "a" give "C:\Docs\a". A node with no parent yields an
                // empty string.
                return (Parent != null) ? ((DirectoryInfoViewModel)Parent).TreeViewsDirectoryPath + @"\" +
                                          FileName : string.Empty;
            }
        }
        public string FileName
        {
            get
            {
                return (FileItem == null) ? string.Empty : FileItem.FileName;
            }
        }
        public string FileNameWithExtension
        {
            get
            {
                return (FileItem != null) ? FileItem.FileNameWithExtension : string.Empty;
            }
        }
        public long FileSize
        {
            get
            {
                return (FileItem == null) ? 0 : FileItem.FileSize;
            }
        }
        public DateTime FileLastModified
        {
            get
            {
                // With no file item the current time is returned, so the value changes on each
                // read.
                return (FileItem == null) ? DateTime.Now : FileItem.FileLastModified;
            }
        }
        public BitmapSource FileIcon
        {
            get
            {
                if (_fileIcon == null)
                {
                    CreateFileBitmapIcon();
                }
                return _fileIcon;
            }
        }

        public override bool IsSelected
        {
            get
            {
                return base.IsSelected;
            }
            set
            {
                // The event fires only when the node becomes selected, not when it is deselected,
                // and it fires before the base state changes.
                if (value)
                {
                    if (FileSelected != null)
                    {
                        FileSelected(this, new SelectedItemEventArgs { ImageName = (FileItem != null) ? FileItem.FileName : string.Empty });
                    }
                }
                base.IsSelected = value;
            }
        }
        public override bool IsChecked
        {
            get
            {
                // Reports unchecked when no checked item exists, whatever the base value holds.
                return ((_fileCheckedItem != null) && (_fileCheckedItem.IsChecked));
            }
            set
            {
                if (_fileCheckedItem != null)
                {   
                    _fileCheckedItem.IsChecked = value;
                    // A tick is a change to save, so the store is marked dirty.
                    _checkedCollection.AddUpdateItem(_fileCheckedItem);
                }
                // Runs in both branches, so the base state follows the value even without a
                // checked item.
                base.IsChecked = value;
            }
        }
        [CatchAllExceptionHandlingAttribute]
        public override Int32 ScheduleNumber
        {
            get
            {
                return (_fileCheckedItem == null) ? 0 : _fileCheckedItem.ScheduleNumber;
            }
            set
            {
                if (_fileCheckedItem != null)
                {
                    // Equal values are skipped, so the item is not re-added and no change notice
                    // is raised. This matters because a parent's schedule change sets the value on
                    // every child.
                    if(value != _fileCheckedItem.ScheduleNumber)
                    {
                        _fileCheckedItem.ScheduleNumber = value;
                        _checkedCollection.AddUpdateItem(_fileCheckedItem);
                        OnPropertyChanged("ScheduleNumber");
                    }
                }
            }
        }

        [CatchAllExceptionHandlingAttribute]
        public FileInfoViewModel(IMainWindow mainWindow, ViewModelTypeEnum viewModelType, TreeViewUserControl treeViewUserControl, IFileItem fileItem, DirectoryInfoViewModel parentDirectory)
            : base(mainWindow, viewModelType, treeViewUserControl, parentDirectory)
        {
            _fileItem = fileItem;
            treeViewUserControl.FileCheckboxClicked += new RoutedEventHandler(treeViewUserControl_FileCheckboxClicked);

            // Must run after _fileItem is set, because ReconnectCheckedItems reads its full path.
            ReconnectCheckedItems(fileItem, out _fileCheckedItem);
            // A file with no parent directory gets no propagation of checks or schedule numbers.
            if (parentDirectory != null)
            {
                parentDirectory.DirectoryCheckedItemUpdated += new EventHandler(parentDirectory_DirectoryCheckedItemUpdated);
                parentDirectory.ScheduleNumberUpdated += new EventHandler(parentDirectory_ScheduleNumberUpdated);
            }
        }

        private void parentDirectory_ScheduleNumberUpdated(object sender, EventArgs e)
        {
            // A null sender passes the cast and is ignored. Otherwise the file takes the
            // directory's current number through the setter above.
            var directoryInfoViewModel = (DirectoryInfoViewModel)sender;
            if (directoryInfoViewModel == null)
            {
                return;
            }
            ScheduleNumber = directoryInfoViewModel.ScheduleNumber;
        }

        void parentDirectory_DirectoryCheckedItemUpdated(object sender, EventArgs e)
        {
            var directoryInfoViewModel = (DirectoryInfoViewModel)sender;
            if (directoryInfoViewModel == null)
            {
                return;
            }
            // Ticking or unticking a folder does the same to each file under it, and the IsChecked
            // setter records each change.
            IsChecked = directoryInfoViewModel.IsChecked;
        }

        void treeViewUserControl_FileCheckboxClicked(object sender, RoutedEventArgs e)
        {
        }

        void ReconnectCheckedItems(IFileItem fileItem, out FileCheckedItem fileCheckedItem)
        {
            // The adapter is registered under the name of the view model type, so each tree type
            // gets its own adapter and its own collection.
            var _dirTreeViewModelAdapterBase = MainWindowParent.UnityContainer.Resolve<DirectoryTreeViewModelAdapterBase>(ViewModelType.ToString());
            // Each tree type must come with its expected collection key. A mismatch throws before
            // any collection is touched.
            if ((ViewModelType == ViewModelTypeEnum.Desktop) && (_dirTreeViewModelAdapterBase.CheckedCollectionUniqueKey != 1285))
            {
                throw new InvalidOperationException("UniqueKey is wrong!");
            }
            if ((ViewModelType == ViewModelTypeEnum.DirectoryCloudTree) && (_dirTreeViewModelAdapterBase.CheckedCollectionUniqueKey != 2378))
            {
                throw new InvalidOperationException("UniqueKey is wrong!");
            }

            var checkedCollection = GetCheckedCollection(_dirTreeViewModelAdapterBase.CheckedCollectionUniqueKey);
            _checkedCollection = checkedCollection;
            // A file already in the collection reuses its stored item, so its tick survives the
            // node being rebuilt. Only the base state is set here, so nothing is recorded again.
            if (checkedCollection.IsInFilesCollection(_fileItem.FullPathName))
            {
                fileCheckedItem = (FileCheckedItem)checkedCollection.GetFileItem(_fileItem.FullPathName);
                base.IsChecked = fileCheckedItem.IsChecked;
                return;
            }
            // A file not yet known gets a fresh item, which is added to the collection.
            fileCheckedItem = new FileCheckedItem(fileItem);
            checkedCollection.AddUpdateItemFromCollection((IFileCheckedItem<IFileItem>)fileCheckedItem);
        }

        [CatchAllExceptionHandlingAttribute]
        static void CreateFileBitmapIcon()
        {
            // The Bitmap is disposed once it has been converted to the shared BitmapSource.
            using (var icon = new Bitmap(Resources.File_32))
            {
                _fileIcon = icon.ConvertToTransparentBitmapSource();
            }
        }
    }
}
