#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

using AttributesCodeInjector.AttsException;

using AttsInjectorHelper;

using SelsaVel.CloudStorage;
using SelsaVel.CloudStorage.AmazonS3;
using SelsaVel.CloudStorage.Enums;
using SelsaVel.CloudStorage.Interfaces;
using SelsaVel.Delegates;
using SelsaVel.Enums;
using SelsaVel.TaskActions;

using LogWinEvents;

using PostSharp.Aspects;

using RegistryManipulator;
using RegistryManipulator.Enums;

using StorageTools;
using StorageTools.BackupData;
using StorageTools.CloudData;

using MEFLoggerInterfaces.Enums;
using MEFLoggerInterfaces.Interfaces;

#endregion

namespace SelsaVel
{
    [AttsCloudServicesAPI("Static class containing functionality to transfer files to and from the cloud.", ReviewDate = "08/17/2016", ReviewerInitials = "TQW")]
    public static class CloudServicesAPI
    {
        #region Fields (9)

        internal const RegistryRootKeysEnum RegistryRootHiveToUse = RegistryRootKeysEnum.LocalMachine;

        private static string _mainStorageContainerName;

        private static CloudService _cloudServiceType;

        private static CloudStorageBase _currentCloudService;

        /// <summary>
        /// key = driveName (C:\, D:\, E:\, etc.)
        /// </summary>
        private static readonly Dictionary<string, List<DirectoryBackupItem>> DirectoriesToBackup;

        /// <summary>
        /// key = driveName (C:\, D:\, E:\, etc.)
        /// </summary>
        private static readonly Dictionary<string, List<FileBackupItem>> FilesToBackup;

        private static readonly List<GetFileCloudItem> FilesToDelete;

        private static readonly List<GetFileCloudItem> FilesToRestore;

        private static readonly List<DirectoryBackupItem> DirectoriesForBackupRestoreBatched;

        private static readonly List<FileBackupItem> FilesForBackupRestoreBatched;

        internal static bool _doAdditionalTasks;

        private static CancellationTokenSource _tokenSource;

        private static BackgroundWorker _currentBackgroundWorker;

        private static List<DeleteFileCloudItem> _successfulRestoredResults;

        private static List<DeleteFileCloudItem> _successfulDeletedResults;

        #endregion Fields

        #region Properties (6)

        /// <summary>
        /// Gets or sets the task completed m reset event.
        /// </summary>
        /// <value>The task completed m reset event.</value>
        [AttsCloudServicesAPI]
        public static ManualResetEvent TaskCompleted
        {
            get; set;
        }

        [AttsCloudServicesAPI]
        public static bool UseDevelopmentMode { get; set; }

        public static ILogger Logger { get; set; }

        [AttsCloudServicesAPI]
        public static CloudService CloudServiceType
        {
            // Setting this property builds and initializes a new service object. Progress handlers
            // attached to the previous object do not carry over.
            get { return _cloudServiceType; }
            set
            {
                _cloudServiceType    = value;
                // Every operation here uses _currentCloudService. The static constructor sets
                // AmazonS3, so the null checks fail only if the factory returns null.
                _currentCloudService = CloudStorageFactory.CreateCloudStorage(value);
                _currentCloudService.Initialize(null);
            }
        }

        [AttsCloudServicesAPI]
        public static bool UseCompression
        {
            get { return StorageAPI.UseCompression; }
            set { StorageAPI.UseCompression = value; }
        }

        [AttsCloudServicesAPI]
        public static FileProcessor.CompressionTypeEnum CompressionType
        {
            get { return StorageAPI.CompressionType; }
            set { StorageAPI.CompressionType = value; }
        }

        [AttsCloudServicesAPI]
        public static bool TransferInChunks
        {
            get { return StorageAPI.TransferInChunks; }
            set { StorageAPI.TransferInChunks = value; }
        }

        public static string MainStorageContainerName
        {
            get
            {
                // The name is resolved lazily. An empty or null value triggers a registry read,
                // which may create and persist a new name.
                if (String.IsNullOrEmpty(_mainStorageContainerName))
                {
                    VerifyMainStorageContainerExist();
                }

                return _mainStorageContainerName;
            }

            private set { _mainStorageContainerName = value; }
        }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Initializes static members of the <see cref="CloudServicesAPI" /> class.
        /// </summary>
        static CloudServicesAPI()
        {
            // Collections are created before CloudServiceType is set and the registry key is
            // verified. Later static members rely on them being non-null.
            DirectoriesToBackup                            = new Dictionary<string, List<DirectoryBackupItem>>();
            FilesToBackup                                  = new Dictionary<string, List<FileBackupItem>>();
            FilesToDelete                                  = new List<GetFileCloudItem>();
            FilesToRestore                                 = new List<GetFileCloudItem>();
            DirectoriesForBackupRestoreBatched             = new List<DirectoryBackupItem>();
            FilesForBackupRestoreBatched                   = new List<FileBackupItem>();

            LogWinEventsHelper.LogSourceName = "ICLWebService";
            // Assigning the property, not the field, creates and initializes the default service.
            CloudServiceType                 = CloudService.AmazonS3;
            VerifyCoreRegistryKeyContainerExist();
        }

        #endregion Constructors
        #region Instance Methods (127)

        internal static void VerifyCoreRegistryKeyContainerExist()
        {
            // "Software" without a trailing separator: Mono's registry opens (and on a fresh machine
            // creates) HKLM\Software only by that name.
            if (!RegistryAPI.DoesRegistryKeyExist(CloudServicesAPI.RegistryRootHiveToUse, "Software", "RalteDor"))
            {
                if (!RegistryAPI.AddRegistryKey(CloudServicesAPI.RegistryRootHiveToUse, "Software", "RalteDor"))
                {
                    MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.WinEventCopyRightAccountsLogSource,
                                     MessageTypeEnum.Error,
                                     "Adding the RegistryKey 'RalteDor' failed in CloudServiceAPI constructor.");
                }
            }
        }
 
