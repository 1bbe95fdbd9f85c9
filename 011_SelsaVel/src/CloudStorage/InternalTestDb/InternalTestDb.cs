/*
 * Implements the CloudStorageBase operations against a local database instead of a cloud service.
 * Backed-up files are read whole into byte arrays and saved as tblBackupDatas rows, while root
 * folder and container names are recorded once each. Directory listings come from querying those
 * rows. Every instance shares one static context, and each insert is followed at once by
 * SaveChanges. A TransferAllFiles overload sets the shared KeyName root before files are sent, and
 * TransferFileToCloud relies on it; many other overrides just throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using AttributesCodeInjector.AttsException;
using SelsaVel.CloudCache;
using SelsaVel.CloudStorage.AmazonS3;
using SelsaVel.CloudStorage.CloudAccountRegistry;
using SelsaVel.CloudStorage.CloudAccountRegistry.Enums;
using SelsaVel.CloudStorage.Enums;
using SelsaVel.CloudStorage.Interfaces;
using SelsaVel.CloudStorage.MetaData;
using SelsaVel.ParellelActions;
using StorageTools;
using StorageTools.BackupData;
using StorageTools.CloudData;

namespace SelsaVel.CloudStorage.InternalTestDb
{
    internal class InternalTestDb : CloudStorageBase
    {
        /// <summary>
        /// One context is shared by every instance and created once, when the type is first used.
        /// Because rows are saved right after each insert, rows written through one instance are
        /// seen by queries from all others.
        /// </summary>
        private static readonly ICLInternalTestDbEntities DbContext;
        protected CloudMetaData<Amazon.SimpleDB.Model.Attribute> CloudMetaData;
        protected DoParallelFilterFiles<object> ParallelForFilterFiles;
        private CloudAccountKeys _cloudAccountKeys;
        private int _maxCount;

        static InternalTestDb()
        {
            DbContext = new ICLInternalTestDbEntities();
        }

        /// <summary>
        /// The Proxy methods are public entry points to protected overrides, so that code outside
        /// the class hierarchy, such as unit tests, can call them.
        /// </summary>
        public bool TransferFileToCloudProxy(FileStream fileStream, FileInfo fileInfo)
        {
            return TransferFileToCloud(fileStream, fileInfo);
        }

        public bool TransferAllFilesProxy(string directoryPath)
        {
            return TransferAllFiles(directoryPath);
        }

        public bool RetrieveDirectoriesProxy(string parentDirectory, int maxCount, string marker,
                                             out ICloudRetrieveDirectories directories, string delimiter = "/")
        {
            return RetrieveDirectories(parentDirectory, maxCount, marker, out directories, delimiter);
        }

        public bool RetrieveRootDirectoriesProxy(out ICloudRetrieveDirectories directories)
        {
            return RetrieveRootDirectories(out directories);
        }

        public override BackgroundWorker CurrentBackgroundWorker
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public override DoWorkEventArgs CurrentDoWorkEventArgs
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        internal override CloudAccountKeys ThisCloudAccountKeys
        {
            get { return _cloudAccountKeys; }
            set { _cloudAccountKeys = value; }
        }

        internal override int MaxCount
        {
            get { return _maxCount; }
            set { _maxCount = value; }
        }

        internal override string Marker
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        internal override ICloudRetrieveDirectories DirectoriesFromCloud
        {
            get { throw new NotImplementedException(); }
        }

        internal override ICloudRetrieveFiles FilesFromCloud
        {
            get { throw new NotImplementedException(); }
        }

        internal override CancellationToken CancellationToken
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        internal override void Initialize(object initData = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Backs up a directory under the fixed root "ManualBackups/". KeyName is set first because
        /// TransferFileToCloud strips it from each key and stores it as the row's root folder. An
        /// empty directory returns true without calling TransferAllFilesToCloud.
        /// </summary>
        protected override bool TransferAllFiles(string directoryPath)
        {
            KeyName = "ManualBackups/";
            AddRootFolderCheck(KeyName);
            List<string> files;
            StorageAPI.GetFilesforDirectoryPath(directoryPath, out files);
            bool transferResult = files.Count == 0 || TransferAllFilesToCloud(files);
            return transferResult;
        }

        protected override List<string> FilterFilesAction(List<string> files)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike the directory overload, an empty item list returns false. That check comes before
        /// the driveName check, so an empty list with a null drive name returns false rather than
        /// throwing. The root becomes the trimmed drive name followed by "/".
        /// </summary>
        protected override bool TransferAllFiles(string driveName, List<FileBackupItem> fileBackupItems)
        {
            if (fileBackupItems == null) throw new ArgumentNullException("fileBackupItems");
            if (fileBackupItems.Count == 0) return false;
            if (string.IsNullOrEmpty(driveName)) throw new ArgumentNullException("driveName");

            KeyName = StorageAPI.TrimDriveName(driveName) + "/";
            AddRootFolderCheck(KeyName);
            var files = new List<string>(fileBackupItems.Count);
            files.AddRange(fileBackupItems.Select(fileBackupItem => fileBackupItem.FullName));

            // files.Count equals fileBackupItems.Count, which is already known to be non-zero, so
            // the first test is never true here.
            bool transferResult = files.Count == 0 || TransferAllFilesToCloud(files);
            return transferResult;
        }

        protected override bool TransferSingleFile(string filePath)
        {
            throw new NotImplementedException();
        }

        protected override void ProgressCallback(double totalBytesRead, double totalBytes, int iProgressPercentage, string message)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sends the files one by one, updating the shared progress properties before each send. A
        /// failed file does not stop the loop: it clears the overall result and adds one to
        /// FailureCount. The method therefore returns true only when every file succeeded or the
        /// collection is empty.
        /// </summary>
        [CatchAllExceptionHandling]
        protected override bool TransferAllFilesToCloud(ICollection<string> files)
        {
            bool result = true;
            if (files == null)
            {
                throw new ArgumentNullException("files");
            }

            // Float counters keep the division from truncating: with 3 files the percentages run
            // 33, 66 and 100, where integer division would give 0, 0 and 100.
            float iteration = 0;
            TotalCount = files.Count;
            float totalCount = TotalCount;

            foreach (var t in files)
            {
                iteration += 1;
                ProgressPercentOverall = (int)((iteration / totalCount) * 100);
                CurrentFileIteration = (int)iteration;
                TotalFilesToTransfer = (int)totalCount;
                bool fileResult = TransferFile(t);
                result &= fileResult;
                FailureCount = FailureCount + (fileResult ? 0 : 1);
            }

            return result;
        }

        protected override bool RestoreSingleFile(GetFileCloudItem fileCloudItem)
        {
            throw new NotImplementedException();
        }

        protected override bool RestoreFiles(List<GetFileCloudItem> fileCloudItems, out List<DeleteFileCloudItem> restoredCloudItems)
        {
            throw new NotImplementedException();
        }
        
        /// <summary>
        /// Records the container name the first time it is seen and saves at once. It returns true
        /// whether the name was added or already present.
        /// </summary>
        internal override bool VerifyStorageContainerExist(string containerName)
        {
            var bucketNames = from tbl in DbContext.tblBucketNames where tbl.BucketName.Equals(containerName) select tbl;

            if (!bucketNames.Any())
            {
                var tblBucketName = new tblBucketName
                                        {
                                            BucketName = containerName
                                        };
                DbContext.AddTotblBucketNames(tblBucketName);
                DbContext.SaveChanges();
            }
            return true;
        }

        internal override bool RetrieveItemsFromCloud(CloudOperationActions cloudRetrieveActions, string parentDirectory = null, string delimiter = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lists every stored root folder name. Distinct drops repeats, an empty table gives an
        /// empty array, and the result is always true.
        /// </summary>
        protected override bool RetrieveRootDirectories(out ICloudRetrieveDirectories directories)
        {
            directories = new CloudRetrieveDirectories();
            var finalKeyNames = from tbl in DbContext.tblRootFolderNames select tbl;
            var fDirectories = new List<string>();
            foreach (var finalKeyName in finalKeyNames)
            {
                fDirectories.Add(finalKeyName.RootFolderName);
            }
            directories.Directories = fDirectories.Distinct().ToArray();
            return true;
        }

        /// <summary>
        /// Finds first-level child names under a parent by a prefix search on stored keys. The
        /// parent path is reduced by GetFilePathWithoutRoot and cut at the first ';'. For each key
        /// starting with that prefix, the prefix is removed and the text before the first delimiter
        /// is kept. With prefix "Docs/" and keys "Docs/Game/a.txt" and "Docs/Game/b.txt", both give
        /// "Game", which Distinct reduces to one entry. A key equal to the prefix yields an empty
        /// name.
        /// </summary>
        protected override bool RetrieveDirectories(string parentDirectory, int maxCount, string marker,
                                                    out ICloudRetrieveDirectories directories, string delimiter = "/")
        {
            directories = new CloudRetrieveDirectories();
            string folderShortname = GetFilePathWithoutRoot(parentDirectory,true);
            string[] finalParentDirectoryStrings = folderShortname.Split(";".ToCharArray());
            string finalParentDirectoryName = finalParentDirectoryStrings[0];
            var finalKeyNameQ = from tbl in DbContext.tblBackupDatas where tbl.Key.StartsWith(finalParentDirectoryName) select tbl;
            
            var fDirectories = new List<string>();
            foreach (var finalKeyName in finalKeyNameQ)
            {
                // Count() on a string counts its characters, so this removes exactly the prefix
                // that StartsWith matched.
                string shortName = finalKeyName.Key.Substring(finalParentDirectoryName.Count());
                string[] directoryStrings = shortName.Split(new[] { delimiter }, StringSplitOptions.None);
                string directory = directoryStrings[0];
                fDirectories.Add(directory);
            }
            directories.Directories = fDirectories.Distinct().ToArray();
            const bool result = true;
            return result;
        }

        protected override bool RetrieveFiles(string parentDirectory, out ICloudRetrieveFiles files, string delimiter = null)
        {
            throw new NotImplementedException();
        }

        protected override bool DeleteSingleFile(GetFileCloudItem fileCloudItem)
        {
            throw new NotImplementedException();
        }

        protected override bool DeleteFiles(List<GetFileCloudItem> fileCloudItems, out List<DeleteFileCloudItem> successfulDeletedCloudItems)
        {
            throw new NotImplementedException();
        }

        public override bool CheckConnectivity()
        {
            throw new NotImplementedException();
        }

        internal override bool SetAccountRegistryKeys<TEnum>(ICloudAccountRegistryCollection<TEnum> cloudAccountRegistryCollection)
        {
            throw new NotImplementedException();
        }

        internal override ICloudAccountRegistryCollection<TEnum> GetAccountRegistryKeys<TEnum>(ICloudAccountRegistryCollection<TEnum> cloudAccountRegistryCollection)
        {
            throw new NotImplementedException();
        }

        protected internal override ICloudAccountRegistryKeys<TEnum> GetAccountRegistryKeyValue<TEnum>(ICloudAccountRegistryKeys<TEnum> cloudAccountRegistryKey)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Stores one open file as a row. The key keeps only the part after KeyName, so a
        /// TransferAllFiles overload must set KeyName first, and the built key must be at least
        /// that long or Substring throws. With KeyName "ManualBackups/" (14 characters) and a built
        /// key "ManualBackups/a/b.txt", the stored key is "a/b.txt".
        /// </summary>
        protected override bool TransferFileToCloud(FileStream fileStream, FileInfo fileInfo)
        {
            if (fileStream == null)
            {
                throw new ArgumentNullException("fileStream");
            }
            if (fileInfo == null)
            {
                throw new ArgumentNullException("fileInfo");
            }

            string finalKeyName = CreateFinalKeyName(fileInfo);

            string fKeyName = finalKeyName.Substring(KeyName.Count());

            // Every row gets the same fixed container name, whatever VerifyStorageContainerExist
            // has recorded.
            var tblBackupData = new tblBackupData
                                    {
                                        Key = fKeyName, 
                                        Blob = GetFileBytes(fileStream), 
                                        BucketName = "TestContainerName",
                                        RootFolderName = KeyName
                                    };
            DbContext.AddTotblBackupDatas(tblBackupData);
            DbContext.SaveChanges();
            // Disposing the BinaryReader in GetFileBytes already closed this stream; closing a
            // FileStream again has no effect.
            fileStream.Close();
            return true;
        }

        protected override void AddToCloudCache(CloudCacheMetaData cloudMetaData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads from the stream's current position for up to Length bytes, so a stream not at its
        /// start gives fewer bytes. Length is cast to int, so the file length must fit in an int.
        /// </summary>
        private static byte[] GetFileBytes(FileStream fileStream)
        {
            byte[] fileBytes;

            using (var sr = new BinaryReader(fileStream))
            {
                fileBytes = sr.ReadBytes((int)fileStream.Length);
                sr.Close();
            }
            return fileBytes;
        }

        protected override bool DeleteFileFromCloud(GetFileCloudItem fileCloudItem, out int statusCode)
        {
            throw new NotImplementedException();
        }

        protected override bool RestoreFileFromCloud(GetFileCloudItem fileCloudItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds the root folder name only if no row has it and saves at once, so repeated calls
        /// with the same name leave a single row.
        /// </summary>
        private static void AddRootFolderCheck(string folderName)
        {
            var folderNames = from tbl in DbContext.tblRootFolderNames where tbl.RootFolderName.Equals(folderName) select tbl;

            if (!folderNames.Any())
            {
                var tblRootFolderName = new tblRootFolderName
                                            {
                                                RootFolderName = folderName
                                            };
                DbContext.AddTotblRootFolderNames(tblRootFolderName);
                DbContext.SaveChanges();
            }
        }
    }
}
