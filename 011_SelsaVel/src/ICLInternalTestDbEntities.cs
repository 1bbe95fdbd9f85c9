/*
 * Exposes three entity sets of an Entity Framework ObjectContext and lets callers queue new rows
 * into them. Each constructor picks a connection source and turns on lazy loading. Each set
 * property creates its ObjectSet on first read and reuses it after that. The Add methods and the
 * set properties refer to the same entity sets by string, so those strings must match the
 * container's set names.
 */
namespace SelsaVel
{
    using System.Data.Objects;
    using System.Data.EntityClient;
    using System.Xml.Serialization;
    using AttsInjectorHelper;
    using PostSharp.Aspects;
    
    
    public class ICLInternalTestDbEntities : ObjectContext
    {
        /// <summary>
        /// The "name=" form looks up a connection string by that name in the application
        /// configuration; the second argument is the default entity container name.
        /// </summary>
        public ICLInternalTestDbEntities() : 
                base("name=ICLInternalTestDbEntities", "ICLInternalTestDbEntities")
        {
            // With lazy loading on, navigation properties fetch related rows the first time they
            // are read, rather than needing an explicit include.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        public ICLInternalTestDbEntities(string connectionString) : 
                base(connectionString, "ICLInternalTestDbEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        public ICLInternalTestDbEntities(EntityConnection connection) : 
                base(connection, "ICLInternalTestDbEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        private ObjectSet<tblBackupData> _tblBackupDatas;
        [MefLogger]
        public ObjectSet<tblBackupData> tblBackupDatas
        {
            get
            {
                // The set is created once and cached, so every later read returns the same
                // ObjectSet, which is tracked by this context.
                if ((this._tblBackupDatas == null))
                {
                    this._tblBackupDatas = base.CreateObjectSet<tblBackupData>("tblBackupDatas");
                }
                return this._tblBackupDatas;
            }
        }
        private ObjectSet<tblBucketName> _tblBucketNames;
        [MefLogger]
        public ObjectSet<tblBucketName> tblBucketNames
        {
            get
            {
                if ((this._tblBucketNames == null))
                {
                    this._tblBucketNames = base.CreateObjectSet<tblBucketName>("tblBucketNames");
                }
                return this._tblBucketNames;
            }
        }
        private ObjectSet<tblRootFolderName> _tblRootFolderNames;
        [MefLogger]
        public ObjectSet<tblRootFolderName> tblRootFolderNames
        {
            get
            {
                if ((this._tblRootFolderNames == null))
                {
                    this._tblRootFolderNames = base.CreateObjectSet<tblRootFolderName>("tblRootFolderNames");
                }
                return this._tblRootFolderNames;
            }
        }
        [MefLogger]
        public void AddTotblBackupDatas(tblBackupData tblBackupData)
        {
            // AddObject only marks the entity as Added in this context; nothing is written to the
            // database until the context saves its changes.
            base.AddObject("tblBackupDatas", tblBackupData);
        }
        [MefLogger]
        public void AddTotblBucketNames(tblBucketName tblBucketName)
        {
            base.AddObject("tblBucketNames", tblBucketName);
        }
        [MefLogger]
        public void AddTotblRootFolderNames(tblRootFolderName tblRootFolderName)
        {
            base.AddObject("tblRootFolderNames", tblRootFolderName);
        }
    }
}
