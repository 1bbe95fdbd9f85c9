/*
 * Keeps per-drive lists of files and directories chosen for backup in step with the check boxes of
 * a directory tree. When the tree reports a new drive, the checked items of the previous drive are
 * turned into backup items, sent through the task actions and a start/end pair of service calls,
 * and the tree's checks are cleared. The new drive's saved lists are then fetched and turned back
 * into checked tree items. The two private lists are the shared state: the save path replaces
 * them, the restore path refills them, and both paths convert through the four overloads that map
 * checked items to and from backup items.
 */
using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsMisc;
using AttsInjectorHelper;
using ICLProgressBarInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using StorageTools.BackupData;
using DirectoryTreeViewModel;
using RalvaFen.CheckedDataModel;
using DirectoryTreeInterfaces.Interfaces;
using DirectoryTreeViewModel.DesktopDataModel.CheckedDataModel;
using System.Windows;
using System.ServiceModel;

namespace RalteDor.TreeViewItems
{
    [CatchAllExceptionHandling]
    public class BackupTreeViewItems : Interfaces.IBackupTreeViewItems
    {
        #region Private Members

        /// <summary>
        /// Source of the tree's checked items and of the DriveSelected event that drives the
        /// save-then-restore cycle; set once in the constructor.
        /// </summary>
        private readonly DirectoryTreeViewModelAdapter _directoryTreeViewModelAdapter;

        /// <summary>
        /// Working copies of the current drive's backup items; the save path replaces them with
        /// fresh lists, and the restore path fills them in place.
        /// </summary>
        private List<FileBackupItem> _filesBackupCollection;
        private List<DirectoryBackupItem> _directoriesBackupCollection;

        #endregion

        #region Properties

        public MainWindow MainWindowParent { get; private set; }

        /// <summary>
        /// Pass-through to the main window's factory: reads give null and writes are dropped while
        /// no parent window is set.
        /// </summary>
        public DuplexChannelFactory<IclWebCommServiceRef.IclWebCommService> IclDuplexChannelFactory
        {
            get
            {
                return MainWindowParent != null ? MainWindowParent.IclDuplexChannelFactory : null;
            }
            set
            {
                if (MainWindowParent != null)
                    MainWindowParent.IclDuplexChannelFactory = value;
            }
        }

        public IclWebCommServiceRef.IclWebCommService CurrentChannel { get; set; }

