#pragma warning disable 1591

namespace RalteDor.IclWebCommServiceRef {
    using DirectoryBackupItem = StorageTools.BackupData.DirectoryBackupItem;
    using DeleteFileCloudItem = StorageTools.CloudData.DeleteFileCloudItem;
    using FileBackupItem = StorageTools.BackupData.FileBackupItem;
    using GetFileCloudItem = StorageTools.CloudData.GetFileCloudItem;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class IclWebCommServiceClient : System.ServiceModel.DuplexClientBase<IclWebCommService>, IclWebCommService {
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginUseDevelopmentModeDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndUseDevelopmentModeDelegate;
        
        private System.Threading.SendOrPostCallback onUseDevelopmentModeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginDoScheduledTaskDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndDoScheduledTaskDelegate;
        
        private System.Threading.SendOrPostCallback onDoScheduledTaskCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginSetCloudAccountRegistryKeysDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndSetCloudAccountRegistryKeysDelegate;
        
        private System.Threading.SendOrPostCallback onSetCloudAccountRegistryKeysCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginGetCloudAccountRegistryKeysDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndGetCloudAccountRegistryKeysDelegate;
        
        private System.Threading.SendOrPostCallback onGetCloudAccountRegistryKeysCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginFlushAndCloseAllTraceListenersDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndFlushAndCloseAllTraceListenersDelegate;
        
        private System.Threading.SendOrPostCallback onFlushAndCloseAllTraceListenersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginGetWcfTraceListenerMessagesDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndGetWcfTraceListenerMessagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetWcfTraceListenerMessagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginClearBackupListsDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndClearBackupListsDelegate;
        
        private System.Threading.SendOrPostCallback onClearBackupListsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginTransferFileToCloudDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndTransferFileToCloudDelegate;
        
        private System.Threading.SendOrPostCallback onTransferFileToCloudCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginTransferAllFilesToCloudDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndTransferAllFilesToCloudDelegate;
        
        private System.Threading.SendOrPostCallback onTransferAllFilesToCloudCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginStartBackupForDrivesDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndStartBackupForDrivesDelegate;
        
        private System.Threading.SendOrPostCallback onStartBackupForDrivesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginStartSetFilesToBackupDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndStartSetFilesToBackupDelegate;
        
        private System.Threading.SendOrPostCallback onStartSetFilesToBackupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginSetFilesToBackupByBatchDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndSetFilesToBackupByBatchDelegate;
        
        private System.Threading.SendOrPostCallback onSetFilesToBackupByBatchCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginSetDirectoriesToBackupByBatchDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndSetDirectoriesToBackupByBatchDelegate;
        
        private System.Threading.SendOrPostCallback onSetDirectoriesToBackupByBatchCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginEndSetFilesToBackupDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndEndSetFilesToBackupDelegate;
        
        private System.Threading.SendOrPostCallback onEndSetFilesToBackupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginStartGetFilesForBackupDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndStartGetFilesForBackupDelegate;
        
        private System.Threading.SendOrPostCallback onStartGetFilesForBackupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginGetFilesforBackupByBatchDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndGetFilesforBackupByBatchDelegate;
        
        private System.Threading.SendOrPostCallback onGetFilesforBackupByBatchCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginEndGetFilesForBackupDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndEndGetFilesForBackupDelegate;
        
        private System.Threading.SendOrPostCallback onEndGetFilesForBackupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginStartGetDirectoriesforBackupDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndStartGetDirectoriesforBackupDelegate;
        
        private System.Threading.SendOrPostCallback onStartGetDirectoriesforBackupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginGetDirectoriesforBackupByBatchDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndGetDirectoriesforBackupByBatchDelegate;
        
        private System.Threading.SendOrPostCallback onGetDirectoriesforBackupByBatchCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginEndGetDirectoriesForBackupDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndEndGetDirectoriesForBackupDelegate;
        
        private System.Threading.SendOrPostCallback onEndGetDirectoriesForBackupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginCloudRetrieveRootDirectoriesDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndCloudRetrieveRootDirectoriesDelegate;
        
        private System.Threading.SendOrPostCallback onCloudRetrieveRootDirectoriesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginCloudRetrieveDirectoriesDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndCloudRetrieveDirectoriesDelegate;
        
        private System.Threading.SendOrPostCallback onCloudRetrieveDirectoriesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginCloudRetrieveFilesDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndCloudRetrieveFilesDelegate;
        
        private System.Threading.SendOrPostCallback onCloudRetrieveFilesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginAddDeleteFilesBatchedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndAddDeleteFilesBatchedDelegate;
        
        private System.Threading.SendOrPostCallback onAddDeleteFilesBatchedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginDeleteFilesFromCloudDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndDeleteFilesFromCloudDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteFilesFromCloudCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginAddRestoreFilesBatchedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndAddRestoreFilesBatchedDelegate;
        
        private System.Threading.SendOrPostCallback onAddRestoreFilesBatchedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginRestoreFilesFromCloudDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndRestoreFilesFromCloudDelegate;
        
        private System.Threading.SendOrPostCallback onRestoreFilesFromCloudCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginCancelCurrentFileOperationDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndCancelCurrentFileOperationDelegate;
        
        private System.Threading.SendOrPostCallback onCancelCurrentFileOperationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginDoCompressionDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndDoCompressionDelegate;
        
        private System.Threading.SendOrPostCallback onDoCompressionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginDoTransferInChunksDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndDoTransferInChunksDelegate;
        
        private System.Threading.SendOrPostCallback onDoTransferInChunksCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginUseCompressionTypeDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndUseCompressionTypeDelegate;
        
        private System.Threading.SendOrPostCallback onUseCompressionTypeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate onBeginUseCloudServiceTypeDelegate;
        
        private System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate onEndUseCloudServiceTypeDelegate;
        
        private System.Threading.SendOrPostCallback onUseCloudServiceTypeCompletedDelegate;
        
        public IclWebCommServiceClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }

