/*
 * Entity Framework object context for the internal test database, exposing three entity sets:
 * backup rows, container names and root folder names. Each set is created on first access and
 * cached. The AddTo methods only stage a new row in their set, so nothing reaches the database
 * until SaveChanges is called on the context.
 */
namespace SelsaVel.CloudStorage.InternalTestDb
{
    using System.Data.Objects;
    using System.Data.EntityClient;
    
    public partial class ICLInternalTestDbEntities : ObjectContext
    {
        /// <summary>
        /// Reads the connection string named ICLInternalTestDbEntities from the application
        /// configuration; all three constructors enable lazy loading and then run the
        /// OnContextCreated hook.
        /// </summary>
        public ICLInternalTestDbEntities()
            : base("name=ICLInternalTestDbEntities", "ICLInternalTestDbEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
            OnContextCreated();
        }
    
        public ICLInternalTestDbEntities(string connectionString)
            : base(connectionString, "ICLInternalTestDbEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
            OnContextCreated();
        }
    
        public ICLInternalTestDbEntities(EntityConnection connection)
            : base(connection, "ICLInternalTestDbEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
            OnContextCreated();
        }
    	
        /// <summary>
        /// Partial hook run at the end of each constructor; with no implementing part, the compiler
        /// removes it and its calls.
        /// </summary>
        partial void OnContextCreated();
    	
        public ObjectSet<tblBackupData> tblBackupDatas
        {
            get
            {
                // The set is built once per context and reused, so later reads return the same
                // ObjectSet instance.
                if ((_tblBackupDatas == null))
                {
                    _tblBackupDatas = base.CreateObjectSet<tblBackupData>("tblBackupDatas");
                }
                return _tblBackupDatas;
            }
        }
        private ObjectSet<tblBackupData> _tblBackupDatas;
    
        public ObjectSet<tblBucketName> tblBucketNames
        {
            get
            {
                if ((_tblBucketNames == null))
                {
                    _tblBucketNames = base.CreateObjectSet<tblBucketName>("tblBucketNames");
                }
                return _tblBucketNames;
            }
        }
        private ObjectSet<tblBucketName> _tblBucketNames;
    
        public ObjectSet<tblRootFolderName> tblRootFolderNames
        {
            get
            {
                if ((_tblRootFolderNames == null))
                {
                    _tblRootFolderNames = base.CreateObjectSet<tblRootFolderName>("tblRootFolderNames");
                }
                return _tblRootFolderNames;
            }
        }
        private ObjectSet<tblRootFolderName> _tblRootFolderNames;

        public void AddTotblBackupDatas(tblBackupData tblBackupData)
        {
            base.AddObject("tblBackupDatas", tblBackupData);
        }

        public void AddTotblBucketNames(tblBucketName tblBucketName)
        {
            base.AddObject("tblBucketNames", tblBucketName);
        }

        public void AddTotblRootFolderNames(tblRootFolderName tblRootFolderName)
        {
            base.AddObject("tblRootFolderNames", tblRootFolderName);
        }
    }
}
