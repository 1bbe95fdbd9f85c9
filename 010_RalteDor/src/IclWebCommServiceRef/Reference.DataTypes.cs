#pragma warning disable 1591

namespace RalteDor.IclWebCommServiceRef {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompressionType", Namespace="http://schemas.datacontract.org/2004/07/WcfRalteDorWebCommService")]
    public enum CompressionType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MicrosoftGZipStream = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DotNetZip = 1,
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OperationProgress", Namespace="http://schemas.datacontract.org/2004/07/WcfRalteDorWebCommService")]
    [System.SerializableAttribute()]
    public partial class OperationProgress : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long CompletedBytesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrentFileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long CurrentPartField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageToDisplayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ErrorOccuredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FileIterationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsMultiPartOperationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PercentDoneForFileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PercentDoneOverallField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TotalBytesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TotalFilesToTransferField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TotalPartsToTransferField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long CompletedBytes {
            get {
                return this.CompletedBytesField;
            }
            set {
                if ((this.CompletedBytesField.Equals(value) != true)) {
                    this.CompletedBytesField = value;
                    this.RaisePropertyChanged("CompletedBytes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrentFile {
            get {
                return this.CurrentFileField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrentFileField, value) != true)) {
                    this.CurrentFileField = value;
                    this.RaisePropertyChanged("CurrentFile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long CurrentPart {
            get {
                return this.CurrentPartField;
            }
            set {
                if ((this.CurrentPartField.Equals(value) != true)) {
                    this.CurrentPartField = value;
                    this.RaisePropertyChanged("CurrentPart");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessageToDisplay {
            get {
                return this.ErrorMessageToDisplayField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorMessageToDisplayField, value) != true)) {
                    this.ErrorMessageToDisplayField = value;
                    this.RaisePropertyChanged("ErrorMessageToDisplay");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ErrorOccured {
            get {
                return this.ErrorOccuredField;
            }
            set {
                if ((this.ErrorOccuredField.Equals(value) != true)) {
                    this.ErrorOccuredField = value;
                    this.RaisePropertyChanged("ErrorOccured");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FileIteration {
            get {
                return this.FileIterationField;
            }
            set {
                if ((this.FileIterationField.Equals(value) != true)) {
                    this.FileIterationField = value;
                    this.RaisePropertyChanged("FileIteration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsMultiPartOperation {
            get {
                return this.IsMultiPartOperationField;
            }
            set {
                if ((this.IsMultiPartOperationField.Equals(value) != true)) {
                    this.IsMultiPartOperationField = value;
                    this.RaisePropertyChanged("IsMultiPartOperation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PercentDoneForFile {
            get {
                return this.PercentDoneForFileField;
            }
            set {
                if ((this.PercentDoneForFileField.Equals(value) != true)) {
                    this.PercentDoneForFileField = value;
                    this.RaisePropertyChanged("PercentDoneForFile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PercentDoneOverall {
            get {
                return this.PercentDoneOverallField;
            }
            set {
                if ((this.PercentDoneOverallField.Equals(value) != true)) {
                    this.PercentDoneOverallField = value;
                    this.RaisePropertyChanged("PercentDoneOverall");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long TotalBytes {
            get {
                return this.TotalBytesField;
            }
            set {
                if ((this.TotalBytesField.Equals(value) != true)) {
                    this.TotalBytesField = value;
                    this.RaisePropertyChanged("TotalBytes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalFilesToTransfer {
            get {
                return this.TotalFilesToTransferField;
            }
            set {
                if ((this.TotalFilesToTransferField.Equals(value) != true)) {
                    this.TotalFilesToTransferField = value;
                    this.RaisePropertyChanged("TotalFilesToTransfer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long TotalPartsToTransfer {
            get {
                return this.TotalPartsToTransferField;
            }
            set {
                if ((this.TotalPartsToTransferField.Equals(value) != true)) {
                    this.TotalPartsToTransferField = value;
                    this.RaisePropertyChanged("TotalPartsToTransfer");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CloudRetrieveDirectories", Namespace="http://schemas.datacontract.org/2004/07/SelsaVel.CloudStorage")]
    [System.SerializableAttribute()]
    public partial class CloudRetrieveDirectories : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] DirectoriesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsTruncatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NextMarkerField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Directories {
            get {
                return this.DirectoriesField;
            }
            set {
                if ((object.ReferenceEquals(this.DirectoriesField, value) != true)) {
                    this.DirectoriesField = value;
                    this.RaisePropertyChanged("Directories");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTruncated {
            get {
                return this.IsTruncatedField;
            }
            set {
                if ((this.IsTruncatedField.Equals(value) != true)) {
                    this.IsTruncatedField = value;
                    this.RaisePropertyChanged("IsTruncated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NextMarker {
            get {
                return this.NextMarkerField;
            }
            set {
                if ((object.ReferenceEquals(this.NextMarkerField, value) != true)) {
                    this.NextMarkerField = value;
                    this.RaisePropertyChanged("NextMarker");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CloudRetrieveFiles", Namespace="http://schemas.datacontract.org/2004/07/SelsaVel.CloudStorage")]
    [System.SerializableAttribute()]
    public partial class CloudRetrieveFiles : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private StorageTools.CloudData.GetFileCloudItem[] FilesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsTruncatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NextMarkerField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StorageTools.CloudData.GetFileCloudItem[] Files {
            get {
                return this.FilesField;
            }
            set {
                if ((object.ReferenceEquals(this.FilesField, value) != true)) {
                    this.FilesField = value;
                    this.RaisePropertyChanged("Files");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTruncated {
            get {
                return this.IsTruncatedField;
            }
            set {
                if ((this.IsTruncatedField.Equals(value) != true)) {
                    this.IsTruncatedField = value;
                    this.RaisePropertyChanged("IsTruncated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NextMarker {
            get {
                return this.NextMarkerField;
            }
            set {
                if ((object.ReferenceEquals(this.NextMarkerField, value) != true)) {
                    this.NextMarkerField = value;
                    this.RaisePropertyChanged("NextMarker");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WcfCloudAccountRegistryKeys", Namespace="http://schemas.datacontract.org/2004/07/SelsaVel.CloudStorage.CloudAccountRegist" +
        "ry.WCFCopies")]
    [System.SerializableAttribute()]
    public partial class WcfCloudAccountRegistryKeys : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalteDor.IclWebCommServiceRef.CloudAcctRegistryEnums RegistryNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object RegistryValueField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RalteDor.IclWebCommServiceRef.CloudAcctRegistryEnums RegistryName {
            get {
                return this.RegistryNameField;
            }
            set {
                if ((this.RegistryNameField.Equals(value) != true)) {
                    this.RegistryNameField = value;
                    this.RaisePropertyChanged("RegistryName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object RegistryValue {
            get {
                return this.RegistryValueField;
            }
            set {
                if ((object.ReferenceEquals(this.RegistryValueField, value) != true)) {
                    this.RegistryValueField = value;
                    this.RaisePropertyChanged("RegistryValue");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SetCloudAccountRegistryKeysCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SetCloudAccountRegistryKeysCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetCloudAccountRegistryKeysCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetCloudAccountRegistryKeysCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public RalteDor.IclWebCommServiceRef.WcfCloudAccountRegistry Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((RalteDor.IclWebCommServiceRef.WcfCloudAccountRegistry)(this.results[0]));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetWcfTraceListenerMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetWcfTraceListenerMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MEFLogger.WcfCustomListener.WcfTraceListenerMessage[] wcfMessages {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MEFLogger.WcfCustomListener.WcfTraceListenerMessage[])(this.results[0]));
            }
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class StartGetFilesForBackupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public StartGetFilesForBackupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int totalCount {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetFilesforBackupByBatchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetFilesforBackupByBatchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public StorageTools.BackupData.FileBackupItem[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((StorageTools.BackupData.FileBackupItem[])(this.results[0]));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class StartGetDirectoriesforBackupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public StartGetDirectoriesforBackupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int totalCount {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetDirectoriesforBackupByBatchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetDirectoriesforBackupByBatchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public StorageTools.BackupData.DirectoryBackupItem[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((StorageTools.BackupData.DirectoryBackupItem[])(this.results[0]));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CloudRetrieveRootDirectoriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public CloudRetrieveRootDirectoriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public RalteDor.IclWebCommServiceRef.CloudRetrieveDirectories Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((RalteDor.IclWebCommServiceRef.CloudRetrieveDirectories)(this.results[0]));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CloudRetrieveDirectoriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public CloudRetrieveDirectoriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public RalteDor.IclWebCommServiceRef.CloudRetrieveDirectories Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((RalteDor.IclWebCommServiceRef.CloudRetrieveDirectories)(this.results[0]));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CloudRetrieveFilesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public CloudRetrieveFilesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public RalteDor.IclWebCommServiceRef.CloudRetrieveFiles Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((RalteDor.IclWebCommServiceRef.CloudRetrieveFiles)(this.results[0]));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DeleteFilesFromCloudCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public DeleteFilesFromCloudCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public StorageTools.CloudData.DeleteFileCloudItem[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((StorageTools.CloudData.DeleteFileCloudItem[])(this.results[0]));
            }
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RestoreFilesFromCloudCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RestoreFilesFromCloudCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public StorageTools.CloudData.DeleteFileCloudItem[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((StorageTools.CloudData.DeleteFileCloudItem[])(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