        public IclWebCommServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }

        public IclWebCommServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }

        public IclWebCommServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }

        public IclWebCommServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UseDevelopmentModeCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DoScheduledTaskCompleted;
        
        public event System.EventHandler<SetCloudAccountRegistryKeysCompletedEventArgs> SetCloudAccountRegistryKeysCompleted;
        
        public event System.EventHandler<GetCloudAccountRegistryKeysCompletedEventArgs> GetCloudAccountRegistryKeysCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> FlushAndCloseAllTraceListenersCompleted;
        
        public event System.EventHandler<GetWcfTraceListenerMessagesCompletedEventArgs> GetWcfTraceListenerMessagesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ClearBackupListsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> TransferFileToCloudCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> TransferAllFilesToCloudCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StartBackupForDrivesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StartSetFilesToBackupCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetFilesToBackupByBatchCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetDirectoriesToBackupByBatchCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EndSetFilesToBackupCompleted;
        
        public event System.EventHandler<StartGetFilesForBackupCompletedEventArgs> StartGetFilesForBackupCompleted;
        
        public event System.EventHandler<GetFilesforBackupByBatchCompletedEventArgs> GetFilesforBackupByBatchCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EndGetFilesForBackupCompleted;
        
        public event System.EventHandler<StartGetDirectoriesforBackupCompletedEventArgs> StartGetDirectoriesforBackupCompleted;
        
        public event System.EventHandler<GetDirectoriesforBackupByBatchCompletedEventArgs> GetDirectoriesforBackupByBatchCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EndGetDirectoriesForBackupCompleted;
        
        public event System.EventHandler<CloudRetrieveRootDirectoriesCompletedEventArgs> CloudRetrieveRootDirectoriesCompleted;
        
        public event System.EventHandler<CloudRetrieveDirectoriesCompletedEventArgs> CloudRetrieveDirectoriesCompleted;
        
        public event System.EventHandler<CloudRetrieveFilesCompletedEventArgs> CloudRetrieveFilesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddDeleteFilesBatchedCompleted;
        
        public event System.EventHandler<DeleteFilesFromCloudCompletedEventArgs> DeleteFilesFromCloudCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddRestoreFilesBatchedCompleted;
        
        public event System.EventHandler<RestoreFilesFromCloudCompletedEventArgs> RestoreFilesFromCloudCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CancelCurrentFileOperationCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DoCompressionCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DoTransferInChunksCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UseCompressionTypeCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UseCloudServiceTypeCompleted;
        
        public void UseDevelopmentMode(bool useDevMode) {
            base.Channel.UseDevelopmentMode(useDevMode);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUseDevelopmentMode(bool useDevMode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUseDevelopmentMode(useDevMode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUseDevelopmentMode(System.IAsyncResult result) {
            base.Channel.EndUseDevelopmentMode(result);
        }
        
        private System.IAsyncResult OnBeginUseDevelopmentMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool useDevMode = ((bool)(inValues[0]));
            return this.BeginUseDevelopmentMode(useDevMode, callback, asyncState);
        }
        
        private object[] OnEndUseDevelopmentMode(System.IAsyncResult result) {
            this.EndUseDevelopmentMode(result);
            return null;
        }
        
        private void OnUseDevelopmentModeCompleted(object state) {
            if ((this.UseDevelopmentModeCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.UseDevelopmentModeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UseDevelopmentModeAsync(bool useDevMode) {
            this.UseDevelopmentModeAsync(useDevMode, null);
        }
        
        public void UseDevelopmentModeAsync(bool useDevMode, object userState) {
            if ((this.onBeginUseDevelopmentModeDelegate == null)) {
                this.onBeginUseDevelopmentModeDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginUseDevelopmentMode);
            }
            if ((this.onEndUseDevelopmentModeDelegate == null)) {
                this.onEndUseDevelopmentModeDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndUseDevelopmentMode);
            }
            if ((this.onUseDevelopmentModeCompletedDelegate == null)) {
                this.onUseDevelopmentModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUseDevelopmentModeCompleted);
            }
            base.InvokeAsync(this.onBeginUseDevelopmentModeDelegate, new object[] {
                        useDevMode}, this.onEndUseDevelopmentModeDelegate, this.onUseDevelopmentModeCompletedDelegate, userState);
        }
        
        public void DoScheduledTask(string scheduleId) {
            base.Channel.DoScheduledTask(scheduleId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDoScheduledTask(string scheduleId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDoScheduledTask(scheduleId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDoScheduledTask(System.IAsyncResult result) {
            base.Channel.EndDoScheduledTask(result);
        }
        
        private System.IAsyncResult OnBeginDoScheduledTask(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string scheduleId = ((string)(inValues[0]));
            return this.BeginDoScheduledTask(scheduleId, callback, asyncState);
        }
        
        private object[] OnEndDoScheduledTask(System.IAsyncResult result) {
            this.EndDoScheduledTask(result);
            return null;
        }
        
        private void OnDoScheduledTaskCompleted(object state) {
            if ((this.DoScheduledTaskCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.DoScheduledTaskCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DoScheduledTaskAsync(string scheduleId) {
            this.DoScheduledTaskAsync(scheduleId, null);
        }
        
        public void DoScheduledTaskAsync(string scheduleId, object userState) {
            if ((this.onBeginDoScheduledTaskDelegate == null)) {
                this.onBeginDoScheduledTaskDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginDoScheduledTask);
            }
            if ((this.onEndDoScheduledTaskDelegate == null)) {
                this.onEndDoScheduledTaskDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndDoScheduledTask);
            }
            if ((this.onDoScheduledTaskCompletedDelegate == null)) {
                this.onDoScheduledTaskCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDoScheduledTaskCompleted);
            }
            base.InvokeAsync(this.onBeginDoScheduledTaskDelegate, new object[] {
                        scheduleId}, this.onEndDoScheduledTaskDelegate, this.onDoScheduledTaskCompletedDelegate, userState);
        }
        
        public bool SetCloudAccountRegistryKeys(WcfCloudAccountRegistry wcfCloudAccountRegistry) {
            return base.Channel.SetCloudAccountRegistryKeys(wcfCloudAccountRegistry);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetCloudAccountRegistryKeys(WcfCloudAccountRegistry wcfCloudAccountRegistry, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetCloudAccountRegistryKeys(wcfCloudAccountRegistry, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetCloudAccountRegistryKeys(System.IAsyncResult result) {
            return base.Channel.EndSetCloudAccountRegistryKeys(result);
        }
        
        private System.IAsyncResult OnBeginSetCloudAccountRegistryKeys(object[] inValues, System.AsyncCallback callback, object asyncState) {
            WcfCloudAccountRegistry wcfCloudAccountRegistry = ((WcfCloudAccountRegistry)(inValues[0]));
            return this.BeginSetCloudAccountRegistryKeys(wcfCloudAccountRegistry, callback, asyncState);
        }
        
        private object[] OnEndSetCloudAccountRegistryKeys(System.IAsyncResult result) {
            bool retVal = this.EndSetCloudAccountRegistryKeys(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetCloudAccountRegistryKeysCompleted(object state) {
            if ((this.SetCloudAccountRegistryKeysCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetCloudAccountRegistryKeysCompleted(this, new SetCloudAccountRegistryKeysCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetCloudAccountRegistryKeysAsync(WcfCloudAccountRegistry wcfCloudAccountRegistry) {
            this.SetCloudAccountRegistryKeysAsync(wcfCloudAccountRegistry, null);
        }
        
        public void SetCloudAccountRegistryKeysAsync(WcfCloudAccountRegistry wcfCloudAccountRegistry, object userState) {
            if ((this.onBeginSetCloudAccountRegistryKeysDelegate == null)) {
                this.onBeginSetCloudAccountRegistryKeysDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginSetCloudAccountRegistryKeys);
            }
            if ((this.onEndSetCloudAccountRegistryKeysDelegate == null)) {
                this.onEndSetCloudAccountRegistryKeysDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndSetCloudAccountRegistryKeys);
            }
            if ((this.onSetCloudAccountRegistryKeysCompletedDelegate == null)) {
                this.onSetCloudAccountRegistryKeysCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetCloudAccountRegistryKeysCompleted);
            }
            base.InvokeAsync(this.onBeginSetCloudAccountRegistryKeysDelegate, new object[] {
                        wcfCloudAccountRegistry}, this.onEndSetCloudAccountRegistryKeysDelegate, this.onSetCloudAccountRegistryKeysCompletedDelegate, userState);
        }
        
        public WcfCloudAccountRegistry GetCloudAccountRegistryKeys(WcfCloudAccountRegistry wcfCloudAccountRegistry) {
            return base.Channel.GetCloudAccountRegistryKeys(wcfCloudAccountRegistry);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCloudAccountRegistryKeys(WcfCloudAccountRegistry wcfCloudAccountRegistry, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCloudAccountRegistryKeys(wcfCloudAccountRegistry, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public WcfCloudAccountRegistry EndGetCloudAccountRegistryKeys(System.IAsyncResult result) {
            return base.Channel.EndGetCloudAccountRegistryKeys(result);
        }
        
        private System.IAsyncResult OnBeginGetCloudAccountRegistryKeys(object[] inValues, System.AsyncCallback callback, object asyncState) {
            WcfCloudAccountRegistry wcfCloudAccountRegistry = ((WcfCloudAccountRegistry)(inValues[0]));
            return this.BeginGetCloudAccountRegistryKeys(wcfCloudAccountRegistry, callback, asyncState);
        }
        
        private object[] OnEndGetCloudAccountRegistryKeys(System.IAsyncResult result) {
            WcfCloudAccountRegistry retVal = this.EndGetCloudAccountRegistryKeys(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCloudAccountRegistryKeysCompleted(object state) {
            if ((this.GetCloudAccountRegistryKeysCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCloudAccountRegistryKeysCompleted(this, new GetCloudAccountRegistryKeysCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCloudAccountRegistryKeysAsync(WcfCloudAccountRegistry wcfCloudAccountRegistry) {
            this.GetCloudAccountRegistryKeysAsync(wcfCloudAccountRegistry, null);
        }
        
        public void GetCloudAccountRegistryKeysAsync(WcfCloudAccountRegistry wcfCloudAccountRegistry, object userState) {
            if ((this.onBeginGetCloudAccountRegistryKeysDelegate == null)) {
                this.onBeginGetCloudAccountRegistryKeysDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginGetCloudAccountRegistryKeys);
            }
            if ((this.onEndGetCloudAccountRegistryKeysDelegate == null)) {
                this.onEndGetCloudAccountRegistryKeysDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndGetCloudAccountRegistryKeys);
            }
            if ((this.onGetCloudAccountRegistryKeysCompletedDelegate == null)) {
                this.onGetCloudAccountRegistryKeysCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCloudAccountRegistryKeysCompleted);
            }
            base.InvokeAsync(this.onBeginGetCloudAccountRegistryKeysDelegate, new object[] {
                        wcfCloudAccountRegistry}, this.onEndGetCloudAccountRegistryKeysDelegate, this.onGetCloudAccountRegistryKeysCompletedDelegate, userState);
        }
        
        public void FlushAndCloseAllTraceListeners() {
            base.Channel.FlushAndCloseAllTraceListeners();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginFlushAndCloseAllTraceListeners(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginFlushAndCloseAllTraceListeners(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndFlushAndCloseAllTraceListeners(System.IAsyncResult result) {
            base.Channel.EndFlushAndCloseAllTraceListeners(result);
        }
        
        private System.IAsyncResult OnBeginFlushAndCloseAllTraceListeners(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginFlushAndCloseAllTraceListeners(callback, asyncState);
        }
        
        private object[] OnEndFlushAndCloseAllTraceListeners(System.IAsyncResult result) {
            this.EndFlushAndCloseAllTraceListeners(result);
            return null;
        }
        
        private void OnFlushAndCloseAllTraceListenersCompleted(object state) {
            if ((this.FlushAndCloseAllTraceListenersCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.FlushAndCloseAllTraceListenersCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void FlushAndCloseAllTraceListenersAsync() {
            this.FlushAndCloseAllTraceListenersAsync(null);
        }
        
        public void FlushAndCloseAllTraceListenersAsync(object userState) {
            if ((this.onBeginFlushAndCloseAllTraceListenersDelegate == null)) {
                this.onBeginFlushAndCloseAllTraceListenersDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginFlushAndCloseAllTraceListeners);
            }
            if ((this.onEndFlushAndCloseAllTraceListenersDelegate == null)) {
                this.onEndFlushAndCloseAllTraceListenersDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndFlushAndCloseAllTraceListeners);
            }
            if ((this.onFlushAndCloseAllTraceListenersCompletedDelegate == null)) {
                this.onFlushAndCloseAllTraceListenersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnFlushAndCloseAllTraceListenersCompleted);
            }
            base.InvokeAsync(this.onBeginFlushAndCloseAllTraceListenersDelegate, null, this.onEndFlushAndCloseAllTraceListenersDelegate, this.onFlushAndCloseAllTraceListenersCompletedDelegate, userState);
        }
        
        public bool GetWcfTraceListenerMessages(out MEFLogger.WcfCustomListener.WcfTraceListenerMessage[] wcfMessages) {
            return base.Channel.GetWcfTraceListenerMessages(out wcfMessages);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetWcfTraceListenerMessages(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWcfTraceListenerMessages(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndGetWcfTraceListenerMessages(out MEFLogger.WcfCustomListener.WcfTraceListenerMessage[] wcfMessages, System.IAsyncResult result) {
            return base.Channel.EndGetWcfTraceListenerMessages(out wcfMessages, result);
        }
        
        private System.IAsyncResult OnBeginGetWcfTraceListenerMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetWcfTraceListenerMessages(callback, asyncState);
        }
        
        private object[] OnEndGetWcfTraceListenerMessages(System.IAsyncResult result) {
            MEFLogger.WcfCustomListener.WcfTraceListenerMessage[] wcfMessages = this.GetDefaultValueForInitialization<MEFLogger.WcfCustomListener.WcfTraceListenerMessage[]>();
            bool retVal = this.EndGetWcfTraceListenerMessages(out wcfMessages, result);
            return new object[] {
                    wcfMessages,
                    retVal};
        }
        
        private void OnGetWcfTraceListenerMessagesCompleted(object state) {
            if ((this.GetWcfTraceListenerMessagesCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetWcfTraceListenerMessagesCompleted(this, new GetWcfTraceListenerMessagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWcfTraceListenerMessagesAsync() {
            this.GetWcfTraceListenerMessagesAsync(null);
        }
        
        public void GetWcfTraceListenerMessagesAsync(object userState) {
            if ((this.onBeginGetWcfTraceListenerMessagesDelegate == null)) {
                this.onBeginGetWcfTraceListenerMessagesDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginGetWcfTraceListenerMessages);
            }
            if ((this.onEndGetWcfTraceListenerMessagesDelegate == null)) {
                this.onEndGetWcfTraceListenerMessagesDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndGetWcfTraceListenerMessages);
            }
            if ((this.onGetWcfTraceListenerMessagesCompletedDelegate == null)) {
                this.onGetWcfTraceListenerMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWcfTraceListenerMessagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetWcfTraceListenerMessagesDelegate, null, this.onEndGetWcfTraceListenerMessagesDelegate, this.onGetWcfTraceListenerMessagesCompletedDelegate, userState);
        }
        
        public void ClearBackupLists() {
            base.Channel.ClearBackupLists();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginClearBackupLists(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginClearBackupLists(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndClearBackupLists(System.IAsyncResult result) {
            base.Channel.EndClearBackupLists(result);
        }
        
        private System.IAsyncResult OnBeginClearBackupLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginClearBackupLists(callback, asyncState);
        }
        
        private object[] OnEndClearBackupLists(System.IAsyncResult result) {
            this.EndClearBackupLists(result);
            return null;
        }
        
        private void OnClearBackupListsCompleted(object state) {
            if ((this.ClearBackupListsCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.ClearBackupListsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ClearBackupListsAsync() {
            this.ClearBackupListsAsync(null);
        }
        
        public void ClearBackupListsAsync(object userState) {
            if ((this.onBeginClearBackupListsDelegate == null)) {
                this.onBeginClearBackupListsDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginClearBackupLists);
            }
            if ((this.onEndClearBackupListsDelegate == null)) {
                this.onEndClearBackupListsDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndClearBackupLists);
            }
            if ((this.onClearBackupListsCompletedDelegate == null)) {
                this.onClearBackupListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnClearBackupListsCompleted);
            }
            base.InvokeAsync(this.onBeginClearBackupListsDelegate, null, this.onEndClearBackupListsDelegate, this.onClearBackupListsCompletedDelegate, userState);
        }
        
        public void TransferFileToCloud(string filePath) {
            base.Channel.TransferFileToCloud(filePath);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTransferFileToCloud(string filePath, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTransferFileToCloud(filePath, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndTransferFileToCloud(System.IAsyncResult result) {
            base.Channel.EndTransferFileToCloud(result);
        }
        
        private System.IAsyncResult OnBeginTransferFileToCloud(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string filePath = ((string)(inValues[0]));
            return this.BeginTransferFileToCloud(filePath, callback, asyncState);
        }
        
        private object[] OnEndTransferFileToCloud(System.IAsyncResult result) {
            this.EndTransferFileToCloud(result);
            return null;
        }
        
        private void OnTransferFileToCloudCompleted(object state) {
            if ((this.TransferFileToCloudCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.TransferFileToCloudCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TransferFileToCloudAsync(string filePath) {
            this.TransferFileToCloudAsync(filePath, null);
        }
        
        public void TransferFileToCloudAsync(string filePath, object userState) {
            if ((this.onBeginTransferFileToCloudDelegate == null)) {
                this.onBeginTransferFileToCloudDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginTransferFileToCloud);
            }
            if ((this.onEndTransferFileToCloudDelegate == null)) {
                this.onEndTransferFileToCloudDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndTransferFileToCloud);
            }
            if ((this.onTransferFileToCloudCompletedDelegate == null)) {
                this.onTransferFileToCloudCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTransferFileToCloudCompleted);
            }
            base.InvokeAsync(this.onBeginTransferFileToCloudDelegate, new object[] {
                        filePath}, this.onEndTransferFileToCloudDelegate, this.onTransferFileToCloudCompletedDelegate, userState);
        }
        
        public void TransferAllFilesToCloud(string directoryPath) {
            base.Channel.TransferAllFilesToCloud(directoryPath);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTransferAllFilesToCloud(string directoryPath, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTransferAllFilesToCloud(directoryPath, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndTransferAllFilesToCloud(System.IAsyncResult result) {
            base.Channel.EndTransferAllFilesToCloud(result);
        }
        
        private System.IAsyncResult OnBeginTransferAllFilesToCloud(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string directoryPath = ((string)(inValues[0]));
            return this.BeginTransferAllFilesToCloud(directoryPath, callback, asyncState);
        }
        
        private object[] OnEndTransferAllFilesToCloud(System.IAsyncResult result) {
            this.EndTransferAllFilesToCloud(result);
            return null;
        }
        
        private void OnTransferAllFilesToCloudCompleted(object state) {
            if ((this.TransferAllFilesToCloudCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.TransferAllFilesToCloudCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TransferAllFilesToCloudAsync(string directoryPath) {
            this.TransferAllFilesToCloudAsync(directoryPath, null);
        }
        
        public void TransferAllFilesToCloudAsync(string directoryPath, object userState) {
            if ((this.onBeginTransferAllFilesToCloudDelegate == null)) {
                this.onBeginTransferAllFilesToCloudDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginTransferAllFilesToCloud);
            }
            if ((this.onEndTransferAllFilesToCloudDelegate == null)) {
                this.onEndTransferAllFilesToCloudDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndTransferAllFilesToCloud);
            }
            if ((this.onTransferAllFilesToCloudCompletedDelegate == null)) {
                this.onTransferAllFilesToCloudCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTransferAllFilesToCloudCompleted);
            }
            base.InvokeAsync(this.onBeginTransferAllFilesToCloudDelegate, new object[] {
                        directoryPath}, this.onEndTransferAllFilesToCloudDelegate, this.onTransferAllFilesToCloudCompletedDelegate, userState);
        }
        
        public void StartBackupForDrives(string[] driveNames) {
            base.Channel.StartBackupForDrives(driveNames);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStartBackupForDrives(string[] driveNames, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartBackupForDrives(driveNames, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndStartBackupForDrives(System.IAsyncResult result) {
            base.Channel.EndStartBackupForDrives(result);
        }
        
        private System.IAsyncResult OnBeginStartBackupForDrives(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] driveNames = ((string[])(inValues[0]));
            return this.BeginStartBackupForDrives(driveNames, callback, asyncState);
        }
        
        private object[] OnEndStartBackupForDrives(System.IAsyncResult result) {
            this.EndStartBackupForDrives(result);
            return null;
        }
        
        private void OnStartBackupForDrivesCompleted(object state) {
            if ((this.StartBackupForDrivesCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.StartBackupForDrivesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StartBackupForDrivesAsync(string[] driveNames) {
            this.StartBackupForDrivesAsync(driveNames, null);
        }
        
        public void StartBackupForDrivesAsync(string[] driveNames, object userState) {
            if ((this.onBeginStartBackupForDrivesDelegate == null)) {
                this.onBeginStartBackupForDrivesDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginStartBackupForDrives);
            }
            if ((this.onEndStartBackupForDrivesDelegate == null)) {
                this.onEndStartBackupForDrivesDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndStartBackupForDrives);
            }
            if ((this.onStartBackupForDrivesCompletedDelegate == null)) {
                this.onStartBackupForDrivesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartBackupForDrivesCompleted);
            }
            base.InvokeAsync(this.onBeginStartBackupForDrivesDelegate, new object[] {
                        driveNames}, this.onEndStartBackupForDrivesDelegate, this.onStartBackupForDrivesCompletedDelegate, userState);
        }
        
        public void StartSetFilesToBackup(string driveName) {
            base.Channel.StartSetFilesToBackup(driveName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStartSetFilesToBackup(string driveName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartSetFilesToBackup(driveName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndStartSetFilesToBackup(System.IAsyncResult result) {
            base.Channel.EndStartSetFilesToBackup(result);
        }
        
        private System.IAsyncResult OnBeginStartSetFilesToBackup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string driveName = ((string)(inValues[0]));
            return this.BeginStartSetFilesToBackup(driveName, callback, asyncState);
        }
        
        private object[] OnEndStartSetFilesToBackup(System.IAsyncResult result) {
            this.EndStartSetFilesToBackup(result);
            return null;
        }
        
        private void OnStartSetFilesToBackupCompleted(object state) {
            if ((this.StartSetFilesToBackupCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.StartSetFilesToBackupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StartSetFilesToBackupAsync(string driveName) {
            this.StartSetFilesToBackupAsync(driveName, null);
        }
        
        public void StartSetFilesToBackupAsync(string driveName, object userState) {
            if ((this.onBeginStartSetFilesToBackupDelegate == null)) {
                this.onBeginStartSetFilesToBackupDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginStartSetFilesToBackup);
            }
            if ((this.onEndStartSetFilesToBackupDelegate == null)) {
                this.onEndStartSetFilesToBackupDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndStartSetFilesToBackup);
            }
            if ((this.onStartSetFilesToBackupCompletedDelegate == null)) {
                this.onStartSetFilesToBackupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartSetFilesToBackupCompleted);
            }
            base.InvokeAsync(this.onBeginStartSetFilesToBackupDelegate, new object[] {
                        driveName}, this.onEndStartSetFilesToBackupDelegate, this.onStartSetFilesToBackupCompletedDelegate, userState);
        }
        
        public void SetFilesToBackupByBatch(string driveName, string locationPath, FileBackupItem[] filesToBackup) {
            base.Channel.SetFilesToBackupByBatch(driveName, locationPath, filesToBackup);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetFilesToBackupByBatch(string driveName, string locationPath, FileBackupItem[] filesToBackup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetFilesToBackupByBatch(driveName, locationPath, filesToBackup, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetFilesToBackupByBatch(System.IAsyncResult result) {
            base.Channel.EndSetFilesToBackupByBatch(result);
        }
        
        private System.IAsyncResult OnBeginSetFilesToBackupByBatch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string driveName = ((string)(inValues[0]));
            string locationPath = ((string)(inValues[1]));
            FileBackupItem[] filesToBackup = ((FileBackupItem[])(inValues[2]));
            return this.BeginSetFilesToBackupByBatch(driveName, locationPath, filesToBackup, callback, asyncState);
        }
        
        private object[] OnEndSetFilesToBackupByBatch(System.IAsyncResult result) {
            this.EndSetFilesToBackupByBatch(result);
            return null;
        }
        
        private void OnSetFilesToBackupByBatchCompleted(object state) {
            if ((this.SetFilesToBackupByBatchCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetFilesToBackupByBatchCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetFilesToBackupByBatchAsync(string driveName, string locationPath, FileBackupItem[] filesToBackup) {
            this.SetFilesToBackupByBatchAsync(driveName, locationPath, filesToBackup, null);
        }
        
        public void SetFilesToBackupByBatchAsync(string driveName, string locationPath, FileBackupItem[] filesToBackup, object userState) {
            if ((this.onBeginSetFilesToBackupByBatchDelegate == null)) {
                this.onBeginSetFilesToBackupByBatchDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginSetFilesToBackupByBatch);
            }
            if ((this.onEndSetFilesToBackupByBatchDelegate == null)) {
                this.onEndSetFilesToBackupByBatchDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndSetFilesToBackupByBatch);
            }
            if ((this.onSetFilesToBackupByBatchCompletedDelegate == null)) {
                this.onSetFilesToBackupByBatchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetFilesToBackupByBatchCompleted);
            }
            base.InvokeAsync(this.onBeginSetFilesToBackupByBatchDelegate, new object[] {
                        driveName,
                        locationPath,
                        filesToBackup}, this.onEndSetFilesToBackupByBatchDelegate, this.onSetFilesToBackupByBatchCompletedDelegate, userState);
        }
        
        public void SetDirectoriesToBackupByBatch(string driveName, string locationPath, DirectoryBackupItem[] directoriesToBackup) {
            base.Channel.SetDirectoriesToBackupByBatch(driveName, locationPath, directoriesToBackup);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetDirectoriesToBackupByBatch(string driveName, string locationPath, DirectoryBackupItem[] directoriesToBackup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetDirectoriesToBackupByBatch(driveName, locationPath, directoriesToBackup, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetDirectoriesToBackupByBatch(System.IAsyncResult result) {
            base.Channel.EndSetDirectoriesToBackupByBatch(result);
        }
        
        private System.IAsyncResult OnBeginSetDirectoriesToBackupByBatch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string driveName = ((string)(inValues[0]));
            string locationPath = ((string)(inValues[1]));
            DirectoryBackupItem[] directoriesToBackup = ((DirectoryBackupItem[])(inValues[2]));
            return this.BeginSetDirectoriesToBackupByBatch(driveName, locationPath, directoriesToBackup, callback, asyncState);
        }
        
        private object[] OnEndSetDirectoriesToBackupByBatch(System.IAsyncResult result) {
            this.EndSetDirectoriesToBackupByBatch(result);
            return null;
        }
        
        private void OnSetDirectoriesToBackupByBatchCompleted(object state) {
            if ((this.SetDirectoriesToBackupByBatchCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetDirectoriesToBackupByBatchCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetDirectoriesToBackupByBatchAsync(string driveName, string locationPath, DirectoryBackupItem[] directoriesToBackup) {
            this.SetDirectoriesToBackupByBatchAsync(driveName, locationPath, directoriesToBackup, null);
        }
        
        public void SetDirectoriesToBackupByBatchAsync(string driveName, string locationPath, DirectoryBackupItem[] directoriesToBackup, object userState) {
            if ((this.onBeginSetDirectoriesToBackupByBatchDelegate == null)) {
                this.onBeginSetDirectoriesToBackupByBatchDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginSetDirectoriesToBackupByBatch);
            }
            if ((this.onEndSetDirectoriesToBackupByBatchDelegate == null)) {
                this.onEndSetDirectoriesToBackupByBatchDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndSetDirectoriesToBackupByBatch);
            }
            if ((this.onSetDirectoriesToBackupByBatchCompletedDelegate == null)) {
                this.onSetDirectoriesToBackupByBatchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetDirectoriesToBackupByBatchCompleted);
            }
            base.InvokeAsync(this.onBeginSetDirectoriesToBackupByBatchDelegate, new object[] {
                        driveName,
                        locationPath,
                        directoriesToBackup}, this.onEndSetDirectoriesToBackupByBatchDelegate, this.onSetDirectoriesToBackupByBatchCompletedDelegate, userState);
        }
        
        public void EndSetFilesToBackup(string driveName, string locationPath) {
            base.Channel.EndSetFilesToBackup(driveName, locationPath);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEndSetFilesToBackup(string driveName, string locationPath, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEndSetFilesToBackup(driveName, locationPath, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEndSetFilesToBackup(System.IAsyncResult result) {
            base.Channel.EndEndSetFilesToBackup(result);
        }
        
        private System.IAsyncResult OnBeginEndSetFilesToBackup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string driveName = ((string)(inValues[0]));
            string locationPath = ((string)(inValues[1]));
            return this.BeginEndSetFilesToBackup(driveName, locationPath, callback, asyncState);
        }
        
        private object[] OnEndEndSetFilesToBackup(System.IAsyncResult result) {
            this.EndEndSetFilesToBackup(result);
            return null;
        }
        
        private void OnEndSetFilesToBackupCompleted(object state) {
            if ((this.EndSetFilesToBackupCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.EndSetFilesToBackupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EndSetFilesToBackupAsync(string driveName, string locationPath) {
            this.EndSetFilesToBackupAsync(driveName, locationPath, null);
        }
        
        public void EndSetFilesToBackupAsync(string driveName, string locationPath, object userState) {
            if ((this.onBeginEndSetFilesToBackupDelegate == null)) {
                this.onBeginEndSetFilesToBackupDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginEndSetFilesToBackup);
            }
            if ((this.onEndEndSetFilesToBackupDelegate == null)) {
                this.onEndEndSetFilesToBackupDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndEndSetFilesToBackup);
            }
            if ((this.onEndSetFilesToBackupCompletedDelegate == null)) {
                this.onEndSetFilesToBackupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEndSetFilesToBackupCompleted);
            }
            base.InvokeAsync(this.onBeginEndSetFilesToBackupDelegate, new object[] {
                        driveName,
                        locationPath}, this.onEndEndSetFilesToBackupDelegate, this.onEndSetFilesToBackupCompletedDelegate, userState);
        }
        
        public bool StartGetFilesForBackup(out int totalCount, string driveName) {
            return base.Channel.StartGetFilesForBackup(out totalCount, driveName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStartGetFilesForBackup(string driveName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartGetFilesForBackup(driveName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndStartGetFilesForBackup(out int totalCount, System.IAsyncResult result) {
            return base.Channel.EndStartGetFilesForBackup(out totalCount, result);
        }
        
        private System.IAsyncResult OnBeginStartGetFilesForBackup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string driveName = ((string)(inValues[0]));
            return this.BeginStartGetFilesForBackup(driveName, callback, asyncState);
        }
        
        private object[] OnEndStartGetFilesForBackup(System.IAsyncResult result) {
            int totalCount = this.GetDefaultValueForInitialization<int>();
            bool retVal = this.EndStartGetFilesForBackup(out totalCount, result);
            return new object[] {
                    totalCount,
                    retVal};
        }
        
        private void OnStartGetFilesForBackupCompleted(object state) {
            if ((this.StartGetFilesForBackupCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.StartGetFilesForBackupCompleted(this, new StartGetFilesForBackupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StartGetFilesForBackupAsync(string driveName) {
            this.StartGetFilesForBackupAsync(driveName, null);
        }
        
        public void StartGetFilesForBackupAsync(string driveName, object userState) {
            if ((this.onBeginStartGetFilesForBackupDelegate == null)) {
                this.onBeginStartGetFilesForBackupDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginStartGetFilesForBackup);
            }
            if ((this.onEndStartGetFilesForBackupDelegate == null)) {
                this.onEndStartGetFilesForBackupDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndStartGetFilesForBackup);
            }
            if ((this.onStartGetFilesForBackupCompletedDelegate == null)) {
                this.onStartGetFilesForBackupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartGetFilesForBackupCompleted);
            }
            base.InvokeAsync(this.onBeginStartGetFilesForBackupDelegate, new object[] {
                        driveName}, this.onEndStartGetFilesForBackupDelegate, this.onStartGetFilesForBackupCompletedDelegate, userState);
        }
        
        public FileBackupItem[] GetFilesforBackupByBatch(int quantity) {
            return base.Channel.GetFilesforBackupByBatch(quantity);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFilesforBackupByBatch(int quantity, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFilesforBackupByBatch(quantity, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public FileBackupItem[] EndGetFilesforBackupByBatch(System.IAsyncResult result) {
            return base.Channel.EndGetFilesforBackupByBatch(result);
        }
        
        private System.IAsyncResult OnBeginGetFilesforBackupByBatch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int quantity = ((int)(inValues[0]));
            return this.BeginGetFilesforBackupByBatch(quantity, callback, asyncState);
        }
        
        private object[] OnEndGetFilesforBackupByBatch(System.IAsyncResult result) {
            FileBackupItem[] retVal = this.EndGetFilesforBackupByBatch(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetFilesforBackupByBatchCompleted(object state) {
            if ((this.GetFilesforBackupByBatchCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFilesforBackupByBatchCompleted(this, new GetFilesforBackupByBatchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetFilesforBackupByBatchAsync(int quantity) {
            this.GetFilesforBackupByBatchAsync(quantity, null);
        }
        
        public void GetFilesforBackupByBatchAsync(int quantity, object userState) {
            if ((this.onBeginGetFilesforBackupByBatchDelegate == null)) {
                this.onBeginGetFilesforBackupByBatchDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginGetFilesforBackupByBatch);
            }
            if ((this.onEndGetFilesforBackupByBatchDelegate == null)) {
                this.onEndGetFilesforBackupByBatchDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndGetFilesforBackupByBatch);
            }
            if ((this.onGetFilesforBackupByBatchCompletedDelegate == null)) {
                this.onGetFilesforBackupByBatchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFilesforBackupByBatchCompleted);
            }
            base.InvokeAsync(this.onBeginGetFilesforBackupByBatchDelegate, new object[] {
                        quantity}, this.onEndGetFilesforBackupByBatchDelegate, this.onGetFilesforBackupByBatchCompletedDelegate, userState);
        }
        
        public void EndGetFilesForBackup() {
            base.Channel.EndGetFilesForBackup();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEndGetFilesForBackup(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEndGetFilesForBackup(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEndGetFilesForBackup(System.IAsyncResult result) {
            base.Channel.EndEndGetFilesForBackup(result);
        }
        
        private System.IAsyncResult OnBeginEndGetFilesForBackup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginEndGetFilesForBackup(callback, asyncState);
        }
        
        private object[] OnEndEndGetFilesForBackup(System.IAsyncResult result) {
            this.EndEndGetFilesForBackup(result);
            return null;
        }
        
        private void OnEndGetFilesForBackupCompleted(object state) {
            if ((this.EndGetFilesForBackupCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.EndGetFilesForBackupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EndGetFilesForBackupAsync() {
            this.EndGetFilesForBackupAsync(null);
        }
        
        public void EndGetFilesForBackupAsync(object userState) {
            if ((this.onBeginEndGetFilesForBackupDelegate == null)) {
                this.onBeginEndGetFilesForBackupDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginEndGetFilesForBackup);
            }
            if ((this.onEndEndGetFilesForBackupDelegate == null)) {
                this.onEndEndGetFilesForBackupDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndEndGetFilesForBackup);
            }
            if ((this.onEndGetFilesForBackupCompletedDelegate == null)) {
                this.onEndGetFilesForBackupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEndGetFilesForBackupCompleted);
            }
            base.InvokeAsync(this.onBeginEndGetFilesForBackupDelegate, null, this.onEndEndGetFilesForBackupDelegate, this.onEndGetFilesForBackupCompletedDelegate, userState);
        }
        
        public bool StartGetDirectoriesforBackup(out int totalCount, string driveName) {
            return base.Channel.StartGetDirectoriesforBackup(out totalCount, driveName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStartGetDirectoriesforBackup(string driveName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartGetDirectoriesforBackup(driveName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndStartGetDirectoriesforBackup(out int totalCount, System.IAsyncResult result) {
            return base.Channel.EndStartGetDirectoriesforBackup(out totalCount, result);
        }
        
        private System.IAsyncResult OnBeginStartGetDirectoriesforBackup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string driveName = ((string)(inValues[0]));
            return this.BeginStartGetDirectoriesforBackup(driveName, callback, asyncState);
        }
        
        private object[] OnEndStartGetDirectoriesforBackup(System.IAsyncResult result) {
            int totalCount = this.GetDefaultValueForInitialization<int>();
            bool retVal = this.EndStartGetDirectoriesforBackup(out totalCount, result);
            return new object[] {
                    totalCount,
                    retVal};
        }
        
        private void OnStartGetDirectoriesforBackupCompleted(object state) {
            if ((this.StartGetDirectoriesforBackupCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.StartGetDirectoriesforBackupCompleted(this, new StartGetDirectoriesforBackupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StartGetDirectoriesforBackupAsync(string driveName) {
            this.StartGetDirectoriesforBackupAsync(driveName, null);
        }
        
        public void StartGetDirectoriesforBackupAsync(string driveName, object userState) {
            if ((this.onBeginStartGetDirectoriesforBackupDelegate == null)) {
                this.onBeginStartGetDirectoriesforBackupDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginStartGetDirectoriesforBackup);
            }
            if ((this.onEndStartGetDirectoriesforBackupDelegate == null)) {
                this.onEndStartGetDirectoriesforBackupDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndStartGetDirectoriesforBackup);
            }
            if ((this.onStartGetDirectoriesforBackupCompletedDelegate == null)) {
                this.onStartGetDirectoriesforBackupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartGetDirectoriesforBackupCompleted);
            }
            base.InvokeAsync(this.onBeginStartGetDirectoriesforBackupDelegate, new object[] {
                        driveName}, this.onEndStartGetDirectoriesforBackupDelegate, this.onStartGetDirectoriesforBackupCompletedDelegate, userState);
        }
        
        public DirectoryBackupItem[] GetDirectoriesforBackupByBatch(int quantity) {
            return base.Channel.GetDirectoriesforBackupByBatch(quantity);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDirectoriesforBackupByBatch(int quantity, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDirectoriesforBackupByBatch(quantity, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DirectoryBackupItem[] EndGetDirectoriesforBackupByBatch(System.IAsyncResult result) {
            return base.Channel.EndGetDirectoriesforBackupByBatch(result);
        }
        
        private System.IAsyncResult OnBeginGetDirectoriesforBackupByBatch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int quantity = ((int)(inValues[0]));
            return this.BeginGetDirectoriesforBackupByBatch(quantity, callback, asyncState);
        }
        
        private object[] OnEndGetDirectoriesforBackupByBatch(System.IAsyncResult result) {
            DirectoryBackupItem[] retVal = this.EndGetDirectoriesforBackupByBatch(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDirectoriesforBackupByBatchCompleted(object state) {
            if ((this.GetDirectoriesforBackupByBatchCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDirectoriesforBackupByBatchCompleted(this, new GetDirectoriesforBackupByBatchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDirectoriesforBackupByBatchAsync(int quantity) {
            this.GetDirectoriesforBackupByBatchAsync(quantity, null);
        }
        
        public void GetDirectoriesforBackupByBatchAsync(int quantity, object userState) {
            if ((this.onBeginGetDirectoriesforBackupByBatchDelegate == null)) {
                this.onBeginGetDirectoriesforBackupByBatchDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginGetDirectoriesforBackupByBatch);
            }
            if ((this.onEndGetDirectoriesforBackupByBatchDelegate == null)) {
                this.onEndGetDirectoriesforBackupByBatchDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndGetDirectoriesforBackupByBatch);
            }
            if ((this.onGetDirectoriesforBackupByBatchCompletedDelegate == null)) {
                this.onGetDirectoriesforBackupByBatchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDirectoriesforBackupByBatchCompleted);
            }
            base.InvokeAsync(this.onBeginGetDirectoriesforBackupByBatchDelegate, new object[] {
                        quantity}, this.onEndGetDirectoriesforBackupByBatchDelegate, this.onGetDirectoriesforBackupByBatchCompletedDelegate, userState);
        }
        
        public void EndGetDirectoriesForBackup() {
            base.Channel.EndGetDirectoriesForBackup();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEndGetDirectoriesForBackup(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEndGetDirectoriesForBackup(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEndGetDirectoriesForBackup(System.IAsyncResult result) {
            base.Channel.EndEndGetDirectoriesForBackup(result);
        }
        
        private System.IAsyncResult OnBeginEndGetDirectoriesForBackup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginEndGetDirectoriesForBackup(callback, asyncState);
        }
        
        private object[] OnEndEndGetDirectoriesForBackup(System.IAsyncResult result) {
            this.EndEndGetDirectoriesForBackup(result);
            return null;
        }
        
        private void OnEndGetDirectoriesForBackupCompleted(object state) {
            if ((this.EndGetDirectoriesForBackupCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.EndGetDirectoriesForBackupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EndGetDirectoriesForBackupAsync() {
            this.EndGetDirectoriesForBackupAsync(null);
        }
        
        public void EndGetDirectoriesForBackupAsync(object userState) {
            if ((this.onBeginEndGetDirectoriesForBackupDelegate == null)) {
                this.onBeginEndGetDirectoriesForBackupDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginEndGetDirectoriesForBackup);
            }
            if ((this.onEndEndGetDirectoriesForBackupDelegate == null)) {
                this.onEndEndGetDirectoriesForBackupDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndEndGetDirectoriesForBackup);
            }
            if ((this.onEndGetDirectoriesForBackupCompletedDelegate == null)) {
                this.onEndGetDirectoriesForBackupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEndGetDirectoriesForBackupCompleted);
            }
            base.InvokeAsync(this.onBeginEndGetDirectoriesForBackupDelegate, null, this.onEndEndGetDirectoriesForBackupDelegate, this.onEndGetDirectoriesForBackupCompletedDelegate, userState);
        }
        
        public CloudRetrieveDirectories CloudRetrieveRootDirectories() {
            return base.Channel.CloudRetrieveRootDirectories();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCloudRetrieveRootDirectories(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCloudRetrieveRootDirectories(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CloudRetrieveDirectories EndCloudRetrieveRootDirectories(System.IAsyncResult result) {
            return base.Channel.EndCloudRetrieveRootDirectories(result);
        }
        
        private System.IAsyncResult OnBeginCloudRetrieveRootDirectories(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginCloudRetrieveRootDirectories(callback, asyncState);
        }
        
        private object[] OnEndCloudRetrieveRootDirectories(System.IAsyncResult result) {
            CloudRetrieveDirectories retVal = this.EndCloudRetrieveRootDirectories(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCloudRetrieveRootDirectoriesCompleted(object state) {
            if ((this.CloudRetrieveRootDirectoriesCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloudRetrieveRootDirectoriesCompleted(this, new CloudRetrieveRootDirectoriesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloudRetrieveRootDirectoriesAsync() {
            this.CloudRetrieveRootDirectoriesAsync(null);
        }
        
        public void CloudRetrieveRootDirectoriesAsync(object userState) {
            if ((this.onBeginCloudRetrieveRootDirectoriesDelegate == null)) {
                this.onBeginCloudRetrieveRootDirectoriesDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginCloudRetrieveRootDirectories);
            }
            if ((this.onEndCloudRetrieveRootDirectoriesDelegate == null)) {
                this.onEndCloudRetrieveRootDirectoriesDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndCloudRetrieveRootDirectories);
            }
            if ((this.onCloudRetrieveRootDirectoriesCompletedDelegate == null)) {
                this.onCloudRetrieveRootDirectoriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloudRetrieveRootDirectoriesCompleted);
            }
            base.InvokeAsync(this.onBeginCloudRetrieveRootDirectoriesDelegate, null, this.onEndCloudRetrieveRootDirectoriesDelegate, this.onCloudRetrieveRootDirectoriesCompletedDelegate, userState);
        }
        
        public CloudRetrieveDirectories CloudRetrieveDirectories(string parentDirectory, string delimiter) {
            return base.Channel.CloudRetrieveDirectories(parentDirectory, delimiter);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCloudRetrieveDirectories(string parentDirectory, string delimiter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCloudRetrieveDirectories(parentDirectory, delimiter, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CloudRetrieveDirectories EndCloudRetrieveDirectories(System.IAsyncResult result) {
            return base.Channel.EndCloudRetrieveDirectories(result);
        }
        
        private System.IAsyncResult OnBeginCloudRetrieveDirectories(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string parentDirectory = ((string)(inValues[0]));
            string delimiter = ((string)(inValues[1]));
            return this.BeginCloudRetrieveDirectories(parentDirectory, delimiter, callback, asyncState);
        }
        
        private object[] OnEndCloudRetrieveDirectories(System.IAsyncResult result) {
            CloudRetrieveDirectories retVal = this.EndCloudRetrieveDirectories(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCloudRetrieveDirectoriesCompleted(object state) {
            if ((this.CloudRetrieveDirectoriesCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloudRetrieveDirectoriesCompleted(this, new CloudRetrieveDirectoriesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloudRetrieveDirectoriesAsync(string parentDirectory, string delimiter) {
            this.CloudRetrieveDirectoriesAsync(parentDirectory, delimiter, null);
        }
        
        public void CloudRetrieveDirectoriesAsync(string parentDirectory, string delimiter, object userState) {
            if ((this.onBeginCloudRetrieveDirectoriesDelegate == null)) {
                this.onBeginCloudRetrieveDirectoriesDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginCloudRetrieveDirectories);
            }
            if ((this.onEndCloudRetrieveDirectoriesDelegate == null)) {
                this.onEndCloudRetrieveDirectoriesDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndCloudRetrieveDirectories);
            }
            if ((this.onCloudRetrieveDirectoriesCompletedDelegate == null)) {
                this.onCloudRetrieveDirectoriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloudRetrieveDirectoriesCompleted);
            }
            base.InvokeAsync(this.onBeginCloudRetrieveDirectoriesDelegate, new object[] {
                        parentDirectory,
                        delimiter}, this.onEndCloudRetrieveDirectoriesDelegate, this.onCloudRetrieveDirectoriesCompletedDelegate, userState);
        }
        
        public CloudRetrieveFiles CloudRetrieveFiles(string parentDirectory, string delimiter) {
            return base.Channel.CloudRetrieveFiles(parentDirectory, delimiter);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCloudRetrieveFiles(string parentDirectory, string delimiter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCloudRetrieveFiles(parentDirectory, delimiter, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CloudRetrieveFiles EndCloudRetrieveFiles(System.IAsyncResult result) {
            return base.Channel.EndCloudRetrieveFiles(result);
        }
        
        private System.IAsyncResult OnBeginCloudRetrieveFiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string parentDirectory = ((string)(inValues[0]));
            string delimiter = ((string)(inValues[1]));
            return this.BeginCloudRetrieveFiles(parentDirectory, delimiter, callback, asyncState);
        }
        
        private object[] OnEndCloudRetrieveFiles(System.IAsyncResult result) {
            CloudRetrieveFiles retVal = this.EndCloudRetrieveFiles(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCloudRetrieveFilesCompleted(object state) {
            if ((this.CloudRetrieveFilesCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloudRetrieveFilesCompleted(this, new CloudRetrieveFilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloudRetrieveFilesAsync(string parentDirectory, string delimiter) {
            this.CloudRetrieveFilesAsync(parentDirectory, delimiter, null);
        }
        
        public void CloudRetrieveFilesAsync(string parentDirectory, string delimiter, object userState) {
            if ((this.onBeginCloudRetrieveFilesDelegate == null)) {
                this.onBeginCloudRetrieveFilesDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginCloudRetrieveFiles);
            }
            if ((this.onEndCloudRetrieveFilesDelegate == null)) {
                this.onEndCloudRetrieveFilesDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndCloudRetrieveFiles);
            }
            if ((this.onCloudRetrieveFilesCompletedDelegate == null)) {
                this.onCloudRetrieveFilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloudRetrieveFilesCompleted);
            }
            base.InvokeAsync(this.onBeginCloudRetrieveFilesDelegate, new object[] {
                        parentDirectory,
                        delimiter}, this.onEndCloudRetrieveFilesDelegate, this.onCloudRetrieveFilesCompletedDelegate, userState);
        }
        
        public void AddDeleteFilesBatched(GetFileCloudItem[] fileCloudItems, bool clearPriorData) {
            base.Channel.AddDeleteFilesBatched(fileCloudItems, clearPriorData);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddDeleteFilesBatched(GetFileCloudItem[] fileCloudItems, bool clearPriorData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddDeleteFilesBatched(fileCloudItems, clearPriorData, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddDeleteFilesBatched(System.IAsyncResult result) {
            base.Channel.EndAddDeleteFilesBatched(result);
        }
        
        private System.IAsyncResult OnBeginAddDeleteFilesBatched(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetFileCloudItem[] fileCloudItems = ((GetFileCloudItem[])(inValues[0]));
            bool clearPriorData = ((bool)(inValues[1]));
            return this.BeginAddDeleteFilesBatched(fileCloudItems, clearPriorData, callback, asyncState);
        }
        
        private object[] OnEndAddDeleteFilesBatched(System.IAsyncResult result) {
            this.EndAddDeleteFilesBatched(result);
            return null;
        }
        
        private void OnAddDeleteFilesBatchedCompleted(object state) {
            if ((this.AddDeleteFilesBatchedCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddDeleteFilesBatchedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddDeleteFilesBatchedAsync(GetFileCloudItem[] fileCloudItems, bool clearPriorData) {
            this.AddDeleteFilesBatchedAsync(fileCloudItems, clearPriorData, null);
        }
        
        public void AddDeleteFilesBatchedAsync(GetFileCloudItem[] fileCloudItems, bool clearPriorData, object userState) {
            if ((this.onBeginAddDeleteFilesBatchedDelegate == null)) {
                this.onBeginAddDeleteFilesBatchedDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginAddDeleteFilesBatched);
            }
            if ((this.onEndAddDeleteFilesBatchedDelegate == null)) {
                this.onEndAddDeleteFilesBatchedDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndAddDeleteFilesBatched);
            }
            if ((this.onAddDeleteFilesBatchedCompletedDelegate == null)) {
                this.onAddDeleteFilesBatchedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddDeleteFilesBatchedCompleted);
            }
            base.InvokeAsync(this.onBeginAddDeleteFilesBatchedDelegate, new object[] {
                        fileCloudItems,
                        clearPriorData}, this.onEndAddDeleteFilesBatchedDelegate, this.onAddDeleteFilesBatchedCompletedDelegate, userState);
        }
        
        public DeleteFileCloudItem[] DeleteFilesFromCloud() {
            return base.Channel.DeleteFilesFromCloud();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteFilesFromCloud(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteFilesFromCloud(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DeleteFileCloudItem[] EndDeleteFilesFromCloud(System.IAsyncResult result) {
            return base.Channel.EndDeleteFilesFromCloud(result);
        }
        
        private System.IAsyncResult OnBeginDeleteFilesFromCloud(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginDeleteFilesFromCloud(callback, asyncState);
        }
        
        private object[] OnEndDeleteFilesFromCloud(System.IAsyncResult result) {
            DeleteFileCloudItem[] retVal = this.EndDeleteFilesFromCloud(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDeleteFilesFromCloudCompleted(object state) {
            if ((this.DeleteFilesFromCloudCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteFilesFromCloudCompleted(this, new DeleteFilesFromCloudCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteFilesFromCloudAsync() {
            this.DeleteFilesFromCloudAsync(null);
        }
        
        public void DeleteFilesFromCloudAsync(object userState) {
            if ((this.onBeginDeleteFilesFromCloudDelegate == null)) {
                this.onBeginDeleteFilesFromCloudDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginDeleteFilesFromCloud);
            }
            if ((this.onEndDeleteFilesFromCloudDelegate == null)) {
                this.onEndDeleteFilesFromCloudDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndDeleteFilesFromCloud);
            }
            if ((this.onDeleteFilesFromCloudCompletedDelegate == null)) {
                this.onDeleteFilesFromCloudCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteFilesFromCloudCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteFilesFromCloudDelegate, null, this.onEndDeleteFilesFromCloudDelegate, this.onDeleteFilesFromCloudCompletedDelegate, userState);
        }
        
        public void AddRestoreFilesBatched(GetFileCloudItem[] fileCloudItems, bool clearPriorData) {
            base.Channel.AddRestoreFilesBatched(fileCloudItems, clearPriorData);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddRestoreFilesBatched(GetFileCloudItem[] fileCloudItems, bool clearPriorData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddRestoreFilesBatched(fileCloudItems, clearPriorData, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddRestoreFilesBatched(System.IAsyncResult result) {
            base.Channel.EndAddRestoreFilesBatched(result);
        }
        
        private System.IAsyncResult OnBeginAddRestoreFilesBatched(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetFileCloudItem[] fileCloudItems = ((GetFileCloudItem[])(inValues[0]));
            bool clearPriorData = ((bool)(inValues[1]));
            return this.BeginAddRestoreFilesBatched(fileCloudItems, clearPriorData, callback, asyncState);
        }
        
        private object[] OnEndAddRestoreFilesBatched(System.IAsyncResult result) {
            this.EndAddRestoreFilesBatched(result);
            return null;
        }
        
        private void OnAddRestoreFilesBatchedCompleted(object state) {
            if ((this.AddRestoreFilesBatchedCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddRestoreFilesBatchedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddRestoreFilesBatchedAsync(GetFileCloudItem[] fileCloudItems, bool clearPriorData) {
            this.AddRestoreFilesBatchedAsync(fileCloudItems, clearPriorData, null);
        }
        
        public void AddRestoreFilesBatchedAsync(GetFileCloudItem[] fileCloudItems, bool clearPriorData, object userState) {
            if ((this.onBeginAddRestoreFilesBatchedDelegate == null)) {
                this.onBeginAddRestoreFilesBatchedDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginAddRestoreFilesBatched);
            }
            if ((this.onEndAddRestoreFilesBatchedDelegate == null)) {
                this.onEndAddRestoreFilesBatchedDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndAddRestoreFilesBatched);
            }
            if ((this.onAddRestoreFilesBatchedCompletedDelegate == null)) {
                this.onAddRestoreFilesBatchedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddRestoreFilesBatchedCompleted);
            }
            base.InvokeAsync(this.onBeginAddRestoreFilesBatchedDelegate, new object[] {
                        fileCloudItems,
                        clearPriorData}, this.onEndAddRestoreFilesBatchedDelegate, this.onAddRestoreFilesBatchedCompletedDelegate, userState);
        }
        
        public DeleteFileCloudItem[] RestoreFilesFromCloud() {
            return base.Channel.RestoreFilesFromCloud();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRestoreFilesFromCloud(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestoreFilesFromCloud(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DeleteFileCloudItem[] EndRestoreFilesFromCloud(System.IAsyncResult result) {
            return base.Channel.EndRestoreFilesFromCloud(result);
        }
        
        private System.IAsyncResult OnBeginRestoreFilesFromCloud(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginRestoreFilesFromCloud(callback, asyncState);
        }
        
        private object[] OnEndRestoreFilesFromCloud(System.IAsyncResult result) {
            DeleteFileCloudItem[] retVal = this.EndRestoreFilesFromCloud(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRestoreFilesFromCloudCompleted(object state) {
            if ((this.RestoreFilesFromCloudCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.RestoreFilesFromCloudCompleted(this, new RestoreFilesFromCloudCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RestoreFilesFromCloudAsync() {
            this.RestoreFilesFromCloudAsync(null);
        }
        
        public void RestoreFilesFromCloudAsync(object userState) {
            if ((this.onBeginRestoreFilesFromCloudDelegate == null)) {
                this.onBeginRestoreFilesFromCloudDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginRestoreFilesFromCloud);
            }
            if ((this.onEndRestoreFilesFromCloudDelegate == null)) {
                this.onEndRestoreFilesFromCloudDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndRestoreFilesFromCloud);
            }
            if ((this.onRestoreFilesFromCloudCompletedDelegate == null)) {
                this.onRestoreFilesFromCloudCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreFilesFromCloudCompleted);
            }
            base.InvokeAsync(this.onBeginRestoreFilesFromCloudDelegate, null, this.onEndRestoreFilesFromCloudDelegate, this.onRestoreFilesFromCloudCompletedDelegate, userState);
        }
        
        public void CancelCurrentFileOperation() {
            base.Channel.CancelCurrentFileOperation();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCancelCurrentFileOperation(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCancelCurrentFileOperation(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndCancelCurrentFileOperation(System.IAsyncResult result) {
            base.Channel.EndCancelCurrentFileOperation(result);
        }
        
        private System.IAsyncResult OnBeginCancelCurrentFileOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginCancelCurrentFileOperation(callback, asyncState);
        }
        
        private object[] OnEndCancelCurrentFileOperation(System.IAsyncResult result) {
            this.EndCancelCurrentFileOperation(result);
            return null;
        }
        
        private void OnCancelCurrentFileOperationCompleted(object state) {
            if ((this.CancelCurrentFileOperationCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.CancelCurrentFileOperationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CancelCurrentFileOperationAsync() {
            this.CancelCurrentFileOperationAsync(null);
        }
        
        public void CancelCurrentFileOperationAsync(object userState) {
            if ((this.onBeginCancelCurrentFileOperationDelegate == null)) {
                this.onBeginCancelCurrentFileOperationDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginCancelCurrentFileOperation);
            }
            if ((this.onEndCancelCurrentFileOperationDelegate == null)) {
                this.onEndCancelCurrentFileOperationDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndCancelCurrentFileOperation);
            }
            if ((this.onCancelCurrentFileOperationCompletedDelegate == null)) {
                this.onCancelCurrentFileOperationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCancelCurrentFileOperationCompleted);
            }
            base.InvokeAsync(this.onBeginCancelCurrentFileOperationDelegate, null, this.onEndCancelCurrentFileOperationDelegate, this.onCancelCurrentFileOperationCompletedDelegate, userState);
        }
        
        public void DoCompression(bool useCompression) {
            base.Channel.DoCompression(useCompression);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDoCompression(bool useCompression, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDoCompression(useCompression, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDoCompression(System.IAsyncResult result) {
            base.Channel.EndDoCompression(result);
        }
        
        private System.IAsyncResult OnBeginDoCompression(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool useCompression = ((bool)(inValues[0]));
            return this.BeginDoCompression(useCompression, callback, asyncState);
        }
        
        private object[] OnEndDoCompression(System.IAsyncResult result) {
            this.EndDoCompression(result);
            return null;
        }
        
        private void OnDoCompressionCompleted(object state) {
            if ((this.DoCompressionCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.DoCompressionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DoCompressionAsync(bool useCompression) {
            this.DoCompressionAsync(useCompression, null);
        }
        
        public void DoCompressionAsync(bool useCompression, object userState) {
            if ((this.onBeginDoCompressionDelegate == null)) {
                this.onBeginDoCompressionDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginDoCompression);
            }
            if ((this.onEndDoCompressionDelegate == null)) {
                this.onEndDoCompressionDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndDoCompression);
            }
            if ((this.onDoCompressionCompletedDelegate == null)) {
                this.onDoCompressionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDoCompressionCompleted);
            }
            base.InvokeAsync(this.onBeginDoCompressionDelegate, new object[] {
                        useCompression}, this.onEndDoCompressionDelegate, this.onDoCompressionCompletedDelegate, userState);
        }
        
        public void DoTransferInChunks(bool useChunks) {
            base.Channel.DoTransferInChunks(useChunks);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDoTransferInChunks(bool useChunks, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDoTransferInChunks(useChunks, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDoTransferInChunks(System.IAsyncResult result) {
            base.Channel.EndDoTransferInChunks(result);
        }
        
        private System.IAsyncResult OnBeginDoTransferInChunks(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool useChunks = ((bool)(inValues[0]));
            return this.BeginDoTransferInChunks(useChunks, callback, asyncState);
        }
        
        private object[] OnEndDoTransferInChunks(System.IAsyncResult result) {
            this.EndDoTransferInChunks(result);
            return null;
        }
        
        private void OnDoTransferInChunksCompleted(object state) {
            if ((this.DoTransferInChunksCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.DoTransferInChunksCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DoTransferInChunksAsync(bool useChunks) {
            this.DoTransferInChunksAsync(useChunks, null);
        }
        
        public void DoTransferInChunksAsync(bool useChunks, object userState) {
            if ((this.onBeginDoTransferInChunksDelegate == null)) {
                this.onBeginDoTransferInChunksDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginDoTransferInChunks);
            }
            if ((this.onEndDoTransferInChunksDelegate == null)) {
                this.onEndDoTransferInChunksDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndDoTransferInChunks);
            }
            if ((this.onDoTransferInChunksCompletedDelegate == null)) {
                this.onDoTransferInChunksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDoTransferInChunksCompleted);
            }
            base.InvokeAsync(this.onBeginDoTransferInChunksDelegate, new object[] {
                        useChunks}, this.onEndDoTransferInChunksDelegate, this.onDoTransferInChunksCompletedDelegate, userState);
        }
        
        public void UseCompressionType(CompressionType useCompressionType1) {
            base.Channel.UseCompressionType(useCompressionType1);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUseCompressionType(CompressionType useCompressionType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUseCompressionType(useCompressionType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUseCompressionType(System.IAsyncResult result) {
            base.Channel.EndUseCompressionType(result);
        }
        
        private System.IAsyncResult OnBeginUseCompressionType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CompressionType useCompressionType = ((CompressionType)(inValues[0]));
            return this.BeginUseCompressionType(useCompressionType, callback, asyncState);
        }
        
        private object[] OnEndUseCompressionType(System.IAsyncResult result) {
            this.EndUseCompressionType(result);
            return null;
        }
        
        private void OnUseCompressionTypeCompleted(object state) {
            if ((this.UseCompressionTypeCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.UseCompressionTypeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UseCompressionTypeAsync(CompressionType useCompressionType) {
            this.UseCompressionTypeAsync(useCompressionType, null);
        }
        
        public void UseCompressionTypeAsync(CompressionType useCompressionType, object userState) {
            if ((this.onBeginUseCompressionTypeDelegate == null)) {
                this.onBeginUseCompressionTypeDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginUseCompressionType);
            }
            if ((this.onEndUseCompressionTypeDelegate == null)) {
                this.onEndUseCompressionTypeDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndUseCompressionType);
            }
            if ((this.onUseCompressionTypeCompletedDelegate == null)) {
                this.onUseCompressionTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUseCompressionTypeCompleted);
            }
            base.InvokeAsync(this.onBeginUseCompressionTypeDelegate, new object[] {
                        useCompressionType}, this.onEndUseCompressionTypeDelegate, this.onUseCompressionTypeCompletedDelegate, userState);
        }
        
        public void UseCloudServiceType(CloudService useCloudService) {
            base.Channel.UseCloudServiceType(useCloudService);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUseCloudServiceType(CloudService useCloudService, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUseCloudServiceType(useCloudService, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUseCloudServiceType(System.IAsyncResult result) {
            base.Channel.EndUseCloudServiceType(result);
        }
        
        private System.IAsyncResult OnBeginUseCloudServiceType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CloudService useCloudService = ((CloudService)(inValues[0]));
            return this.BeginUseCloudServiceType(useCloudService, callback, asyncState);
        }
        
        private object[] OnEndUseCloudServiceType(System.IAsyncResult result) {
            this.EndUseCloudServiceType(result);
            return null;
        }
        
        private void OnUseCloudServiceTypeCompleted(object state) {
            if ((this.UseCloudServiceTypeCompleted != null)) {
                System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IclWebCommService>.InvokeAsyncCompletedEventArgs)(state));
                this.UseCloudServiceTypeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UseCloudServiceTypeAsync(CloudService useCloudService) {
            this.UseCloudServiceTypeAsync(useCloudService, null);
        }
        
        public void UseCloudServiceTypeAsync(CloudService useCloudService, object userState) {
            if ((this.onBeginUseCloudServiceTypeDelegate == null)) {
                this.onBeginUseCloudServiceTypeDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.BeginOperationDelegate(this.OnBeginUseCloudServiceType);
            }
            if ((this.onEndUseCloudServiceTypeDelegate == null)) {
                this.onEndUseCloudServiceTypeDelegate = new System.ServiceModel.ClientBase<IclWebCommService>.EndOperationDelegate(this.OnEndUseCloudServiceType);
            }
            if ((this.onUseCloudServiceTypeCompletedDelegate == null)) {
                this.onUseCloudServiceTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUseCloudServiceTypeCompleted);
            }
            base.InvokeAsync(this.onBeginUseCloudServiceTypeDelegate, new object[] {
                        useCloudService}, this.onEndUseCloudServiceTypeDelegate, this.onUseCloudServiceTypeCompletedDelegate, userState);
        }
    }
}

#pragma warning restore 1591
