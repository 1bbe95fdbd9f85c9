/*
 * Builds and maintains one folder node of a WPF directory tree. It wraps an IDirectoryItem,
 * creates child view models for subfolders and files when they are first needed, and keeps the
 * checkbox, indeterminate state and schedule number in step with a shared checked-item store. The
 * constructor resolves an adapter from the Unity container by view type name, links to or creates
 * this folder's DirectoryCheckedItem, and subscribes to tree control and adapter events. Children
 * are built by the LoadChildren override or on demand through Files and DirectoriesOnly, and each
 * result is cached in _files or _directories. One static CancellationTokenSource, shared by every
 * instance, lets a checkbox click start a cascade that can be cancelled, and lets
 * CancelAsyncOperation stop loads already running.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsMisc;
using DirectoryTreeInterfaces.Interfaces;
using DirectoryTreeViewModel.DesktopDataModel.CheckedDataModel;
using DirectoryViewModelBase.BaseClasses;
using DirectoryViewModelBase.Enums;
using ICLInterface;
using RalvaFen;
using RalvaFen.CheckedDataModel;
using RalvaFen.Interfaces;
using RalvaFen.Interfaces.DirectoryViewInterfaces;
using Unity;
using TreeViewInterface;

namespace DirectoryTreeViewModel.ViewModel.DirectoryViewModel
{
    /// <summary>
    /// Each instance is one folder node. Child folder nodes are created with this node as
    /// parentDirectory, so the view model tree follows the folder tree.
    /// </summary>
    public sealed class DirectoryInfoViewModel : TreeViewItemViewModel, IDirectoryItemViewModel
    {
        #region Fields

        /// <summary>
        /// The folder this node shows. The constructor sets this node as the folder's Parent.
        /// </summary>
        private readonly IDirectoryItem _directoryItem;
        /// <summary>
        /// This folder's entry in the shared checked collection, either found by full path or newly
        /// added. IsChecked, ScheduleNumber and IsIndeterminate read and write through it, and give
        /// false or 0 when it is null.
        /// </summary>
        private readonly DirectoryCheckedItem _directoryCheckedItem;
        /// <summary>
        /// May be null. It is passed to GetCurrentDirectoryFiles and handed to every child folder,
        /// so the whole subtree uses one filter.
        /// </summary>
        private readonly Func<FileInfo, bool> _filterBy;

        /// <summary>
        /// Each level appends its own name and a backslash to its parent's path. For a root named A
        /// with a child B, the child holds A\B\.
        /// </summary>
        internal string TreeViewsDirectoryPath;
        /// <summary>
        /// Static and overwritten by every constructor, so TaskCompleted unlocks the window passed
        /// to the most recently built node.
        /// </summary>
        private static ILockUnlockUI _lockUnlockUiInterface;
        /// <summary>
        /// Shared by all nodes. While it is null, the load and cascade loops cannot be cancelled.
        /// </summary>
        private static CancellationTokenSource _tokenSource;
        /// <summary>
        /// Null means the files are not loaded yet, or that the last load was cancelled or
        /// refreshed away.
        /// </summary>
        private ObservableCollection<IFileItemViewModel> _files;
        /// <summary>
        /// Null means the subfolders are not loaded yet, or that the last load was cancelled.
        /// </summary>
        private ObservableCollection<IDirectoryItemViewModel> _directories;
        /// <summary>
        /// The resolved adapter, used here only for its CheckedCollectionUniqueKey.
        /// </summary>
        private readonly ICheckedItems _checkedItems;
        /// <summary>
        /// Set only when this folder's own checkbox is clicked. The IsChecked setter then drops the
        /// shared token source once its cascade ends.
        /// </summary>
        private bool _startCheckedOperation;

        #endregion // End Of Fields

        #region Events

        /// <summary>
        /// Raised by the IsChecked setter after it has pushed the value to the subfolders.
        /// </summary>
        public event EventHandler DirectoryCheckedItemUpdated;

        /// <summary>
        /// Raised by the ScheduleNumber setter after the new number has reached every subfolder.
        /// </summary>
        public event EventHandler ScheduleNumberUpdated;

        /// <summary>
        /// Static, so a single subscriber hears the loads of every folder in the tree. The sender
        /// is the folder doing the load.
        /// </summary>
        public static event EventHandler StartPopluateDirectories;

        public static event EventHandler EndPopulateDirectories;

        /// <summary>
        /// Raised by the Files getter on every read, whether or not a load actually happens.
        /// </summary>
        public static event EventHandler StartPopulateFiles;

        public static event EventHandler EndPopulateFiles;

        public static event EventHandler StartUpdatePropertyValues;

        public static event EventHandler EndUpdatePropertyValues;

        #endregion // End Of Events

        #region Constructor

        /// <summary>
        /// Order matters here: DirectoryItem's Parent is set first, then the adapter is resolved,
        /// the checked state is reconnected, and only then are the event handlers attached.
        /// </summary>
        [CatchAllExceptionHandling]
        public DirectoryInfoViewModel(IMainWindow mainWindow,
                                      ViewModelTypeEnum viewModelEnum,
                                      TreeViewUserControl treeViewUserControl,
                                      IDirectoryItem directoryItem,
                                      DirectoryInfoViewModel parentDirectory = null,
                                      Func<FileInfo, bool> filterBy = null)
            : base(mainWindow, viewModelEnum, treeViewUserControl, parentDirectory, true)
        {
            // Set the directoryItem parent.
            directoryItem.Parent = this;

            // Resolved by the view type's name, so each view type gets its own adapter
            // registration and checked collection.
            var directoryTreeViewModelAdapterBase = MainWindowParent.UnityContainer.Resolve<DirectoryTreeViewModelAdapterBase>(ViewModelType.ToString());

            _checkedItems = directoryTreeViewModelAdapterBase;
            // Must be assigned before ReconnectCheckedItems runs, because that method reads
            // DirectoryItem.FullName through this field.
            _directoryItem = directoryItem;
            // The cast throws InvalidCastException if the window does not implement ILockUnlockUI.
            _lockUnlockUiInterface = (ILockUnlockUI)mainWindow;

            // Checked Items reconnects.
            ReconnectCheckedItems(directoryItem, out _directoryCheckedItem);
            
            // Access errors on this folder change the node's text colour.
            DirectoryItem.DirectoryAccessError += _directoryInfoItem_DirectoryAccessError;
            // Every folder node subscribes to the control-wide click. The handler ignores clicks
            // whose DataContext is another folder.
            treeViewUserControl.DirectoryCheckboxClicked += treeViewUserControl_DirectoryCheckboxClicked;
            treeViewUserControl.DirectoryRefreshClicked += treeViewUserControl_DirectoryRefreshClicked;
            // A reset from the adapter runs the full IsChecked setter on every node.
            directoryTreeViewModelAdapterBase.ResetDirectoryCheckedItems += directoryTreeViewModelAdapterBase_ResetDirectoryCheckedItems;
            _filterBy = filterBy;

            // A root node has no parent path, so its path is just its own name followed by a
            // backslash.
            TreeViewsDirectoryPath = parentDirectory != null ? parentDirectory.TreeViewsDirectoryPath + directoryItem.DirectoryName + @"\" : directoryItem.DirectoryName + @"\";
        }

        #endregion // End Of Constructor

        #region Private Methods

        /// <summary>
        /// Goes through the IsChecked setter, so a reset also writes false to the store and
        /// cascades to the loaded subfolders.
        /// </summary>
        private void directoryTreeViewModelAdapterBase_ResetDirectoryCheckedItems()
        {
            IsChecked = false;
        }

        [CatchAllExceptionHandling]
        private void treeViewUserControl_DirectoryCheckboxClicked(object sender, RoutedEventArgs e)
        {
            var currentCheckbox = (CheckBox)sender;
            if (currentCheckbox == null) return;

            // The checkbox's DataContext is expected to be a DirectoryInfoViewModel, and the cast
            // throws otherwise.
            var directoryInfoViewModel = (DirectoryInfoViewModel)currentCheckbox.DataContext;
            var directoryItemSame = directoryInfoViewModel.DirectoryItem;
            // Comparing the wrapped items means only the clicked folder arms a checked operation.
            if (directoryItemSame != _directoryItem) return;
            // An indeterminate (null) checkbox state arms nothing.
            if (!currentCheckbox.IsChecked.HasValue) return;
            // A new shared source replaces the old one. Every loop that starts after this links to
            // it and can be cancelled through CancelAsyncOperation.
            _tokenSource = new CancellationTokenSource();
            _startCheckedOperation = true;
        }

        [CatchAllExceptionHandling]
        private void _directoryInfoItem_DirectoryAccessError(object sender, EventArgs e)
        {
            // Password-protected folders show orange, and other access failures show red.
            Foreground = DirectoryItem.IsPasswordProtected ? "Orange" : "Red";
        }

        [ShowWaitCursor]
        [CatchAllExceptionHandling]
        [DirectoryInfoExceptionHandling]
        private ObservableCollection<IDirectoryItemViewModel> DoPopulateDirectories()
        {
            // Builds the subfolder list without touching Children. DirectoriesOnly is what stores
            // the result in _directories.
            var directories = new ObservableCollection<IDirectoryItemViewModel>();

            var treeView = TreeViewUserControl;

            // Linking captures the current source before the loop starts. The loop still sees a
            // cancel after CancelAsyncOperation has set the field to null, and with no source the
            // loop simply runs to the end.
            CancellationTokenSource temp = null;
            if (_tokenSource != null)
                temp = CancellationTokenSource.CreateLinkedTokenSource(_tokenSource.Token);

            foreach (var directory in _directoryItem.GetCurrentDirectoryChildDirectories())
            {
                if (temp != null)
                {
                    // On cancellation the loop stops early and returns null rather than a partial
                    // collection, so the caller caches nothing and the next read loads again.
                    if (temp.Token.IsCancellationRequested)
                    {
                        try
                        {
                            temp.Token.ThrowIfCancellationRequested();
                            break;
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        return null;
                    }
                }

                // Each child gets this node as its parent and the same filter, and its constructor
                // registers it in the checked store.
                var DirectoryInfoViewModel = new DirectoryInfoViewModel(MainWindowParent, ViewModelType, treeView, directory, this, _filterBy);
                directories.Add(DirectoryInfoViewModel);
            }
            return directories;
        }

        [ShowWaitCursor]
        [CatchAllExceptionHandling]
        [DirectoryInfoExceptionHandling]
        private ObservableCollection<IFileItemViewModel> DoPopulateFiles()
        {
            // Builds the file list without adding it to Children. It follows the same cancel rule
            // as DoPopulateDirectories, so a cancel yields null and Files then returns null.
            var fileInfoList = new ObservableCollection<IFileItemViewModel>();

            var treeView = TreeViewUserControl;

            CancellationTokenSource temp = null;
            if (_tokenSource != null)
                temp = CancellationTokenSource.CreateLinkedTokenSource(_tokenSource.Token);

            // Only files that pass _filterBy are returned, or all files when the filter is null.
            foreach (var fileInfo in _directoryItem.GetCurrentDirectoryFiles(_filterBy))
            {
                if (temp != null)
                {
                    if (temp.Token.IsCancellationRequested)
                    {
                        try
                        {
                            temp.Token.ThrowIfCancellationRequested();
                            break;
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        return null;
                    }
                }

                // Each file view model gets this folder as its parent.
                var FileInfoViewModel = new FileInfoViewModel(MainWindowParent, ViewModelType, treeView, fileInfo, this);
                fileInfoList.Add(FileInfoViewModel);
            }
            return fileInfoList;
        }

        [CatchAllExceptionHandling]
        [DirectoryInfoExceptionHandling]
        protected override void LoadChildren()
        {
            // Subfolders are added before files, so folders come first in Children. When the count
            // is 0, _directories stays unloaded.
            if (DirectoryItem.GetDirectoriesCount > 0)
            {
                AddDirectoriesToChildrenCollection();
                AddFilesToChildrenCollection();
            }
            else
                AddFilesToChildrenCollection();
        }

        [CatchAllExceptionHandling]
        private void AddFilesToChildrenCollection()
        {
            // Fills the cache and Children in a single pass. On later calls it reuses the cached
            // view models instead of reading the disk again.
            if (_files == null)
            {
                _files = new ObservableCollection<IFileItemViewModel>();
                var treeView = TreeViewUserControl;

                CancellationTokenSource temp = null;
                if (_tokenSource != null)
                    temp = CancellationTokenSource.CreateLinkedTokenSource(_tokenSource.Token);

                foreach (var fileInfo in _directoryItem.GetCurrentDirectoryFiles(_filterBy))
                {
                    if (temp != null)
                    {
                        if (temp.Token.IsCancellationRequested)
                        {
                            try
                            {
                                temp.Token.ThrowIfCancellationRequested();
                                break;
                            }
                            catch (OperationCanceledException)
                            {
                            }
                            // A partial list is not kept as the cache.
                            _files = null;
                            break;
                        }
                    }

                    var fileInfoViewModel = new FileInfoViewModel(MainWindowParent, ViewModelType, treeView, fileInfo, this);
                    this._files.Add(fileInfoViewModel);
                    // The same instance goes into both _files and Children, so a check set on one
                    // is seen through the other.
                    base.Children.Add(fileInfoViewModel);
                }
            }
            else
            {
                // Adds the same cached objects back, so any state they carry is kept.
                foreach (var fileInfo in this._files)
                    base.Children.Add(fileInfo);
            }
        }

        [CatchAllExceptionHandling]
        private void AddDirectoriesToChildrenCollection()
        {
            if (_directories == null)
            {
                // Mirrors AddFilesToChildrenCollection for subfolders. A cancel leaves
                // _directories null, so the next load starts over.
                _directories = new ObservableCollection<IDirectoryItemViewModel>();
                var treeView = TreeViewUserControl;

                CancellationTokenSource temp = null;
                if (_tokenSource != null)
                    temp = CancellationTokenSource.CreateLinkedTokenSource(_tokenSource.Token);

                foreach (var directoryInfo in _directoryItem.GetCurrentDirectoryChildDirectories())
                {
                    if (temp != null)
                    {
                        if (temp.Token.IsCancellationRequested)
                        {
                            try
                            {
                                temp.Token.ThrowIfCancellationRequested();
                                break;
                            }
                            catch (OperationCanceledException)
                            {
                            }
                            // A partial list is not kept as the cache.
                            _directories = null;
                            break;
                        }
                    }

                    // Each child folder's constructor reconnects its own checked entry and
                    // subscribes to the control events.
                    var directoryInfoViewModel = new DirectoryInfoViewModel(MainWindowParent, ViewModelType, treeView, directoryInfo, this, _filterBy);
                    this._directories.Add(directoryInfoViewModel);
                    base.Children.Add(directoryInfoViewModel);
                }
            }
            else
            {
                // Reuses the cached nodes, keeping their own cached children and checked state.
                foreach (var d in _directories)
                {
                    base.Children.Add(d);
                }
            }
        }

        protected override void TaskCompleted(System.Threading.Tasks.Task obj)
        {
            // Uses the interface stored by the most recently constructed node.
            _lockUnlockUiInterface.UnLockUI();
        }

        #endregion // End Of Private Methods

        #region Public Methods

        /// <summary>
        /// The signature matches EventHandler so it can be wired straight to a cancel button.
        /// Cancel(false) runs every registered callback before reporting any errors. The cancelled
        /// source is then dropped, so the loads and ticks that start later are not cut short.
        /// </summary>
        [CatchAllExceptionHandling]
        public static void CancelAsyncOperation(object sender, EventArgs e)
        {
            // With no source set, only the null assignment runs, so calling this again does
            // nothing more.
            if (_tokenSource != null)
                _tokenSource.Cancel(throwOnFirstException: false);
            _tokenSource = null;
        }
        #endregion // End Of Public Methods

        #region Event Raisers

        /// <summary>
        /// Called by the DirectoriesOnly getter before any load, with this folder as sender.
        /// </summary>
        private void OnStartPopluateDirectories()
        {
            if (StartPopluateDirectories != null)
                StartPopluateDirectories(this, EventArgs.Empty);
        }

        private void OnEndPopulateDirectories()
        {
            if (EndPopulateDirectories != null)
                EndPopulateDirectories(this, EventArgs.Empty);
        }

        private void OnStartPopulateFiles()
        {
            if (StartPopulateFiles != null)
                StartPopulateFiles(this, EventArgs.Empty);
        }

        private void OnEndPopulateFiles()
        {
            if (EndPopulateFiles != null)
                EndPopulateFiles(this, EventArgs.Empty);
        }

        private void OnStartUpdatePropertyValues()
        {
            if (StartUpdatePropertyValues != null)
                StartUpdatePropertyValues(this, EventArgs.Empty);
        }

        private void OnEndUpdatePropertyValues()
        {
            if (EndUpdatePropertyValues != null)
                EndUpdatePropertyValues(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called at the end of a cascade of the IsChecked setter that was not cancelled.
        /// </summary>
        private void OnDirectoryCheckedItemUpdated()
        {
            if (DirectoryCheckedItemUpdated != null)
                DirectoryCheckedItemUpdated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called after every ScheduleNumber set, even when the value did not change.
        /// </summary>
        private void OnScheduleNumberUpdated()
        {
            if (ScheduleNumberUpdated != null)
                ScheduleNumberUpdated(this, EventArgs.Empty);
        }
        #endregion // End Of Event Raisers

        #region Event Handlers

        [CatchAllExceptionHandling]
        private void treeViewUserControl_DirectoryRefreshClicked(object sender, EventArgs e)
        {
            // The sender is expected to be a MenuItem whose DataContext is the folder the menu was
            // opened on.
            var menu = (MenuItem)sender;

            if (menu == null) return;
            // Every folder gets the control-wide click; only the folder the menu was opened on
            // refreshes, and only once its files have been loaded.
            if (menu.DataContext != this || _files == null) return;
            // Only file nodes are removed from Children. Subfolder nodes and their caches stay as
            // they are.
            foreach (var file in _files)
            {
                if (file == null) continue;
                Children.Remove(file);
            }

            _files.Clear();
            _files = null;
            // A new source makes the reload cancellable. It stays in place until a cancel or a
            // checkbox cascade drops it.
            _tokenSource = new CancellationTokenSource();
            // Because _files is null now, the files are read from disk again and appended after
            // the existing subfolders.
            AddFilesToChildrenCollection();

            // Setting the value to false and back to true passes twice through the base setter, so
            // selection is applied again to the refreshed node.
            IsSelected = false;
            IsSelected = true;
        }

        #endregion // End Of Event Handlers

        #region Directory CheckedItems

        private void ReconnectCheckedItems(IDirectoryItem directoryItem, out DirectoryCheckedItem directoryCheckedItem)
        {
            // For the two named view types, the adapter's key must equal a fixed value, or
            // InvalidOperationException stops the construction. Other view types are not checked.
            var directoryTreeViewModelAdapterBase = MainWindowParent.UnityContainer.Resolve<DirectoryTreeViewModelAdapterBase>(ViewModelType.ToString());
            if ((ViewModelType == ViewModelTypeEnum.Desktop && directoryTreeViewModelAdapterBase.CheckedCollectionUniqueKey != 1285))
                throw new InvalidOperationException("UniqueKey is wrong!");

            if ((ViewModelType == ViewModelTypeEnum.DirectoryCloudTree && directoryTreeViewModelAdapterBase.CheckedCollectionUniqueKey != 2378))
                throw new InvalidOperationException("UniqueKey is wrong!");

            // The store is keyed by the folder's full path. Rebuilt nodes for the same folder
            // therefore share one entry and keep its state.
            var checkedCollection = GetCheckedCollection(directoryTreeViewModelAdapterBase.CheckedCollectionUniqueKey);
            if (checkedCollection.IsInDirectoriesCollection(DirectoryItem.FullName))
            {
                directoryCheckedItem = (DirectoryCheckedItem)checkedCollection.GetDirectoryItem(DirectoryItem.FullName);
                // The base setter is used so that reconnecting does not cascade to children or
                // mark the store as changed.
                base.IsChecked = directoryCheckedItem.IsChecked;
            }
            else
            {
                // A folder not yet in the store gets a new entry holding the original item, and
                // that entry is added to the store.
                directoryCheckedItem = new DirectoryCheckedItem(DirectoryItem) { OriginalItem = directoryItem };
                checkedCollection.AddUpdateItemFromCollection(directoryCheckedItem);
            }
            // The out argument refers to the field itself, so _directoryCheckedItem already points
            // at this entry here. The value equals its own state, so the setter changes nothing
            // and raises no notification.
            IsIndeterminate = directoryCheckedItem.IsIndeterminate;
        }
        #endregion // End Of Directory CheckedItems

        #region Directory OverrideProps

        public override bool IsChecked
        {
            get
            {
                // Reads from the store entry rather than the base value, so a node without an
                // entry always reads false.
                return _directoryCheckedItem != null && _directoryCheckedItem.IsChecked;
            }
            set
            {
                if (_directoryCheckedItem != null)
                {
                    _directoryCheckedItem.IsChecked = value;
                    // A tick is a change to save, so the store is marked dirty.
                    GetCheckedCollection(_checkedItems.CheckedCollectionUniqueKey).AddUpdateItem(_directoryCheckedItem);
                }
                // Runs even without a store entry, so the base value still follows the checkbox.
                base.IsChecked = value;

                CancellationTokenSource temp = null;
                // The link is captured once, before the loop. Cancelling while children are being
                // created inside DirectoriesOnly is seen by that inner load, not here.
                if (_tokenSource != null)
                    temp = CancellationTokenSource.CreateLinkedTokenSource(_tokenSource.Token);

                // DirectoriesOnly loads subfolders that were never loaded, and each child's setter
                // does the same. Checking a folder therefore walks its whole subtree unless the
                // operation is cancelled.
                foreach (var directoryItemViewModel in DirectoriesOnly)
                {
                    if (temp != null)
                    {
                        if (temp.Token.IsCancellationRequested)
                        {
                            try
                            {
                                temp.Token.ThrowIfCancellationRequested();
                            }
                            catch (OperationCanceledException)
                            {
                            }
                            // A cancelled cascade returns at once. It skips loading files, the
                            // update event and the flag reset below; the cancel has already
                            // dropped the shared token source.
                            return;
                        }
                    }
                
                    // The value reaches every child folder's own setter, which updates its store
                    // entry and continues downward.
                    directoryItemViewModel.IsChecked = value;
                }
            
                // Loads files into the cache only, without adding them to Children. The file
                // nodes' own checked state is not set here.
                if (_files == null)
                    _files = DoPopulateFiles();

                OnDirectoryCheckedItemUpdated();
                // Besides a cancel, only the setter call that the checkbox click started drops the
                // token source. Later loads then run without that cancellation.
                if (_startCheckedOperation)
                {
                    _tokenSource = null;
                    _startCheckedOperation = false;
                }
            }
        }

        public override bool IsSelected
        {
            get { return base.IsSelected; }
            set
            {
                base.IsSelected = value;
            }
        }

        /// <summary>
        /// Returns 0 when there is no store entry.
        /// </summary>
        public override int ScheduleNumber
        {
            get
            {
                if (_directoryCheckedItem == null)
                {
                    return 0;
                }
                return _directoryCheckedItem.ScheduleNumber;
            }
            set
            {
                if (_directoryCheckedItem != null)
                {
                    // The store and the notification are touched only on a change, but the cascade
                    // below runs on every set and has no cancellation check.
                    if (value != _directoryCheckedItem.ScheduleNumber)
                    {
                        _directoryCheckedItem.ScheduleNumber = value;
                        GetCheckedCollection(_checkedItems.CheckedCollectionUniqueKey).AddUpdateItem(_directoryCheckedItem);
                        OnPropertyChanged("ScheduleNumber");
                    }
                }

                foreach (var directoryItemViewModel in DirectoriesOnly)
                {
                    directoryItemViewModel.ScheduleNumber = value;
                }

                // Like IsChecked, this loads the file cache without adding files to Children.
                if (_files == null)
                    _files = DoPopulateFiles();

                OnScheduleNumberUpdated();
            }
        }

        public bool IsIndeterminate
        {
            get
            {
                // False when there is no store entry.
                return _directoryCheckedItem != null && _directoryCheckedItem.IsIndeterminate;
            }
            set
            {
                if (_directoryCheckedItem != null)
                {
                    if (value != _directoryCheckedItem.IsIndeterminate)
                    {
                        // Kept on the entry in memory only. Unlike IsChecked and ScheduleNumber,
                        // this setter does not call AddUpdateItem.
                        _directoryCheckedItem.IsIndeterminate = value;
                        OnPropertyChanged("IsIndeterminate");
                    }
                }
            }
        }

        [CatchAllExceptionHandling]
        public override string CheckBoxBackground
        {
            get
            {
                // The adapter is resolved and the store is counted again on every read, so the
                // colour always reflects the store's current entries below this path.
                var directoryTreeViewModelAdapterBase = MainWindowParent.UnityContainer.Resolve<DirectoryTreeViewModelAdapterBase>(ViewModelType.ToString());

                var checkedCollection = GetCheckedCollection(directoryTreeViewModelAdapterBase.CheckedCollectionUniqueKey);
                var totalFilesEntries = checkedCollection.TotalCountForFilesInDirectory(DirectoryItem.FullName);
                var totalDirectoriesEntries = checkedCollection.TotalCountForDirectoriesInDirectory(DirectoryItem.FullName);
                // The getter sets the background as a side effect. Yellow means nothing below this
                // folder is ticked, and red means at least one file or folder below it is.
                if (totalFilesEntries == 0 && totalDirectoriesEntries == 0)
                {
                    CheckBoxBackground = "Yellow";
                }
                else
                {
                    CheckBoxBackground = "Red";
                }
                // Returns the value the setter just stored in the base class.
                return base.CheckBoxBackground;
            }
            set
            {
                base.CheckBoxBackground = value;
            }
        }

        #endregion // End Of Directory OverrideProps

        #region Directory Props

        public string DirectoryName
        {
            get
            {
                // The constructor has already dereferenced directoryItem, so a null DirectoryItem
                // cannot survive construction.
                if (DirectoryItem == null)
                    return string.Empty;
                return DirectoryItem.DirectoryName;
            }
        }

        public BitmapImage DirectoryImage
        {
            get
            {
                if (DirectoryItem == null) return null;
                // Gives the open-folder icon, whether or not the node is expanded.
                return DirectoryItem.FolderIconOpen;
            }
        }

        public ObservableCollection<IFileItemViewModel> Files
        {
            get
            {
                // The start and end events fire on every read, even when the cache is already
                // filled.
                OnStartPopulateFiles();
                if (_files == null)
                    _files = DoPopulateFiles();
                OnEndPopulateFiles();
                return _files;
            }
        }

        public ObservableCollection<IDirectoryItemViewModel> DirectoriesOnly
        {
            get
            {
                // As with Files, the start and end events fire on every read.
                OnStartPopluateDirectories();
                if (_directories == null)
                    _directories = DoPopulateDirectories();
                OnEndPopulateDirectories();
                // A cancelled or failed load leaves no cache and gives an empty list.
                return _directories ?? new ObservableCollection<IDirectoryItemViewModel>();
            }
        }

        public IDirectoryItem DirectoryItem
        {
            get { return _directoryItem; }
        }
        #endregion // End Of Directory Props

        #region All Children Checked Props

        /// <summary>
        /// Derives this folder's checked and indeterminate state from its loaded children, then
        /// repeats the same step for each ancestor up to the root. A collection that was never
        /// loaded counts neither as all checked nor as all unchecked.
        /// </summary>
        [CatchAllExceptionHandling]
        internal void UpdateAllChildrenCheckedProperty()
        {
            // FILES
            var bFilesChecked = _files != null && _files.AsParallel().All(fileItemViewModel => fileItemViewModel.IsChecked);
            // Directory
            var bDirectoriesChecked = _directories != null && _directories.AsParallel().All(directoryItemViewModel => directoryItemViewModel.IsChecked);
            // A collection that has never been loaded counts as not all checked. A folder whose
            // files or folders were never loaded can therefore never become checked here. Only
            // this folder's own state is set: the IsChecked override would push the value down
            // to every subfolder and clear the ones the user ticked.
            if (_directoryCheckedItem != null)
            {
                _directoryCheckedItem.IsChecked = bFilesChecked && bDirectoriesChecked;
                GetCheckedCollection(_checkedItems.CheckedCollectionUniqueKey).AddUpdateItem(_directoryCheckedItem);
            }
            // The base value is set alongside the store, again without the cascading IsChecked
            // override.
            base.IsChecked = bFilesChecked && bDirectoriesChecked;

            // FILES
            bFilesChecked = _files != null && _files.AsParallel().All(fileItemViewModel=>fileItemViewModel.IsChecked);
            //Directory
            bDirectoriesChecked = _directories != null && _directories.AsParallel().All(directoryItemViewModel=>directoryItemViewModel.IsChecked);

            // FILES
            var bFileNoCheckedAny = _files != null && _files.AsParallel().All(fileItemViewModel => !fileItemViewModel.IsChecked);
            // Directory
            var bDirectoryNoCheckedAny = _directories != null && _directories.AsParallel().All(directoryItemViewModel => !directoryItemViewModel.IsChecked);
            // Conditional Eval
            var bAllNoChecked = bFileNoCheckedAny && bDirectoryNoCheckedAny;

            // Directory
            bDirectoryNoCheckedAny = _directories != null && _directories.AsParallel().All(directoryItemViewModel=>!directoryItemViewModel.IsIndeterminate);
            // && binds tighter than ||, so the result is true when children are mixed, or when any
            // subfolder is indeterminate. For example, all files ticked and two folders with one
            // ticked gives true. Because an unloaded _directories makes the last term true,
            // IsIndeterminate is then true as well.
            IsIndeterminate = !(bFilesChecked && bDirectoriesChecked) && !(bAllNoChecked) || !bDirectoryNoCheckedAny;

            // The parent is cast to DirectoryInfoViewModel, and the recursion stops at the root
            // node, whose Parent is null.
            if (Parent != null)
                ((DirectoryInfoViewModel)Parent).UpdateAllChildrenCheckedProperty();
        }

        #endregion End Of All Children Checked Props
    }
}
