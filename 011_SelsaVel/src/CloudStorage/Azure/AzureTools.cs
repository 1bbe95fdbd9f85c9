/*
 * Implements the Azure blob-storage backend of CloudStorageBase with the StorageClient library.
 * Backups upload local files as block blobs into one container and tag each blob with metadata
 * about its source file; restores, listings and deletes read that metadata back. Every operation
 * builds a fresh account and blob client from ThisCloudAccountKeys through GetCloudStorageAccount,
 * so Initialize must run first to set the keys and the metadata store used when filtering files.
 * All blob names live in the container produced by MakeContainerName("TestContainerName"). Long
 * loops poll CancellationToken and report through ProgressCallback, which raises
 * OnOperationFileProgress, and the Proxy methods expose protected members to tests.
 */
using AttributesCodeInjector.AttsException;
using SelsaVel.CloudStorage.AmazonS3;
using SelsaVel.CloudStorage.Azure.SimpleDB;
using SelsaVel.CloudStorage.Interfaces;
using SelsaVel.CloudStorage.MetaData;
using SelsaVel.CloudStorage.MetaData.Enums;
using LogWinEvents;
using Microsoft.WindowsAzure;
using Microsoft.WindowsAzure.StorageClient;
using StorageTools;
using StorageTools.BackupData;
using StorageTools.CloudData;
// ReSharper disable RedundantUsingDirective
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Web;
using SelsaVel.ParellelActions;

namespace SelsaVel.CloudStorage.Azure
{
    /// <summary>
    /// State (keys, metadata store, cancellation token, progress counters) lives on the instance,
    /// so every operation run on one instance shares it.
    /// </summary>
    internal sealed class AzureTools : CloudStorageBase
    {
        #region Members

        /// <summary>
        /// Metadata store bound to the backup container; it stays null until Initialize runs and is
        /// handed to the parallel filter on every FilterFilesAction call.
        /// </summary>
        private CloudMetaData<NameValueCollection> _cloudMetaData;
        /// <summary>
        /// Created once per instance and reused by every FilterFilesAction call.
        /// </summary>
        private readonly DoParallelFilterFiles<NameValueCollection> _parallelForFilterFiles = new DoParallelFilterFiles<NameValueCollection>();
        #endregion


        /// <summary>
        /// for unit testing
        /// </summary>
        /// <param name="fileStream"></param>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public bool TransferFileToCloudProxy(FileStream fileStream, FileInfo fileInfo)
        {
            return TransferFileToCloud(fileStream, fileInfo);
        }

        /// <summary>
        /// Like the other Proxy members, it only forwards to the protected override so tests can
        /// reach it; no handling is added on the way.
        /// </summary>
        public bool TransferAllFilesProxy(string directoryPath)
        {
            return TransferAllFiles(directoryPath);
        }

        public bool RetrieveDirectoriesProxy(String prefix, int maxCount, String marker, out ICloudRetrieveDirectories directories, [Optional]string delimiter)
        {
            return RetrieveDirectories(prefix, maxCount, marker, out directories, delimiter);
        }

        public bool RetrieveRootDirectoriesProxy(out ICloudRetrieveDirectories directories)
        {
            return RetrieveRootDirectories(out directories);
        }

        public bool RetrieveFilesProxy(String prefix, out ICloudRetrieveFiles files, [Optional]string delimiter)
        {
            return RetrieveFiles(prefix, out files, delimiter);
        }

        public bool RestoreFilesProxy(List<GetFileCloudItem> fileCloudItems)
        {
            // The restored-item list is dropped, so tests see only the overall boolean result.
            List<DeleteFileCloudItem> items;
            return RestoreFiles(fileCloudItems, out items);
        }

        public bool DeleteFilesProxy(List<GetFileCloudItem> fileCloudItems, out List<DeleteFileCloudItem> successfulDeletedCloudItems)
        {
            return DeleteFiles(fileCloudItems, out successfulDeletedCloudItems);
        }

        /// <summary>
        /// proxy method for unit test
        /// </summary>
        /// <param name="containerName"></param>
        /// <returns></returns>
        public bool DeleteFilesProxy(string containerName)
        {
            return DeleteFiles(containerName);
        }

        /// <summary>
        /// proxy method for unit test
        /// </summary>
        /// <param name="containerName"></param>
        /// <returns></returns>
        public bool DeleteContainerProxy(string containerName)
        {
            return DeleteContainer(containerName);
        }

        #region Overrides of CloudStorageBase (Always Initialized at top)
        /// <summary>
        /// Plain auto-properties required by CloudStorageBase; none of them validates the value it
        /// is given.
        /// </summary>
        public override BackgroundWorker CurrentBackgroundWorker { get; set; }

        public override DoWorkEventArgs CurrentDoWorkEventArgs { get; set; }

        internal override CloudAccountKeys ThisCloudAccountKeys { get; set; }

        internal override int MaxCount { get; set; }

