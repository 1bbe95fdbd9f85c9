/*
 * Entity Framework entity for one tblRootFolderName row, keyed by the non-nullable string
 * RootFolderName and linked one-to-many to tblBackupData rows through the
 * FK_tblBackupDatas_tblRootFolderNames relationship. The static factory sets the key through the
 * property setter, so it gets the same null check as any later assignment.
 */
namespace SelsaVel
{
    using AttsInjectorHelper;
    using PostSharp.Aspects;
    using System;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// IsReference=true makes DataContract serialization preserve object identity, so shared or
    /// cyclic references in the graph are written once instead of repeated.
    /// </summary>
    [DataContract(IsReference=true), global::System.Data.Objects.DataClasses.EdmEntityType(NamespaceName="ICLInternalTestDbModel", Name="tblRootFolderName"), Serializable]
    public class tblRootFolderName : EntityObject
    {
        private string _RootFolderName;

        [MefLogger(Category.StandardVERBOSE)]
        public static tblRootFolderName CreatetblRootFolderName(string rootFolderName)
        {
            tblRootFolderName name;
            try
            {
                tblRootFolderName name2 = new tblRootFolderName {
                    RootFolderName = rootFolderName
                };
                name = name2;
            }
            catch (Exception)
            {
                throw;
            }
            return name;
        }

        [DataMember, EdmScalarProperty(IsNullable=false, EntityKeyProperty=true)]
        public string RootFolderName
        {
            [MefLogger(Category.StandardVERBOSE)]
            get
            {
                string str;
                try
                {
                    str = this._RootFolderName;
                }
                catch (Exception)
                {
                    throw;
                }
                return str;
            }
            [MefLogger(Category.StandardVERBOSE)]
            set
            {
                try
                {
                    // Equal strings skip change reporting entirely, so reassigning the current
                    // value does not mark the entity modified.
                    if (this._RootFolderName != value)
                    {
                        // Changing is reported before the field is written and Changed after it,
                        // letting the change tracker capture the old value first.
                        this.ReportPropertyChanging("RootFolderName");
                        // Passing false marks the value non-nullable, so null throws a
                        // ConstraintException here after the changing notice has already gone out.
                        this._RootFolderName = StructuralObject.SetValidValue(value, false);
                        this.ReportPropertyChanged("RootFolderName");
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// XmlIgnore and SoapIgnore drop the navigation from XML and SOAP output, while DataMember
        /// still includes it in DataContract serialization.
        /// </summary>
        [XmlIgnore, EdmRelationshipNavigationProperty("ICLInternalTestDbModel", "FK_tblBackupDatas_tblRootFolderNames", "tblBackupData"), SoapIgnore, DataMember]
        public EntityCollection<tblBackupData> tblBackupDatas
        {
            [MefLogger(Category.StandardVERBOSE)]
            get
            {
                EntityCollection<tblBackupData> related;
                try
                {
                    related = ((IEntityWithRelationships) this).RelationshipManager.GetRelatedCollection<tblBackupData>("ICLInternalTestDbModel.FK_tblBackupDatas_tblRootFolderNames", "tblBackupData");
                }
                catch (Exception)
                {
                    throw;
                }
                return related;
            }
            [MefLogger(Category.StandardVERBOSE)]
            set
            {
                try
                {
                    // A null assignment is silently ignored, leaving the current related
                    // collection in place.
                    if (value != null)
                    {
                        ((IEntityWithRelationships) this).RelationshipManager.InitializeRelatedCollection<tblBackupData>("ICLInternalTestDbModel.FK_tblBackupDatas_tblRootFolderNames", "tblBackupData", value);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
    }
}