        /// <summary>
        /// Exposes the channel factory as its communication object; the private setter throws, so
        /// the value can only come from the factory.
        /// </summary>
        public ICommunicationObject CommunicationObject
        {
            get
            {
                return IclDuplexChannelFactory;
            }
            private set
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The main window's mini progress bar: the MiniProgressBar aspect creates it once and hands
        /// it in here, and the main window closes it at shut-down.
        /// </summary>
        public IMiniProgressBar MiniProgressBar
        {
            get { return MainWindowParent != null ? MainWindowParent.MiniProgressBar : null; }
            set
            {
                if (MainWindowParent != null)
                    MainWindowParent.MiniProgressBar = value;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers see later replacements or clears
        /// only if they read the property again.
        /// </summary>
        public List<FileBackupItem> FilesBackupCollection
        {
            get { return _filesBackupCollection; }
        }

        public List<DirectoryBackupItem> DirectoriesBackupCollection
        {
            get { return _directoriesBackupCollection; }
        }

        #endregion

        #region Constructors

        public BackupTreeViewItems(MainWindow mainWindow, DirectoryTreeViewModelAdapter directoryTreeViewModelAdapter)
        {
            _filesBackupCollection = new List<FileBackupItem>();
            _directoriesBackupCollection = new List<DirectoryBackupItem>();

            // InitializeAspects runs before MainWindowParent is assigned, so an override that
            // reads the parent-backed properties sees null at this point.
            InitializeAspects();                                        // call CLR to use the WCF binding declarations and Aspects.

            MainWindowParent = mainWindow;
            _directoryTreeViewModelAdapter = directoryTreeViewModelAdapter;
            // From here on, each drive change in the tree runs the save-then-restore cycle below.
            _directoryTreeViewModelAdapter.DriveSelected += treeViewUserControl1_DriveSelected;
        }

        protected virtual void InitializeAspects()
        {
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Order matters: the prior drive's checks are saved and cleared from the tree first, so
        /// the restore that follows only marks the new drive's saved items.
        /// </summary>
        private void treeViewUserControl1_DriveSelected(object sender, DirectoryTreeViewModel.Delegates.SelectedItemEventArgs e)
        {
            if (_directoryTreeViewModelAdapter.TreeViewUserControl.PriorDriveSelected != null)
            {
                SaveItemsForBackup(_directoryTreeViewModelAdapter.TreeViewUserControl.PriorDriveSelected, true);
            }
            RestorePriorBackupCollections();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Refills the two lists for the current drive and then checks the matching tree items; an
        /// empty list sets nothing in the tree.
        /// </summary>
        private void RestorePriorBackupCollections()
        {
            RestorePriorBackupItems();

            if (_filesBackupCollection != null && _filesBackupCollection.Count > 0)
            {
                List<IFileCheckedItem<IFileItem>> fileCheckedItems;
                FilesConvertToType(_filesBackupCollection, out fileCheckedItems);

                _directoryTreeViewModelAdapter.SetCheckedItems(fileCheckedItems);
            }
            if (_directoriesBackupCollection != null && _directoriesBackupCollection.Count > 0)
            {
                List<IDirectoryCheckedItem<IDirectoryItem>> directoryCheckedItems;
                DirectoryConvertToType(_directoriesBackupCollection, out directoryCheckedItems);

                _directoryTreeViewModelAdapter.SetCheckedItems(directoryCheckedItems);
            }
        }

        /// <summary>
        /// Every exit passes through the finally block, including the early returns, so with
        /// clearCollections true the tree checks and both lists are cleared even when nothing was
        /// saved.
        /// </summary>
        private void SaveItemsForBackup(string driveName, bool clearCollections)
        {
            try
            {
                //no changes occured in the tree, so no save operation needed.
                if (!_directoryTreeViewModelAdapter.IsDirty)
                {
                    Console.WriteLine("No Checked items were updated; the 'IsDirty' flag is false.  Save Operation aborted.");
                    return;
                }

                List<IFileCheckedItem<IFileItem>> fileItems;
                _directoryTreeViewModelAdapter.GetListOfCheckedItems(out fileItems);
                if (fileItems == null)
                {
                    MessageBox.Show("No items are currently checked.");
                    return;
                }

                // Overwrites the field with a new list that holds only the checked files; the old
                // list object is dropped, not cleared.
                FilesConvertToType(fileItems, out _filesBackupCollection);

                List<IDirectoryCheckedItem<IDirectoryItem>> directoryItems = null;
                // directoryItems is filled through the out parameter. DirectoryConvertToType reads
                // its Count, so the adapter must fill it in.
                _directoryTreeViewModelAdapter.GetListOfCheckedItems(out directoryItems);
                DirectoryConvertToType(directoryItems, out _directoriesBackupCollection);

                // Runs only when the tree is dirty and a file list came back; an empty file list
                // still reaches this call along with the directory list.
                SetFilesToBackup(driveName, _filesBackupCollection, _directoriesBackupCollection);
            }
            finally
            {
                // The drive-change path passes true so the next drive starts with no checks;
                // TriggerSaveItemsForBackup passes false and leaves the current drive's checks in
                // place.
                if (clearCollections)
                {
                    _directoryTreeViewModelAdapter.ClearAllCheckedItems();

                    _filesBackupCollection.Clear();
                    _directoriesBackupCollection.Clear();
                }
            }
        }

        #region Set/Get to Restore Collection methods

        /// <summary>
        /// A null array is ignored and leaves the list as it is; any other array replaces the whole
        /// contents, so an empty array empties it.
        /// </summary>
        public void SetFilesBackupCollection(FileBackupItem[] files)
        {
            if (files == null)
            {
                return;
            }
            if (_filesBackupCollection == null)
                _filesBackupCollection = new List<FileBackupItem>(files.Length);
            _filesBackupCollection.Clear();
            _filesBackupCollection.AddRange(files);
        }

        public void SetDirectoriesBackupCollection(DirectoryBackupItem[] directories)
        {
            if (directories == null)
            {
                return;
            }
            if (_directoriesBackupCollection == null)
                _directoriesBackupCollection = new List<DirectoryBackupItem>(directories.Length);
            _directoriesBackupCollection.Clear();
            _directoriesBackupCollection.AddRange(directories);
        }

        #region Conversion methods

        /// <summary>
        /// Keeps only checked files. Example: three checked items of which two have IsChecked true
        /// give a list of two backup items with their names, paths and schedule number copied. The
        /// input list must not be null, since its Count is read first.
        /// </summary>
        private static void FilesConvertToType(List<IFileCheckedItem<IFileItem>> fileCheckedItems, out List<FileBackupItem> fileBackupItems)
        {
            fileBackupItems = new List<FileBackupItem>(fileCheckedItems.Count);
            if (fileCheckedItems.Count == 0)
            {
                return;
            }
            foreach (IFileCheckedItem<IFileItem> newfileCheckedItem in fileCheckedItems)
            {
                if (newfileCheckedItem.IsChecked)
                    fileBackupItems.Add(new FileBackupItem
                    {
                        DirectoryName = newfileCheckedItem.DirectoryName,
                        FullName = newfileCheckedItem.FullName,
                        Name = newfileCheckedItem.Name,
                        ScheduleNumber = newfileCheckedItem.ScheduleNumber
                    });
            }
        }

        /// <summary>
        /// Every saved file comes back with IsChecked true, because only checked files were saved.
        /// </summary>
        private static void FilesConvertToType(List<FileBackupItem> fileBackupItems, out List<IFileCheckedItem<IFileItem>> fileCheckedItems)
        {
            fileCheckedItems = new List<IFileCheckedItem<IFileItem>>(fileBackupItems.Count);
            if (fileBackupItems.Count == 0)
            {
                return;
            }
            foreach (FileBackupItem newfileBackupItem in fileBackupItems)
            {
                fileCheckedItems.Add(new FileCheckedItem
                {
                    DirectoryName = newfileBackupItem.DirectoryName,
                    FullName = newfileBackupItem.FullName,
                    Name = newfileBackupItem.Name,
                    ScheduleNumber = newfileBackupItem.ScheduleNumber,
                    IsChecked = true
                });
            }
        }

        /// <summary>
        /// Keeps directories that are fully checked or only partly checked (indeterminate), and
        /// records which of the two each one was, so the partial state survives the round trip.
        /// </summary>
        private static void DirectoryConvertToType(List<IDirectoryCheckedItem<IDirectoryItem>> directoryCheckedItems, out List<DirectoryBackupItem> directoryBackupItems)
        {
            directoryBackupItems = new List<DirectoryBackupItem>(directoryCheckedItems.Count);
            if (directoryCheckedItems.Count == 0)
            {
                return;
            }
            foreach (IDirectoryCheckedItem<IDirectoryItem> newDirectoryCheckedItem in directoryCheckedItems)
            {
                if (newDirectoryCheckedItem.IsChecked || newDirectoryCheckedItem.IsIndeterminate)
                    directoryBackupItems.Add(new DirectoryBackupItem
                    {
                        FullName = newDirectoryCheckedItem.FullName,
                        Name = newDirectoryCheckedItem.Name,
                        ScheduleNumber = newDirectoryCheckedItem.ScheduleNumber,
                        IsIndeterminate = newDirectoryCheckedItem.IsIndeterminate
                    });
            }
        }

        /// <summary>
        /// Rebuilds the tree state from the saved flag. Example: a saved item with IsIndeterminate
        /// true comes back with IsChecked false and indeterminate; one with IsIndeterminate false
        /// comes back checked.
        /// </summary>
        private static void DirectoryConvertToType(List<DirectoryBackupItem> directoryBackupItems, out List<IDirectoryCheckedItem<IDirectoryItem>> directoryCheckedItems)
        {
            directoryCheckedItems = new List<IDirectoryCheckedItem<IDirectoryItem>>(directoryBackupItems.Count);
            if (directoryBackupItems.Count == 0)
            {
                return;
            }
            foreach (DirectoryBackupItem newDirectoryBackupItem in directoryBackupItems)
            {
                directoryCheckedItems.Add(new DirectoryCheckedItem
                {
                    FullName = newDirectoryBackupItem.FullName,
                    Name = newDirectoryBackupItem.Name,
                    ScheduleNumber = newDirectoryBackupItem.ScheduleNumber,
                    IsIndeterminate = newDirectoryBackupItem.IsIndeterminate,
                    IsChecked = !newDirectoryBackupItem.IsIndeterminate
                });
            }
        }

        #endregion

        #endregion

        #endregion

        #region Interface Methods

        /// <summary>
        /// Saves the current drive on request without clearing the tree; it does nothing when the
        /// adapter, its tree control or the selected drive is missing.
        /// </summary>
        public void TriggerSaveItemsForBackup()
        {
            if (_directoryTreeViewModelAdapter != null
                && _directoryTreeViewModelAdapter.TreeViewUserControl != null
                && _directoryTreeViewModelAdapter.TreeViewUserControl.CurrentDriveSelected != null)
            {
                SaveItemsForBackup(_directoryTreeViewModelAdapter.TreeViewUserControl.CurrentDriveSelected, false);
            }
        }

        #endregion

        #region SetFilesToBackup
        [ShowWaitCursor]
        private void SetFilesToBackup(string driveName, List<FileBackupItem> filesToBackup, List<DirectoryBackupItem> directoriesToBackup)
        {
            SetFilesToBackupHelper(driveName, filesToBackup, directoriesToBackup);
        }

        [ServiceExceptionHandling]
        [Attributes.OnWCFProxyCallTest]
        private void DoWcfStartSetFilesToBackup(IclWebCommServiceRef.IclWebCommService currentChannel, string driveName)
        {
            currentChannel.StartSetFilesToBackup(driveName);
        }

        [ServiceExceptionHandling]
        [Attributes.OnWCFProxyCallTest]
        private void DoWcfEndSetFilesToBackup(IclWebCommServiceRef.IclWebCommService currentChannel, string driveName, string locationPath)
        {
            currentChannel.EndSetFilesToBackup(driveName, locationPath);
        }

        /// <summary>
        /// Backups go under the user's Personal special folder. The start call comes first, then
        /// the file and directory tasks run side by side. WaitAll blocks until both finish, and
        /// only then is the end call made; if either task faults, WaitAll throws and the end call
        /// is skipped.
        /// </summary>
        private void SetFilesToBackupHelper(string driveName, List<FileBackupItem> filesToBackup, List<DirectoryBackupItem> directoriesToBackup)
        {
            string locationPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            DoWcfStartSetFilesToBackup(null, driveName);

            RalteDor.TaskActions.DoBackupFilesTask doBackupFilesTask = new TaskActions.DoBackupFilesTask();
            Task doBackupFilestask = doBackupFilesTask.DoBackupfilesRoutine(MainWindowParent,
                locationPath, driveName, filesToBackup);

            RalteDor.TaskActions.DoBackupDirectoriesTask doBackupDirectoriesTask = new TaskActions.DoBackupDirectoriesTask();
            Task doBackupDirectoriestask = doBackupDirectoriesTask.DoBackupDirectoriesRoutine(MainWindowParent,
                locationPath, driveName, directoriesToBackup);

            Task.WaitAll(new Task[] { doBackupFilestask, doBackupDirectoriestask });

            DoWcfEndSetFilesToBackup(null, driveName, locationPath);
        }
        #endregion

        #region RestorePriorBackupItems

        /// <summary>
        /// The drive name is read straight from the main window's tree control, so MainWindowParent
        /// must be set before a drive change fires.
        /// </summary>
        [ShowWaitCursor, MiniProgressBar]
        private void RestorePriorBackupItems()
        {
            string driveName = MainWindowParent.treeViewUserControl1.CurrentDriveSelected;
            List<FileBackupItem> filesList = GetFilesForBackupList(driveName);
            List<DirectoryBackupItem> directoriesList = GetDirectoriesForBackupList(driveName);

            // A null result leaves that list as it was; in the drive-change path the lists were
            // just cleared, so the new drive then shows no saved items of that kind.
            if (filesList != null)
            {
                SetFilesBackupCollection(filesList.ToArray());
            }
            if (directoriesList != null)
            {
                SetDirectoriesBackupCollection(directoriesList.ToArray());
            }
        }
        #endregion

        #region Get Itemized List Methods

        /// <summary>
        /// Blocks the calling thread until the restore task finishes, polling in 25 ms waits with a
        /// 10 ms sleep between them; if the task faulted, reading Result throws an
        /// AggregateException.
        /// </summary>
        public List<FileBackupItem> GetFilesForBackupList(string driveName)
        {
            var doRestoreFilesTask = new TaskActions.DoRestoreFilesTask();
            Task<List<FileBackupItem>> doRestoreFilesRoutineTask =
                doRestoreFilesTask.DoRestoreFilesRoutine(MainWindowParent, driveName);
            while (!doRestoreFilesRoutineTask.Wait(25))
            {
                System.Threading.Thread.Sleep(10);
            }

            return doRestoreFilesRoutineTask.Result;
        }

        /// <summary>
        /// Same blocking poll as the file version, here for the saved directory list of the given
        /// drive.
        /// </summary>
        public List<DirectoryBackupItem> GetDirectoriesForBackupList(string driveName)
        {
            var doRestoreDirectoriesTask = new TaskActions.DoRestoreDirectoriesTask();
            Task<List<DirectoryBackupItem>> doRestoreDirectoriesRoutineTask =
                doRestoreDirectoriesTask.DoRestoreDirectoriesRoutine(MainWindowParent, driveName);
            while (!doRestoreDirectoriesRoutineTask.Wait(25))
            {
                System.Threading.Thread.Sleep(10);
            }
            return doRestoreDirectoriesRoutineTask.Result;
        }

        #endregion
    }
}