        internal override string Marker { get; set; }

        /// <summary>
        /// Read-only views over RetrievedDirectories and RetrievedFiles, which this class never
        /// assigns itself.
        /// </summary>
        internal override ICloudRetrieveDirectories DirectoriesFromCloud
        {
            get { return RetrievedDirectories; }
        }

        internal override ICloudRetrieveFiles FilesFromCloud
        {
            get { return RetrievedFiles; }
        }

        /// <summary>
        /// Polled by every long loop here; a requested cancellation ends the loop with false rather
        /// than letting OperationCanceledException escape.
        /// </summary>
        internal override CancellationToken CancellationToken { get; set; }

        internal override void Initialize(object initData = null)
        {

            // Keys must be set first. GetCloudStorageAccount casts ThisCloudAccountKeys to
            // AzureAccountKeys and reads its fields, so any storage call made before Initialize
            // fails with a null reference.
            ThisCloudAccountKeys = new AzureAccountKeys(this);
            // The metadata store uses the same container name as upload, restore, list and delete
            // ("blobtestcontainername"), so all of them address one container.
            var metaContainerName = MakeContainerName("TestContainerName");
            _cloudMetaData = new CloudMetaData<NameValueCollection>(metaContainerName, new AzureDbMetaData(this, metaContainerName));
            // Base initialization runs last, after this class's own state is ready.
            base.Initialize(null);
        }
        #endregion

        #region Overrides of CloudStorageBase
        public override bool CheckConnectivity()
        {
            // Event args are built up front but raised only from the catch blocks; a successful
            // check sends no further event after the initial progress message.
            var e = new OperationProgressEventArgs
            {
                ProgressBarDataType = ProgressBarDataType.SingleFileInfo,
                PercentDoneForFile = 0,
                PercentDoneOverall = ProgressPercentOverall,
                TotalBytes = 0,
                CompletedBytes = 0,
                ErrorMessageToDisplay = string.Empty,
                ErrorOccured = false,
                FileIteration = 0,
                TotalFilesToTransfer = 0,
                CurrentPart = 0,
                TotalPartsToTransfer = 0,
                IsMultiPartOperation = false,
                CurrentFile = "Checking Connectivity (Timeout=1:30)..."
            };
            try
            {
                ProgressCallback(0, 0, 0, "Checking Connectivity (Timeout=1:30)...");

                var account = GetCloudStorageAccount();
                var blobClient = account.CreateCloudBlobClient();
                // A short client timeout bounds how long an unreachable endpoint can stall the
                // check.
                blobClient.Timeout = TimeSpan.FromSeconds(5);
                var container = blobClient.GetContainerReference("testconnectivitycontainer");
                // Creating or finding a fixed container exercises both network reach and the
                // account key; the container is left in place afterwards.
                container.CreateIfNotExist();
            }
            catch (WebException webEx)
            {
                Console.WriteLine(webEx);
                e.ErrorOccured = true;
                e.ErrorMessageToDisplay = String.Format("Communication Error Occured - {0}", webEx.Message);
                OnOperationFileProgress(this, e);
                return false;
            }
            catch (StorageClientException storageEx)
            {
                Console.WriteLine(storageEx);
                // ExtendedErrorInformation can be null, so the code and the message fall back to a
                // generic label and the exception's own message.
                var error = storageEx.ExtendedErrorInformation != null ? storageEx.ExtendedErrorInformation.ErrorCode : "StorageException";
                var message = storageEx.ExtendedErrorInformation != null ? storageEx.ExtendedErrorInformation.ErrorMessage : storageEx.Message;
                e.ErrorOccured = true;
                e.ErrorMessageToDisplay = String.Format("StorageClient Error Occured - '{0}' - {1}", error, message);
                OnOperationFileProgress(this, e);
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                e.ErrorOccured = true;
                e.ErrorMessageToDisplay = String.Format("Exception Occured - {0}", ex.Message);
                OnOperationFileProgress(this, e);
                return false;
            }
            return true;
        }

        internal CloudStorageAccount GetCloudStorageAccount()
        {
            // The cast requires the keys to be an AzureAccountKeys instance, which is what
            // Initialize sets.
            var azureKeys = ((AzureAccountKeys)ThisCloudAccountKeys);
            var useDevelopmentMode = CloudServicesAPI.UseDevelopmentMode;
            // Checking both values means a name without a key, or a key without a name, also lands
            // in development mode instead of building an incomplete connection string.
            if (string.IsNullOrEmpty(azureKeys.AccountName) || string.IsNullOrEmpty(azureKeys.SecretAccessKey))
            {
                useDevelopmentMode = true;//force dev mode for this call only;
                Console.WriteLine("Detected 'AccountName' or 'AccessKey' is Null; therefore, using 'DevMode'.");
            }

            // Real accounts always use HTTPS endpoints. For example, account name acct and key K
            // give "DefaultEndpointsProtocol=https;AccountName=acct;AccountKey=K".
            var storageAccountSettings = useDevelopmentMode
                   ? "useDevelopmentStorage=true"
                   : string.Format("DefaultEndpointsProtocol=https;AccountName={0};AccountKey={1}", azureKeys.AccountName, azureKeys.SecretAccessKey);
            var account = CloudStorageAccount.Parse(storageAccountSettings);
            return account;
        }

