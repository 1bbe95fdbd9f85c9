/*
 * Declares the wire contract for a duplex WCF service and the two enums it uses, with warning 1591
 * (missing XML documentation) turned off for these declarations. Clients drive backup listing,
 * cloud browsing, cloud delete and restore, setting changes and trace retrieval through
 * IIclWebCommService. The service reports completion, per-file progress and the end of file
 * retrieval back to the client through the one-way IIclWebDuplexCallbacks operations. Because the
 * contract requires a session, a client's successive Start, ByBatch and End calls all travel on
 * one session channel.
 */
#pragma warning disable 1591

namespace WcfRalteDorWebCommService {
    
    
    /// <summary>
    /// The data contract name CloudService, not the CLR name CloudServiceEnum, is what appears in
    /// metadata and on the wire. The members are sent by their names, so renaming a member breaks
    /// existing clients even though its integer value stays the same.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="CloudService")]
    public enum CloudServiceEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AmazonS3 = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Azure = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InternalTestDb = 2,
    }
    
    /// <summary>
    /// As with CloudServiceEnum, the wire name is CompressionType and members are serialized by
    /// name, so a member rename is a breaking contract change.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="CompressionType")]
    public enum CompressionTypeEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MicrosoftGZipStream = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DotNetZip = 1,
    }
    
    /// <summary>
    /// WCF will not open this service on a binding that lacks session support, because SessionMode
    /// is Required. CallbackContract makes the service duplex, so a client must supply a callback
    /// object implementing IIclWebDuplexCallbacks. The contract name IclWebCommService and the
    /// namespace, not the interface name, identify the service in metadata.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Name="IclWebCommService", Namespace="http://WcfRalteDorWebCommService", SessionMode=System.ServiceModel.SessionMode.Required, CallbackContract=typeof(WcfRalteDorWebCommService.IIclWebDuplexCallbacks))]
    public interface IIclWebCommService {
        
        [System.ServiceModel.OperationContractAttribute()]
        void ClearBackupLists();
        
        [System.ServiceModel.OperationContractAttribute()]
        void TransferFileToCloud(string filePath);
        
        [System.ServiceModel.OperationContractAttribute()]
        void TransferAllFilesToCloud(string directoryPath);
        
        /// <summary>
        /// The params modifier only affects C# callers; in the message, driveNames is an ordinary
        /// string array.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void StartBackupForDrives(params string[] driveNames);
        
        [System.ServiceModel.OperationContractAttribute()]
        void StartSetFilesToBackup(string driveName);
        
        [System.ServiceModel.OperationContractAttribute()]
        void SetFilesToBackupByBatch(string driveName, string locationPath, StorageTools.BackupData.FileBackupItem[] filesToBackup);
        
        [System.ServiceModel.OperationContractAttribute()]
        void SetDirectoriesToBackupByBatch(string driveName, string locationPath, StorageTools.BackupData.DirectoryBackupItem[] directoriesToBackup);
        
        [System.ServiceModel.OperationContractAttribute()]
        void EndSetFilesToBackup(string driveName, string locationPath);
        
        /// <summary>
        /// WCF returns totalCount in the reply message together with the bool result, so the value
        /// reaches the client only when the call completes.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool StartGetFilesForBackup(string driveName, out int totalCount);
        
        [System.ServiceModel.OperationContractAttribute()]
        void GetFilesforBackupByBatch(int quantity, out StorageTools.BackupData.FileBackupItem[] filesForBackup);
        
        [System.ServiceModel.OperationContractAttribute()]
        void EndGetFilesForBackup();
        
        [System.ServiceModel.OperationContractAttribute()]
        bool StartGetDirectoriesforBackup(string driveName, out int totalCount);
        
        [System.ServiceModel.OperationContractAttribute()]
        void GetDirectoriesforBackupByBatch(int quantity, out StorageTools.BackupData.DirectoryBackupItem[] directoryForBackup);
        
        [System.ServiceModel.OperationContractAttribute()]
        void EndGetDirectoriesForBackup();
        
        [System.ServiceModel.OperationContractAttribute()]
        SelsaVel.CloudStorage.CloudRetrieveDirectories CloudRetrieveRootDirectories();
        
        [System.ServiceModel.OperationContractAttribute()]
        SelsaVel.CloudStorage.CloudRetrieveDirectories CloudRetrieveDirectories(string parentDirectory, string delimiter);
        
        [System.ServiceModel.OperationContractAttribute()]
        SelsaVel.CloudStorage.CloudRetrieveFiles CloudRetrieveFiles(string parentDirectory, string delimiter);
        
        [System.ServiceModel.OperationContractAttribute()]
        void AddDeleteFilesBatched(StorageTools.CloudData.GetFileCloudItem[] fileCloudItems, bool clearPriorData);
        
        /// <summary>
        /// With AsyncPattern, WCF exposes this Begin/End pair as a single operation named
        /// DeleteFilesFromCloud. The End method must not carry its own OperationContract attribute.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginDeleteFilesFromCloud(System.AsyncCallback callback, object asyncState);
        
        StorageTools.CloudData.DeleteFileCloudItem[] EndDeleteFilesFromCloud(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        void AddRestoreFilesBatched(StorageTools.CloudData.GetFileCloudItem[] fileCloudItems, bool clearPriorData);
        
        /// <summary>
        /// This pair forms the RestoreFilesFromCloud operation, following the same Begin/End rules
        /// as the delete operation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginRestoreFilesFromCloud(System.AsyncCallback callback, object asyncState);
        
        StorageTools.CloudData.DeleteFileCloudItem[] EndRestoreFilesFromCloud(System.IAsyncResult result);
        
        /// <summary>
        /// The call is one-way, so the client does not wait for a reply and cannot receive a fault
        /// from it. This lets a cancel request be sent while another operation on the session is
        /// still running.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true)]
        void CancelCurrentFileOperation();
        
        [System.ServiceModel.OperationContractAttribute()]
        void DoCompression(bool useCompression);
        
        [System.ServiceModel.OperationContractAttribute()]
        void DoTransferInChunks(bool useChunks);
        
        [System.ServiceModel.OperationContractAttribute()]
        void UseCompressionType(WcfRalteDorWebCommService.CompressionTypeEnum useCompressionType);
        
        [System.ServiceModel.OperationContractAttribute()]
        void UseCloudServiceType(WcfRalteDorWebCommService.CloudServiceEnum useCloudService);
        
        [System.ServiceModel.OperationContractAttribute()]
        void UseDevelopmentMode(bool useDevMode);
        
        [System.ServiceModel.OperationContractAttribute()]
        void DoScheduledTask(string scheduleId);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool SetCloudAccountRegistryKeys(SelsaVel.CloudStorage.CloudAccountRegistry.WCFCopies.WcfCloudAccountRegistry wcfCloudAccountRegistry);
        
        [System.ServiceModel.OperationContractAttribute()]
        SelsaVel.CloudStorage.CloudAccountRegistry.WCFCopies.WcfCloudAccountRegistry GetCloudAccountRegistryKeys(SelsaVel.CloudStorage.CloudAccountRegistry.WCFCopies.WcfCloudAccountRegistry wcfCloudAccountRegistry);
        
        [System.ServiceModel.OperationContractAttribute()]
        void FlushAndCloseAllTraceListeners();
        
        [System.ServiceModel.OperationContractAttribute()]
        bool GetWcfTraceListenerMessages(out global::MEFLogger.WcfCustomListener.WcfTraceListenerMessage[] wcfMessages);
    }
    
    /// <summary>
    /// This callback contract is referenced only through CallbackContract. Each operation is
    /// one-way, so the service does not block waiting for the client to process a notification.
    /// </summary>
    internal interface IIclWebDuplexCallbacks {
        
        /// <summary>
        /// Reports the outcome of an operation: success, whether it was cancelled, and how many of
        /// totalCount items failed.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true)]
        void OperationCompletedEventHandler(bool result, bool cancelled, int failedCount, int totalCount);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true)]
        void OperationFileProgress(OperationProgress operationProgress);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true)]
        void OnEndRetrieveFiles();
    }
}
#pragma warning restore 1591
