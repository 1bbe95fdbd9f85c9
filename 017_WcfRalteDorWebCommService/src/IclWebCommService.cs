using System;
using System.Linq;
using System.ServiceModel;
using StorageTools.BackupData;
using StorageTools.CloudData;
using SelsaVel;
#if DEBUG
#endif
using SelsaVel.CloudStorage;
using SelsaVel.CloudStorage.AmazonS3;
using SelsaVel.Delegates;
using AttsInjectorHelper;
using AttributesCodeInjector.AttsException;
using MEFLogger.WcfCustomListener;
using LogWinEvents;
using PostSharp.Aspects;

namespace WcfRalteDorWebCommService 
{
    /// <summary>
    /// ICL Web Communications Service
    /// </summary>
    [CatchAllExceptionHandling]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class IclWebCommService : IIclWebCommService
    {
        #region Member Variables and Objects

        private static bool _startedGetFilesToBackupProcess;
        private static bool _startedGetDirectoriesToBackupProcess;
        #endregion //Member Variables and Objects

        #region Properties

        /// <summary>
        /// Gets the communication object (channel) of the current operation context.
        /// </summary>
        public ICommunicationObject CommunicationObject
        {
            get { return OperationContext.Current.Channel; }
            private set { throw new InvalidOperationException(); }
        }
        #endregion //Properties

        #region Constructors

        /// <summary>
        /// ICL Web Communications Service 
        /// </summary>
        public IclWebCommService()
        {
            LogWinEventsHelper.LogSourceName = "ICLWebService";
        }
        #endregion //Constructors

        #region Methods

        [CatchAllExceptionHandling(AttributeExclude = true)]
        public void ClearBackupLists()
        {
            CloudServicesAPI.ClearBackupList();
        }

        /// <summary>
        /// Transfers the specified file to the cloud.
        /// </summary>
        public void TransferFileToCloud(string filePath)
        {
            var duplexCallbacks = OperationContext.Current.GetCallbackChannel<IIclWebDuplexCallbacks>();
            CloudServicesAPI.TransferFileToCloud((sender, e) => CloudServicesAPIOperationFileProgress(duplexCallbacks, e), (sender, e) => CloudServicesAPIOperationCompleted(duplexCallbacks, e), filePath);
        }

        /// <summary>
        /// Transfers all files to cloud.
        /// </summary>
        public void TransferAllFilesToCloud(string directoryPath)
        {
            var duplexCallbacks = OperationContext.Current.GetCallbackChannel<IIclWebDuplexCallbacks>();
            CloudServicesAPI.TransferAllFilesToCloud((sender, e) => CloudServicesAPIOperationFileProgress(duplexCallbacks, e), (sender, e) => CloudServicesAPIOperationCompleted(duplexCallbacks, e), directoryPath);
        }

        /// <summary>
        /// Starts the backup for drives.
        /// </summary>
        /// <param name="driveNames">The drive names.</param>
        public void StartBackupForDrives(params string[] driveNames)
        {
            var duplexCallbacks = OperationContext.Current.GetCallbackChannel<IIclWebDuplexCallbacks>();
            CloudServicesAPI.StartBackupForDrives((sender, e) => CloudServicesAPIOperationFileProgress(duplexCallbacks, e), (sender, e) => CloudServicesAPIOperationCompleted(duplexCallbacks, e), driveNames);
        }

        /// <summary>
        /// Starts the set files to backup process by beginning the data access process with a clearing of all prior data.  For Cloud Service Use Only.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        public void StartSetFilesToBackup(string driveName)
        {
            CloudServicesAPI.ClearBackupList(driveName);
        }

        /// <summary>
        /// By batches' (as packages of up to) 100 files/folders per package, pass this list to the back end data retriever for storage and backup operations.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="locationPath">The location path.</param>
        /// <param name="filesToBackup">The files to backup.</param>
        public void SetFilesToBackupByBatch(string driveName, string locationPath, StorageTools.BackupData.FileBackupItem[] filesToBackup)
        {
            if (filesToBackup == null) throw new ArgumentNullException("filesToBackup");
            if (filesToBackup.Length < 0) throw new ArgumentOutOfRangeException("filesToBackup", "The value given MUST be zero or greater.");
            CloudServicesAPI.SetFilesToBackup(driveName, locationPath, filesToBackup.ToList());
        }

        /// <summary>
        /// By batches' (as packages of up to) 100 files/folders per package, pass this list to the back end data retriever for storage and backup operations.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="locationPath">The location path.</param>
        /// <param name="directoriesToBackup">The directories to backup.</param>
        public void SetDirectoriesToBackupByBatch(string driveName, string locationPath, StorageTools.BackupData.DirectoryBackupItem[] directoriesToBackup)
        {
            if (directoriesToBackup == null) throw new ArgumentNullException("directoriesToBackup");
            if (directoriesToBackup.Length < 0) throw new ArgumentOutOfRangeException("directoriesToBackup", "The value given MUST be zero or greater.");
            CloudServicesAPI.SetDirectoriesToBackup(driveName, locationPath, directoriesToBackup.ToList());
        }

        /// <summary>
        /// Ends the set files to backup process by beginning the save list process at the storage level.   For Cloud Service Use Only.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="locationPath">The location path.</param>
        public void EndSetFilesToBackup(string driveName, string locationPath)
        {
            CloudServicesAPI.SaveBackupList(driveName, locationPath);
        }
        /// <summary>
        /// Starts the get files number of items for batch backups, returns 'true' if there are items to be picked up.   For Cloud Service Use Only.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="totalCount">The total count.</param>
        /// <returns>bool value equal to false idicates that there are no files to be moved and true indicates that there are files to be moved.</returns>
        /// <exception cref="InvalidOperationException">The 'EndGetFilesForBackup' MUST be called before another 'Start' operation can commence.</exception>
        public bool StartGetFilesForBackup(string driveName, out int totalCount)
        {
            totalCount = 0;

            if (_startedGetFilesToBackupProcess)
                throw new InvalidOperationException("The 'EndGetFilesForBackup' MUST be called before another 'Start' operation can commence.");

            bool result = CloudServicesAPI.StartGetFilesForBackup(driveName, out totalCount);
            _startedGetFilesToBackupProcess = true;

            return result;
        }

        /// <summary>
        /// Gets the filesfor backup by batch.   For Cloud Service Use Only.
        /// </summary>
        /// <param name="quantity">The quantity.</param>
        /// <param name="filesForBackup">The files for backup.</param>
        /// <exception cref="InvalidOperationException">The 'StartGetFilesforBackup' MUST be called first before calling this retrieval method.</exception>
        public void GetFilesforBackupByBatch(int quantity, out FileBackupItem[] filesForBackup)
        {
            if (!_startedGetFilesToBackupProcess)
                throw new InvalidOperationException("The 'StartGetFilesforBackup' MUST be called first before calling this retrieval method.");

            CloudServicesAPI.GetItemsforBackupBatched(quantity, out filesForBackup);
        }

        /// <summary>
        /// Ends the get files backup process, thereby resetting for the next iteration of the backup process.
        /// </summary>
        /// <exception cref="InvalidOperationException">The 'StartGetFilesforBackup' MUST be called first before calling this completion method.</exception>
        public void EndGetFilesForBackup()
        {
            if (!_startedGetFilesToBackupProcess)
                throw new InvalidOperationException("The 'StartGetFilesforBackup' MUST be called first before calling this completion method.");

            _startedGetFilesToBackupProcess = false;
        }

        /// <summary>
        /// Starts the get directories number of items for batch folder backups, returns 'true' if there are items to be picked up.   For Cloud Service Use Only.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="totalCount">The total count.</param>
        /// <returns>bool value equal to false idicates that there are no directories to be moved and true indicates that there are directories to be moved.</returns>
        /// <exception cref="InvalidOperationException">The 'EndGetDirectoriesForBackup' MUST be called before another 'Start' operation can commence.</exception>
        public bool StartGetDirectoriesforBackup(string driveName, out int totalCount)
        {
            if (_startedGetDirectoriesToBackupProcess)
                throw new InvalidOperationException("The 'EndGetDirectoriesForBackup' MUST be called before another 'Start' operation can commence.");
            bool result = CloudServicesAPI.StartGetDirectoriesForBackup(driveName, out totalCount);
            _startedGetDirectoriesToBackupProcess = true;
            return result;
        }

        /// <summary>
        /// Gets a batch of 100 or less directories which represents the cheduled batch of directories to be moved (up to 100 directories per package).   For Cloud Service Use Only.
        /// </summary>
        /// <param name="quantity">The quantity.</param>
        /// <param name="directoryForBackup">The directory for backup.</param>
        /// <exception cref="InvalidOperationException">The 'StartGetDirectoriesforBackup' MUST be called first before calling this retrieval method.</exception>
        public void GetDirectoriesforBackupByBatch(int quantity, out DirectoryBackupItem[] directoryForBackup)
        {
            if (!_startedGetDirectoriesToBackupProcess)
                throw new InvalidOperationException("The 'StartGetDirectoriesforBackup' MUST be called first before calling this retrieval method.");

            CloudServicesAPI.GetItemsforBackupBatched(quantity, out directoryForBackup);
        }

        /// <summary>
        /// Ends the get directories backup process, thereby resetting for the next iteration of the backup process.   For Cloud Service Use Only.
        /// </summary>
        /// <exception cref="InvalidOperationException">The 'StartGetDirectoriesforBackup' MUST be called first before calling this completion method.</exception>
        public void EndGetDirectoriesForBackup()
        {
            if (!_startedGetDirectoriesToBackupProcess)
                throw new InvalidOperationException("The 'StartGetDirectoriesforBackup' MUST be called first before calling this completion method.");

            _startedGetDirectoriesToBackupProcess = false;
        }
        /// <summary>
        /// Clouds the retrieve root directories.
        /// </summary>
        public CloudRetrieveDirectories CloudRetrieveRootDirectories()
        {
            var duplexCallbacks = OperationContext.Current.GetCallbackChannel<IIclWebDuplexCallbacks>();
            if (!CloudServicesAPI.StartRetrieveRootDirectories((sender, e) => CloudServicesAPIOperationFileProgress(duplexCallbacks, e), (sender, e) => CloudServicesAPIOperationCompleted(duplexCallbacks, e)))
                return null;

            CloudRetrieveDirectories rootDirectories;
            CloudServicesAPI.GetCloudRootDirectories(out rootDirectories);
            return rootDirectories;
        }

        /// <summary>
        /// Clouds the retrieve directories.
        /// </summary>
        public CloudRetrieveDirectories CloudRetrieveDirectories(string parentDirectory, string delimiter)
        {
            var duplexCallbacks = OperationContext.Current.GetCallbackChannel<IIclWebDuplexCallbacks>();
            if (!CloudServicesAPI.StartRetrieveDirectories(parentDirectory, (sender, e) => CloudServicesAPIOperationFileProgress(duplexCallbacks, e), (sender, e) => CloudServicesAPIOperationCompleted(duplexCallbacks, e), delimiter))
                return null;

            CloudRetrieveDirectories directories;
            CloudServicesAPI.GetCloudDirectories(out directories);
            return directories;
        }

        /// <summary>
        /// Clouds the retrieve files.
        /// </summary>
        public CloudRetrieveFiles CloudRetrieveFiles(string parentDirectory, string delimiter)
        {
            var duplexCallbacks = OperationContext.Current.GetCallbackChannel<IIclWebDuplexCallbacks>();
            if (!CloudServicesAPI.StartRetrieveFiles(parentDirectory, (sender, e) => CloudServicesAPIOperationFileProgress(duplexCallbacks, e), (sender, e) => CloudServicesAPIOperationCompleted(duplexCallbacks, e), delimiter))
                return null;

            CloudRetrieveFiles files;
            CloudServicesAPI.GetCloudFiles(out files);
            return files;
        }
        /// <summary>
        /// Batches of files to be deleted from the cloud, via the queue mechanism here are passed to back end for processing on next delete operation.
        /// </summary>
        /// <param name="fileCloudItems">The files for deletetion queue. If files are provided where one or more files are already in the crrent queue, reduntant files will not be duplicated.</param>
        /// <param name="clearPriorData">If true, bool value clears data from prior queued items.</param>
        [CatchAllExceptionHandling(AttributeExclude = true)]
        public void AddDeleteFilesBatched(GetFileCloudItem[] fileCloudItems, bool clearPriorData)
        {
            if (fileCloudItems == null)
            {
                throw new NullReferenceException("Delete collection cannot be null!");
            }
            if (fileCloudItems.Length == 0)
            {
                return;
            }
            CloudServicesAPI.AddDeleteFilesBatched(fileCloudItems, clearPriorData);
        }

        /// <summary>
        /// Begins the delete files process.
        /// </summary>
        public IAsyncResult BeginDeleteFilesFromCloud(AsyncCallback callback, object asyncState)
        {
            var duplexCallbacks = OperationContext.Current.GetCallbackChannel<IIclWebDuplexCallbacks>();

            var result = new CompletedAsyncResult<DeletedResults>(callback, asyncState, new DeletedResults());

            CloudServicesAPI.StartDeleteFilesFromCloud((sender, e) => CloudServicesAPIOperationFileProgress(duplexCallbacks, e), (sender, e) => CloudServicesAPIOperationCompleted(duplexCallbacks, e), ref result);

            return result;
        }

        /// <summary>
        /// Ends the delete files process.
        /// </summary>
        public DeleteFileCloudItem[] EndDeleteFilesFromCloud(IAsyncResult result)
        {
            var deleteFileCloudItems = CloudServicesAPI.GetDeletedCloudItemResults();

            return deleteFileCloudItems != null ? deleteFileCloudItems.ToArray() : null;
        }

        /// <summary>
        /// Batches of files to be added to the queue for restoration from the cloud, via the queue mechanism here are passed to back end for processing on next restore operation.
        /// </summary>
        /// <param name="fileCloudItems">The file cloud items.</param>
        /// <param name="clearPriorData">If true, bool value clears data from prior queued items.</param>
        /// <exception cref="NullReferenceException">Restore collection cannot be null!</exception>
        [CatchAllExceptionHandling(AttributeExclude = true)]
        public void AddRestoreFilesBatched(GetFileCloudItem[] fileCloudItems, bool clearPriorData)
        {
            if (fileCloudItems == null)
            {
                throw new NullReferenceException("Restore collection cannot be null!");
            }
            if (fileCloudItems.Length == 0)
            {
                return;
            }
            CloudServicesAPI.AddRestoreFilesBatched(fileCloudItems, clearPriorData);
        }

        /// <summary>
        /// Begins the restore files process.
        /// </summary>
        public IAsyncResult BeginRestoreFilesFromCloud(AsyncCallback callback, object asyncState)
        {
            var duplexCallbacks = OperationContext.Current.GetCallbackChannel<IIclWebDuplexCallbacks>();

            var result = new CompletedAsyncResult<DeletedResults>(callback, asyncState, new DeletedResults());
            CloudServicesAPI.StartRestoreFilesFromCloud((sender, e) => CloudServicesAPIOperationFileProgress(duplexCallbacks, e), (sender, e) => CloudServicesAPIOperationCompleted(duplexCallbacks, e), ref result);
            return result;
        }

        /// <summary>
        /// Ends the restore files process.
        /// </summary>
        [CatchAllExceptionHandling(AttributeExclude = true)]
        public DeleteFileCloudItem[] EndRestoreFilesFromCloud(IAsyncResult result)
        {
            var deleteFileCloudItems = CloudServicesAPI.GetRestoredCloudItemResults();

            return deleteFileCloudItems != null ? deleteFileCloudItems.ToArray() : null;
        }

        /// <summary>
        /// Cancel the current file upload/download (or similar such) operation
        /// </summary>
        public void CancelCurrentFileOperation()
        {
            CloudServicesAPI.CancelCurrentFileOperation();
        }

        /// <summary>
        /// Turns on or off the item compression process
        /// </summary>
        public void DoCompression(bool useCompression)
        {
            CloudServicesAPI.UseCompression = useCompression;
        }

        /// <summary>
        /// Turns on or off the item chunking process
        /// </summary>
        public void DoTransferInChunks(bool useChunks)
        {
            CloudServicesAPI.TransferInChunks = useChunks;
        }

        /// <summary>
        /// Used to set the type of compression that will be used to zip/compress items of tae size 1MB or greater in size
        /// </summary>
        public void UseCompressionType(CompressionTypeEnum useCompressionType)
        {
            CloudServicesAPI.CompressionType = (FileProcessor.CompressionTypeEnum)(int)useCompressionType;
        }

        /// <summary>
        /// Used to select the cloud service type to be used for the ICL backup session
        /// </summary>
        public void UseCloudServiceType(CloudServiceEnum useCloudService)
        {
            CloudServicesAPI.CloudServiceType = (SelsaVel.Enums.CloudService)(int)useCloudService;
        }

        /// <summary>
        /// Used to select whether to use dev mode or production mode
        /// </summary>
        [CatchAllExceptionHandling(AttributeExclude = true)]
        public void UseDevelopmentMode(bool useDevMode)
        {
            CloudServicesAPI.UseDevelopmentMode = useDevMode;
        }
        /// <summary>
        /// Processes a scheduled task, given its id "Schedule1".."Schedule3", or "All" for all tasks
        /// </summary>
        /// <param name="scheduleId"></param>
        public void DoScheduledTask(string scheduleId)
        {
            var duplexCallbacks = OperationContext.Current.GetCallbackChannel<IIclWebDuplexCallbacks>();
            CloudServicesAPI.StartScheduledBackup((sender, e) => CloudServicesAPIOperationFileProgress(duplexCallbacks, e), (sender, e) => CloudServicesAPIOperationCompleted(duplexCallbacks, e),
                         scheduleId == "All" ? 0 : Convert.ToInt32(scheduleId.Substring("Schedule".Length)));
        }

        public bool SetCloudAccountRegistryKeys(SelsaVel.CloudStorage.CloudAccountRegistry.WCFCopies.WcfCloudAccountRegistry wcfCloudAccountRegistry)
        {
            var cloudAccountRegistry = new SelsaVel.CloudStorage.CloudAccountRegistry.CloudAccountRegistry {CloudAccountRegistryKeys = wcfCloudAccountRegistry.WcfCloudAccountRegistryKeys};
            return CloudServicesAPI.SetCloudAccountRegistryKeys(cloudAccountRegistry);
        }

        public SelsaVel.CloudStorage.CloudAccountRegistry.WCFCopies.WcfCloudAccountRegistry GetCloudAccountRegistryKeys(SelsaVel.CloudStorage.CloudAccountRegistry.WCFCopies.WcfCloudAccountRegistry wcfCloudAccountRegistry)
        {
            var cloudAccountRegistry = new SelsaVel.CloudStorage.CloudAccountRegistry.CloudAccountRegistry { CloudAccountRegistryKeys = wcfCloudAccountRegistry.WcfCloudAccountRegistryKeys };

            return new SelsaVel.CloudStorage.CloudAccountRegistry.WCFCopies.WcfCloudAccountRegistry {WcfCloudAccountRegistryKeys = ((SelsaVel.CloudStorage.CloudAccountRegistry.CloudAccountRegistry)CloudServicesAPI.GetCloudAccountRegistryKeys(cloudAccountRegistry)).CloudAccountRegistryKeys };
        }

        public void FlushAndCloseAllTraceListeners()
        {
            MefLoggerAttribute.Logger.FlushAndCloseAllTraceListeners();
            MefLoggerAttribute.OnResetTraceListenerIds();
        }

        public bool GetWcfTraceListenerMessages(out WcfTraceListenerMessage[] wcfMessages)
        {
            MEFLogger.LogWindowParts.LogWindowCtl.GetBatchOfWcfMessages(out wcfMessages);
            return wcfMessages.Length > 0;
        }

        /// <summary>
        /// Handles the OperationFileProgress event of the CloudServicesAPI control for the client whose
        /// callback channel the operation handed over.
        /// </summary>
        private void CloudServicesAPIOperationFileProgress(IIclWebDuplexCallbacks duplexCallbacks, OperationProgressEventArgs e)
        {
            if (duplexCallbacks == null)
                return;

            duplexCallbacks.OperationFileProgress(new OperationProgress
                                                       {
                                                           ErrorMessageToDisplay = e.ErrorMessageToDisplay,
                                                           ErrorOccured = e.ErrorOccured,
                                                           PercentDoneForFile = e.PercentDoneForFile,
                                                           PercentDoneOverall = e.PercentDoneOverall,
                                                           TotalBytes = e.TotalBytes,
                                                           CompletedBytes = e.CompletedBytes,
                                                           FileIteration = e.FileIteration,
                                                           TotalFilesToTransfer = e.TotalFilesToTransfer,
                                                           CurrentFile = e.CurrentFile,
                                                           CurrentPart = e.CurrentPart,
                                                           TotalPartsToTransfer = e.TotalPartsToTransfer,
                                                           IsMultiPartOperation = e.IsMultiPartOperation
                                                       });
        }

        /// <summary>
        /// Handles the OperationCompleted event of the CloudServicesAPI control for the client whose
        /// callback channel the operation handed over.
        /// </summary>
        private void CloudServicesAPIOperationCompleted(IIclWebDuplexCallbacks duplexCallbacks, OperationCompletedEventArgs args)
        {
            if (duplexCallbacks != null)
            {
                duplexCallbacks.OperationCompletedEventHandler(args.Result, args.Cancelled, args.FailedCount,
                                                                args.TotalCount);
            }
        }

        #endregion //Methods

       }
}