        /// <summary>
        /// Adds only the CatchAllExceptionHandling attribute around the base implementation; the
        /// other Transfer, Restore and Retrieve overrides below follow the same pattern.
        /// </summary>
        [CatchAllExceptionHandling]
        protected override bool TransferAllFiles(string directoryPath)
        {
            var isSuccess = base.TransferAllFiles(directoryPath);

            return isSuccess;
        }

        /// <summary>
        /// Hands the candidate list to the parallel filter together with the cancellation token,
        /// this instance, the metadata store from Initialize and ProgressCallback; the list the
        /// filter returns is the result.
        /// </summary>
        protected override List<string> FilterFilesAction(List<string> files)
        {
            return _parallelForFilterFiles.FilterFilesByBackupDetectionAttributes(files, CancellationToken, this, _cloudMetaData, ProgressCallback);
        }

        [CatchAllExceptionHandling]
        protected override bool TransferAllFiles(string driveName, List<FileBackupItem> fileBackupItems)
        {
            var isSuccess = base.TransferAllFiles(driveName, fileBackupItems);
            return isSuccess;
        }

        [CatchAllExceptionHandling]
        protected override bool TransferSingleFile(string filePath)
        {
            var isSuccess = base.TransferSingleFile(filePath);
            return isSuccess;
        }

        [CatchAllExceptionHandling]
        protected override bool TransferAllFilesToCloud(ICollection<string> files)
        {
            var isSuccess = base.TransferAllFilesToCloud(files);
            return isSuccess;
        }

        [CatchAllExceptionHandling]
        protected override bool TransferFileToCloud(FileStream fileStream, FileInfo fileInfo)
        {
            // Both arguments are required; nulls throw before any network call is made.
            if (fileStream == null)
            {
                throw new ArgumentNullException("fileStream");
            }
            if (fileInfo == null)
            {
                throw new ArgumentNullException("fileInfo");
            }
            // we only support 4MB with non-pro version in cloud
            if (fileStream.Length > 4194304L)
            {
                // 4194304 is 4 × 1024 × 1024 bytes, so a file of exactly that size is still
                // uploaded. Larger files are reported through ProgressCallback, followed by
                // PauseFor(5000), and the method returns false without touching the cloud.
                ProgressCallback(0, fileStream.Length, 0, "File size cannot be greater than 4MB in non-pro version; skipping file.");
                PauseFor(5000);
                return false;
            }
            // The key from CreateFinalKeyName becomes the blob name. It is also stored as
            // FinalKeyName metadata, which RetrieveFiles later returns as the item's Key for
            // restore and delete.
            var finalKeyName = CreateFinalKeyName(fileInfo).ToString(CultureInfo.InvariantCulture);
            var keyName = finalKeyName.Substring(KeyName.Count());
            var account = GetCloudStorageAccount();
            var blobClient = account.CreateCloudBlobClient();
            var containerName = MakeContainerName("TestContainerName");
            // Upload creates the container on first use, unlike restore, which requires it to
            // exist.
            var container = GetContainer(blobClient, containerName, true);
            // An existing blob under the same key is replaced by the upload.
            var blob = container.GetBlobReference(finalKeyName).ToBlockBlob;
            string blobUri = blob.Uri.ToString();

            try
            {
                // Wrapping the stream lets every read report bytes read, total bytes and
                // percentage through ProgressCallback, labelled with the key name.
                var progressStream = new ProgressStream(fileStream, (totalBytesRead, totalBytes, iProgressPercentage) => ProgressCallback(totalBytesRead, totalBytes, iProgressPercentage, finalKeyName));
                // The upload runs through DoCloudBlobUploadFromStreamCallback while
                // IsCancellationRequestedCallback is polled. A false result, for example after
                // cancellation, returns before any metadata or cache entry is written.
                if (!this.AsyncWaitUploadFileWithCancel(blob, progressStream, DoCloudBlobUploadFromStreamCallback, IsCancellationRequestedCallback))
                {
                    return false;
                }
                // Successfully uploaded the file
                Console.WriteLine("Uploaded new blob " + blobUri);
                //now set the metaData
                blob.Metadata.Clear();
                // Metadata is written only after the content upload succeeds and replaces all
                // earlier entries; SetMetadata then sends it in one request. Size and times use
                // the invariant culture so their format does not depend on the machine, and
                // RetrieveFiles reads these exact keys back.
                blob.Metadata.Add(CloudMetaDataAttributesEnum.FinalKeyName.ToString(), finalKeyName);
                blob.Metadata.Add(CloudMetaDataAttributesEnum.DirectoryName.ToString(), fileInfo.DirectoryName);
                blob.Metadata.Add(CloudMetaDataAttributesEnum.FileName.ToString(), fileInfo.Name);
                blob.Metadata.Add(CloudMetaDataAttributesEnum.FilePath.ToString(), fileInfo.FullName);
                blob.Metadata.Add(CloudMetaDataAttributesEnum.FileSize.ToString(), fileInfo.Length.ToString(CultureInfo.InvariantCulture));
                blob.Metadata.Add(CloudMetaDataAttributesEnum.CreationTime.ToString(), fileInfo.CreationTime.ToString(CultureInfo.InvariantCulture));
                blob.Metadata.Add(CloudMetaDataAttributesEnum.LastWriteTime.ToString(), fileInfo.LastWriteTime.ToString(CultureInfo.InvariantCulture));
                blob.SetMetadata();
                // The cache entry uses exactly the same strings as the metadata just written to
                // the blob.
                AddToCloudCache(new CloudCache.CloudCacheMetaData
                {
                    CreationTime = fileInfo.CreationTime.ToString(CultureInfo.InvariantCulture),
                    DirectoryName = fileInfo.DirectoryName,
                    FileName = fileInfo.Name,
                    FilePath = fileInfo.FullName,
                    FileSize = fileInfo.Length.ToString(CultureInfo.InvariantCulture),
                    FinalKeyName = finalKeyName,
                    LastWriteTime = fileInfo.LastWriteTime.ToString(CultureInfo.InvariantCulture),
                });
            }
            catch (StorageClientException e)
            {
                // Only storage errors are turned into false here; other exception types are not
                // caught by this block.
                Console.WriteLine("Could not upload blob named " + blob.Uri);
                Console.WriteLine("Error message: " + e.Message);
                return false;
            }
            finally
            {
                // The stream is closed on every path that reaches the try, including a cancelled
                // or failed upload, so callers must not reuse it afterwards.
                fileStream.Close();
            }
            return true;
        }