        /// <summary>
        /// Starts the retrieve root directories.
        /// </summary>
        /// <param name="fileProgressCallback">The file progress callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        /// <returns>bool.</returns>
        /// <exception cref="System.ArgumentException">CloudService type MUST be set first before calling any transfer operations.</exception>
        [AttsCloudServicesAPI("Starts the retrieve root directories.")]
        public static bool StartRetrieveRootDirectories(OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback)
        {
            bool result;

            if (_currentCloudService == null) OnCurrentCloudServiceNull();

            // The handler is attached for this retrieval only and removed once it returns.
            _currentCloudService.OperationFileProgress += fileProgressCallback;

            result = _currentCloudService.RetrieveItemsFromCloud(CloudOperationActions.RetrieveRootDirectories, "", "/");
            _currentCloudService.OperationFileProgress -= fileProgressCallback;

            // The completion callback is raised synchronously, with a null sender and zero counts,
            // after retrieval returns.
            if(completedCallback != null) 
                completedCallback(null, new OperationCompletedEventArgs
                {
                    Result        = result,
                    Cancelled     = false,
                    FailedCount   = 0,
                    TotalCount    = 0
                });

            return result;
        }

        /// <summary>
        /// Gets the cloud root directories.
        /// </summary>
        /// <param name="directories">The directories.</param>
        [AttsCloudServicesAPI("Gets the cloud root directories.", "05/14/2017", "TQW")]
        public static void GetCloudRootDirectories(out CloudRetrieveDirectories directories)
        {
            if (_currentCloudService == null) OnCurrentCloudServiceNull();
            directories = (CloudRetrieveDirectories)_currentCloudService.DirectoriesFromCloud;
        }

        /// <summary>
        /// Starts the retrieve directories.
        /// </summary>
        /// <param name="parentDirectory">The parent directory.</param>
        /// <param name="fileProgressCallback">The file progress callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        /// <param name="delimiter">The delimiter.</param>
        /// <returns>bool.</returns>
        /// <exception cref="System.ArgumentException">CloudService type MUST be set first before calling any transfer operations.</exception>
        [AttsCloudServicesAPI("Starts the retrieve directories.")]
        public static bool StartRetrieveDirectories(string parentDirectory, OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback, [Optional] string delimiter)
        {
            bool result;

            if (_currentCloudService == null) OnCurrentCloudServiceNull();

            _currentCloudService.OperationFileProgress += fileProgressCallback;

            // delimiter is optional. When omitted, null is passed through to the service.
            result = _currentCloudService.RetrieveItemsFromCloud(CloudOperationActions.RetrieveDirectories, parentDirectory, delimiter);
            _currentCloudService.OperationFileProgress -= fileProgressCallback;

            if (completedCallback != null)
                completedCallback(null, new OperationCompletedEventArgs
                {
                    Result        = result,
                    Cancelled     = false,
                    FailedCount   = 0,
                    TotalCount    = 0
                });

            return result;
        }

        /// <summary>
        /// Gets the cloud directories.
        /// </summary>
        /// <param name="directories">The directories.</param>
        [AttsCloudServicesAPI("Gets the cloud directories.", "05/14/2017", "TQW")]
        public static void GetCloudDirectories(out CloudRetrieveDirectories directories)
        {
            if (_currentCloudService == null) OnCurrentCloudServiceNull();
            directories = (CloudRetrieveDirectories)_currentCloudService.DirectoriesFromCloud;
        }

        /// <summary>
        /// Starts the retrieve files.
        /// </summary>
        /// <param name="parentDirectory">The parent directory.</param>
        /// <param name="fileProgressCallback">The file progress callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        /// <param name="delimiter">The delimiter.</param>
        /// <returns>bool.</returns>
        /// <exception cref="System.ArgumentException">CloudService type MUST be set first before calling any transfer operations.</exception>
        [AttsCloudServicesAPI("Starts the retrieve files.")]
        public static bool StartRetrieveFiles(string parentDirectory, OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback, [Optional]string delimiter)
        {
            bool result;

            if (_currentCloudService == null) OnCurrentCloudServiceNull();

            _currentCloudService.OperationFileProgress += fileProgressCallback;

            result = _currentCloudService.RetrieveItemsFromCloud(CloudOperationActions.RetrieveFiles, parentDirectory, delimiter);
            _currentCloudService.OperationFileProgress -= fileProgressCallback;

            if (completedCallback != null)
                completedCallback(null, new OperationCompletedEventArgs
                {
                    Result        = result,
                    Cancelled     = false,
                    FailedCount   = 0,
                    TotalCount    = 0
                });

            return result;
        }

        /// <summary>
        /// Gets the cloud files.
        /// </summary>
        /// <param name="files">The files.</param>
        [AttsCloudServicesAPI("Gets the cloud files.", "05/14/2017", "TQW")]
        public static void GetCloudFiles(out CloudRetrieveFiles files)
        {
            if (_currentCloudService == null) OnCurrentCloudServiceNull();
            files = (CloudRetrieveFiles)_currentCloudService.FilesFromCloud;
        }

        /// <summary>
        /// Throws because no cloud service has been set.
        /// </summary>
        /// <exception cref="System.ArgumentException">CloudService type MUST be set first before calling any transfer operations.</exception>
        [AttsCloudServicesAPI]
        private static void OnCurrentCloudServiceNull()
        {
            throw new ArgumentException("CloudService type MUST be set first before calling any transfer operations.");
        }

        /// <summary>
        /// Sets the files to backup.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="filesToBackup">The files to backup.</param>
        /// <exception cref="System.ArgumentNullException">driveName</exception>
        /// <exception cref="System.ArgumentNullException">filesToBackup</exception>
        [AttsCloudServicesAPI("Sets the files to backup.")]
        public static void SetFilesToBackup(string           driveName,   string locationPath, List<FileBackupItem> filesToBackup)
        {
            if (driveName == null) throw new ArgumentNullException("driveName");
            if (filesToBackup == null) throw new ArgumentNullException("filesToBackup");

            UpdateBackupDictionaryForBatch(driveName, filesToBackup, null);
            VerifyCoreRegistryKeyContainerExist();
            RegistryAPI.SetRegistryKeyValue(RegistryRootHiveToUse,
                                            @"Software\RalteDor\",
                                            "BackupListLoc",
                                            locationPath);
        }

