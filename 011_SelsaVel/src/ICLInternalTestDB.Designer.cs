namespace SelsaVel {
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ICLInternalTestDbModel", Name="tblBackupData")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class tblBackupData : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new tblBackupData object.
        /// </summary>
        /// <param name="key">Initial value of the Key property.</param>
        [global::AttsInjectorHelper.MefLoggerAttribute()]
        public static tblBackupData CreatetblBackupData(string key) {
            tblBackupData tblBackupData = new tblBackupData();
            tblBackupData.Key = key;
            return tblBackupData;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::AttsInjectorHelper.MefLoggerAttribute()]
        public string Key {
            get {
                return this._Key;
            }
            set {
                if ((this._Key != value)) {
                    this.ReportPropertyChanging("Key");
                    this._Key = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Key");
                }
            }
        }
        private string _Key;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::AttsInjectorHelper.MefLoggerAttribute()]
        public string BucketName {
            get {
                return this._BucketName;
            }
            set {
                this.ReportPropertyChanging("BucketName");
                this._BucketName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("BucketName");
            }
        }
        private string _BucketName;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::AttsInjectorHelper.MefLoggerAttribute()]
        public byte[] Blob {
            get {
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(this._Blob);
            }
            set {
                this.ReportPropertyChanging("Blob");
                this._Blob = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Blob");
            }
        }
        private byte[] _Blob;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::AttsInjectorHelper.MefLoggerAttribute()]
        public string RootFolderName {
            get {
                return this._RootFolderName;
            }
            set {
                this.ReportPropertyChanging("RootFolderName");
                this._RootFolderName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("RootFolderName");
            }
        }
        private string _RootFolderName;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ICLInternalTestDbModel", "FK_tblBackupDatas_tblBucketNames", "tblBucketName")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::AttsInjectorHelper.MefLoggerAttribute()]
        public tblBucketName tblBucketName {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<tblBucketName>("ICLInternalTestDbModel.FK_tblBackupDatas_tblBucketNames", "tblBucketName").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<tblBucketName>("ICLInternalTestDbModel.FK_tblBackupDatas_tblBucketNames", "tblBucketName").Value = value;
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::AttsInjectorHelper.MefLoggerAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblBucketName> tblBucketNameReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<tblBucketName>("ICLInternalTestDbModel.FK_tblBackupDatas_tblBucketNames", "tblBucketName");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<tblBucketName>("ICLInternalTestDbModel.FK_tblBackupDatas_tblBucketNames", "tblBucketName", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ICLInternalTestDbModel", "FK_tblBackupDatas_tblRootFolderNames", "tblRootFolderName")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::AttsInjectorHelper.MefLoggerAttribute()]
        public tblRootFolderName tblRootFolderName {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<tblRootFolderName>("ICLInternalTestDbModel.FK_tblBackupDatas_tblRootFolderNames", "tblRootFolderName").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<tblRootFolderName>("ICLInternalTestDbModel.FK_tblBackupDatas_tblRootFolderNames", "tblRootFolderName").Value = value;
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::AttsInjectorHelper.MefLoggerAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<tblRootFolderName> tblRootFolderNameReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<tblRootFolderName>("ICLInternalTestDbModel.FK_tblBackupDatas_tblRootFolderNames", "tblRootFolderName");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<tblRootFolderName>("ICLInternalTestDbModel.FK_tblBackupDatas_tblRootFolderNames", "tblRootFolderName", value);
                }
            }
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ICLInternalTestDbModel", Name="tblBucketName")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class tblBucketName : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new tblBucketName object.
        /// </summary>
        /// <param name="bucketName">Initial value of the BucketName property.</param>
        [global::AttsInjectorHelper.MefLoggerAttribute()]
        public static tblBucketName CreatetblBucketName(string bucketName) {
            tblBucketName tblBucketName = new tblBucketName();
            tblBucketName.BucketName = bucketName;
            return tblBucketName;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::AttsInjectorHelper.MefLoggerAttribute()]
        public string BucketName {
            get {
                return this._BucketName;
            }
            set {
                if ((this._BucketName != value)) {
                    this.ReportPropertyChanging("BucketName");
                    this._BucketName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("BucketName");
                }
            }
        }
        private string _BucketName;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ICLInternalTestDbModel", "FK_tblBackupDatas_tblBucketNames", "tblBackupData")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::AttsInjectorHelper.MefLoggerAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblBackupData> tblBackupDatas {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<tblBackupData>("ICLInternalTestDbModel.FK_tblBackupDatas_tblBucketNames", "tblBackupData");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<tblBackupData>("ICLInternalTestDbModel.FK_tblBackupDatas_tblBucketNames", "tblBackupData", value);
                }
            }
        }
    }
    #endregion
    
}