        protected override void AddToCloudCache(CloudCache.CloudCacheMetaData cloudMetaData)
        {
            // The entry is passed by ref to CloudCacheCreator.AddCloudItemsFromCache; the local
            // copy is not used after the call.
            CloudCache.CloudCacheCreator.AddCloudItemsFromCache(ref cloudMetaData);
        }

        [CatchAllExceptionHandling]
        private void DoCloudBlobUploadFromStreamCallback(ProgressStream progressStream, CloudBlockBlob cloudblob)
        {
            try
            {
                // A NotSupportedException raised during upload is swallowed and not surfaced by
                // this callback; any other exception propagates to the caller.
                cloudblob.UploadFromStream(progressStream);
            }
            catch (NotSupportedException)
            {
                // no-op
            }
        }

        /// <summary>
        /// Returns true once cancellation is requested. The throw-and-catch only leads to a logged
        /// warning, so no exception ever leaves this method.
        /// </summary>
        private bool IsCancellationRequestedCallback()
        {
            if (CancellationToken.IsCancellationRequested)
            {
                // check for cancellation
                try
                {
                    // Throw Exception if cancelled 
                    CancellationToken.ThrowIfCancellationRequested();
                }
                catch (OperationCanceledException)
                {
                    LogWinEventsHelper.LogWarningMessage("AsyncWait method received the cancel request.  Operation Aborted.");
                }
                return true;
            }
            return false;
        }

        [CatchAllExceptionHandling]
        protected override bool RestoreFileFromCloud(GetFileCloudItem fileCloudItem)
        {
            try
            {
                var account = GetCloudStorageAccount();
                var blobClient = account.CreateCloudBlobClient();
                var containerName = MakeContainerName("TestContainerName");
                // Restore does not create the container: if it is missing, GetContainer throws
                // ArgumentException instead of this method returning false.
                var container = GetContainer(blobClient, containerName, false);
                // fileCloudItem.Key is the full blob name, as stored in the FinalKeyName metadata
                // at upload.
                var blob = container.GetBlobReference(fileCloudItem.Key);
                NameValueCollection blobAttributes;
                // A missing blob yields false; the metadata is needed to learn where the file
                // should be written.
                if (!GetBlobMetadata(blob, out blobAttributes))
                {
                    return false;
                }
                // Files return to their original absolute path from the FilePath metadata. Blobs
                // without it go to a fixed folder under the item's Name; for example, report.txt
                // becomes C:\RalteDorRestore\report.txt.
                var flatFilePath = blobAttributes[CloudMetaDataAttributesEnum.FilePath.ToString()] ?? @"C:\RalteDorRestore\" + fileCloudItem.Name;
                // Creates the target directory first, since the download cannot write into a
                // directory that does not exist.
                CheckDirectoryExistAndCreate(flatFilePath);
                blob.DownloadToFile(flatFilePath);
            }
            catch (StorageClientException e)
            {
                // A blob that disappears between the metadata fetch and the download yields false;
                // any other storage error is rethrown.
                if (e.StatusCode == HttpStatusCode.NotFound)
                {
                    return false;
                }
                throw;
            }
            return true;
        }