        /// <summary>
        /// Sets the directories to backup.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="directoriesToBackup">The directories to backup.</param>
        /// <exception cref="System.ArgumentNullException">driveName</exception>
        /// <exception cref="System.ArgumentNullException">directoriesToBackup</exception>
        [AttsCloudServicesAPI("Sets the directories to backup.")]
        public static void SetDirectoriesToBackup(string                driveName,   string   locationPath, List<DirectoryBackupItem> directoriesToBackup)
        {
            if (driveName == null) throw new ArgumentNullException("driveName");
            if (directoriesToBackup == null) throw new ArgumentNullException("directoriesToBackup");

            UpdateBackupDictionaryForBatch(driveName, null, directoriesToBackup);
            VerifyCoreRegistryKeyContainerExist();
            RegistryAPI.SetRegistryKeyValue(RegistryRootHiveToUse,
                                            @"Software\RalteDor\",
                                            "BackupListLoc",
                                            locationPath);
        }

        /// <summary>
        /// Saves the backup list.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <exception cref="System.ArgumentNullException">driveName</exception>
        [AttsCloudServicesAPI("Saves the backup list.")]
        public static void SaveBackupList(string driveName, string locationPath)
        {
            if (driveName == null) throw new ArgumentNullException("driveName");

            VerifyCoreRegistryKeyContainerExist();
            RegistryAPI.SetRegistryKeyValue(RegistryRootHiveToUse,
                                            @"Software\RalteDor\",
                                            "BackupListLoc",
                                            locationPath);


            List<FileBackupItem> filesToBackup = null;

            if (FilesToBackup.ContainsKey(driveName)) filesToBackup = FilesToBackup[driveName];

            List<DirectoryBackupItem> directoriesToBackup = null;

            if (DirectoriesToBackup.ContainsKey(driveName)) directoriesToBackup = DirectoriesToBackup[driveName];

            // Both lists must already be present for the drive. An empty list is accepted; a
            // missing one throws.
            if (filesToBackup == null || directoriesToBackup == null)
            {
                throw new InvalidOperationException(String.Format("Call to SaveBackupList requires both 'Files' and 'Directories' collections to exist for given driveName {0}", driveName));
            }

            // Files and directories are written separately, in this order, to the same location.
            StorageAPI.SaveBackupList(driveName, locationPath, filesToBackup);
            StorageAPI.SaveBackupList(driveName, locationPath, directoriesToBackup);
        }

        /// <summary>
        /// Clears the backup list.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <exception cref="System.ArgumentNullException">driveName</exception>
        [AttsCloudServicesAPI("Clears the backup list.")]
        public static void ClearBackupList(string driveName)
        {
            if (driveName == null) throw new ArgumentNullException("driveName");

            // Clears the stored list in place, which also empties any caller list that was stored
            // by reference.
            if (FilesToBackup.ContainsKey(driveName)) FilesToBackup[driveName].Clear();
            if (DirectoriesToBackup.ContainsKey(driveName)) DirectoriesToBackup[driveName].Clear();
        }

        /// <summary>
        /// Clears the backup list.
        /// </summary>
        [AttsCloudServicesAPI("Clears the backup list.")]
        public static void ClearBackupList()
        {
            if (FilesToBackup != null) FilesToBackup.Clear();
            if (DirectoriesToBackup != null) DirectoriesToBackup.Clear();
        }

        /// <summary>
        /// Updates the backup dictionary for batch.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="filesToBackup">The files to backup.</param>
        /// <param name="directoriesToBackup">The directories to backup.</param>
        private static void UpdateBackupDictionaryForBatch(string driveName, List<FileBackupItem> filesToBackup, List<DirectoryBackupItem> directoriesToBackup)
        {
            // This appends to an existing entry for the drive. The load path in
            // UpdateBackupDictionary replaces the entry instead.
            if (filesToBackup != null)
            {
                if (FilesToBackup.ContainsKey(driveName))
                {
                    FilesToBackup[driveName].AddRange(filesToBackup);
                }
                else FilesToBackup.Add(driveName, filesToBackup);
            }

            if (directoriesToBackup != null)
            {
                if (DirectoriesToBackup.ContainsKey(driveName))
                {
                    DirectoriesToBackup[driveName].AddRange(directoriesToBackup);
                }
                else DirectoriesToBackup.Add(driveName, directoriesToBackup);
            }
        }

        /// <summary>
        /// Updates the backup dictionary.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="filesToBackup">The files to backup.</param>
        private static void UpdateBackupDictionary(string driveName, List<FileBackupItem> filesToBackup)
        {
            // A null list leaves any existing entry for the drive untouched.
            if (filesToBackup == null)
            {
            }
            else if (FilesToBackup.ContainsKey(driveName))
            {
                // Replaces the whole entry, so items added earlier through SetFilesToBackup for
                // this drive are discarded on load.
                FilesToBackup[driveName] = filesToBackup;
            }
            else FilesToBackup.Add(driveName, filesToBackup);
        }

        /// <summary>
        /// Updates the backup dictionary.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="directoriesToBackup">The directories to backup.</param>
        private static void UpdateBackupDictionary(string driveName, List<DirectoryBackupItem> directoriesToBackup)
        {
            // A null list leaves the existing directory entry unchanged.
            if (directoriesToBackup == null)
            {
            }
            else if (DirectoriesToBackup.ContainsKey(driveName))
            {
                DirectoriesToBackup[driveName] = directoriesToBackup;
            }
            else DirectoriesToBackup.Add(driveName, directoriesToBackup);
        }

