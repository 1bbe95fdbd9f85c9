namespace RalteDor.IclWebCommServiceRef {
    /// <summary>
    ///Represents a Cloud Accout Registry object for a user.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WcfCloudAccountRegistry", Namespace="http://schemas.datacontract.org/2004/07/SelsaVel.CloudStorage.CloudAccountRegis" +
        "try.WCFCopies")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WcfCloudAccountRegistry : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RalteDor.IclWebCommServiceRef.WcfCloudAccountRegistryKeys[] WcfCloudAccountRegistryKeysField;
        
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
        public RalteDor.IclWebCommServiceRef.WcfCloudAccountRegistryKeys[] WcfCloudAccountRegistryKeys {
            get {
                return this.WcfCloudAccountRegistryKeysField;
            }
            set {
                if ((object.ReferenceEquals(this.WcfCloudAccountRegistryKeysField, value) != true)) {
                    this.WcfCloudAccountRegistryKeysField = value;
                    this.RaisePropertyChanged("WcfCloudAccountRegistryKeys");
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
}