        [CatchAllExceptionHandling]
        protected override bool RestoreFiles(List<GetFileCloudItem> fileCloudItems, out List<DeleteFileCloudItem> restoredCloudItems)
        {
            var isSuccess = base.RestoreFiles(fileCloudItems, out restoredCloudItems);
            return isSuccess;
        }

        [CatchAllExceptionHandling]
        protected override bool RestoreSingleFile(GetFileCloudItem fileCloudItem)
        {
            // Delegates to the base RestoreFile; the item is not checked here.
            return RestoreFile(fileCloudItem);
        }

        [CatchAllExceptionHandling]
        internal override bool VerifyStorageContainerExist(string containerName)
        {
            // Always reports true without contacting storage. Containers are instead created by
            // GetContainer during upload and delete.
            return true;
        }

        [CatchAllExceptionHandling]
        protected override bool RetrieveRootDirectories(out ICloudRetrieveDirectories directories)
        {
            var isSuccess = base.RetrieveRootDirectories(out directories);
            return isSuccess;
        }

        protected override bool RetrieveDirectories(string prefix, int maxCount, string marker, out ICloudRetrieveDirectories directories, [Optional]string delimiter)
        {
            //comes in as c:\test a cloud directory does not know about local root directories.  Strip off
            //c:\ as well.  This will result in: "Test".
            directories = new CloudRetrieveDirectories();
            try
            {
                // The prefix is rewritten before listing, so the cloud listing never sees a drive
                // letter.
                prefix = GetFilePathWithoutRoot(prefix, false); // will have root stripped and backwards slashes
                var csa = GetCloudStorageAccount();
                var blobClient = csa.CreateCloudBlobClient();
                // The same delimiter separates the container from the prefix below and groups
                // blobs into virtual directories. With delimiter "/" and prefix Test, the listing
                // prefix becomes "blobtestcontainername/Test".
                blobClient.DefaultDelimiter = delimiter;
                // A hierarchical (non-flat) listing returns one CloudBlobDirectory per virtual
                // folder under the prefix, mixed with blobs that the loop then skips.
                var requestOptions = new BlobRequestOptions
                {
                    BlobListingDetails = BlobListingDetails.None,
                    UseFlatBlobListing = false
                };
                var containerName = MakeContainerName("TestContainerName");
                var rootContainerName = containerName + delimiter;
                var prefixedFullPathName = rootContainerName + prefix; //Test/TestFile.png
                var directoryList = new List<string>();
                // ToArray fetches the whole listing before the loop starts, so cancellation is
                // only checked afterwards, between items.
                var directoryItems = blobClient.ListBlobsWithPrefix(prefixedFullPathName, requestOptions).ToArray();
                for (int i = 0; i < directoryItems.Length; i++)
                {
                    if (CancellationToken.IsCancellationRequested)
                    {
                        // check for cancellation
                        try
                        {
                            // Throw Exception if cancelled 
                            CancellationToken.ThrowIfCancellationRequested();
                        }
                        catch (OperationCanceledException)
                        {
                            LogWinEventsHelper.LogWarningMessage(
                                "CloudStorageBase.RetrieveDirectories method received the cancel param1.  Operation Aborted.");
                        }
                        // Cancellation returns false while directories still holds the empty
                        // result created at the start.
                        return false;
                    }

                    // Listing across the root of the drive also returns the Dirs created in the cloud, so filter
                    // for actual items we're seeking.
                    var blobItem = directoryItems[i];
                    var blobDirectory = blobItem as CloudBlobDirectory;
                    if (blobDirectory == null) // skip CloudBlockBlobs that have been uploaded
                    {
                        continue;
                    }
                    var blobDirectoryResult = GetDirectoryPath(containerName, blobDirectory);
                    directoryList.Add(blobDirectoryResult);
                }
                directories.Directories = directoryList.ToArray();
                return true;
            }
            catch (System.Exception ex)
            {
                // Any failure, storage-related or not, is written to the console and reported as
                // false, the same result a cancellation gives.
                Console.WriteLine(ex);
                return false;
            }
        }