        /// <summary>
        /// Starts the get directories for backup.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="count">The count.</param>
        /// <returns><c>true</c> if [start get directories for backup] [the specified drive name]; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException">driveName</exception>
        [AttsCloudServicesAPI("This method starts the get directories for backup.", "03/15/2017", "TQW")]
        public static bool StartGetDirectoriesForBackup(string driveName, out int count)
        {
            // The out count and the batch queue are reset before driveName is checked, so an
            // invalid name still empties any earlier queue.
            count = 0;
            DirectoriesForBackupRestoreBatched.Clear();
            if (String.IsNullOrEmpty(driveName)) throw new ArgumentNullException("driveName");
            bool result;
            List<DirectoryBackupItem> directoriesForBackup = null;

            // Short-circuit evaluation: the dictionary is read only after the file list was
            // loaded, and that load replaces the drive's entry. On failure, count stays 0 and
            // nothing is queued.
            result = LoadBackupListDataForDirectories(driveName) &&
                     DirectoriesToBackup.TryGetValue(driveName, out directoriesForBackup);

            if (directoriesForBackup != null)
            {
                count = directoriesForBackup.Count;
                // The items are copied into the batch queue, so removing batches later never
                // shrinks the list held in DirectoriesToBackup.
                DirectoryBackupItem[] directoryBackupItems = new DirectoryBackupItem[count];
                directoriesForBackup.CopyTo(directoryBackupItems, 0);
                DirectoriesForBackupRestoreBatched.AddRange(directoryBackupItems);
            }

            return result;
        }

        /// <summary>
        /// Starts the get files for backup.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="count">The count.</param>
        /// <returns><c>true</c> if [start get files for backup] [the specified drive name]; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException">driveName</exception>
        [AttsCloudServicesAPI("This method starts the get files for backup.", "03/15/2017", "TQW")]
        public static bool StartGetFilesForBackup(string driveName, out int count)
        {
            // The queue is cleared first, so a rejected or failing call leaves no stale files from
            // an earlier drive.
            count = 0;
            FilesForBackupRestoreBatched.Clear();
            if (String.IsNullOrEmpty(driveName)) throw new ArgumentNullException("driveName");
            bool result;
            List<FileBackupItem> filesForBackup = null;

            result = LoadBackupListDataForFiles(driveName) && 
                     FilesToBackup.TryGetValue(driveName, out filesForBackup);

            if (filesForBackup != null)
            {
                count = filesForBackup.Count;
                // The batch queue gets its own copy. Batched removal must not alter the list
                // stored in FilesToBackup.
                FileBackupItem[] fileBackupItems = new FileBackupItem[count];
                filesForBackup.CopyTo(fileBackupItems, 0);
                FilesForBackupRestoreBatched.AddRange(fileBackupItems);
            }

            return result;
        }

        /// <summary>
        /// Gets the items for backup batched.
        /// </summary>
        /// <param name="batchCount">The batch count.</param>
        /// <param name="directoriesForBackup">The directories for backup.</param>
        /// <returns><c>true</c> if [get items for backup batched] [the specified batch count]; otherwise, <c>false</c>.</returns>
        [AttsCloudServicesAPI("This method gets the items for backup batched.", "03/15/2017", "TQW")]
        public static bool GetItemsforBackupBatched(int batchCount, out DirectoryBackupItem[] directoriesForBackup)
        {
            directoriesForBackup = null;
            DirectoryBackupItem[] directoriesForBackupBatch = new DirectoryBackupItem[batchCount];
            // Takes at most batchCount items from the front of the queue. Example: with 7 queued
            // and batchCount 3, calls return 3, 3 and then 1 item, and report true, true, false. A
            // negative batchCount throws when the array is allocated. Zero returns an empty array.
            int copyCount = DirectoriesForBackupRestoreBatched.Count >= batchCount ? batchCount : DirectoriesForBackupRestoreBatched.Count;
            DirectoriesForBackupRestoreBatched.CopyTo(0, directoriesForBackupBatch, 0, copyCount);
            // On the last, short batch the array is shrunk to the items actually copied. That
            // count equals copyCount because nothing has been removed yet, so this check must stay
            // before RemoveRange.
            if (DirectoriesForBackupRestoreBatched.Count < batchCount)
            {
                Array.Resize(ref directoriesForBackupBatch, DirectoriesForBackupRestoreBatched.Count);
            }
            DirectoriesForBackupRestoreBatched.RemoveRange(0, copyCount);
            directoriesForBackup = directoriesForBackupBatch;
            // True means more items remain for another call. False means this call emptied the
            // queue, although it may still have returned items.
            return DirectoriesForBackupRestoreBatched.Count > 0;
        }

        /// <summary>
        /// Gets the items for backup batched.
        /// </summary>
        /// <param name="batchCount">The batch count.</param>
        /// <param name="filesForBackup">The files for backup.</param>
        /// <returns><c>true</c> if [get items for backup batched] [the specified batch count]; otherwise, <c>false</c>.</returns>
        [AttsCloudServicesAPI("This method gets the items for backup batched.", "03/15/2017", "TQW")]
        public static bool GetItemsforBackupBatched(int batchCount, out FileBackupItem[] filesForBackup)
        {
            filesForBackup = null;
            FileBackupItem[] filesForBackupBatch   = new FileBackupItem[batchCount];
            // Same batching rule as the directory overload. Example: 5 queued with batchCount 2
            // gives 2, 2, 1, and the last call returns false.
            int     copyCount             = FilesForBackupRestoreBatched.Count >= batchCount ? batchCount : FilesForBackupRestoreBatched.Count;
            FilesForBackupRestoreBatched.CopyTo(0, filesForBackupBatch, 0, copyCount);
            // Shrinking must happen before RemoveRange, while Count still reflects the items just
            // copied.
            if (FilesForBackupRestoreBatched.Count < batchCount)
            {
                Array.Resize(ref filesForBackupBatch, FilesForBackupRestoreBatched.Count);
            }
            FilesForBackupRestoreBatched.RemoveRange(0, copyCount);
            filesForBackup         = filesForBackupBatch;
            return FilesForBackupRestoreBatched.Count > 0;
        }

