/*
 * Implements the Amazon S3 side of the cloud storage layer: it lists folders and files in the main
 * bucket, uploads local files as single puts or multi-part uploads, downloads them back to their
 * original paths, deletes them, and keeps account settings in the registry. Every network call
 * builds a short-lived client from the account keys that Initialize creates, so Initialize must
 * run first. Batch methods loop over files, check the background worker for cancellation before
 * each one, and update shared progress fields that the SDK progress handlers copy into
 * OperationProgressEventArgs. Object keys are the static prefix in _keyName plus the file path
 * without its root. The file's folder, name and full path travel as object metadata, and listing
 * reads them back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using Amazon.S3.Model;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;
using SelsaVel.CloudCache;
using SelsaVel.CloudStorage.Azure;
using SelsaVel.CloudStorage.Enums;
using SelsaVel.CloudStorage.Interfaces;
using SelsaVel.CloudStorage.MetaData;
using SelsaVel.ParellelActions;
using LogWinEvents;
using RegistryManipulator.Enums;
using StorageTools;
using StorageTools.BackupData;
using StorageTools.CloudData;
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using RegistryManipulator;

namespace SelsaVel.CloudStorage.AmazonS3
{
    /// <summary>
    /// This class handles all actions necessary in order to either store or retrieve items to or from 
    /// the AmazonS3 Cloud Storages (aka AmazonS3).
    /// </summary>
    [CatchAllExceptionHandling(LoggingLevel.Disabled)]
    internal class AmazonS3Tools : CloudStorageBase
    {
        /// <summary>
        /// Holds the last directory listing produced by RetrieveItemsFromCloud, exposed through
        /// DirectoriesFromCloud; it stays null until a directory retrieval has run.
        /// </summary>
        private CloudRetrieveDirectories _directoriesFromCloud;
        /// <summary>
        /// Holds the last file listing from RetrieveItemsFromCloud, exposed through FilesFromCloud;
        /// each RetrieveFiles call replaces it rather than merging into it.
        /// </summary>
        private CloudRetrieveFiles _filesFromCloud;
        /// <summary>
        /// Static, so every instance shares one prefix. TransferAllFiles sets it before uploads,
        /// and CreateFinalKeyName puts it in front of each key. Single-file uploads reuse whichever
        /// value was set last, starting from the manual backup prefix.
        /// </summary>
        private static string _keyName = "ManualBackups/";
        /// <summary>
        /// Static flag copied into every upload progress event, together with _errorMessage.
        /// </summary>
        private static bool _errorOccured;
        private static string _errorMessage;
        /// <summary>
        /// Overall percentage for the running batch or multi-part upload. The loops write it and
        /// every progress handler reads it; for three files it steps 33, 66, 100.
        /// </summary>
        private int _progressPercentOverall;
        /// <summary>
        /// 1-based index of the current file in the batch, paired with _totalFilesToTransfer in
        /// progress events.
        /// </summary>
        private int _currentFileIteration;
        private int _totalFilesToTransfer;
        /// <summary>
        /// Number of parts already uploaded in the current multi-part transfer, shown against
        /// _totalPartsToTransfer in part progress events.
        /// </summary>
        private long _currentPart;
        private long _totalPartsToTransfer;
        /// <summary>
        /// TransferFile sets this before each upload so progress events can tell single puts from
        /// multi-part uploads.
        /// </summary>
        private bool _isMultiPartOperation;
        /// <summary>
        /// Path of the file currently being uploaded, reported as CurrentFile by the upload
        /// progress handlers.
        /// </summary>
        private string _filePathName;

        #region Events and EventHandlers

        internal event TransferToAmazonS3ErrorEventHandler TransferToAmazonS3Error;
        #endregion

        #region Fields and Properties
        // Internal Tools
        protected CloudMetaData<Amazon.SimpleDB.Model.Attribute> CloudMetaData;
        /// <summary>
        /// FilterFilesAction uses this to drop files by their backup detection attributes, with
        /// CloudMetaData as its metadata source.
        /// </summary>
        protected DoParallelFilterFiles<Amazon.SimpleDB.Model.Attribute> ParallelForFilterFiles = new DoParallelFilterFiles<Amazon.SimpleDB.Model.Attribute>();

        /// <summary>
        /// Asynchronous operation wrapper for background file processing.
        /// </summary>
        public override BackgroundWorker CurrentBackgroundWorker { get;  set; }

        /// <summary>
        /// The arguments to be passed into the associated delegate's target method for performing the operation.
        /// </summary>
        public override DoWorkEventArgs CurrentDoWorkEventArgs { get; set; }

        /// <summary>
        /// Initialize sets this to AmazonS3AccountKeys, and every client-creating method casts it
        /// back to that type, so another key type here would fail those casts.
        /// </summary>
        internal override CloudAccountKeys ThisCloudAccountKeys { get; set; }

        internal override ICloudRetrieveDirectories DirectoriesFromCloud
        {
            get { return _directoriesFromCloud; }
        }

        internal override ICloudRetrieveFiles FilesFromCloud
        {
            get { return _filesFromCloud; }
        }

        /// <summary>
        /// Passed to the parallel file filter so that filtering can stop early.
        /// </summary>
        internal override CancellationToken CancellationToken { get; set; }

        internal override int MaxCount { get; set; }

        internal override string Marker { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Dispatches a retrieve action and caches its output in _directoriesFromCloud or
        /// _filesFromCloud, where callers read it through the matching property. The bool result
        /// comes straight from the chosen method. An unknown action throws
        /// ArgumentOutOfRangeException before any request is sent.
        /// </summary>
        internal override bool RetrieveItemsFromCloud(CloudOperationActions cloudRetrieveActions, string parentDirectory = null, string delimiter = null)
        {
            switch (cloudRetrieveActions)
            {
                case CloudOperationActions.RetrieveRootDirectories:
                    ICloudRetrieveDirectories directories;
                    var resultRoot = RetrieveRootDirectories(out directories);
                    // The cast assumes the base call produced a CloudRetrieveDirectories; any
                    // other implementation throws InvalidCastException here.
                    _directoriesFromCloud = (CloudRetrieveDirectories)directories;
                    return resultRoot;
                case CloudOperationActions.RetrieveDirectories:
                    ICloudRetrieveDirectories directories100;
                    // Lists one level below parentDirectory, with the caller's delimiter deciding
                    // how keys are grouped into folder prefixes.
                    var result = RetrieveDirectories(parentDirectory, 100, "/", out directories100, delimiter);
                    _directoriesFromCloud = (CloudRetrieveDirectories)directories100;
                    return result;
                case CloudOperationActions.RetrieveFiles:
                    ICloudRetrieveFiles filesFromCloud;
                    var resultRetrieveFiles = RetrieveFiles(parentDirectory, out filesFromCloud, delimiter);
                    _filesFromCloud = (CloudRetrieveFiles)filesFromCloud;
                    return resultRetrieveFiles;
                default:
                    throw new ArgumentOutOfRangeException("cloudRetrieveActions");
            }
        }

        protected override bool RetrieveRootDirectories(out ICloudRetrieveDirectories directories)
        {
            return base.RetrieveRootDirectories(out directories);
        }
        
        [AmazonTransferFileExceptionHandling(LoggingLevel.Disabled)]
        protected override bool RetrieveDirectories(string prefix, int maxCount, string marker, out ICloudRetrieveDirectories directories, string delimiter = null)
        {
            // The result object is created before any network call, so the out value is set even
            // if the request later throws.
            directories = new CloudRetrieveDirectories();
            //Define the request parameters for the ListObjects method
            var request = new ListObjectsRequest()
            {
                BucketName = CloudServicesAPI.MainStorageContainerName,
                Prefix = prefix,
                Delimiter = delimiter
            };
            // Casting a null key set yields null, so calling this before Initialize fails with
            // NullReferenceException when the account name is read.
            var accountKeys = (AmazonS3AccountKeys) ThisCloudAccountKeys;
            using (var client = AWSClientFactory.CreateAmazonS3Client(accountKeys.AccountName, accountKeys.SecretAccessKey))
            {
                // One ListObjects call returns a single page. IsTruncated and NextMarker let a
                // caller tell that more results exist and where the next page starts.
                using (ListObjectsResponse response = client.ListObjects(request))
                {
                    // With a delimiter set, S3 groups keys that share the next path segment into
                    // CommonPrefixes, which become the folder names. For keys "C/a/1.txt" and
                    // "C/b/2.txt", prefix "C/" with delimiter "/" gives "C/a/" and "C/b/".
                    directories.Directories = response.CommonPrefixes.ToArray();
                    directories.IsTruncated = response.IsTruncated;
                    directories.NextMarker = response.NextMarker;
                }
            }
            return true;
        }

        [AmazonTransferFileExceptionHandling(LoggingLevel.Disabled)]
        protected override bool RetrieveFiles(string prefix, out ICloudRetrieveFiles files, string delimiter = null)
        {
            // Same out-first pattern as RetrieveDirectories; the key cast below has the same
            // Initialize precondition.
            files = new CloudRetrieveFiles();
            // Get the BlobContainer name.
            var containerName = CloudServicesAPI.MainStorageContainerName;
            // Define the request parameters for the ListObjects method
            var request = new ListObjectsRequest()
            {
                BucketName = containerName,
                Prefix = prefix,
                Delimiter = delimiter
            };
            var accountKeys = (AmazonS3AccountKeys) ThisCloudAccountKeys;
            using (AmazonS3Client client = (AmazonS3Client)AWSClientFactory.CreateAmazonS3Client(accountKeys.AccountName, accountKeys.SecretAccessKey))
            {
                using (ListObjectsResponse response = client.ListObjects(request))
                {
                    // Sized to the page's object count, since exactly one item is added per listed
                    // object.
                    var getFileCloudItems = new List<GetFileCloudItem>(response.S3Objects.Count);
                    foreach (var s3Object in response.S3Objects)
                    {
                        // Each listed object costs one extra metadata request, so a page of n
                        // objects makes n + 1 calls to S3.
                        var metadataRequest = new GetObjectMetadataRequest();
                        metadataRequest.WithBucketName(containerName).WithKey(s3Object.Key);
                        var metadataResponse = client.GetObjectMetadata(metadataRequest);
                        // These metadata names must match the headers written by
                        // TransferFileToCloud and TransferFileMultiPartToAmazonS3. FilePath
                        // carries the original local path, which RestoreFileFromAmazonS3 later
                        // writes to.
                        var directoryName = metadataResponse.Metadata["x-amz-meta-directoryname"];
                        var fileName = metadataResponse.Metadata["x-amz-meta-filename"];
                        var filePath = metadataResponse.Metadata["x-amz-meta-filepath"];
                        // LastModified and size come from the listing itself, not from metadata.
                        // Key is the S3 object key used later to download and delete, distinct
                        // from the local FullName.
                        getFileCloudItems.Add(new GetFileCloudItem()
                                              {
                                                  DirectoryName = directoryName,
                                                  FullName = filePath,
                                                  Name = fileName,
                                                  LastModified = s3Object.LastModified,
                                                  FileSize = s3Object.Size,
                                                  Key = s3Object.Key
                                              });
                    }
                    // Only this page's objects are stored; the truncation flag and marker go with
                    // them so a caller can page onward.
                    files.Files = getFileCloudItems.ToArray();
                    files.IsTruncated = response.IsTruncated;
                    files.NextMarker = response.NextMarker;
                }
            }
            return true;
        }
        #endregion

        #region File Tools

        /// <summary>
        /// Must run before any other operation. It creates the account keys that every client is
        /// built from and binds the metadata store to the main bucket name.
        /// </summary>
        internal override void Initialize(object initData = null)
        {
            ThisCloudAccountKeys = new AmazonS3AccountKeys(this);
            var bucket = CloudServicesAPI.MainStorageContainerName;
            // The metadata store works with SimpleDB attributes under the same bucket name;
            // FilterFilesAction reads from it.
            CloudMetaData = new CloudMetaData<Amazon.SimpleDB.Model.Attribute>(bucket, new SimpleDB.AmazonDbMetaData(bucket));
        }

        /// <summary>
        /// Lists the main bucket to prove that the service answers and accepts the account keys. A
        /// failure is reported through the file progress event and returns false.
        /// </summary>
        public override bool CheckConnectivity()
        {
            // Built before the try block so both catch blocks can flag the same args and raise
            // them with their error text.
            var e = new OperationProgressEventArgs
            {
                ProgressBarDataType = ProgressBarDataType.SingleFileInfo,
                PercentDoneOverall = _progressPercentOverall,
                ErrorMessageToDisplay = string.Empty,
                CurrentFile = "Checking Connectivity..."
            };
            try
            {
                // Reports the start of the check through the retrieve progress event with zero
                // percent.
                ProgressCallback(0, 0, 0, "Checking Connectivity...");

                var accountKeys = (AmazonS3AccountKeys) ThisCloudAccountKeys;
                using (AmazonS3Client client = (AmazonS3Client)AWSClientFactory.CreateAmazonS3Client(accountKeys.AccountName, accountKeys.SecretAccessKey))
                {
                    var request = new ListObjectsRequest();
                    request.WithBucketName(CloudServicesAPI.MainStorageContainerName);
                    // Only whether the call succeeds matters; the response is disposed at once and
                    // its contents are ignored.
                    using (client.ListObjects(request))
                    {
                    }
                }
            }
            catch (AmazonS3Exception s3Ex)
            {
                Console.WriteLine(s3Ex);
                // S3 errors carry a service error code, so they are caught ahead of the general
                // handler to put that code in the message.
                e.ErrorOccured = true;
                e.ErrorMessageToDisplay = String.Format("AmazonS3 Error Occured - '{0}' - {1}", s3Ex.ErrorCode, s3Ex.Message);
                OnOperationFileProgress(this, e);
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure gets the generic message form and is reported the same way.
                Console.WriteLine(ex);
                e.ErrorOccured = true;
                e.ErrorMessageToDisplay = String.Format("Exception Occured - {0}", ex.Message);
                OnOperationFileProgress(this, e);
                return false;
            }
            return true;
        }

        protected override void AddToCloudCache(CloudCacheMetaData cloudMetaData)
        {
            // Forwards to the shared cache creator. The ref applies to this method's parameter, so
            // a replacement object would not reach this method's caller.
            CloudCacheCreator.AddCloudItemsFromCache(ref cloudMetaData);
        }
        
        /// <summary>
        /// Uploads every file under a folder using the manual backup key prefix. The worker and its
        /// DoWork args must be set, because the batch loop checks cancellation on them and sets
        /// Cancel.
        /// </summary>
        protected override bool TransferAllFiles(string directoryPath)
        {
            // Verify some resources are not null or empty.
            if (CurrentBackgroundWorker == null || CurrentDoWorkEventArgs == null)
                throw new NullReferenceException("The properties 'CurrentBackgroundWorker' and 'CurrentDoWorkEventArgs' MUST be set first.");
            // Start the transfer for AmazonS3
            _keyName = "ManualBackups/";
            List<string> files;
            // The list filled here sets the upload order.
            StorageAPI.GetFilesforDirectoryPath(directoryPath, out files);
            return TransferAllFilesToAmazonS3(files);
        }

        /// <summary>
        /// Uploads a chosen list of files under a prefix made from the trimmed drive name plus "/".
        /// A null list throws, but an empty list returns false before the drive name is checked, so
        /// an empty list with a null drive does not throw.
        /// </summary>
        protected override bool TransferAllFiles(string driveName, List<FileBackupItem> fileBackupItems)
        {
            // Verify some resources are not null or empty.
            if (CurrentBackgroundWorker == null || CurrentDoWorkEventArgs == null)
                throw new NullReferenceException("The properties 'CurrentBackgroundWorker' and 'CurrentDoWorkEventArgs' MUST be set first.");
            if (fileBackupItems == null)
                throw new ArgumentNullException("fileBackupItems");
            if (fileBackupItems.Count == 0)
                return false;
            if (String.IsNullOrEmpty(driveName))
                throw new ArgumentNullException("driveName");
            // Resets the static prefix before any key is built, so all files in this batch share
            // it.
            _keyName = StorageAPI.TrimDriveName(driveName) + @"/";
            // Start the transfer for AmazonS3
            var files = new List<string>(fileBackupItems.Count);
            // Only full paths are passed on; the rest of each FileBackupItem is not used by the
            // upload.
            files.AddRange(fileBackupItems.Select(fileBackupItem => fileBackupItem.FullName));
            return TransferAllFilesToAmazonS3(files);
        }

        protected override List<string> FilterFilesAction(List<string> files)
        {
            // Runs the backup-detection filter in parallel, honoring CancellationToken and
            // reporting through ProgressCallback.
            return ParallelForFilterFiles.FilterFilesByBackupDetectionAttributes(files, CancellationToken, this, CloudMetaData, ProgressCallback);
        }

        /// <summary>
        /// Uploads files one at a time and returns false only on cancellation; an empty list
        /// returns true at once without raising progress.
        /// </summary>
        private bool TransferAllFilesToAmazonS3(List<string> files)
        {
            // Verify if the incoming parameter is valid to use.
            if (files == null)
                throw new ArgumentNullException("files");
            // Define how many files we need to alert the user about the total number of files to transfer.
            float total = 0;
            // Float counters make the division fractional; with integers, 1/3 would be 0 and the
            // percentage would stay 0 until the last file.
            float totalLength = files.Count;
            // Each pass sets the overall percentage, which the cast truncates: for 4 files it is
            // 25, 50, 75, 100, and 1 of 3 gives 33.
            foreach (var file in files)
            {
                // Checked only between files, so an upload already running is stopped only through
                // the per-upload cancel callback.
                if (CurrentBackgroundWorker.CancellationPending)
                {
                    // Setting Cancel lets the worker's completion report the run as cancelled
                    // rather than finished.
                    CurrentDoWorkEventArgs.Cancel = true;
                    return false;
                }
                // Calculate the number of file to transfer.
                total++;
                // Calculate the percent based on the number of files to transfer, and inform the UI.
                _progressPercentOverall = (int)((total / totalLength) * 100);
                // Update some properties in order to only pass it as one argument in the 'ProgressCallback' method being reserved for singleFile transfers.
                _currentFileIteration = (int)total;
                // Written on every pass so the handlers always see this batch's total and not a
                // previous one.
                _totalFilesToTransfer = (int)totalLength;
                // Begins the transfer for the current file.
                TransferFile(file);
            }
            return true;
        }

        /// <summary>
        /// Checks the same worker preconditions as the batch paths, then hands off to the base
        /// class.
        /// </summary>
        protected override bool TransferSingleFile(string filePath)
        {
            // Verify some resources are not null or empty.
            if (CurrentBackgroundWorker == null || CurrentDoWorkEventArgs == null)
                throw new NullReferenceException("The properties 'CurrentBackgroundWorker' and 'CurrentDoWorkEventArgs' MUST be set first.");
            return base.TransferSingleFile(filePath);
        }

        /// <summary>
        /// Chooses the upload path by size. With chunking enabled and a file longer than ChunkSize
        /// it uses multi-part; otherwise it uses the base single-file path. A file exactly
        /// ChunkSize long goes as a single upload.
        /// </summary>
        protected override bool TransferFile(string filePath)
        {
            // Stored first so that progress events raised during the upload name this file.
            _filePathName = filePath;
            // Verify if file size is less than minimum to send in single operation.
            var lenghtOfFile = StorageAPI.GetFileLength(filePath);
            if (StorageAPI.TransferInChunks && lenghtOfFile > StorageAPI.ChunkSize)
            {
                _isMultiPartOperation = true;
                return TransferFileMultiPartToAmazonS3(filePath);
            }
            _isMultiPartOperation = false;
            return base.TransferFile(filePath);
        }
        
        /// <summary>
        /// Sends one file as a single PutObject with reduced-redundancy storage, carrying its local
        /// folder, name and full path as object metadata. The put runs through
        /// AsyncWaitUploadFileWithCancel with IsCancellationRequestedCallback. The method returns
        /// true only when that wait succeeds and the put itself reported true.
        /// </summary>
        [AmazonTransferFileExceptionHandling(LoggingLevel.Disabled)]
        protected override bool TransferFileToCloud(FileStream fileStream, System.IO.FileInfo fileInfo)
        {
            // Validate the arguments.
            if (fileStream == null)
                throw new ArgumentNullException("fileStream");
            if (fileInfo == null)
                throw new ArgumentNullException("fileInfo");
            // Get the BlobContainer name.
            var containerName = CloudServicesAPI.MainStorageContainerName;
            var accountKeys = (AmazonS3AccountKeys) ThisCloudAccountKeys;
            using (AmazonS3Client client = (AmazonS3Client)AWSClientFactory.CreateAmazonS3Client(accountKeys.AccountName, accountKeys.SecretAccessKey))
            {
                var request = new PutObjectRequest();
                // Built from the static prefix, so the key depends on which TransferAllFiles
                // overload ran last.
                var keyName = CreateFinalKeyName(fileInfo);
                // Create a new BlobBase instance & bind it to the data stream
                request.WithInputStream(fileStream);
                request.WithBucketName(containerName);
                request.WithKey(keyName);
                request.WithStorageClass(S3StorageClass.ReducedRedundancy);
                // Progress goes to request_PutObjectProgressEvent, which merges the SDK byte
                // counts with the batch fields.
                request.PutObjectProgressEvent += request_PutObjectProgressEvent;
                var headers = new System.Collections.Specialized.NameValueCollection
                              {
                                  {"x-amz-meta-directoryname", fileInfo.Directory.Name},
                                  {"x-amz-meta-filename", fileInfo.Name},
                                  {"x-amz-meta-filepath", fileInfo.FullName}
                              };
                // These three headers are the metadata that RetrieveFiles reads back by name, so
                // renaming one here breaks listing.
                request.AddHeaders(headers);
                // Set from inside the lambda, so it stays false unless DoPutObjectRequest ran to
                // completion.
                bool isPut = false;
                if (!AsyncWaitUploadFileWithCancel(request, client, (c, r) => isPut = DoPutObjectRequest(c, r), IsCancellationRequestedCallback) || !isPut)
                    return false;
                // Reached only on success; the early return above leaves the stream open in this
                // method.
                fileStream.Close();
            }
            return true;
        }

        /// <summary>
        /// Runs the put and disposes the response at once; true means PutObject returned without
        /// throwing.
        /// </summary>
        [AmazonTransferFileExceptionHandling(LoggingLevel.Disabled)]
        private static bool DoPutObjectRequest(AmazonS3Client client, PutObjectRequest request)
        {
            using (client.PutObject(request))
            {
            }
            return true;
        }

        /// <summary>
        /// Handed to the wait helpers so that an upload in flight can notice the worker's cancel
        /// request.
        /// </summary>
        private bool IsCancellationRequestedCallback()
        {
            return CurrentBackgroundWorker.CancellationPending;
        }

        /// <summary>
        /// Uploads a large file in 5 MiB parts: it initiates the upload with the metadata headers,
        /// sends each part in order, then completes using the collected part responses. On
        /// cancellation or a failed part wait it aborts the upload, so S3 discards the parts
        /// already stored, and returns false.
        /// </summary>
        [AmazonTransferFileExceptionHandling(LoggingLevel.Disabled)]
        private bool TransferFileMultiPartToAmazonS3(string filePath)
        {
            LogWinEventsHelper.LogInformationMessage("(Multi-Part Upload) File to transfer ->" + filePath);
            var uploadResponses = new List<UploadPartResponse>();
            var numberOfChunks = StorageAPI.CalculateFileChunkQuantity(filePath);
            var contentLength = new System.IO.FileInfo(filePath).Length;
            // Fixed at 5 MiB (5 × 1048576 = 5242880 bytes); it sets each part's length and the
            // step between file offsets.
            const long partSize = 5L * (long)(1024 * 1024);
            // The part total shown in progress comes from StorageAPI's chunk count, which is also
            // the denominator of the overall percentage below.
            _totalPartsToTransfer = numberOfChunks;
            // Initial options to upload multi-part operations to Amazon S3.
            var containerName = CloudServicesAPI.MainStorageContainerName;
            var accountKeys = (AmazonS3AccountKeys) ThisCloudAccountKeys;
            using (AmazonS3Client client = (AmazonS3Client)AWSClientFactory.CreateAmazonS3Client(accountKeys.AccountName, accountKeys.SecretAccessKey))
            {
                var fileInfo = new System.IO.FileInfo(filePath);
                var keyName = CreateFinalKeyName(fileInfo);
                // Create a list of upload responses and recieve the response.
                var initiateRequest = new InitiateMultipartUploadRequest().WithBucketName(containerName).WithKey(keyName).WithStorageClass(S3StorageClass.ReducedRedundancy);
                // The metadata headers and storage class go on the initiate request only; the
                // parts carry neither.
                var headers = new System.Collections.Specialized.NameValueCollection
                              {
                                  {"x-amz-meta-directoryname", fileInfo.Directory.Name},
                                  {"x-amz-meta-filename", fileInfo.Name},
                                  {"x-amz-meta-filepath", fileInfo.FullName}
                              };
                initiateRequest.AddHeaders(headers);
                // The returned UploadId ties every part, the abort and the complete call to this
                // one upload.
                var initResponse = client.InitiateMultipartUpload(initiateRequest);
                // Apply upload chunks by using the multipart upload operation
                long filePosition = 0;
                long current = 0;
                // Part numbers start at 1. For a 12 MiB file: part 1 starts at offset 0, part 2 at
                // 5 MiB and part 3 at 10 MiB. The offset then reaches 15 MiB, past the length, so
                // the loop ends after three parts.
                for (var j = 1; filePosition < contentLength; j++)
                {
                    // Checked before each part; aborting releases the parts already stored instead
                    // of leaving the upload pending.
                    if (CurrentBackgroundWorker.CancellationPending)
                    {
                        CurrentDoWorkEventArgs.Cancel = true;
                        client.AbortMultipartUpload(new AbortMultipartUploadRequest().WithBucketName(containerName).WithKey(keyName).WithUploadId(initResponse.UploadId));
                        return false;
                    }
                    var uploadRequest = new UploadPartRequest()
                                        .WithBucketName(containerName)
                                        .WithKey(keyName)
                                        .WithUploadId(initResponse.UploadId)
                                        .WithPartNumber(j)
                                        .WithPartSize(partSize)
                                        .WithFilePosition(filePosition)
                                        .WithFilePath(filePath);
                    // Forwards each part's byte progress to uploadRequest_UploadPartProgressEvent.
                    uploadRequest.UploadPartProgressEvent += uploadRequest_UploadPartProgressEvent;
                    // DoUploadPart appends each response to uploadResponses, which the complete
                    // request needs for the part ETags.
                    if (!AsyncWaitUploadFileWithCancel(uploadRequest, client, uploadResponses, DoUploadPart, IsCancellationRequestedCallback))
                    {
                        // A single failed or cancelled part aborts the whole upload.
                        client.AbortMultipartUpload(new AbortMultipartUploadRequest().WithBucketName(containerName).WithKey(keyName).WithUploadId(initResponse.UploadId));
                        return false;
                    }
                    // Calculate the number of file to transfer.
                    current++;
                    // Calculate the percent based on the number of files to transfer, and inform the UI.
                    _progressPercentOverall = (int)(((float)current/numberOfChunks)*100);
                    // With 4 chunks, after part 2 the overall percentage is 2/4 × 100 = 50, and
                    // this counter reads 2.
                    _currentPart = current;
                    // Moves forward one full part, keeping offsets in step with the part numbers.
                    filePosition += partSize;
                }
                // Complete the upload multipart operation.
                var completeRequest = new CompleteMultipartUploadRequest().WithBucketName(containerName).WithKey(keyName).WithUploadId(initResponse.UploadId).WithPartETags(uploadResponses);
                // S3 assembles the object from the listed part ETags only at this step; before it,
                // no object exists under the key.
                CompleteMultipartUploadResponse completeUploadResponse = client.CompleteMultipartUpload(completeRequest);
            }
            return true;
        }

        /// <summary>
        /// Uploads one part and adds its response to the shared list; the list keeps that response
        /// after the using block ends, for the complete request.
        /// </summary>
        [AmazonTransferFileExceptionHandling(LoggingLevel.Disabled)]
        private static void DoUploadPart(AmazonS3Client client, UploadPartRequest uploadRequest, IList<UploadPartResponse> uploadResponses)
        {
            using (UploadPartResponse uploadResponse = client.UploadPart(uploadRequest))
            {
                uploadResponses.Add(uploadResponse);
            }
        }

        /// <summary>
        /// Joins the static prefix and the rootless path: with prefix "ManualBackups/" and
        /// C:\Data\a.txt, the key is "ManualBackups/Data/a.txt".
        /// </summary>
        private static string CreateFinalKeyName(System.IO.FileInfo fileInfo)
        {
            var filePathWithoutRoot = GetFilePathWithoutRoot(fileInfo.FullName);
            return String.Concat(_keyName, filePathWithoutRoot);
        }

        /// <summary>
        /// Strips the path root and turns backslashes into forward slashes so keys use S3-style
        /// separators. "C:\Data\a.txt" has the root "C:\" and becomes "Data/a.txt". A relative
        /// "Data\a.txt" has an empty root, so only its slashes change.
        /// </summary>
        public static string GetFilePathWithoutRoot(string fullName)
        {
            var pathRoot = Path.GetPathRoot(fullName);
            // The StartsWith check, which ignores case, makes sure Substring runs only when the
            // root really begins the string.
            var removedDriveLetter = String.IsNullOrEmpty(pathRoot) || !fullName.StartsWith(pathRoot, StringComparison.OrdinalIgnoreCase)
                                         ? fullName
                                         : fullName.Substring(pathRoot.Length);
            var replacedSlashToWinSlash = removedDriveLetter.Replace(@"\", @"\");
            var finalKeyName = replacedSlashToWinSlash.Replace(@"\", @"/");
            return finalKeyName;
        }

        /// <summary>
        /// Downloads each item in order to its original local path. It checks cancellation before
        /// each item and updates the shared progress fields that response_WriteObjectProgressEvent
        /// reads. Only cancellation makes it return false.
        /// </summary>
        [AmazonTransferFileExceptionHandling(LoggingLevel.Disabled)]
        protected override bool RestoreFiles(List<GetFileCloudItem> fileCloudItems, out List<DeleteFileCloudItem> restoredCloudItems)
        {
            restoredCloudItems = null;
            // Verify some resources are not null or empty.
            if (CurrentBackgroundWorker == null || CurrentDoWorkEventArgs == null)
                throw new NullReferenceException("The properties 'CurrentBackgroundWorker' and 'CurrentDoWorkEventArgs' MUST be set first.");
            if (fileCloudItems == null)
                throw new ArgumentNullException("fileCloudItems");
            // Define how many files we need to alert the user about the total number of files to transfer.
            float total = 0;
            // Float count so that the per-item percentage divides fractionally, as in the upload
            // loop.
            float totalLength = fileCloudItems.Count;
            foreach (var file in fileCloudItems)
            {
                if (CurrentBackgroundWorker.CancellationPending)
                {
                    LogWinEventsHelper.LogWarningMessage("AmazonS3Tools.RestoreFiles method received the cancel request.  Operation Aborted.");
                    CurrentDoWorkEventArgs.Cancel = true;
                    return false;
                }
                // Calculate the number of file to transfer.
                total++;
                // Calculate the percent based on the number of files to transfer, and inform the UI.
                _progressPercentOverall = (int)((total / totalLength) * 100);
                // Update some properties in order to only pass it as one argument in the 'ProgressCallback' method being reserved for singleFile transfers.
                _currentFileIteration = (int)total;
                // Same percentage scheme as uploads: item 2 of 5 gives 40.
                _totalFilesToTransfer = (int)totalLength;
                // Begins the transfer for the current file.
                RestoreFileFromAmazonS3(file);
            }
            return true;
        }

        /// <summary>
        /// Restores one item with no worker check; the restore path itself does not touch
        /// CurrentBackgroundWorker.
        /// </summary>
        protected override bool RestoreSingleFile(GetFileCloudItem fileCloudItem)
        {
            return RestoreFileFromAmazonS3(fileCloudItem);
        }
        
        /// <summary>
        /// Fetches the object by its S3 Key and writes it to the local FullName taken from
        /// metadata. An empty FullName is logged and returns false before any request is sent.
        /// </summary>
        [AmazonTransferFileExceptionHandling(LoggingLevel.Disabled)]
        private bool RestoreFileFromAmazonS3(GetFileCloudItem fileCloudItem)
        {
            // Get the BlobContainer name.
            var containerName = CloudServicesAPI.MainStorageContainerName;
            // The full path to save the file.
            var fullPath = fileCloudItem.FullName;
            if (String.IsNullOrEmpty(fullPath))
            {
                LogWinEventsHelper.LogErrorMessage("The 'FullName' to save file to is null or empty, which is not allowed.");
                return false;
            }
            var accountKeys = (AmazonS3AccountKeys) ThisCloudAccountKeys;
            using (AmazonS3Client client = (AmazonS3Client)AWSClientFactory.CreateAmazonS3Client(accountKeys.AccountName, accountKeys.SecretAccessKey))
            {
                var request = new GetObjectRequest().WithBucketName(containerName).WithKey(fileCloudItem.Key);
                using (GetObjectResponse response = client.GetObject(request))
                {
                    // Subscribed before the write starts, so progress is reported while the file
                    // is written to disk.
                    response.WriteObjectProgressEvent += response_WriteObjectProgressEvent;
                    response.WriteResponseStreamToFile(fullPath);
                }
            }
            return true;
        }

        protected override bool DeleteSingleFile(GetFileCloudItem fileCloudItem)
        {
            // The status code is discarded here; only the bool reaches the caller.
            int statusCode;
            return DeleteFile(fileCloudItem, out statusCode);
        }

        /// <summary>
        /// Deletes items one at a time. It records a DeleteFileCloudItem only for those that
        /// DeleteFile reports as deleted, and raises a completed progress event for every item
        /// either way. Only cancellation returns false, and the list collected so far is still
        /// handed back.
        /// </summary>
        [AmazonTransferFileExceptionHandling(LoggingLevel.Disabled)]
        protected override bool DeleteFiles(List<GetFileCloudItem> fileCloudItems, out List<DeleteFileCloudItem> deletedCloudItems)
        {
            // Verify some resources are not null or empty.
            if (CurrentBackgroundWorker == null || CurrentDoWorkEventArgs == null)
                throw new NullReferenceException("The properties 'CurrentBackgroundWorker' and 'CurrentDoWorkEventArgs' MUST be set first.");
            if (fileCloudItems == null)
                throw new ArgumentNullException("fileCloudItems");
            // Created before the loop, so the out value is set even when cancellation exits early.
            deletedCloudItems = new List<DeleteFileCloudItem>();
            // Define how many files we need to alert the user about the total number of files to transfer.
            float total = 0;
            // Float count for the fractional percentage, as in the other batch loops.
            float totalLength = fileCloudItems.Count;
            foreach (var file in fileCloudItems)
            {
                if (CurrentBackgroundWorker.CancellationPending)
                {
                    LogWinEventsHelper.LogWarningMessage("AmazonS3Tools.DeleteFiles method received the cancel request.  Operation Aborted.");
                    CurrentDoWorkEventArgs.Cancel = true;
                    return false;
                }
                // Calculate the number of file to transfer.
                total++;
                // Calculate the percent based on the number of files to transfer, and inform the UI.
                _progressPercentOverall = (int)((total / totalLength) * 100);
                // Begins the transfer for the current file.
                int statusCode;
                // A false result only leaves the item out of deletedCloudItems; the loop goes on
                // to the next item.
                bool result = DeleteFile(file, out statusCode);
                if (result)
                {
                    deletedCloudItems.Add(new DeleteFileCloudItem
                                          {
                                              Key = file.Key,
                                              DirectoryName = file.DirectoryName,
                                              FullName = file.FullName,
                                              Name = file.Name,
                                              WasDeleted = true
                                          });
                }
                // Each item counts as 100% done for the file, with the overall share taken from
                // the loop.
                OnOperationFileProgress(this, new OperationProgressEventArgs()
                                              {
                                                  ProgressBarDataType = ProgressBarDataType.SingleFileInfo,
                                                  PercentDoneForFile = 100,
                                                  PercentDoneOverall = _progressPercentOverall,
                                                  TotalBytes = 0,
                                                  CompletedBytes = 0,
                                                  ErrorMessageToDisplay = "",
                                                  ErrorOccured = false
                                              });
            }
            return true;
        }

        /// <summary>
        /// Deletes the object by its Key. statusCode is 0 once a request is made, and 1 when
        /// FullName is empty or any exception occurs. The bool result is the response's
        /// IsDeleteMarker flag.
        /// </summary>
        [AmazonTransferFileExceptionHandling(LoggingLevel.Disabled)]
        protected override bool DeleteFileFromCloud(GetFileCloudItem fileCloudItem, out int statusCode)
        {
            try
            {
                // Get the BlobContainer name.
                var containerName = CloudServicesAPI.MainStorageContainerName;
                // The full path to save the file.
                var fullPath = fileCloudItem.FullName;
                // Assigned before any return path so that the out parameter is always set.
                statusCode = 0;
                // Items without a local FullName are refused before S3 is contacted.
                if (String.IsNullOrEmpty(fullPath))
                {
                    LogWinEventsHelper.LogErrorMessage("The 'FullName' to save file to is null or empty, which is not allowed.");
                    statusCode = 1;
                    return false;
                }
                var result = false;
                var accountKeys = (AmazonS3AccountKeys) ThisCloudAccountKeys;
                using (var client = AWSClientFactory.CreateAmazonS3Client(accountKeys.AccountName, accountKeys.SecretAccessKey))
                {
                    var request = new DeleteObjectRequest();
                    request.WithBucketName(containerName).WithKey(fileCloudItem.Key);
                    using (DeleteObjectResponse response = client.DeleteObject(request))
                    {
                        // The result is taken from the response before it is disposed.
                        result = response.IsDeleteMarker;
                        System.Net.WebHeaderCollection headers = response.Headers;
                        // Response headers are written to the console as diagnostics only.
                        foreach (string key in headers.Keys)
                        {
                            Console.WriteLine("Response Header: {0}, Value: {1}", key, headers.Get(key));
                        }

                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                statusCode = 1;
                return false;
            }
        }

        protected override bool RestoreFileFromCloud(GetFileCloudItem fileCloudItem)
        {
            return false;
        }

        /// <summary>
        /// Writes each account key to the LocalMachine registry under the application's software
        /// subkey, which on Windows normally needs administrator rights. Null entries are skipped
        /// and failures are only logged. A non-null collection always returns true, and a null one
        /// returns false.
        /// </summary>
        internal override bool SetAccountRegistryKeys<TEnum>(ICloudAccountRegistryCollection<TEnum> cloudAccountRegistryCollection)
        {
            if (cloudAccountRegistryCollection == null)
                return false;
            foreach (ICloudAccountRegistryKeys<TEnum> accountKeys in cloudAccountRegistryCollection.ICloudAccountRegistryKeys)
            {
                if (accountKeys == null)
                    continue;
                var registryName = accountKeys.RegistryName;
                var registryValue = accountKeys.RegistryValue;
                // Called for every entry, so the parent key exists before each write.
                CloudServicesAPI.VerifyCoreRegistryKeyContainerExist();
                if (!RegistryAPI.SetRegistryKeyValue(RegistryRootKeysEnum.LocalMachine, "Software\\RalteDor\\", registryName.ToString(), registryValue))
                    LogWinEventsHelper.LogErrorMessage(String.Format("'SetAccountRegistryKeys' method failed to set the new AmazonS3 RegKey '{0}'.", registryName));
            }
            return true;
        }

        /// <summary>
        /// Fills each entry's RegistryValue from the same registry location and returns the same
        /// collection instance; a null collection returns null.
        /// </summary>
        internal override ICloudAccountRegistryCollection<TEnum> GetAccountRegistryKeys<TEnum>(ICloudAccountRegistryCollection<TEnum> cloudAccountRegistryCollection)
        {
            if (cloudAccountRegistryCollection == null)
                return null;
            foreach (ICloudAccountRegistryKeys<TEnum> accountKeys in cloudAccountRegistryCollection.ICloudAccountRegistryKeys)
            {
                if (accountKeys == null)
                    continue;
                var registryName = accountKeys.RegistryName;
                CloudServicesAPI.VerifyCoreRegistryKeyContainerExist();
                object registryValue;
                // A failed read is logged, and the loop goes on with the next entry.
                if (!RegistryAPI.GetRegistryKeyValue(RegistryRootKeysEnum.LocalMachine, "Software\\RalteDor\\", registryName.ToString(), out registryValue))
                    LogWinEventsHelper.LogErrorMessage(String.Format("'GetAccountRegistryKeys' method failed to get the AmazonS3 RegKey '{0}' for RegValue {1}.", registryName, registryValue));
                // Assigned even after a failed read, so the entry takes whatever value the read
                // left in registryValue.
                accountKeys.RegistryValue = registryValue;
            }
            return cloudAccountRegistryCollection;
        }

        /// <summary>
        /// Reads one key from the same location. The argument must not be null, since its
        /// RegistryName is read first.
        /// </summary>
        protected internal override ICloudAccountRegistryKeys<TEnum> GetAccountRegistryKeyValue<TEnum>(ICloudAccountRegistryKeys<TEnum> cloudAccountRegistryKey)
        {
            var registryName = cloudAccountRegistryKey.RegistryName;
            CloudServicesAPI.VerifyCoreRegistryKeyContainerExist();
            object registryValue;
            if (!RegistryAPI.GetRegistryKeyValue(RegistryRootKeysEnum.LocalMachine, "Software\\RalteDor\\", registryName.ToString(), out registryValue))
                LogWinEventsHelper.LogErrorMessage(String.Format("'GetAccountRegistryKeys' method failed to get the AmazonS3 RegKey '{0}' for RegValue {1}.", registryName, registryValue));
            cloudAccountRegistryKey.RegistryValue = registryValue;
            return cloudAccountRegistryKey;
        }

        /// <summary>
        /// Turns a text progress message into a retrieve progress event that carries only the
        /// overall percentage and the message. Byte counts and file numbers are zero, and the file
        /// percentage is fixed at 100.
        /// </summary>
        protected override void ProgressCallback(double totalBytesRead, double totalBytes, int iProgressPercentage, string message)
        {
            OnRetrieveFileProgress(new OperationProgressEventArgs()
                                   {
                                       ProgressBarDataType = ProgressBarDataType.SingleFileInfo,
                                       PercentDoneForFile = 100,
                                       PercentDoneOverall = iProgressPercentage,
                                       TotalBytes = 0,
                                       CompletedBytes = 0,
                                       FileIteration = 0,
                                       TotalFilesToTransfer = 0,
                                       ErrorMessageToDisplay = "",
                                       ErrorOccured = false,
                                       CurrentFile = message
                                   });
        }

        /// <summary>
        /// Reports download progress: the byte counts come from the SDK, and the batch position
        /// comes from the fields that RestoreFiles updated.
        /// </summary>
        void response_WriteObjectProgressEvent(object sender, WriteObjectProgressArgs e)
        {
            OnOperationFileProgress(this, new OperationProgressEventArgs()
                                          {
                                              ProgressBarDataType = ProgressBarDataType.SingleFileInfo,
                                              PercentDoneForFile = e.PercentDone,
                                              PercentDoneOverall = _progressPercentOverall,
                                              FileIteration = _currentFileIteration,
                                              TotalFilesToTransfer = _totalFilesToTransfer,
                                              TotalBytes = e.TotalBytes,
                                              CompletedBytes = e.TransferredBytes,
                                              ErrorMessageToDisplay = "",
                                              ErrorOccured = false
                                          });
        }

        /// <summary>
        /// Lists the bucket to test whether it exists, and creates it with PutBucket otherwise;
        /// both outcomes return true.
        /// </summary>
        [AmazonTransferFileExceptionHandling(LoggingLevel.Disabled)]
        internal override bool VerifyStorageContainerExist(string containerName)
        {
            var accountKeys = (AmazonS3AccountKeys) ThisCloudAccountKeys;
            using (AmazonS3Client client = (AmazonS3Client)AWSClientFactory.CreateAmazonS3Client(accountKeys.AccountName, accountKeys.SecretAccessKey))
            {
                var request = new ListObjectsRequest();
                request.WithBucketName(containerName);
                // Reuses the list request built above as the existence probe.
                if (DoesBucketExist(client, request))
                    return true;
                PutBucketRequest putBucketRequest = new PutBucketRequest();
                // Variable with the name of the bucket in Amazon S3.
                putBucketRequest.WithBucketName(containerName);
                client.PutBucket(putBucketRequest);
                return true;
            }
        }

        [AmazonTransferFileExceptionHandling(LoggingLevel.Disabled)]
        private static bool DoesBucketExist(AmazonS3Client client, ListObjectsRequest request)
        {
            // Returns true as soon as ListObjects completes.
            client.ListObjects(request);
            return true;
        }

        /// <summary>
        /// Reports part progress. e holds the byte counts for the current part, while the part
        /// counter, file counters and path come from the shared fields that the upload methods set.
        /// </summary>
        void uploadRequest_UploadPartProgressEvent(object sender, UploadPartProgressArgs e)
        {
            OnOperationFileProgress(sender, new OperationProgressEventArgs()
                                          {
                                              ProgressBarDataType = ProgressBarDataType.SingleFileInfo,
                                              PercentDoneForFile = e.PercentDone,
                                              PercentDoneOverall = _progressPercentOverall,
                                              TotalBytes = e.TotalBytes,
                                              CompletedBytes = e.TransferredBytes,
                                              ErrorMessageToDisplay = _errorMessage,
                                              ErrorOccured = _errorOccured,
                                              FileIteration = _currentFileIteration,
                                              TotalFilesToTransfer = _totalFilesToTransfer,
                                              CurrentPart = _currentPart,
                                              TotalPartsToTransfer = _totalPartsToTransfer,
                                              IsMultiPartOperation = _isMultiPartOperation,
                                              CurrentFile = _filePathName
                                          });
        }

        /// <summary>
        /// Uses the same field mapping as the part handler, for the single-request uploads started
        /// in TransferFileToCloud.
        /// </summary>
        void request_PutObjectProgressEvent(object sender, PutObjectProgressArgs e)
        {
            OnOperationFileProgress(sender, new OperationProgressEventArgs()
                                            {
                                                ProgressBarDataType = ProgressBarDataType.SingleFileInfo,
                                                PercentDoneForFile = e.PercentDone,
                                                PercentDoneOverall = _progressPercentOverall,
                                                TotalBytes = e.TotalBytes,
                                                CompletedBytes = e.TransferredBytes,
                                                ErrorMessageToDisplay = _errorMessage,
                                                ErrorOccured = _errorOccured,
                                                FileIteration = _currentFileIteration,
                                                TotalFilesToTransfer = _totalFilesToTransfer,
                                                CurrentPart = _currentPart,
                                                TotalPartsToTransfer = _totalPartsToTransfer,
                                                IsMultiPartOperation = _isMultiPartOperation,
                                                CurrentFile = _filePathName
                                            });
        }
        #endregion
    }
}