        /// <summary>
        /// Turns a directory URI back into a path relative to the container. It finds the first
        /// segment equal to the container name and joins every later segment; for example, segments
        /// "/", "blobtestcontainername/", "Test/", "Sub/" give "Test/Sub/". If no segment matches,
        /// the whole original URI string is kept. The result is URL-decoded, so %20 comes back as a
        /// space.
        /// </summary>
        private static string GetDirectoryPath(string azureMainStorageContainerName, CloudBlobDirectory cloudBlodDirectoryItem)
        {
            string directoryName = cloudBlodDirectoryItem.Uri.OriginalString;
            for (var j = 0; j < cloudBlodDirectoryItem.Uri.Segments.Length; j++)
            {
                var segment = cloudBlodDirectoryItem.Uri.Segments[j];

                // Segments keep their trailing slash, so the slash is trimmed before comparing,
                // and the comparison is case-sensitive.
                if (!segment.TrimEnd(Convert.ToChar("/")).Equals(azureMainStorageContainerName))
                {
                    continue;
                }
                //now get all the remaining segments in the list..:
                directoryName = String.Join(string.Empty, cloudBlodDirectoryItem.Uri.Segments,
                  j + 1, cloudBlodDirectoryItem.Uri.Segments.Length - (j + 1));
                break; // we found container index; nothing else do but move on.
            }
            return HttpUtility.UrlDecode(directoryName);
        }