        /// <summary>
        /// Gets the items for backup.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="filesForBackup">The files for backup.</param>
        /// <returns><c>true</c> if [get items for backup] [the specified drive name]; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException">driveName</exception>
        [AttsCloudServicesAPI("This method gets the items for backup.", "01/19/2017", "TQW")]
        public static bool GetItemsforBackup(string driveName, out List<FileBackupItem> filesForBackup)
        {
            if (driveName == null) throw new ArgumentNullException("driveName");

            filesForBackup = null;

            return LoadBackupListDataForFiles(driveName) && 
                   FilesToBackup.TryGetValue(driveName, out filesForBackup);
        }

        /// <summary>
        /// Gets the items for backup.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="directoriesForBackup">The directories for backup.</param>
        /// <returns><c>true</c> if [get items for backup] [the specified drive name]; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException">driveName</exception>
        [AttsCloudServicesAPI("This method gets the items for backup.", "01/19/2017", "TQW")]
        public static bool GetItemsforBackup(string driveName, out List<DirectoryBackupItem> directoriesForBackup)
        {
            if (driveName == null) throw new ArgumentNullException("driveName");

            directoriesForBackup = null;

            return LoadBackupListDataForDirectories(driveName) && 
                   DirectoriesToBackup.TryGetValue(driveName, out directoriesForBackup);
        }

        /// <summary>
        /// Starts the scheduled backup.
        /// </summary>
        /// <param name="fileProgressCallback">The file progress callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        /// <param name="scheduleNumber">The schedule number.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">scheduleNumber;ScheduleNumber given MUST be in the range of 0 - 10.</exception>
        [AttsCloudServicesAPI("This method starts the scheduled backup.", "01/13/2017", "TQW")]
        public static void StartScheduledBackup(OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback, int scheduleNumber)
        {
            // Valid range is 0 to 10 inclusive. 0 means every item in the list is backed up; any
            // other number keeps only items with that ScheduleNumber.
            if(scheduleNumber < 0 || scheduleNumber > 10) throw new ArgumentOutOfRangeException("scheduleNumber", "ScheduleNumber given MUST be in the range of 0 - 10.");

            string[] drives = System.Environment.GetLogicalDrives();

            VerifyCoreRegistryKeyContainerExist();
            object locationPathObject;
            RegistryAPI.GetRegistryKeyValue(RegistryRootHiveToUse,
                                            @"Software\RalteDor\",
                                            "BackupListLoc",
                                            out locationPathObject);

            // The registry value must be a string. Any other type makes this cast throw
            // InvalidCastException, and a null value makes Path.Combine throw
            // ArgumentNullException.
            var locationPath = (string)locationPathObject;
            locationPath = Path.Combine(locationPath, @"RalteDor\");

            List<string> drivesWithBackupList = new List<string>();

            foreach (string drive in drives)
            {
                string driveLabel = StorageAPI.TrimDriveName(drive);
                // A drive takes part only if its files list exists, named ICLBackupList_Files_ plus
                // the trimmed drive label plus .blf, as StorageAPI.SaveBackupList writes it.
                string fileName   = locationPath + @"\ICLBackupList_Files_" + driveLabel + ".blf";

                if (File.Exists(fileName)) drivesWithBackupList.Add(drive);
            }

            StartBackupForDrives(fileProgressCallback, completedCallback, scheduleNumber, drivesWithBackupList.ToArray());
        }

        /// <summary>
        /// Starts the backup for drives.
        /// </summary>
        /// <param name="fileProgressCallback">The file progress callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        /// <param name="scheduleNumber">The schedule number.]</param>
        /// <param name="driveNames">The drive names.</param>
        [AttsCloudServicesAPI("This method Starts the backup for drives.", "01/13/2017", "TQW")]
        private static void StartBackupForDrives(OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback, int scheduleNumber, params string[] driveNames)
        {
            // The flag stays true only for the duration of the drive loop and is reset once the
            // loop returns.
            _doAdditionalTasks = true;

            // Each run replaces TaskCompleted with a new unsignalled event. Code holding the
            // previous instance does not observe this run.
            TaskCompleted = new ManualResetEvent(false);

            foreach (string driveName in driveNames)
            {
                DoTransferTask(fileProgressCallback, completedCallback, driveName, scheduleNumber, TaskCompleted);
            }

            _doAdditionalTasks = false;
        }

        [OnAsyncTask]
        [AttsCloudServicesAPI("This method does the transfer task.", "07/02/2017", "TQW")]
        private static void DoTransferTask(OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback, string driveName, int scheduleNumber, ManualResetEvent manualResetEvent)
        {
            List<FileBackupItem> filesForBackup;
            if (GetItemsforBackup(driveName, out filesForBackup))
            {
                // Schedule 0 skips the filter and sends the drive's full list.
                if (scheduleNumber != 0)
                {
                    filesForBackup =
                        filesForBackup.Where(item => item.ScheduleNumber == scheduleNumber)
                                      .ToList();
                }

                StartTransferAllFilesToCloudStorage(fileProgressCallback,
                                                    completedCallback,
                                                    filesForBackup,
                                                    driveName);
            }
        }

        /// <summary>
        /// Starts the backup for drives.
        /// </summary>
        /// <param name="fileProgressCallback">The file progress callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        /// <param name="driveNames">The drive names.</param>
        [AttsCloudServicesAPI("This method Starts the backup for drives.", "01/13/2017", "TQW")]
        public static void StartBackupForDrives(OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback, params string[] driveNames)
        {
            foreach (string driveName in driveNames)
            {
                List<FileBackupItem> filesForBackup;
                // Drives whose list cannot be loaded, or that have no entry, are skipped without
                // reporting.
                if (!GetItemsforBackup(driveName, out filesForBackup))
                {
                    continue;
                }
                StartTransferAllFilesToCloudStorage(fileProgressCallback, completedCallback, filesForBackup, driveName);
            }
        }

        //Helper function.
        /// <summary>
        /// Loads the backup list data for files.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <returns><c>true</c> if the backup list was loaded, <c>false</c> otherwise.</returns>
        [AttsCloudServicesAPI("This method loads the backup list data for files, from an hard-drive file, to the class object.", "01/19/2017", "TQW")]
        private static bool LoadBackupListDataForFiles(string driveName)
        {
            List<FileBackupItem> filesToBackup = null;

            VerifyCoreRegistryKeyContainerExist();
            object locationPathObject;
            // Each failure (registry read, null value, or list retrieval) returns false without
            // throwing. The stored entry is then left as it was.
            if (!RegistryAPI.GetRegistryKeyValue(RegistryRootHiveToUse,
                                             @"Software\RalteDor\",
                                             "BackupListLoc",
                                             out locationPathObject)) return false;

            if (locationPathObject == null) return false;

            if (!StorageAPI.RetrieveBackupList(driveName, locationPathObject.ToString(), out filesToBackup)) return false; 

            UpdateBackupDictionary(driveName, filesToBackup);

            return true;
        }

        //Helper function.
        /// <summary>
        /// Loads the backup list data for directories.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <returns><c>true</c> if the backup list was loaded, <c>false</c> otherwise.</returns>
        [AttsCloudServicesAPI("This method loads the backup list data for directories, from an hard-drive file, to the class object.", "01/19/2017", "TQW")]
        private static bool LoadBackupListDataForDirectories(string driveName)
        {
            List<DirectoryBackupItem> directoriesToBackup = null;

            VerifyCoreRegistryKeyContainerExist();
            object locationPathObject;
            // Same failure rules as the file loader. Nothing is stored unless retrieval succeeds.
            if (!RegistryAPI.GetRegistryKeyValue(RegistryRootHiveToUse,
                                             @"Software\RalteDor\",
                                             "BackupListLoc",
                                             out locationPathObject)) return false;

            if (locationPathObject == null) return false;

            if (!StorageAPI.RetrieveBackupList(driveName, locationPathObject.ToString(), out directoriesToBackup)) return false;

            UpdateBackupDictionary(driveName, directoriesToBackup);
            
            return true;
        }

        /// <summary>
        /// Cancels the current file operation.
        /// </summary>
        [AttsCloudServicesAPI("Cancels the current file operation.")]
        public static void CancelCurrentFileOperation()
        {
            try
            {
                if (_currentBackgroundWorker != null) _currentBackgroundWorker.CancelAsync();
                // Cancel(false) lets every registered callback run and collects their exceptions,
                // which the catch logs. Only the most recently created token source is cancelled.
                if (_tokenSource != null) _tokenSource.Cancel(false);
            }
            catch (Exception ex)
            {
                MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.WinEventCopyRightAccountsLogSource,
                                 MessageTypeEnum.Error,
                                 "CloudServicesAPI.CancelCurrentFileOperation method threw an exception - " + ex.Message);
            }
        }

