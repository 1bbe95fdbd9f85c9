namespace RalteDor.IclWebCommServiceRef {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://WcfRalteDorWebCommService", ConfigurationName="IclWebCommServiceRef.IclWebCommService", CallbackContract=typeof(RalteDor.IclWebCommServiceRef.IclWebCommServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IclWebCommService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/UseDevelopmentMode", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/UseDevelopmentModeResponse")]
        void UseDevelopmentMode(bool useDevMode);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/UseDevelopmentMode", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/UseDevelopmentModeResponse")]
        System.IAsyncResult BeginUseDevelopmentMode(bool useDevMode, System.AsyncCallback callback, object asyncState);
        
        void EndUseDevelopmentMode(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/DoScheduledTask", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/DoScheduledTaskResponse")]
        void DoScheduledTask(string scheduleId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/DoScheduledTask", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/DoScheduledTaskResponse")]
        System.IAsyncResult BeginDoScheduledTask(string scheduleId, System.AsyncCallback callback, object asyncState);
        
        void EndDoScheduledTask(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/SetCloudAccountRegistryKeys", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/SetCloudAccountRegistryKeysResponse")]
        bool SetCloudAccountRegistryKeys(RalteDor.IclWebCommServiceRef.WcfCloudAccountRegistry wcfCloudAccountRegistry);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/SetCloudAccountRegistryKeys", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/SetCloudAccountRegistryKeysResponse")]
        System.IAsyncResult BeginSetCloudAccountRegistryKeys(RalteDor.IclWebCommServiceRef.WcfCloudAccountRegistry wcfCloudAccountRegistry, System.AsyncCallback callback, object asyncState);
        
        bool EndSetCloudAccountRegistryKeys(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/GetCloudAccountRegistryKeys", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/GetCloudAccountRegistryKeysResponse")]
        RalteDor.IclWebCommServiceRef.WcfCloudAccountRegistry GetCloudAccountRegistryKeys(RalteDor.IclWebCommServiceRef.WcfCloudAccountRegistry wcfCloudAccountRegistry);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/GetCloudAccountRegistryKeys", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/GetCloudAccountRegistryKeysResponse")]
        System.IAsyncResult BeginGetCloudAccountRegistryKeys(RalteDor.IclWebCommServiceRef.WcfCloudAccountRegistry wcfCloudAccountRegistry, System.AsyncCallback callback, object asyncState);
        
        RalteDor.IclWebCommServiceRef.WcfCloudAccountRegistry EndGetCloudAccountRegistryKeys(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/FlushAndCloseAllTraceListeners", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/FlushAndCloseAllTraceListenersResponse")]
        void FlushAndCloseAllTraceListeners();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/FlushAndCloseAllTraceListeners", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/FlushAndCloseAllTraceListenersResponse")]
        System.IAsyncResult BeginFlushAndCloseAllTraceListeners(System.AsyncCallback callback, object asyncState);
        
        void EndFlushAndCloseAllTraceListeners(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/GetWcfTraceListenerMessages", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/GetWcfTraceListenerMessagesResponse")]
        bool GetWcfTraceListenerMessages(out MEFLogger.WcfCustomListener.WcfTraceListenerMessage[] wcfMessages);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/GetWcfTraceListenerMessages", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/GetWcfTraceListenerMessagesResponse")]
        System.IAsyncResult BeginGetWcfTraceListenerMessages(System.AsyncCallback callback, object asyncState);
        
        bool EndGetWcfTraceListenerMessages(out MEFLogger.WcfCustomListener.WcfTraceListenerMessage[] wcfMessages, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/ClearBackupLists", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/ClearBackupListsResponse")]
        void ClearBackupLists();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/ClearBackupLists", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/ClearBackupListsResponse")]
        System.IAsyncResult BeginClearBackupLists(System.AsyncCallback callback, object asyncState);
        
        void EndClearBackupLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/TransferFileToCloud", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/TransferFileToCloudResponse")]
        void TransferFileToCloud(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/TransferFileToCloud", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/TransferFileToCloudResponse")]
        System.IAsyncResult BeginTransferFileToCloud(string filePath, System.AsyncCallback callback, object asyncState);
        
        void EndTransferFileToCloud(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/TransferAllFilesToCloud", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/TransferAllFilesToCloudResponse")]
        void TransferAllFilesToCloud(string directoryPath);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/TransferAllFilesToCloud", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/TransferAllFilesToCloudResponse")]
        System.IAsyncResult BeginTransferAllFilesToCloud(string directoryPath, System.AsyncCallback callback, object asyncState);
        
        void EndTransferAllFilesToCloud(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/StartBackupForDrives", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/StartBackupForDrivesResponse")]
        void StartBackupForDrives(string[] driveNames);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/StartBackupForDrives", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/StartBackupForDrivesResponse")]
        System.IAsyncResult BeginStartBackupForDrives(string[] driveNames, System.AsyncCallback callback, object asyncState);
        
        void EndStartBackupForDrives(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/StartSetFilesToBackup", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/StartSetFilesToBackupResponse")]
        void StartSetFilesToBackup(string driveName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/StartSetFilesToBackup", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/StartSetFilesToBackupResponse")]
        System.IAsyncResult BeginStartSetFilesToBackup(string driveName, System.AsyncCallback callback, object asyncState);
        
        void EndStartSetFilesToBackup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/SetFilesToBackupByBatch", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/SetFilesToBackupByBatchResponse")]
        void SetFilesToBackupByBatch(string driveName, string locationPath, StorageTools.BackupData.FileBackupItem[] filesToBackup);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/SetFilesToBackupByBatch", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/SetFilesToBackupByBatchResponse")]
        System.IAsyncResult BeginSetFilesToBackupByBatch(string driveName, string locationPath, StorageTools.BackupData.FileBackupItem[] filesToBackup, System.AsyncCallback callback, object asyncState);
        
        void EndSetFilesToBackupByBatch(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/SetDirectoriesToBackupByBatch", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/SetDirectoriesToBackupByBatchResponse")]
        void SetDirectoriesToBackupByBatch(string driveName, string locationPath, StorageTools.BackupData.DirectoryBackupItem[] directoriesToBackup);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/SetDirectoriesToBackupByBatch", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/SetDirectoriesToBackupByBatchResponse")]
        System.IAsyncResult BeginSetDirectoriesToBackupByBatch(string driveName, string locationPath, StorageTools.BackupData.DirectoryBackupItem[] directoriesToBackup, System.AsyncCallback callback, object asyncState);
        
        void EndSetDirectoriesToBackupByBatch(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/EndSetFilesToBackup", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/EndSetFilesToBackupResponse")]
        void EndSetFilesToBackup(string driveName, string locationPath);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/EndSetFilesToBackup", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/EndSetFilesToBackupResponse")]
        System.IAsyncResult BeginEndSetFilesToBackup(string driveName, string locationPath, System.AsyncCallback callback, object asyncState);
        
        void EndEndSetFilesToBackup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/StartGetFilesForBackup", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/StartGetFilesForBackupResponse")]
        bool StartGetFilesForBackup(out int totalCount, string driveName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/StartGetFilesForBackup", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/StartGetFilesForBackupResponse")]
        System.IAsyncResult BeginStartGetFilesForBackup(string driveName, System.AsyncCallback callback, object asyncState);
        
        bool EndStartGetFilesForBackup(out int totalCount, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/GetFilesforBackupByBatch", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/GetFilesforBackupByBatchResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="filesForBackup")]
        StorageTools.BackupData.FileBackupItem[] GetFilesforBackupByBatch(int quantity);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/GetFilesforBackupByBatch", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/GetFilesforBackupByBatchResponse")]
        System.IAsyncResult BeginGetFilesforBackupByBatch(int quantity, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="filesForBackup")]
        StorageTools.BackupData.FileBackupItem[] EndGetFilesforBackupByBatch(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/EndGetFilesForBackup", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/EndGetFilesForBackupResponse")]
        void EndGetFilesForBackup();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/EndGetFilesForBackup", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/EndGetFilesForBackupResponse")]
        System.IAsyncResult BeginEndGetFilesForBackup(System.AsyncCallback callback, object asyncState);
        
        void EndEndGetFilesForBackup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/StartGetDirectoriesforBackup", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/StartGetDirectoriesforBackupResponse")]
        bool StartGetDirectoriesforBackup(out int totalCount, string driveName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/StartGetDirectoriesforBackup", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/StartGetDirectoriesforBackupResponse")]
        System.IAsyncResult BeginStartGetDirectoriesforBackup(string driveName, System.AsyncCallback callback, object asyncState);
        
        bool EndStartGetDirectoriesforBackup(out int totalCount, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/GetDirectoriesforBackupByBatch", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/GetDirectoriesforBackupByBatchResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="directoryForBackup")]
        StorageTools.BackupData.DirectoryBackupItem[] GetDirectoriesforBackupByBatch(int quantity);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/GetDirectoriesforBackupByBatch", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/GetDirectoriesforBackupByBatchResponse")]
        System.IAsyncResult BeginGetDirectoriesforBackupByBatch(int quantity, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="directoryForBackup")]
        StorageTools.BackupData.DirectoryBackupItem[] EndGetDirectoriesforBackupByBatch(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/EndGetDirectoriesForBackup", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/EndGetDirectoriesForBackupResponse")]
        void EndGetDirectoriesForBackup();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/EndGetDirectoriesForBackup", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/EndGetDirectoriesForBackupResponse")]
        System.IAsyncResult BeginEndGetDirectoriesForBackup(System.AsyncCallback callback, object asyncState);
        
        void EndEndGetDirectoriesForBackup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/CloudRetrieveRootDirectories", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/CloudRetrieveRootDirectoriesResponse")]
        RalteDor.IclWebCommServiceRef.CloudRetrieveDirectories CloudRetrieveRootDirectories();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/CloudRetrieveRootDirectories", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/CloudRetrieveRootDirectoriesResponse")]
        System.IAsyncResult BeginCloudRetrieveRootDirectories(System.AsyncCallback callback, object asyncState);
        
        RalteDor.IclWebCommServiceRef.CloudRetrieveDirectories EndCloudRetrieveRootDirectories(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/CloudRetrieveDirectories", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/CloudRetrieveDirectoriesResponse")]
        RalteDor.IclWebCommServiceRef.CloudRetrieveDirectories CloudRetrieveDirectories(string parentDirectory, string delimiter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/CloudRetrieveDirectories", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/CloudRetrieveDirectoriesResponse")]
        System.IAsyncResult BeginCloudRetrieveDirectories(string parentDirectory, string delimiter, System.AsyncCallback callback, object asyncState);
        
        RalteDor.IclWebCommServiceRef.CloudRetrieveDirectories EndCloudRetrieveDirectories(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/CloudRetrieveFiles", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/CloudRetrieveFilesResponse")]
        RalteDor.IclWebCommServiceRef.CloudRetrieveFiles CloudRetrieveFiles(string parentDirectory, string delimiter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/CloudRetrieveFiles", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/CloudRetrieveFilesResponse")]
        System.IAsyncResult BeginCloudRetrieveFiles(string parentDirectory, string delimiter, System.AsyncCallback callback, object asyncState);
        
        RalteDor.IclWebCommServiceRef.CloudRetrieveFiles EndCloudRetrieveFiles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/AddDeleteFilesBatched", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/AddDeleteFilesBatchedResponse")]
        void AddDeleteFilesBatched(StorageTools.CloudData.GetFileCloudItem[] fileCloudItems, bool clearPriorData);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/AddDeleteFilesBatched", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/AddDeleteFilesBatchedResponse")]
        System.IAsyncResult BeginAddDeleteFilesBatched(StorageTools.CloudData.GetFileCloudItem[] fileCloudItems, bool clearPriorData, System.AsyncCallback callback, object asyncState);
        
        void EndAddDeleteFilesBatched(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/DeleteFilesFromCloud", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/DeleteFilesFromCloudResponse")]
        StorageTools.CloudData.DeleteFileCloudItem[] DeleteFilesFromCloud();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/DeleteFilesFromCloud", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/DeleteFilesFromCloudResponse")]
        System.IAsyncResult BeginDeleteFilesFromCloud(System.AsyncCallback callback, object asyncState);
        
        StorageTools.CloudData.DeleteFileCloudItem[] EndDeleteFilesFromCloud(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/AddRestoreFilesBatched", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/AddRestoreFilesBatchedResponse")]
        void AddRestoreFilesBatched(StorageTools.CloudData.GetFileCloudItem[] fileCloudItems, bool clearPriorData);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/AddRestoreFilesBatched", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/AddRestoreFilesBatchedResponse")]
        System.IAsyncResult BeginAddRestoreFilesBatched(StorageTools.CloudData.GetFileCloudItem[] fileCloudItems, bool clearPriorData, System.AsyncCallback callback, object asyncState);
        
        void EndAddRestoreFilesBatched(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/RestoreFilesFromCloud", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/RestoreFilesFromCloudResponse")]
        StorageTools.CloudData.DeleteFileCloudItem[] RestoreFilesFromCloud();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/RestoreFilesFromCloud", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/RestoreFilesFromCloudResponse")]
        System.IAsyncResult BeginRestoreFilesFromCloud(System.AsyncCallback callback, object asyncState);
        
        StorageTools.CloudData.DeleteFileCloudItem[] EndRestoreFilesFromCloud(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/CancelCurrentFileOperation")]
        void CancelCurrentFileOperation();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/CancelCurrentFileOperation")]
        System.IAsyncResult BeginCancelCurrentFileOperation(System.AsyncCallback callback, object asyncState);
        
        void EndCancelCurrentFileOperation(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/DoCompression", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/DoCompressionResponse")]
        void DoCompression(bool useCompression);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/DoCompression", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/DoCompressionResponse")]
        System.IAsyncResult BeginDoCompression(bool useCompression, System.AsyncCallback callback, object asyncState);
        
        void EndDoCompression(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/DoTransferInChunks", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/DoTransferInChunksResponse")]
        void DoTransferInChunks(bool useChunks);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/DoTransferInChunks", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/DoTransferInChunksResponse")]
        System.IAsyncResult BeginDoTransferInChunks(bool useChunks, System.AsyncCallback callback, object asyncState);
        
        void EndDoTransferInChunks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/UseCompressionType", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/UseCompressionTypeResponse")]
        void UseCompressionType([System.ServiceModel.MessageParameterAttribute(Name="useCompressionType")] RalteDor.IclWebCommServiceRef.CompressionType useCompressionType1);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/UseCompressionType", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/UseCompressionTypeResponse")]
        System.IAsyncResult BeginUseCompressionType(RalteDor.IclWebCommServiceRef.CompressionType useCompressionType, System.AsyncCallback callback, object asyncState);
        
        void EndUseCompressionType(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://WcfRalteDorWebCommService/IclWebCommService/UseCloudServiceType", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/UseCloudServiceTypeResponse")]
        void UseCloudServiceType(RalteDor.IclWebCommServiceRef.CloudService useCloudService);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/UseCloudServiceType", ReplyAction="http://WcfRalteDorWebCommService/IclWebCommService/UseCloudServiceTypeResponse")]
        System.IAsyncResult BeginUseCloudServiceType(RalteDor.IclWebCommServiceRef.CloudService useCloudService, System.AsyncCallback callback, object asyncState);
        
        void EndUseCloudServiceType(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IclWebCommServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/OperationCompletedEventHandler")]
        void OperationCompletedEventHandler(bool result, bool cancelled, int failedCount, int totalCount);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/OperationCompletedEventHandler")]
        System.IAsyncResult BeginOperationCompletedEventHandler(bool result, bool cancelled, int failedCount, int totalCount, System.AsyncCallback callback, object asyncState);
        
        void EndOperationCompletedEventHandler(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/OperationFileProgress")]
        void OperationFileProgress(RalteDor.IclWebCommServiceRef.OperationProgress operationProgress);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/OperationFileProgress")]
        System.IAsyncResult BeginOperationFileProgress(RalteDor.IclWebCommServiceRef.OperationProgress operationProgress, System.AsyncCallback callback, object asyncState);
        
        void EndOperationFileProgress(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/OnEndRetrieveFiles")]
        void OnEndRetrieveFiles();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://WcfRalteDorWebCommService/IclWebCommService/OnEndRetrieveFiles")]
        System.IAsyncResult BeginOnEndRetrieveFiles(System.AsyncCallback callback, object asyncState);
        
        void EndOnEndRetrieveFiles(System.IAsyncResult result);
    }
}