        [CatchAllExceptionHandling]
        protected override bool RetrieveFiles(String prefix, out ICloudRetrieveFiles files, [Optional]string delimiter)
        {
            // files starts as an empty result, which is what callers see after a cancellation or
            // an error.
            files = new CloudRetrieveFiles();
            prefix = GetFilePathWithoutRoot(prefix, false);
            try
            {
                var csa = GetCloudStorageAccount();
                var blobClient = csa.CreateCloudBlobClient();
                blobClient.DefaultDelimiter = delimiter;

                // The listing asks for metadata, and FetchAttributes is still called for each blob
                // below, adding one request per file.
                var requestOptions = new BlobRequestOptions
                {
                    BlobListingDetails = BlobListingDetails.Metadata,
                    UseFlatBlobListing = false
                };
                var containerName = MakeContainerName("TestContainerName");
                var rootContainerName = containerName + delimiter;
                var prefixedFullPathName = rootContainerName + prefix; //Test/TestFile.png
                var fileList = blobClient.ListBlobsWithPrefix(prefixedFullPathName, requestOptions).ToArray();
                var numberOfFiles = fileList.Length;
                var totalFiles = new List<GetFileCloudItem>(numberOfFiles);
                for (int i = 0; i < numberOfFiles; i++)
                {
                    if (CancellationToken.IsCancellationRequested)
                    {
                        // check for cancellation
                        try
                        {
                            // Throw Exception if cancelled 
                            CancellationToken.ThrowIfCancellationRequested();
                        }
                        catch (OperationCanceledException)
                        {
                            LogWinEventsHelper.LogWarningMessage(
                                "CloudStorageBase.RetrieveFiles method received the cancel param1.  Operation Aborted.");
                        }
                        return false;
                    }
                    var listBlobItem = fileList[i];
                    // Anything that is not a CloudBlob, such as a virtual directory from this
                    // hierarchical listing, is skipped, so only files directly under the prefix
                    // are returned.
                    var blob = listBlobItem as CloudBlob;
                    if (blob == null) // skip CloudBlobContainers that have been uploaded
                    {
                        continue;
                    }
                    blob.FetchAttributes(); // note, this will be a time consuming operation if there's a lot of files in Azure
                    // Every field comes from the metadata written by TransferFileToCloud. A blob
                    // uploaded any other way yields null fields, and Convert.ToInt64 turns a
                    // missing size into 0.
                    totalFiles.Add(new GetFileCloudItem
                    {
                        DirectoryName = blob.Metadata[CloudMetaDataAttributesEnum.DirectoryName.ToString()],
                        FullName = blob.Metadata[CloudMetaDataAttributesEnum.FilePath.ToString()],
                        Name = blob.Metadata[CloudMetaDataAttributesEnum.FileName.ToString()],
                        LastModified = blob.Metadata[CloudMetaDataAttributesEnum.LastWriteTime.ToString()],
                        FileSize = Convert.ToInt64(blob.Metadata[CloudMetaDataAttributesEnum.FileSize.ToString()]),
                        Key = blob.Metadata[CloudMetaDataAttributesEnum.FinalKeyName.ToString()],
                    });
                }
                files.Files = totalFiles.ToArray();
                return true;

            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }

        /// <summary>
        /// Empties a container by name. The raw name goes through MakeContainerName, the container
        /// is created if missing, and every blob is deleted one at a time.
        /// </summary>
        [CatchAllExceptionHandling]
        internal bool DeleteFiles(string containerName)
        {
            if (string.IsNullOrEmpty(containerName))
            {
                throw new ArgumentNullException("containerName");
            }
            var account = GetCloudStorageAccount();
            var blobClient = account.CreateCloudBlobClient();
            var containerNameFormatted = MakeContainerName(containerName);
            var container = GetContainer(blobClient, containerNameFormatted, true);
            // A flat listing yields blobs only and no directory entries, so the cast to CloudBlob
            // in the foreach holds; the same options are passed to each Delete.
            var options = new BlobRequestOptions()
            {
                BlobListingDetails = BlobListingDetails.All,
                UseFlatBlobListing = true
            };
            var isSuccess = true;
            var blobs = container.ListBlobs(options);

            foreach (CloudBlob blob in blobs)
            {
                if (CancellationToken.IsCancellationRequested)
                {
                    // check for cancellation
                    try
                    {
                        // Throw Exception if cancelled 
                        CancellationToken.ThrowIfCancellationRequested();
                    }
                    catch (OperationCanceledException)
                    {
                        LogWinEventsHelper.LogWarningMessage(
                            "CloudStorageBase.DeleteFiles method received the cancel param1.  Operation Aborted.");
                    }
                    return false;
                }
                try
                {
                    blob.Delete(options);
                }
                catch (StorageClientException e)
                {
                    Console.WriteLine("Delete Blob Error message: " + e.Message);
                    // A failed delete marks the result false but the loop carries on with the
                    // remaining blobs, whereas cancellation stops the loop at once.
                    isSuccess = false;
                }
            }
            return isSuccess;
        }

        [CatchAllExceptionHandling]
        protected override bool DeleteSingleFile(GetFileCloudItem fileCloudItem)
        {
            // The status code is discarded, so only DeleteFile's boolean decides the result.
            int statusCode;
            return DeleteFile(fileCloudItem, out statusCode);
        }

        [CatchAllExceptionHandling]
        protected override bool DeleteFiles(List<GetFileCloudItem> fileCloudItems, out List<DeleteFileCloudItem> successfulDeletedCloudItems)
        {
            if (fileCloudItems == null) throw new ArgumentNullException("fileCloudItems");

            successfulDeletedCloudItems = new List<DeleteFileCloudItem>();

            // iteration is a float, so iteration / total avoids integer division. With 3 items,
            // the overall progress goes 33, 66, then 100.
            var iteration = 0.00f;
            var total = fileCloudItems.Count;
            foreach (var fileItem in fileCloudItems)
            {
                if (CancellationToken.IsCancellationRequested)
                {
                    // check for cancellation
                    try
                    {
                        // Throw Exception if cancelled 
                        CancellationToken.ThrowIfCancellationRequested();
                    }
                    catch (OperationCanceledException)
                    {
                        LogWinEventsHelper.LogWarningMessage(
                            "AmazonS3Tools.DeleteFiles method received the cancel param1.  Operation Aborted.");
                    }
                    return false;
                }
                iteration++;
                ProgressPercentOverall = (int)((iteration / total) * 100);
                int statusCode;
                // A 404 status counts as done: the item is still reported, with WasDeleted false,
                // so the returned list includes blobs that were already gone. DeleteFileFromCloud
                // below reports a missing blob as 404. Any other failure leaves the item out of
                // the list.
                if (DeleteFile(fileItem, out statusCode) || statusCode == 404)
                {
                    successfulDeletedCloudItems.Add(new DeleteFileCloudItem()
                    {
                        Key = fileItem.Key,
                        DirectoryName = fileItem.DirectoryName,
                        FullName = fileItem.FullName,
                        Name = fileItem.Name,
                        WasDeleted = !(statusCode == 404)
                    });
                }

                // These counters are copied into every progress event that ProgressCallback
                // raises.
                CurrentFileIteration = (int)iteration;
                TotalFilesToTransfer = (int)total;
                ProgressCallback(0, 0, ProgressPercentOverall, fileItem.FullName);

            }
            // Returns true even when some deletes failed; successfulDeletedCloudItems shows which
            // keys were actually handled.
            return true;
        }

        /// <summary>
        /// Each call becomes one SingleFileInfo event. Byte counts are truncated from double to
        /// long, and the overall percentage and file counters come from instance state rather than
        /// from the arguments.
        /// </summary>
        [CatchAllExceptionHandling]
        protected override void ProgressCallback(double totalBytesRead, double totalBytes, int iProgressPercentage, string message)
        {
            OnOperationFileProgress(this, new OperationProgressEventArgs
                                          {
                                              ProgressBarDataType = ProgressBarDataType.SingleFileInfo,
                                              PercentDoneForFile = iProgressPercentage,
                                              PercentDoneOverall = ProgressPercentOverall,
                                              TotalBytes = (long)totalBytes,
                                              CompletedBytes = (long)totalBytesRead,
                                              ErrorMessageToDisplay = string.Empty,
                                              ErrorOccured = false,
                                              FileIteration = CurrentFileIteration,
                                              TotalFilesToTransfer = TotalFilesToTransfer,
                                              CurrentPart = 0,
                                              TotalPartsToTransfer = 0,
                                              IsMultiPartOperation = false,
                                              CurrentFile = message
                                          });
        }

        [CatchAllExceptionHandling]
        protected override bool DeleteFileFromCloud(GetFileCloudItem fileCloudItem, out int statusCode)
        {
            try
            {
                var account = GetCloudStorageAccount();
                var blobClient = account.CreateCloudBlobClient();
                var containerName = MakeContainerName("TestContainerName");
                // Container creation is on, so deleting from a missing container creates it first
                // and then reports the blob as not found.
                var container = GetContainer(blobClient, containerName, true);
                var blob = container.GetBlobReference(fileCloudItem.Key);
                blob.Delete();
                // Status codes: 0 for success, 404 when the blob is missing, 1 for any other
                // storage error. Other exception types propagate without setting a code.
                statusCode = 0;
                return true;
            }
            catch (StorageClientException e)
            {
                if (e.StatusCode == HttpStatusCode.NotFound)
                {
                    statusCode = (int)HttpStatusCode.NotFound;
                    return false;
                }
            }
            statusCode = 1;
            return false;
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Builds a container name from any text. It prefixes "blob", keeps letters and digits, and
        /// keeps a '-' only when it is not the first input character and the previous input
        /// character is not '-'. The name is then lowercased, cut to 63 characters, and stripped of
        /// trailing dashes. "My--Docs!" gives "blobmy-docs", "TestContainerName" gives
        /// "blobtestcontainername", and a null or empty name gives just "blob".
        /// </summary>
        [CatchAllExceptionHandling]
        private static string MakeContainerName(string name)
        {
            var sb = new StringBuilder();
            sb.Append("blob");
            if (!string.IsNullOrEmpty(name))
            {
                for (var i = 0; i < name.Length; i++)
                {
                    if (char.IsLetterOrDigit(name[i])
                            || (i > 0 && '-' == name[i] && '-' != name[i - 1]))
                    {
                        sb.Append(name[i]);
                    }
                }
            }
            var containerNameToCreate = sb.ToString().ToLower();
            // 63 is the longest container name Azure accepts; trimming dashes after the cut keeps
            // the name from ending in '-'.
            if (containerNameToCreate.Length > 63)
            {
                containerNameToCreate = containerNameToCreate.Substring(0, 63);
            }
            return containerNameToCreate.TrimEnd('-');
        }

        /// <summary>
        /// Returns a container reference. With createIfNotExists it creates the container when
        /// absent; otherwise FetchAttributes confirms the container exists, and a ResourceNotFound
        /// error becomes an ArgumentException naming it. Other storage errors are rethrown
        /// unchanged.
        /// </summary>
        [CatchAllExceptionHandling]
        private static CloudBlobContainer GetContainer(CloudBlobClient blobClient, string containerName, bool createIfNotExists)
        {
            var container = blobClient.GetContainerReference(containerName);
            if (createIfNotExists)
            {
                container.CreateIfNotExist();
            }
            else
            {
                try
                {
                    container.FetchAttributes();
                }
                catch (StorageClientException e)
                {
                    if (e.ErrorCode == StorageErrorCode.ResourceNotFound)
                    {
                        throw new ArgumentException("Container " + containerName + " does not exist in this storage account.");
                    }
                    throw;
                }
            }
            return container;
        }

        /// <summary>
        /// Deletes the whole container named by MakeContainerName(containerName), including all its
        /// blobs. A container that is already gone returns false, other storage errors are
        /// rethrown, and a null or empty name throws ArgumentNullException.
        /// </summary>
        [CatchAllExceptionHandling]
        internal bool DeleteContainer(string containerName)
        {
            if (string.IsNullOrEmpty(containerName))
            {
                throw new ArgumentNullException("containerName");
            }
            try
            {
                var account = GetCloudStorageAccount();
                var blobClient = account.CreateCloudBlobClient();
                var containerNameFormatted = MakeContainerName(containerName);
                var container = blobClient.GetContainerReference(containerNameFormatted);
                container.Delete();
                return true;
            }
            catch (StorageClientException e)
            {
                if (e.StatusCode == HttpStatusCode.NotFound)
                {
                    return false;
                }
                throw;
            }
        }

        /// <summary>
        /// FetchAttributes loads properties and metadata in one request so that blob.Metadata is
        /// populated. A missing blob gives false with metadata left null, and other storage errors
        /// are rethrown.
        /// </summary>
        [CatchAllExceptionHandling]
        private bool GetBlobMetadata(CloudBlob blob, out NameValueCollection metadata)
        {
            metadata = null;
            try
            {
                blob.FetchAttributes();
                metadata = blob.Metadata;
                return true;
            }
            catch (StorageClientException e)
            {
                if (e.StatusCode == HttpStatusCode.NotFound)
                {
                    return false;
                }
                throw;
            }
        }

        /// <summary>
        /// Reads Length bytes starting from the stream's current position. Disposing the reader
        /// also closes the underlying stream, so the stream cannot be used afterwards.
        /// </summary>
        [CatchAllExceptionHandling]
        private static byte[] GetFileBytes(FileStream fileStream)
        {
            using (var r = new BinaryReader(fileStream))
            {
                var fileBytes = r.ReadBytes((int)fileStream.Length);
                r.Close();
                return fileBytes;
            }
        }
        #endregion
    }
}