        /// <summary>
        /// Verifies the main storage container exist.
        /// </summary>
        [AttsCloudServicesAPI("", "09/03/2017", "TQW")]
        private static void VerifyMainStorageContainerExist()
        {
            VerifyCoreRegistryKeyContainerExist();
            object keyCurValue;
            if (RegistryAPI.GetRegistryKeyValue(RegistryRootHiveToUse,
                                            @"Software\RalteDor\",
                                            "MainStorageContainerName",
                                             out keyCurValue))
            {
                // A missing or empty registry value is treated like an absent one, and a new name
                // is generated and stored.
                MainStorageContainerName = (keyCurValue == null || String.IsNullOrEmpty(keyCurValue.ToString()))  
                    ? CreateMainStorageContainerName() 
                    : keyCurValue.ToString();
            }
            else
            {
                MainStorageContainerName = CreateMainStorageContainerName();
            }

            // A failure to verify or create the container is only logged. The name is still kept
            // for later use.
            if (!_currentCloudService.VerifyStorageContainerExist(_mainStorageContainerName))
            {
                MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.WinEventCopyRightAccountsLogSource,
                                MessageTypeEnum.Error,
                                "'VerifyMainStorageContainerExist' method unable to create new 'MainStorageContainerName' for given cloud service; Value = " + _mainStorageContainerName);
            }
        }

        /// <summary>
        /// Creates the name of the main storage container.
        /// </summary>
        /// <returns>string.</returns>
        [AttsCloudServicesAPI("Create new MainStorageContainerName", "12/07/2017", "TQW")]
        private static string CreateMainStorageContainerName()
        {
            // Produces, for example, ICLBackups_ followed by a 36-character hyphenated GUID, so
            // every generated name is distinct.
            string containerName = "ICLBackups_" + Guid.NewGuid();

            VerifyCoreRegistryKeyContainerExist();
            // If writing the name fails, it is still returned. The next process start will
            // generate a different name.
            if (!RegistryAPI.SetRegistryKeyValue(RegistryRootHiveToUse,
                                                 @"Software\RalteDor\",
                                                 "MainStorageContainerName",
                                                 containerName))
            {
                MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.WinEventCopyRightAccountsLogSource,
                                    MessageTypeEnum.Error,
                                    "'CreateMainStorageContainerName' method failed to set the new containerName to the RegKey 'MainStorageContainerName'.");
            }

            return containerName;
        }

        /// <summary>
        /// Sets the name of the cloud account registry key.
        /// </summary>
        /// <typeparam name="TEnum">The type of the enum.</typeparam>
        /// <param name="cloudAccountRegistryCollection">The cloud account registry collection.</param>
        /// <returns><c>true</c> if 'SetCloudAccountRegistryKeys, else <c>false</c>.</returns>
        [AttsCloudServicesAPI("Sets the cloud account registry key's.")]
        public static bool SetCloudAccountRegistryKeys<TEnum> (ICloudAccountRegistryCollection<TEnum> cloudAccountRegistryCollection)
        {
            if (_currentCloudService == null)
            {
                OnCurrentCloudServiceNull();
            }

            return _currentCloudService.SetAccountRegistryKeys<TEnum>(cloudAccountRegistryCollection);
        }

        /// <summary>
        /// Gets the name of the cloud account registry key.
        /// </summary>
        /// <typeparam name="TEnum">The type of the enum.</typeparam>
        /// <param name="cloudAccountRegistryCollection">The cloud account registry collection.</param>
        /// <returns>The cloud account registry collection.</returns>
        [AttsCloudServicesAPI("Sets the cloud account registry key's.")]
        public static ICloudAccountRegistryCollection<TEnum> GetCloudAccountRegistryKeys<TEnum>(ICloudAccountRegistryCollection<TEnum> cloudAccountRegistryCollection)
        {
            if (_currentCloudService == null)
            {
                OnCurrentCloudServiceNull();
            }

            return _currentCloudService.GetAccountRegistryKeys<TEnum>(cloudAccountRegistryCollection);
        }

        /// <summary>
        /// Transfers the file to cloud.
        /// </summary>
        /// <param name="fileProgressCallback">The file progress callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        /// <param name="filePath">The file path.</param>
        /// <exception cref="System.ArgumentException">CloudService type MUST be set first before calling any transfer operations.</exception>
        [AttsCloudServicesAPI("Transfers the file to cloud.")]
        public static void TransferFileToCloud(OperationFileProgress fileProgressCallback,
                                               OperationCompletedEventHandler completedCallback, string filePath)
        {
            if (_currentCloudService == null)
            {
                OnCurrentCloudServiceNull();
            }

            StartTransferFileToCloudStorage(fileProgressCallback, completedCallback, filePath);
        }

        [AttsCloudServicesAPI("Starts the transfer all files to cloud.", "09/05/2017", "TQW")]
        public static void TransferAllFilesToCloud(OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback, string directoryPath)
        {
            if (_currentCloudService == null)
            {
                OnCurrentCloudServiceNull();
            }

            StartTransferAllFilesToCloudStorage(fileProgressCallback, completedCallback, directoryPath);
        }

        /// <summary>
        /// Adds the restore files batched.
        /// </summary>
        /// <param name="fileCloudItems">The file cloud items.</param>
        /// <param name="clearPriorData">if set to <c>true</c> [clear prior data].</param>
        [AttsCloudServicesAPI("Adds the restore files Batched.", "09/05/2017", "TQW")]
        public static void AddRestoreFilesBatched(GetFileCloudItem[] fileCloudItems, bool clearPriorData)
        {
            if (clearPriorData)
            {
                FilesToRestore.Clear();
            }
            // Items are appended, so calls without clearPriorData accumulate and may hold
            // duplicates. A null array throws ArgumentNullException.
            FilesToRestore.AddRange(fileCloudItems);
        }

        /// <summary>
        /// Restores the files from cloud.
        /// </summary>
        /// <param name="fileProgressCallback">The file progress callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        /// <param name="asyncResult">The <see cref="CompletedAsyncResult{T}" /> instance containing the event data.</param>
        [AttsCloudServicesAPI("RestoreFilesFromCloude", "09/05/2017", "TQW")]
        public static void StartRestoreFilesFromCloud(OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback, ref CompletedAsyncResult<DeletedResults> asyncResult)
        {
            if (_currentCloudService == null)
            {
                OnCurrentCloudServiceNull();
            }
            // The live FilesToRestore list is passed, not a copy, and it is not cleared
            // afterwards.
            StartRestoreFilesFromCloudStorage(fileProgressCallback, completedCallback, FilesToRestore);
            // OnCompleted runs after the restore helper returns, even if that helper logged an
            // exception.
            asyncResult.OnCompleted();
        }

        /// <summary>
        /// Gets the restored cloud item results.
        /// </summary>
        /// <returns>List{DeleteFileCloudItem}.</returns>
        [AttsCloudServicesAPI("GetRestoredCloudItemResults", "09/05/2017", "TQW")]
        public static List<DeleteFileCloudItem> GetRestoredCloudItemResults()
        {
            // Returns null until a restore has completed successfully, and the same list instance
            // thereafter.
            return _successfulRestoredResults;
        }

        /// <summary>
        /// Adds the delete files batched.
        /// </summary>
        /// <param name="fileCloudItems">The file cloud items.</param>
        /// <param name="clearPriorData">if set to <c>true</c> [clear prior data].</param>
        [AttsCloudServicesAPI("AddDeleteFilesBatched", "09/05/2017", "TQW")]
        public static void AddDeleteFilesBatched(GetFileCloudItem[] fileCloudItems, bool clearPriorData)
        {
            if (clearPriorData)
            {
                FilesToDelete.Clear();
            }
            // Appends to the pending delete list. Duplicates are kept, and a null array throws.
            FilesToDelete.AddRange(fileCloudItems);
        }

        /// <summary>
        /// Deletes the files from cloud.
        /// </summary>
        /// <param name="fileProgressCallback">The file progress callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        /// <param name="asyncResult">The <see cref="CompletedAsyncResult{T}" /> instance containing the event data.</param>
        [AttsCloudServicesAPI("StartDeleteFilesFromCloud", "09/05/2017", "TQW")]
        public static void StartDeleteFilesFromCloud(OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback, ref CompletedAsyncResult<DeletedResults> asyncResult)
        {
            if (_currentCloudService == null)
            {
                OnCurrentCloudServiceNull();
            }
            StartDeleteFilesFromCloudStorage(fileProgressCallback, completedCallback, FilesToDelete);
            // Signals completion after the delete helper returns, whether it succeeded or logged a
            // failure.
            asyncResult.OnCompleted();
        }

        /// <summary>
        /// Gets the deleted cloud item results.
        /// </summary>
        /// <returns>List{DeleteFileCloudItem}.</returns>
        [AttsCloudServicesAPI("GetDeletedCloudItemResults", "09/05/2017", "TQW")]
        public static List<DeleteFileCloudItem> GetDeletedCloudItemResults()
        {
            // Null until a delete has completed successfully.
            return _successfulDeletedResults;
        }

        #region Helper Methods

        /// <summary>
        /// Starts the transfer file to cloud storage.
        /// </summary>
        /// <param name="fileProgressCallback">The file progress callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        /// <param name="filePath">The file path.</param>
        private static void StartTransferFileToCloudStorage(OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback,
                                                            string filePath)
        {
            try
            {
                // Every start replaces _tokenSource, so CancelCurrentFileOperation reaches only
                // the most recent operation.
                _tokenSource = new CancellationTokenSource();
                CancellationToken ct = _tokenSource.Token;
                var task = new DoTransferFile();
                task.OperationFileProgress += fileProgressCallback;
                task.OperationCompleted += completedCallback;
                // Exceptions thrown by the transfer are logged here and not rethrown to the
                // caller.
                task.TransferFileToCloudStorage(filePath, _currentCloudService, ref ct);
            }
            catch (Exception exception)
            {
                MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.WinEventCopyRightAccountsLogSource,
                                 MessageTypeEnum.Error,
                                 "The 'CloudServiceAPI' classes 'StartTransferFileToCloudStorage' method threw the exception - " + exception.Message);
            }
        }

        /// <summary>
        /// Starts the transfer all files to cloud storage.
        /// </summary>
        /// <param name="fileProgressCallback">The file progress callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        /// <param name="directoryPath">The directory path.</param>
        private static void StartTransferAllFilesToCloudStorage(OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback,
                                                                string directoryPath)
        {
            try
            {
                _tokenSource = new CancellationTokenSource();
                CancellationToken ct = _tokenSource.Token;
                var task = new DoTransferFilesByDirectoryPath();
                task.OperationFileProgress += fileProgressCallback;
                task.OperationCompleted += completedCallback;
                task.TransferAllFilesToCloudStorage(directoryPath, _currentCloudService, ref ct);
            }
            catch (Exception exception)
            {
                MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.WinEventCopyRightAccountsLogSource,
                                 MessageTypeEnum.Error,
                                 "The 'CloudServiceAPI' classes 'StartTransferAllFilesToCloudStorage' method threw the exception - " + exception.Message);
            }
        }

        /// <summary>
        /// Starts the transfer all files to cloud storage.
        /// </summary>
        /// <param name="fileProgressCallback">The file progress callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        /// <param name="fileBackupItems">The file backup items.</param>
        /// <param name="driveName">Name of the drive.</param>
        private static void StartTransferAllFilesToCloudStorage(OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback,
                                                                List<FileBackupItem> fileBackupItems, string driveName)
        {
            try
            {
                // Scheduled backups call this once per drive, so after the loop only the last
                // drive's operation can be cancelled.
                _tokenSource = new CancellationTokenSource();
                CancellationToken ct = _tokenSource.Token;
                var task = new DoTransferFilesByDriveName();
                task.OperationFileProgress += fileProgressCallback;
                task.OperationCompleted += completedCallback;
                task.TransferAllFilesToCloudStorage(driveName, fileBackupItems, _currentCloudService, ref ct);
            }
            catch (Exception exception)
            {
                MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.WinEventCopyRightAccountsLogSource,
                                 MessageTypeEnum.Error,
                                 "The 'CloudServiceAPI' classes 'StartTransferAllFilesToCloudStorage' method threw the exception - " + exception.Message);
            }
        }

        [AttsCloudServicesAPI("Restore the files from cloud storage.", "09/05/2017", "TQW")]
        private static void StartRestoreFilesFromCloudStorage(OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback,
                                                              List<GetFileCloudItem> fileCloudItems)
        {
            try
            {
                _tokenSource = new CancellationTokenSource();
                CancellationToken ct = _tokenSource.Token;
                var task = new DoRestoreFiles();
                task.OperationFileProgress += fileProgressCallback;
                task.OperationCompleted += completedCallback;
                var task2 = task.RestoreFilesFromCloudStorage(fileCloudItems, _currentCloudService, ref ct);

                // Wait(25) and the short sleep do not bound the wait. Reading task2.Result on the
                // next line blocks until the restore task finishes, so this method returns only
                // after the whole restore has run.
                if (!task2.Wait(25))
                {
                    Thread.Sleep(10);
                }
    
                // If the task faulted, Result throws an AggregateException, which the catch below
                // logs. In that case _successfulRestoredResults keeps whatever an earlier run
                // stored.
                DoRestoreFiles.ResultsOutput results = task2.Result;
                _successfulRestoredResults = results.SuccessfulRestoredCloudItemResults;
            }
            catch (Exception exception)
            {
                MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.WinEventCopyRightAccountsLogSource,
                                 MessageTypeEnum.Error,
                                 "The 'CloudServiceAPI' classes 'StartRestoreFilesFromCloudStorage' method threw the exception - " + exception.Message);
            }
        }

        [AttsCloudServicesAPI("Delete the files from cloud storage.", "09/05/2017", "TQW")]
        private static void StartDeleteFilesFromCloudStorage(OperationFileProgress fileProgressCallback, OperationCompletedEventHandler completedCallback,
                                                              List<GetFileCloudItem> fileCloudItems)
        {
            try
            {
                _tokenSource = new CancellationTokenSource();
                CancellationToken ct = _tokenSource.Token;
                var task = new DoDeleteFiles();
                task.OperationFileProgress += fileProgressCallback;
                task.OperationCompleted += completedCallback;
                var task2 = task.DeleteFilesFromCloudStorage(fileCloudItems, _currentCloudService, ref ct);

                // As in the restore helper, Result below blocks until the delete task finishes,
                // whatever this timed wait returns.
                if (!task2.Wait(25))
                {
                    Thread.Sleep(10);
                }

                // A faulted task throws here and is logged. _successfulDeletedResults then keeps
                // its earlier value.
                DoDeleteFiles.ResultsOutput results = task2.Result;
                _successfulDeletedResults = results.SuccessfulDeletedCloudItemResults;
            }
            catch (Exception exception)
            {
                MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.WinEventCopyRightAccountsLogSource,
                                 MessageTypeEnum.Error,
                                 "The 'CloudServiceAPI' classes 'StartRetrieveFileFromCloudStorage' method threw the exception - " + exception.Message);
            }
        }

#endregion Helper Methods

        #endregion Instance Methods
    }
}
