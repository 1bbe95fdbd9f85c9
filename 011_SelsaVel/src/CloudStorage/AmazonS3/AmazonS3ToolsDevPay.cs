/*
 * Backs up, lists, restores and deletes files in one Amazon S3 bucket through the com.amazon.s3
 * REST connection. Every request also carries a user token and a product token. Each upload's
 * creation and last-write times are recorded in a metadata store backed by SimpleDB. Initialize
 * must run first: it creates the account keys that every request casts, and the metadata store
 * that uploads, deletes and the file filter all share. The base class drives batch work and calls
 * the overrides here, and uploads report progress through fields that the progress handlers read.
 * Most methods catch exceptions twice, with a per-instance handler inside and a static one
 * outside, and each handler's FlowBehavior decides whether to swallow, return a value or rethrow.
 */
#region Using Directives []

using AttributesCodeInjector.AttsException;
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;

using CredentialStore.Security;
using SelsaVel.CloudCache;
using SelsaVel.CloudStorage;
using SelsaVel.CloudStorage.AmazonS3.S3Sample;
using SelsaVel.CloudStorage.Enums;
using SelsaVel.CloudStorage.Interfaces;
using SelsaVel.CloudStorage.MetaData;
using SelsaVel.CloudStorage.MetaData.Enums;
using SelsaVel.ParellelActions;
using LogWinEvents;
using StorageTools;
using StorageTools.BackupData;
using StorageTools.CloudData;


#endregion Using Directives

namespace SelsaVel.CloudStorage.AmazonS3
{
    /// <summary>
    /// This is the Cloud Storage AmazonS3 implementation for Cloud Applications
    /// </summary>
    internal sealed class AmazonS3ToolsDevPay : CloudStorageBase
    {
        #region Data Members

        /// <summary>
        /// Filters candidate files in parallel against the metadata store. FilterFilesAction passes
        /// it the cancellation token, this instance, the metadata store and ProgressCallback.
        /// </summary>
        private readonly DoParallelFilterFiles<Amazon.SimpleDB.Model.Attribute> _parallelForFilterFiles =
            new DoParallelFilterFiles<Amazon.SimpleDB.Model.Attribute>();

        /// <summary>
        /// Static, so one value is shared by every instance. Both upload progress handlers copy
        /// this flag and _errorMessage into each event they raise.
        /// </summary>
        private static bool _errorOccured;
        private static string _errorMessage;
        /// <summary>
        /// The part counters, the multi-part flag and the file path below are copied into every
        /// upload progress event, so they must be set before an upload starts for the display to
        /// match that upload.
        /// </summary>
        private long _currentPart;
        private long _totalPartsToTransfer;
        private bool _isMultiPartOperation;
        /// <summary>
        /// Path of the file being uploaded. TransferFile sets it, and it shows as CurrentFile in
        /// upload progress events.
        /// </summary>
        private string _filePathName;
        /// <summary>
        /// Loaded once per process by the static constructor. If that load fails and the handler
        /// swallows the error, it stays null.
        /// </summary>
        private static CredentialStore.Security.AmazonFileCredentialStore CredentialStore;
        /// <summary>
        /// Null until Initialize runs. Uploads write file times into it, deletes remove them,
        /// DeleteFiles wraps its loop in its logger, and the file filter is handed it.
        /// </summary>
        private CloudMetaData<Amazon.SimpleDB.Model.Attribute> _cloudMetaData;
        #endregion data members

        #region Events

        #region delegates/handlers for message events

        internal event TransferToAmazonS3ErrorEventHandler TransferToAmazonS3Error;


        /// <summary>
        /// Per-instance exception handlers that form the inner layer of the nested catch blocks.
        /// InitializeInstanceAspects creates each one from the matching TransferHandler prototype
        /// in AspectHolder; until then they are null, and a catch block that reached one would fail
        /// with NullReferenceException.
        /// </summary>
        [NonSerialized]
        AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute catchAllExceptions2;
        [NonSerialized]
        AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute catchAllExceptions3;
        [NonSerialized]
        AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute catchAllExceptions4;

        [NonSerialized]
        AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute catchAllExceptions5;

        [NonSerialized]
        AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute catchAllExceptions6;
        [NonSerialized]
        AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute catchAllExceptions7;
        [NonSerialized]
        AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute catchAllExceptions8;
        [NonSerialized]
        AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute catchAllExceptions9;

        [NonSerialized]
        AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute catchAllExceptions10;

        #endregion delegates/handlers for message event
#endregion Events
        /// <summary>
        /// Static constructor initializes the aspects and the credential store
        /// </summary>
        static AmazonS3ToolsDevPay()
        {
            AspectHolder.Initialize();
            try
            {
                // Opens the credential file once for all instances. If the handler below chooses
                // to rethrow, the exception leaves the static constructor, and the runtime wraps
                // it in TypeInitializationException; the type then stays unusable for the rest of
                // the process.
                CredentialStore = new AmazonFileCredentialStore("<credential-store-password>", "DevPayDesktopCredentialsCSharp.xml");
            }
            catch (Exception ex)
            {
                // Only the exception is filled in; the instance and argument list are null, so the
                // handler gets no method context.
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null) { Exception = ex };
                AspectHolder.StaticConstructorCatchAll.OnException(args);
                // Continue and Return both swallow the error and let type construction finish with
                // CredentialStore null. ThrowException throws whatever exception the handler left
                // in args, and any other value rethrows the original with its stack trace intact.
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }
        }

        /// <summary>
        /// Each instance builds its own inner exception handlers at construction, before any method
        /// can reach a catch block that uses them.
        /// </summary>
        public AmazonS3ToolsDevPay()
        {
            InitializeInstanceAspects();
        }

        #region Properties
        /// <summary>
        /// Checked by the upload cancel callback and before each item in DeleteFiles; a cancelled
        /// token stops both.
        /// </summary>
        internal override CancellationToken CancellationToken { get; set; }
        /// <summary>
        /// IsCancellationRequestedMultiPartCallback reads CancellationPending on this worker, so
        /// the worker must be set before that callback runs.
        /// </summary>
        public override BackgroundWorker CurrentBackgroundWorker { get; set; }
        public override DoWorkEventArgs CurrentDoWorkEventArgs { get; set; }
        /// <summary>
        /// Must hold an AmazonS3DevAccountKeys, which Initialize sets. Every request method casts
        /// it to that type to get the account name, secret key and user token. Any other type
        /// throws InvalidCastException. A null value gets through the cast but fails on the first
        /// property read.
        /// </summary>
        internal override CloudAccountKeys ThisCloudAccountKeys { get; set; }
        internal override ICloudRetrieveDirectories DirectoriesFromCloud
        {
            get { return RetrievedDirectories; }
        }
        internal override ICloudRetrieveFiles FilesFromCloud
        {
            get { return RetrievedFiles; }
        }
        internal override int MaxCount { get; set; }
        internal override string Marker { get; set; }
        #endregion Properties

        #region Functions

        /// <summary>
        /// Delegates to the base and sends any exception to the static
        /// RetrieveRootDirectoriesCatchAll handler. The out parameter is set to null first, so it
        /// is assigned even when the handler swallows the exception.
        /// </summary>
        protected override bool RetrieveRootDirectories(out ICloudRetrieveDirectories directories)
        {
            directories = null;
            try
            {
                bool value = base.RetrieveRootDirectories(out directories);
                return value;
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.RetrieveRootDirectoriesCatchAll.OnException(args);
                // On Continue, control leaves the catch and reaches the final return of new
                // bool(), which is false. Return hands back the handler's ReturnValue cast to
                // bool. ThrowException throws the handler's exception with a new stack trace. Any
                // other value rethrows the original unchanged.
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            // new bool() is false, so an exception swallowed with Continue is reported as failure.
            return new bool();
        }

        /// <summary>
        /// Lists one level of folders under prefix by asking the bucket for the common prefixes
        /// that delimiter separates. The truncation flag and next marker are copied out so a caller
        /// can see whether the listing continues.
        /// </summary>
        protected override bool RetrieveDirectories(string prefix, int maxCount, string marker, out ICloudRetrieveDirectories directories, [Optional] string delimiter)
        {
            directories = null;
            try
            {
                try
                {
                    // Created before the request, so when a WebException makes the method return
                    // false the caller gets an empty result object, not null.
                    directories = new CloudRetrieveDirectories();

                    var accountKeys = (AmazonS3DevAccountKeys)ThisCloudAccountKeys;
                    // The user token and a product token go with the request as extra headers,
                    // alongside the signed account name and secret key. Every request method in
                    // this class builds the same two-entry list.
                    var customHeaders = new List<string>
					{
						accountKeys.UserToken,
						"{ProductToken}PRODUCT_TOKEN_PLACEHOLDER"
					};

                    try
                    {
                        // A new connection is created for every call; no connection object is
                        // shared between the methods of this class.
                        var client = new com.amazon.s3.AWSAuthConnection(accountKeys.AccountName,
                            accountKeys.SecretAccessKey, customHeaders.ToArray(), true);
                        // The response is disposed when the block ends, so its prefixes are copied
                        // into a plain array first.
                        using (
                            com.amazon.s3.ListBucketResponse response = client.ListBucket(
                                CloudServicesAPI.MainStorageContainerName, prefix, null, 0,
                                delimiter, null))
                        {

                            // Example: with delimiter '/' and prefix 'Backups/', keys
                            // 'Backups/A/x' and 'Backups/B/y' come back as the common prefixes
                            // 'Backups/A/' and 'Backups/B/'. These become the two Directories
                            // entries.
                            var prefixes = new List<string>(response.CommonPrefixEntries.Count);
                            foreach (com.amazon.s3.CommonPrefixEntry entry in response.CommonPrefixEntries)
                            {
                                prefixes.Add(entry.Prefix);
                            }

                            directories.Directories = prefixes.ToArray();
                            directories.IsTruncated = response.IsTruncated;
                            directories.NextMarker = response.NextMarker;
                        }
                    }
                    catch (System.Net.WebException ex)
                    {
                        // A WebException is logged and becomes false here, so only other exception
                        // types reach the two handler layers below.
                        LogWinEventsHelper.LogErrorMessage(string.Format("RetrieveDirectories had a WebException thrown; {0}.", ex.Message));
                        return false;
                    }
                    bool value = true;
                    return value;
                }
                catch (Exception exception)
                {
                    PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                    {
                        Exception = exception
                    };
                    // Inner layer: the per-instance handler sees the exception first. If it
                    // rethrows, the outer catch passes the same or a replaced exception to the
                    // static RetrieveDirectoriesCatchAll, so one failure can go through two
                    // handlers.
                    catchAllExceptions2.OnException(args);
                    switch (args.FlowBehavior)
                    {
                        case PostSharp.Aspects.FlowBehavior.Continue:
                            args.Exception = null;
                            break;

                        case PostSharp.Aspects.FlowBehavior.Return:
                            args.Exception = null;
                            return (bool)args.ReturnValue;

                        case PostSharp.Aspects.FlowBehavior.ThrowException:
                            throw args.Exception;

                        default:
                            throw;
                    }
                }
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                // Outer layer, shared by all instances. Continue here also ends at the false
                // return below.
                AspectHolder.RetrieveDirectoriesCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }

        /// <summary>
        /// Returns whether the bucket request succeeded. On failure it also raises one
        /// operation-progress event with the error text for the UI. Success raises nothing beyond
        /// the starting message sent through ProgressCallback.
        /// </summary>
        public override bool CheckConnectivity()
        {
            // Built up front with no error set, so each catch block only has to fill in the error
            // fields before raising it.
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
                CurrentFile = "Checking Connectivity (Timeout=0:05)..."
            };
            try
            {
                // The checking message goes out on the retrieve-progress event before the request,
                // because the request can block for up to the five-second timeout.
                ProgressCallback(0, 0, 0, "Checking Connectivity (Timeout=0:05)...");

                var accountKeys = (AmazonS3DevAccountKeys)ThisCloudAccountKeys;
                var customHeaders = new List<string>
                {
                    accountKeys.UserToken,
                    "{ProductToken}PRODUCT_TOKEN_PLACEHOLDER"
                };
                var client = new com.amazon.s3.AWSAuthConnection(accountKeys.AccountName,
                    accountKeys.SecretAccessKey, customHeaders.ToArray(), true);
                // 5000 milliseconds, matching the 0:05 in the message text; a change to one needs
                // the same change in the other.
                client.WithTimeout = 5000;
                // Any answer to the bucket request means the service is reachable; only a failed
                // request counts as no connectivity.
                client.CheckBucketExists(CloudServicesAPI.MainStorageContainerName);
            }
            catch (System.Net.WebException webEx)
            {
                // The two catch blocks differ only in the log text and in the prefix of the
                // message shown to the user. Both raise the operation-progress event and return
                // false.
                LogWinEventsHelper.LogErrorMessage(string.Format("CheckConnectivity had a WebException thrown; {0}.", webEx.Message));
                e.ErrorOccured = true;
                e.ErrorMessageToDisplay = String.Format("Communication Error Occured - {0}", webEx.Message);
                OnOperationFileProgress(this, e);
                return false;
            }
            catch (Exception ex)
            {
                LogWinEventsHelper.LogErrorMessage(string.Format("CheckConnectivity had an exception thrown; {0}.", ex.Message));
                e.ErrorOccured = true;
                e.ErrorMessageToDisplay = String.Format("Exception Occured - {0}", ex.Message);
                OnOperationFileProgress(this, e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lists the objects under prefix and turns each key back into a local Windows path. The
        /// drive letter stored after ';' is split off and the first path segment is dropped.
        /// </summary>
        protected override bool RetrieveFiles(string prefix, out ICloudRetrieveFiles files, [Optional] string delimiter)
        {
            files = null;
            try
            {
                try
                {
                    // Created before the request, so the WebException path returns false with an
                    // empty result object rather than null.
                    files = new CloudRetrieveFiles();

                    var accountKeys = (AmazonS3DevAccountKeys)ThisCloudAccountKeys;
                    var customHeaders = new List<string>
					{
						accountKeys.UserToken,
						"{ProductToken}PRODUCT_TOKEN_PLACEHOLDER"
					};

                    try
                    {
                        var client = new com.amazon.s3.AWSAuthConnection(accountKeys.AccountName,
                            accountKeys.SecretAccessKey, customHeaders.ToArray(), true);
                        using (
                            com.amazon.s3.ListBucketResponse response = client.ListBucket(
                                CloudServicesAPI.MainStorageContainerName, prefix, null, 0,
                                delimiter, null))
                        {
                            // The list is sized to the entry count, so it does not grow while a
                            // page of entries is copied.
                            var fileObjects = new List<GetFileCloudItem>(response.Entries.Count);
                            foreach (com.amazon.s3.ListEntry entry in response.Entries)
                            {
                                // Example: key 'Backups/Docs/a.txt;D' gives modifiedKey
                                // 'Backups/Docs/a.txt' and root 'D:\'. The text after the first
                                // '/' is 'Docs/a.txt', which becomes 'D:\Docs\a.txt'. A
                                // modifiedKey with no '/' gives IndexOf -1, plus 1 is 0, so the
                                // whole key is kept.
                                string rootPath2 = SplitOutRootPathFromAmazonPath(entry.Key, out string modifiedKey);
                                // The key starts with its prefix folder ("ManualBackups/" or the drive's),
                                // which is no part of the file path.
                                string filePath = ConvertAmazonPathToFilePath(modifiedKey.Substring(modifiedKey.IndexOf('/') + 1), rootPath2);
                                // For 'D:\Docs\a.txt' this is 'Docs'. With no ';' in the key the
                                // root is empty and the path relative, so GetFullPath resolves it
                                // against the process's current directory. A bare file name has an
                                // empty directory part, which DirectoryInfo rejects with
                                // ArgumentException, and that exception goes to the handler
                                // layers.
                                string directoryName = new DirectoryInfo(Path.GetDirectoryName(filePath)).Name;
                                string fileName = Path.GetFileName(filePath);
                                string fullName = Path.GetFullPath(filePath);

                                fileObjects.Add(new GetFileCloudItem
                                {
                                    DirectoryName = directoryName,
                                    FullName = fullName,
                                    Name = fileName,
                                    LastModified = entry.LastModified.ToString(),
                                    FileSize = entry.Size,
                                    Key = entry.Key
                                });
                            }
                            // The truncation flag and next marker are copied for paging, as in
                            // RetrieveDirectories.
                            files.Files = fileObjects.ToArray();
                            files.IsTruncated = response.IsTruncated;
                            files.NextMarker = response.NextMarker;
                        }
                    }
                    catch (System.Net.WebException ex)
                    {
                        LogWinEventsHelper.LogErrorMessage(string.Format("RetrieveFiles had a WebException thrown; {0}.", ex.Message));
                        return false;
                    }
                    bool value = true;
                    return value;
                }
                catch (Exception exception)
                {
                    PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                    {
                        Exception = exception
                    };
                    catchAllExceptions3.OnException(args);
                    switch (args.FlowBehavior)
                    {
                        case PostSharp.Aspects.FlowBehavior.Continue:
                            args.Exception = null;
                            break;

                        case PostSharp.Aspects.FlowBehavior.Return:
                            args.Exception = null;
                            return (bool)args.ReturnValue;

                        case PostSharp.Aspects.FlowBehavior.ThrowException:
                            throw args.Exception;

                        default:
                            throw;
                    }
                }
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.RetrieveFilesCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }
        #region Ancestor Functions
        /// <summary>
        /// Must run before any transfer, since every request method casts the account keys created
        /// here and uploads, deletes and the filter use the metadata store. base.Initialize runs
        /// only after both exist.
        /// </summary>
        internal override void Initialize(object initData = null)
        {
            ThisCloudAccountKeys = new AmazonS3DevAccountKeys(this);
            var bucket = CloudServicesAPI.MainStorageContainerName;
            // The same bucket name goes to the metadata wrapper and to the SimpleDB store beneath
            // it.
            _cloudMetaData =
                new CloudMetaData<Amazon.SimpleDB.Model.Attribute>(bucket,
                    new SimpleDB.AmazonDbMetaData(bucket));

            base.Initialize();

        }

        /// <summary>
        /// Adds only the static TransferAllFilesCatchAll layer around the base implementation. An
        /// exception swallowed with Continue ends in false.
        /// </summary>
        protected override bool TransferAllFiles(string directoryPath)
        {
            try
            {
                bool value = base.TransferAllFiles(directoryPath);
                return value;
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.TransferAllFilesCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }

        /// <summary>
        /// Returns the filter's result list as is; the inputs are the candidate files, the
        /// cancellation token, this instance, the metadata store and ProgressCallback.
        /// </summary>
        protected override List<string> FilterFilesAction(List<string> files)
        {
            return _parallelForFilterFiles.FilterFilesByBackupDetectionAttributes(files, CancellationToken, this,
                    _cloudMetaData, ProgressCallback);
        }

        /// <summary>
        /// Overload for a drive name and a list of backup items. It differs from the directory
        /// overload only in which static handler sees an exception: TransferAllFileItemsCatchAll.
        /// </summary>
        protected override bool TransferAllFiles(string driveName, List<FileBackupItem> fileBackupItems)
        {
            try
            {
                bool value = base.TransferAllFiles(driveName, fileBackupItems);
                return value;
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.TransferAllFileItemsCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }

        /// <summary>
        /// Single layer around the base: only the static TransferSingleFileCatchAll sees
        /// exceptions, and Continue ends in false.
        /// </summary>
        protected override bool TransferSingleFile(string filePath)
        {
            try
            {
                bool value = base.TransferSingleFile(filePath);
                return value;
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.TransferSingleFileCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }

        /// <summary>
        /// Turns a plain progress report into a retrieve-progress event. Only the overall
        /// percentage and the message are passed on; both byte counts are dropped and the file
        /// percentage is always reported as 100.
        /// </summary>
        protected override void ProgressCallback(double totalBytesRead, double totalBytes, int iProgressPercentage, string message)
        {
            OnRetrieveFileProgress(
                new OperationProgressEventArgs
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
        /// Records the path for the upload progress events and marks the upload as single-part
        /// before the base class runs the transfer.
        /// </summary>
        protected override bool TransferFile(string filePath)
        {
            try
            {
                _filePathName = filePath;

                var fileSize = StorageAPI.GetFileLength(filePath);
                // Reset for every file, so a multi-part flag left by an earlier file cannot show
                // in this file's progress events.
                _isMultiPartOperation = false;
                bool value = base.TransferFile(filePath);
                return value;
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.TransferFileCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }
        /// <summary>
        /// Uploads one open file as a single object. The whole file is read into memory and sent
        /// with its directory, name, full path and times as metadata headers. Only after the put
        /// succeeds are the times written to the metadata store and the item added to the cloud
        /// cache.
        /// </summary>
        protected override bool TransferFileToCloud(FileStream fileStream, FileInfo fileInfo)
        {
            try
            {
                try
                {
                    // The null checks throw ArgumentNullException into the handler layers, which
                    // decide whether it propagates or becomes a return value.
                    if (fileStream == null)
                    {
                        throw new ArgumentNullException("fileStream");
                    }

                    if (fileInfo == null)
                    {
                        throw new ArgumentNullException("fileInfo");
                    }

                    var accountKeys = (AmazonS3DevAccountKeys)ThisCloudAccountKeys;
                    var customHeaders = new List<string>
					{
						accountKeys.UserToken,
						"{ProductToken}PRODUCT_TOKEN_PLACEHOLDER"
					};

                    var client = new com.amazon.s3.AWSAuthConnection(accountKeys.AccountName,
                              accountKeys.SecretAccessKey, customHeaders.ToArray(), true);

                    // The same key names the object, its metadata entries and its cache record.
                    // RetrieveFiles later returns this key as Key, which is how a delete removes
                    // both the object and its metadata.
                    string finalKeyName = CreateFinalKeyName(fileInfo);

                    // Each header name is 'x-amz-meta' followed by the enum name.
                    // RestoreFileFromCloud looks up the FilePath entry with the same
                    // concatenation, so the two must change together.
                    var collection = new SortedList
                    {
                        { "x-amz-meta" + CloudMetaDataAttributesEnum.DirectoryName, fileInfo.Directory.Name },
                        { "x-amz-meta" + CloudMetaDataAttributesEnum.FileName, fileInfo.Name },
                        { "x-amz-meta" + CloudMetaDataAttributesEnum.FilePath, fileInfo.FullName },
                        { "x-amz-meta" + CloudMetaDataAttributesEnum.CreationTime, fileInfo.CreationTime },
                        { "x-amz-meta" + CloudMetaDataAttributesEnum.LastWriteTime, fileInfo.LastWriteTime }
                    };

                    // The whole file body goes into one byte array, so a file over int.MaxValue
                    // bytes is rejected by ReadAllBytesFromFile before any request is sent.
                    var putRequest = new com.amazon.s3.S3Object(ReadAllBytesFromFile(fileStream), collection);
                    // Subscribed before the upload starts, so the first progress report reaches
                    // request_PutObjectProgressEvent.
                    putRequest.PutObjectProgressEvent += request_PutObjectProgressEvent;
                    // Only the lambda sets this, to DoPutObjectRequest's result, so it stays false
                    // unless the put itself reports success. The wait's result and isPut must both
                    // be true to go on.
                    bool isPut = false;
                    // The type arguments name the connection, request and key types; the lambda
                    // receives them as (c, r, k) and forwards them to DoPutObjectRequest.
                    if (!AsyncWaitUploadFileWithCancel<com.amazon.s3.AWSAuthConnection, com.amazon.s3.S3Object, string>(
                        putRequest, client, finalKeyName,
                        (c, r, k) => isPut = DoPutObjectRequest(c, r, k), IsCancellationRequestedCallback) || !isPut)
                        return false;

                    //For updating purposes in Amazon DB; recorded only once the file is stored, so a
                    //failed or cancelled upload is not taken as backed up by the next filter.
                    _cloudMetaData.AddMetaDataAttribute(finalKeyName, CloudMetaDataAttributesEnum.CreationTime,
                        fileInfo.CreationTime.ToString(CultureInfo.InvariantCulture));

                    // File times are written with the invariant culture, so the stored text does
                    // not depend on the machine's regional settings.
                    _cloudMetaData.AddMetaDataAttribute(finalKeyName, CloudMetaDataAttributesEnum.LastWriteTime,
                        fileInfo.LastWriteTime.ToString(CultureInfo.InvariantCulture));

                    // As in AzureTools, each upload is added to the local cloud cache that the client's
                    // restore window reads.
                    AddToCloudCache(new CloudCacheMetaData
                    {
                        CreationTime = fileInfo.CreationTime.ToString(CultureInfo.InvariantCulture),
                        DirectoryName = fileInfo.DirectoryName,
                        FileName = fileInfo.Name,
                        FilePath = fileInfo.FullName,
                        FileSize = fileInfo.Length.ToString(CultureInfo.InvariantCulture),
                        FinalKeyName = finalKeyName,
                        LastWriteTime = fileInfo.LastWriteTime.ToString(CultureInfo.InvariantCulture),
                    });
                    fileStream.Close();
                    bool value = true;
                    return value;
                }
                catch (Exception exception)
                {
                    // Inner layer for uploads: an exception from reading, putting or recording
                    // metadata first reaches this instance's handler copy, built from
                    // TransferFileToCloudTransferHandler.
                    PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                    {
                        Exception = exception
                    };
                    catchAllExceptions5.OnException(args);
                    switch (args.FlowBehavior)
                    {
                        case PostSharp.Aspects.FlowBehavior.Continue:
                            args.Exception = null;
                            break;

                        case PostSharp.Aspects.FlowBehavior.Return:
                            args.Exception = null;
                            return (bool)args.ReturnValue;

                        case PostSharp.Aspects.FlowBehavior.ThrowException:
                            throw args.Exception;

                        default:
                            throw;
                    }
                }
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                // Outer layer: the static TransferFileToCloudCatchAll gets anything the inner
                // handler rethrew, and Continue ends in false.
                AspectHolder.TransferFileToCloudCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }

        protected override void AddToCloudCache(CloudCacheMetaData cloudMetaData)
        {
            CloudCacheCreator.AddCloudItemsFromCache(ref cloudMetaData);
        }


        /// <summary>
        /// Sends the upload; false when the service refused it or it failed.
        /// </summary>
        private static bool DoPutObjectRequest(com.amazon.s3.AWSAuthConnection client, com.amazon.s3.S3Object request,
            string finalKeyName)
        {
            // Returns true only when Put completes without throwing. A WebException is logged and
            // falls through to the false at the end. The handler layers' Continue and Return also
            // end there, because this method ignores their ReturnValue.
            try
            {
                try
                {
                    // Send the upload file message
                    try
                    {
                        // The response is disposed at once; the only success signal is that the
                        // call finished without an exception, and its status is not read.
                        using (
                        client.Put(CloudServicesAPI.MainStorageContainerName, finalKeyName,
                            request, null))
                        {
                        }
                        return true;
                    }
                    catch (System.Net.WebException ex)
                    {
                        LogWinEventsHelper.LogErrorMessage(string.Format("DoPutObjectRequest had a WebException thrown; {0}.", ex.Message));
                    }
                }
                catch (Exception exception)
                {
                    PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                    {
                        Exception = exception
                    };
                    AspectHolder.DoPutObjectRequestTransferHandler.OnException(args);
                    switch (args.FlowBehavior)
                    {
                        case PostSharp.Aspects.FlowBehavior.Continue:
                        case PostSharp.Aspects.FlowBehavior.Return:
                            args.Exception = null;
                            break;

                        case PostSharp.Aspects.FlowBehavior.ThrowException:
                            throw args.Exception;

                        default:
                            throw;
                    }
                }
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.DoPutObjectRequestCatchAll.OnException(args);
                // Both Continue and Return fall through to the false at the end, so the put counts
                // as failed whatever the handler picks, unless it throws.
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads Length bytes from the stream's current position, looping because Read may return
        /// fewer bytes than asked. If the position is past 0, too few bytes remain and the read
        /// ends in EndOfStreamException.
        /// </summary>
        private static byte[] ReadAllBytesFromFile(FileStream fileStream)
        {
            long fileLength = fileStream.Length;
            int offset = 0;
            // int.MaxValue is 2,147,483,647, the largest length this int-indexed buffer can hold,
            // so for example a 3 GB file is rejected here.
            if (fileLength > int.MaxValue)
                throw new IOException("IO.IO_FileTooLong2GB");
            var bytes = new byte[(int)fileLength];
            int bytesRemaining = (int)fileLength;

            while (bytesRemaining > 0)
            {
                // Example: for a 10,000,000-byte file, a first read of 4,096 bytes moves offset to
                // 4,096 and leaves 9,995,904. The loop repeats until nothing remains. An empty
                // file skips the loop and yields an empty array.
                int num = fileStream.Read(bytes, offset, bytesRemaining);
                // A read of zero means end of stream: the file shrank after Length was read, or
                // the position was not at the start.
                if (num == 0)
                    throw new EndOfStreamException("IO.EOf_ReadBeyondEOF");
                offset += num;
                bytesRemaining -= num;
            }

            return bytes;
        }
        /// <summary>
        /// Starts a multi-part upload for one file. It counts the parts and stores the total for
        /// the progress events, builds the same key and metadata headers as the single-part path,
        /// and asks the service to initiate the upload.
        /// </summary>
        private bool TransferFileMultiPartToAmazonS3(string filePath)
        {
            try
            {
                try
                {
                    LogWinEventsHelper.LogInformationMessage("(Multi-Part Upload) File to transfer ->" + filePath);
                    var responses = new List<Amazon.S3.Model.UploadPartResponse>();
                    long partCount = StorageTools.StorageAPI.CalculateFileChunkQuantity(filePath);
                    long fileLength = new FileInfo(filePath).Length;
                    // 5 × 2^20 bytes; Math.Pow returns a double, which is cast to long before the
                    // multiply.
                    long chunkSize = 5 * (long)Math.Pow(2, 20);

                    // 5,242,880 bytes

                    _totalPartsToTransfer = partCount;

                    string bucket = CloudServicesAPI.MainStorageContainerName;
                    var accountKeys = (AmazonS3DevAccountKeys)ThisCloudAccountKeys;
                    var customHeaders = new List<string>
					{
						accountKeys.UserToken,
						"{ProductToken}PRODUCT_TOKEN_PLACEHOLDER"
					};

                    var client = new com.amazon.s3.AWSAuthConnection(accountKeys.AccountName,
                              accountKeys.SecretAccessKey, customHeaders.ToArray(), true);

                    var fileInfo = new FileInfo(filePath);
                    string finalKeyName = CreateFinalKeyName(fileInfo);
                    // Same header list as in TransferFileToCloud. Keep the two in step, since
                    // restore reads the FilePath entry back.
                    var collection = new SortedList
                    {
                        { "x-amz-meta" + CloudMetaDataAttributesEnum.DirectoryName, fileInfo.Directory.Name },
                        { "x-amz-meta" + CloudMetaDataAttributesEnum.FileName, fileInfo.Name },
                        { "x-amz-meta" + CloudMetaDataAttributesEnum.FilePath, fileInfo.FullName },
                        { "x-amz-meta" + CloudMetaDataAttributesEnum.CreationTime, fileInfo.CreationTime },
                        { "x-amz-meta" + CloudMetaDataAttributesEnum.LastWriteTime, fileInfo.LastWriteTime }
                    };

                    // Goes to the same bucket and key that a single-part upload of this file would
                    // use.
                    com.amazon.s3.InitiateMultipartUploadResponse initResponse =
                        client.InitiateMultipartUpload(bucket, finalKeyName, collection);

                    string uploadId = initResponse.UploadId;

                    bool value = true;
                    return value;
                }
                catch (Exception exception)
                {
                    PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                    {
                        Exception = exception
                    };
                    catchAllExceptions6.OnException(args);
                    switch (args.FlowBehavior)
                    {
                        case PostSharp.Aspects.FlowBehavior.Continue:
                            args.Exception = null;
                            break;

                        case PostSharp.Aspects.FlowBehavior.Return:
                            args.Exception = null;
                            return (bool)args.ReturnValue;

                        case PostSharp.Aspects.FlowBehavior.ThrowException:
                            throw args.Exception;

                        default:
                            throw;
                    }
                }
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.TransferFileMultiPartCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }

        /// <summary>
        /// Sends one part and appends its response to the caller's list. Exceptions go through two
        /// static handler layers.
        /// </summary>
        private static void DoUploadPart(Amazon.S3.AmazonS3 client, Amazon.S3.Model.UploadPartRequest uploadRequest, IList<Amazon.S3.Model.UploadPartResponse> uploadResponses)
        {
            try
            {
                try
                {
                    // Send the upload file message
                    using (Amazon.S3.Model.UploadPartResponse uploadPartResponse = client.UploadPart(uploadRequest))
                    {
                        uploadResponses.Add(uploadPartResponse);
                    }
                }
                catch (Exception exception)
                {
                    PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                    {
                        Exception = exception
                    };
                    AspectHolder.DoUploadPartTransferHandler.OnException(args);
                    switch (args.FlowBehavior)
                    {
                        case PostSharp.Aspects.FlowBehavior.Continue:
                        case PostSharp.Aspects.FlowBehavior.Return:
                            args.Exception = null;
                            break;

                        case PostSharp.Aspects.FlowBehavior.ThrowException:
                            throw args.Exception;

                        default:
                            throw;
                    }
                }
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.DoUploadPartCatchAll.OnException(args);
                // The method returns nothing, so on Continue or Return it simply ends; the caller
                // sees only that no response was added.
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }
        }

        /// <summary>
        /// Polling callback for the upload wait. It returns false while no cancel is requested.
        /// Otherwise it throws and catches OperationCanceledException only to log a warning, then
        /// returns true.
        /// </summary>
        private bool IsCancellationRequestedCallback()
        {
            if (!CancellationToken.IsCancellationRequested)
                return false;
            try
            {
                // Always throws here, because the check above already saw the request.
                CancellationToken.ThrowIfCancellationRequested();
            }
            catch (OperationCanceledException)
            {
                LogWinEventsHelper.LogWarningMessage("AsyncWait method received the cancel request.  Operation Aborted.");
            }
            return true;
        }

        /// <summary>
        /// Reads the background worker's flag rather than the token, so it needs
        /// CurrentBackgroundWorker set.
        /// </summary>
        private bool IsCancellationRequestedMultiPartCallback()
        {
            return CurrentBackgroundWorker.CancellationPending;
        }

        /// <summary>
        /// Splits a stored key of the form path;drive into the path and a drive root. With no ';'
        /// the key comes back whole and the root is empty. Example: 'a/b.txt;E' gives modifiedKey
        /// 'a/b.txt' and returns 'E:\'. Only the first two pieces are used, so 'a;b;c' gives 'a'
        /// and 'b:\'.
        /// </summary>
        public static string SplitOutRootPathFromAmazonPath(String amazonKey, out String modifiedKey)
        {
            String[] splitKey = amazonKey.Split(new[] { ";" }, StringSplitOptions.None);
            if (splitKey.Length == 1)
            {
                modifiedKey = amazonKey;
                return String.Empty;
            }
            else
            {
                modifiedKey = splitKey[0];
                return splitKey[1] + ":\\";
            }
        }

        /// <summary>
        /// Puts the root in front and turns every '/' into '\'. Example: 'Docs/a.txt' with root
        /// 'D:\' gives 'D:\Docs\a.txt'; an empty root gives the relative 'Docs\a.txt'.
        /// </summary>
        public static string ConvertAmazonPathToFilePath(String amazonKey, String rootPath)
        {
            return rootPath + amazonKey.Replace(@"/", @"\");
        }

        /// <summary>
        /// Delegates to the base batch restore inside both handler layers. restoredCloudItems is
        /// set to null first, so it is assigned on every path.
        /// </summary>
        protected override bool RestoreFiles(List<GetFileCloudItem> fileCloudItems,
                                             out List<DeleteFileCloudItem> restoredCloudItems)
        {
            restoredCloudItems = null;
            try
            {
                try
                {
                    bool value = base.RestoreFiles(fileCloudItems, out restoredCloudItems);
                    return value;
                }
                catch (Exception exception)
                {
                    PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                    {
                        Exception = exception
                    };
                    // Inner layer, this instance's copy made from RestoreFilesTransferHandler;
                    // rethrown exceptions go on to the static RestoreFilesCatchAll.
                    catchAllExceptions8.OnException(args);
                    switch (args.FlowBehavior)
                    {
                        case PostSharp.Aspects.FlowBehavior.Continue:
                            args.Exception = null;
                            break;

                        case PostSharp.Aspects.FlowBehavior.Return:
                            args.Exception = null;
                            return (bool)args.ReturnValue;

                        case PostSharp.Aspects.FlowBehavior.ThrowException:
                            throw args.Exception;

                        default:
                            throw;
                    }
                }
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.RestoreFilesCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }

        /// <summary>
        /// Calls RestoreFile on this instance, which forwards to the base, inside the static
        /// RestoreSingleFileCatchAll layer.
        /// </summary>
        protected override bool RestoreSingleFile(GetFileCloudItem fileCloudItem)
        {
            try
            {
                bool value = RestoreFile(fileCloudItem);
                return value;
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.RestoreSingleFileCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }

        protected override bool RestoreFile(GetFileCloudItem fileCloudItem)
        {
            return base.RestoreFile(fileCloudItem);
        }

        /// <summary>
        /// Downloads one object by its Key and writes it to the local path stored in its FilePath
        /// metadata header, raising retrieve-progress events while the body is written.
        /// </summary>
        protected override bool RestoreFileFromCloud(GetFileCloudItem fileCloudItem)
        {
            try
            {
                try
                {
                    var accountKeys = (AmazonS3DevAccountKeys)ThisCloudAccountKeys;
                    var customHeaders = new List<string>
					{
						accountKeys.UserToken,
						"{ProductToken}PRODUCT_TOKEN_PLACEHOLDER"
					};

                    try
                    {
                        var client = new com.amazon.s3.AWSAuthConnection(accountKeys.AccountName,
                            accountKeys.SecretAccessKey, customHeaders.ToArray(), true);
                        // The response is disposed only after the file has been written, since the
                        // write reads from it.
                        using (var response = client.Get(CloudServicesAPI.MainStorageContainerName, fileCloudItem.Key, null))
                        {
                            string homeDrive;
                            // Objects uploaded by this class carry the FilePath header and go back
                            // to their original full path. Objects without it go under their Name
                            // into a fixed restore folder on drive C.
                            if (response.Object.Metadata.ContainsKey("x-amz-meta" + CloudMetaDataAttributesEnum.FilePath))
                                homeDrive = (string)response.Object.Metadata["x-amz-meta" + CloudMetaDataAttributesEnum.FilePath];
                            else
                            {
                                homeDrive = @"C:\RalteDorRestore\" + fileCloudItem.Name;
                            }
                            // Subscribed before writing, so progress is reported while the stream
                            // is saved.
                            response.WriteObjectProgressEvent += response_WriteObjectProgressEvent;
                            response.WriteResponseStreamToFile(homeDrive);
                        }

                    }
                    catch (System.Net.WebException ex)
                    {
                        // A WebException from the download or from writing through it is logged
                        // and becomes false here; other exceptions reach the handler layers.
                        LogWinEventsHelper.LogErrorMessage(string.Format("RestoreFileFromCloud had a WebException thrown; {0}.", ex.Message));
                        return false;
                    }
                    bool value = true;
                    return value;
                }
                catch (Exception exception)
                {
                    PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                    {
                        Exception = exception
                    };
                    catchAllExceptions4.OnException(args);
                    switch (args.FlowBehavior)
                    {
                        case PostSharp.Aspects.FlowBehavior.Continue:
                            args.Exception = null;
                            break;

                        case PostSharp.Aspects.FlowBehavior.Return:
                            args.Exception = null;
                            return (bool)args.ReturnValue;

                        case PostSharp.Aspects.FlowBehavior.ThrowException:
                            throw args.Exception;

                        default:
                            throw;
                    }
                }
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.RestoreFileFromCloudCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }

        #region Deletion

        /// <summary>
        /// Deletes one item through the base class's DeleteFile, and discards the status code it
        /// produces.
        /// </summary>
        protected override bool DeleteSingleFile(GetFileCloudItem fileCloudItem)
        {
            try
            {
                int statusCode;
                bool value = DeleteFile(fileCloudItem, out statusCode);
                return value;
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.DeleteSingleFileCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }

        /// <summary>
        /// Deletes a list of items one at a time and collects those reported deleted. It raises a
        /// progress event for each item and checks for cancellation before each one.
        /// </summary>
        protected override bool DeleteFiles(List<GetFileCloudItem> fileCloudItems, out List<DeleteFileCloudItem> successfulDeletedCloudItems)
        {
            successfulDeletedCloudItems = null;
            try
            {
                try
                {
                    // A null list throws ArgumentNullException inside both handler layers; the out
                    // list is still null at that point.
                    if (fileCloudItems == null)
                        throw new ArgumentNullException("fileCloudItems");

                    try
                    {
                        successfulDeletedCloudItems = new List<DeleteFileCloudItem>();
                        // Paired with EndLogger in the finally below, so the logger is closed on
                        // cancel, on exception and on normal completion alike.
                        _cloudMetaData.StartLogger("DeleteFiles");

                        // Floats, so the division below is not integer division.
                        float iProgressNumber = 0;
                        float iTotalFilesProgress = fileCloudItems.Count;
                        foreach (GetFileCloudItem file in fileCloudItems)
                        {
                            // Checked before each item. On cancel the method returns false, and
                            // the out list keeps the items already deleted.
                            if (CancellationToken.IsCancellationRequested)
                            {
                                try
                                {
                                    CancellationToken.ThrowIfCancellationRequested();
                                }
                                catch (OperationCanceledException)
                                {
                                    LogWinEventsHelper.LogWarningMessage("AmazonS3Tools.DeleteFiles method received the cancel request.  Operation Aborted.");
                                }
                                return false;
                            }
                            iProgressNumber++;
                            // Example: with 3 items the first gives (1/3)*100 = 33.33, cast down
                            // to 33, the second gives 66, and the last gives 100.
                            ProgressPercentOverall = (int)((iProgressNumber / iTotalFilesProgress) * 100);
                            int statusCode;
                            // Items not reported deleted are left out of the out list but still
                            // get a progress event.
                            bool wasDeleted = DeleteFile(file, out statusCode);

                            if (wasDeleted)
                            {
                                successfulDeletedCloudItems.Add(new DeleteFileCloudItem
                                {
                                    Key = file.Key,
                                    DirectoryName = file.DirectoryName,
                                    FullName = file.FullName,
                                    Name = file.Name,
                                    WasDeleted = true
                                });
                            }

                            // PercentDoneForFile is fixed at 100 because each deletion is reported
                            // only after it finishes.
                            OnRetrieveFileProgress(
                                new OperationProgressEventArgs
                                {
                                    ProgressBarDataType = ProgressBarDataType.SingleFileInfo,
                                    PercentDoneForFile = 100,
                                    PercentDoneOverall = ProgressPercentOverall,
                                    TotalBytes = 0,
                                    CompletedBytes = 0,
                                    FileIteration = (int)iProgressNumber,
                                    TotalFilesToTransfer = (int)iTotalFilesProgress,
                                    ErrorMessageToDisplay = "",
                                    ErrorOccured = false,
                                    CurrentFile = file.FullName
                                });
                        }
                    }
                    finally
                    {
                        // Runs on every exit from the loop, including the early return on cancel.
                        _cloudMetaData.EndLogger();
                    }
                    bool value = true;
                    return value;
                }
                catch (Exception exception)
                {
                    PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                    {
                        Exception = exception
                    };
                    catchAllExceptions10.OnException(args);
                    switch (args.FlowBehavior)
                    {
                        case PostSharp.Aspects.FlowBehavior.Continue:
                            args.Exception = null;
                            break;

                        case PostSharp.Aspects.FlowBehavior.Return:
                            args.Exception = null;
                            return (bool)args.ReturnValue;

                        case PostSharp.Aspects.FlowBehavior.ThrowException:
                            throw args.Exception;

                        default:
                            throw;
                    }
                }
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.DeleteFilesCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }


        /// <summary>
        /// Deletes one object by Key after removing its two metadata entries, and decides success
        /// from the HTTP status of the delete. statusCode stays 0 unless a WebException occurs.
        /// </summary>
        protected override bool DeleteFileFromCloud(GetFileCloudItem fileCloudItem, out int statusCode)
        {
            statusCode = 0;
            try
            {
                try
                {
                    string fileName = fileCloudItem.FullName;
                    statusCode = 0;
                    // Only FullName is checked here; the request uses Key. An item with no
                    // FullName is refused before the metadata store or the service is touched.
                    if (string.IsNullOrEmpty(fileName))
                    {
                        LogWinEventsHelper.LogErrorMessage("The 'FullName' to save file to is null or empty, which is not allowed.");
                        return false;
                    }

                    var accountKeys = (AmazonS3DevAccountKeys)ThisCloudAccountKeys;
                    var customHeaders = new List<string>
					{
						accountKeys.UserToken,
						"{ProductToken}PRODUCT_TOKEN_PLACEHOLDER"
					};

                    var client = new com.amazon.s3.AWSAuthConnection(accountKeys.AccountName,
                              accountKeys.SecretAccessKey, customHeaders.ToArray(), true);

                    // Metadata is removed first, so it is gone even when the object delete below
                    // fails or throws.
                    _cloudMetaData.DeleteMetaDataAttribute(fileCloudItem.Key, CloudMetaDataAttributesEnum.CreationTime);
                    _cloudMetaData.DeleteMetaDataAttribute(fileCloudItem.Key, CloudMetaDataAttributesEnum.LastWriteTime);

                    // Five-second timeout, which applies to both the delete and the follow-up
                    // fetch on this connection.
                    client.WithTimeout = 5000;

                    bool successful = false;
                    try
                    {
                        using (com.amazon.s3.Response response = client.Delete(CloudServicesAPI.MainStorageContainerName, fileCloudItem.Key,
                                       null))
                        {
                            System.Net.HttpStatusCode test1 = response.Status;

                            // 200, 202 and 204 count as success. Any other status leaves
                            // successful false, and that is the return value.
                            switch (test1)
                            {
                                case (System.Net.HttpStatusCode.OK):
                                case (System.Net.HttpStatusCode.Accepted):
                                case (System.Net.HttpStatusCode.NoContent):
                                    successful = true;
                                    break;
                            }
                        }
                        // Fetches the key again after the delete. A WebException, for example
                        // because the object is gone, sets statusCode to 1; a fetch that succeeds
                        // leaves it at 0.
                        try
                        {
                            using (com.amazon.s3.GetResponse response = client.Get(CloudServicesAPI.MainStorageContainerName, fileCloudItem.Key, null))
                            {
                            }
                        }
                        catch (System.Net.WebException)
                        {
                            statusCode = 1;
                        }
                    }
                    catch (System.Net.WebException ex)
                    {
                        // A WebException from the delete itself skips the status check, so the
                        // method returns false with statusCode 1.
                        LogWinEventsHelper.LogErrorMessage(string.Format("DeleteFileFromCloud had a WebException thrown; {0}.", ex.Message));
                        statusCode = 1;
                    }
                    bool value = successful;
                    return value;
                }
                catch (Exception exception)
                {
                    PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                    {
                        Exception = exception
                    };
                    // Inner layer, this instance's copy made from
                    // DeleteFileFromCloudTransferHandler; with Return, its ReturnValue is the
                    // method's answer.
                    catchAllExceptions9.OnException(args);
                    switch (args.FlowBehavior)
                    {
                        case PostSharp.Aspects.FlowBehavior.Continue:
                            args.Exception = null;
                            break;

                        case PostSharp.Aspects.FlowBehavior.Return:
                            args.Exception = null;
                            return (bool)args.ReturnValue;

                        case PostSharp.Aspects.FlowBehavior.ThrowException:
                            throw args.Exception;

                        default:
                            throw;
                    }
                }
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.DeleteFileFromCloudCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }

        #endregion

        /// <summary>
        /// Maps the download library's progress to a retrieve-progress event, adding the overall
        /// percentage and the file position that the base class keeps.
        /// </summary>
        private void response_WriteObjectProgressEvent(object sender, com.amazon.s3.WriteObjectProgressArgs e)
        {
            try
            {
                #region Notify UI Display progress message

                OnRetrieveFileProgress(
                    new OperationProgressEventArgs
                    {
                        ProgressBarDataType = ProgressBarDataType.SingleFileInfo,
                        PercentDoneForFile = e.PercentDone,
                        PercentDoneOverall = ProgressPercentOverall,
                        FileIteration = CurrentFileIteration,
                        TotalFilesToTransfer = TotalFilesToTransfer,
                        TotalBytes = e.TotalBytes,
                        CompletedBytes = e.TransferredBytes,
                        ErrorMessageToDisplay = "",
                        ErrorOccured = false
                    });

                #endregion
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                // A failure while reporting progress is swallowed on Continue or Return, so the
                // event handler returns normally to the download.
                AspectHolder.WriteObjectProgressCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }
        }
        /// <summary>
        /// Creates the bucket when it is missing and returns true either way. Both layers handle
        /// failures of the check or the creation.
        /// </summary>
        internal override bool VerifyStorageContainerExist(string containerName)
        {
            try
            {
                try
                {
                    var accountKeys = (AmazonS3DevAccountKeys)ThisCloudAccountKeys;
                    var customHeaders = new List<string>
					{
						accountKeys.UserToken,
						"{ProductToken}PRODUCT_TOKEN_PLACEHOLDER"
					};

                    var client = new com.amazon.s3.AWSAuthConnection(accountKeys.AccountName,
                              accountKeys.SecretAccessKey, customHeaders.ToArray(), true);

                    // DoesBucketExist has its own handler layers. If they swallow an exception
                    // with Continue, it returns false and a create is attempted.
                    if (!DoesBucketExist(client, containerName))
                    {
                        client.CreateBucket(containerName, null, null);
                    }
                    bool value = true;
                    return value;
                }
                catch (Exception exception)
                {
                    PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                    {
                        Exception = exception
                    };
                    catchAllExceptions7.OnException(args);
                    switch (args.FlowBehavior)
                    {
                        case PostSharp.Aspects.FlowBehavior.Continue:
                            args.Exception = null;
                            break;

                        case PostSharp.Aspects.FlowBehavior.Return:
                            args.Exception = null;
                            return (bool)args.ReturnValue;

                        case PostSharp.Aspects.FlowBehavior.ThrowException:
                            throw args.Exception;

                        default:
                            throw;
                    }
                }
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.VerifyStorageContainerCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }

        /// <summary>
        /// Wraps CheckBucketExists in two static handler layers. Here Return hands back the
        /// handler's ReturnValue as the answer, and Continue gives false.
        /// </summary>
        private static bool DoesBucketExist(com.amazon.s3.AWSAuthConnection client, string containerName)
        {
            try
            {
                try
                {
                    bool value = client.CheckBucketExists(containerName);
                    return value;
                }
                catch (Exception exception)
                {
                    PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                    {
                        Exception = exception
                    };
                    AspectHolder.DoesBucketExistTransferHandler.OnException(args);
                    switch (args.FlowBehavior)
                    {
                        case PostSharp.Aspects.FlowBehavior.Continue:
                            args.Exception = null;
                            break;

                        case PostSharp.Aspects.FlowBehavior.Return:
                            args.Exception = null;
                            return (bool)args.ReturnValue;

                        case PostSharp.Aspects.FlowBehavior.ThrowException:
                            throw args.Exception;

                        default:
                            throw;
                    }
                }
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.DoesBucketExistCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        return (bool)args.ReturnValue;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }

            return new bool();
        }


        /// <summary>
        /// Invoked when an upload part reports progress
        /// </summary>
        void uploadRequest_UploadPartProgressEvent(object sender, UploadPartProgressArgs e)
        {
            // Raises an operation-progress event for each part report. It combines the library's
            // byte counts with the part counters and file path held in the fields, and passes the
            // sender through unchanged.
            try
            {
                OnOperationFileProgress(
                    sender,
                    new OperationProgressEventArgs
                    {
                        ProgressBarDataType = ProgressBarDataType.SingleFileInfo,
                        PercentDoneForFile = e.PercentDone,
                        PercentDoneOverall = ProgressPercentOverall,
                        TotalBytes = e.TotalBytes,
                        CompletedBytes = e.TransferredBytes,
                        ErrorMessageToDisplay = _errorMessage,
                        ErrorOccured = _errorOccured,
                        FileIteration = CurrentFileIteration,
                        TotalFilesToTransfer = TotalFilesToTransfer,
                        CurrentPart = _currentPart,
                        TotalPartsToTransfer = _totalPartsToTransfer,
                        IsMultiPartOperation = _isMultiPartOperation,
                        CurrentFile = _filePathName
                    });
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                // Swallowed on Continue or Return, so a failure in the progress display does not
                // reach the upload that raised the event.
                AspectHolder.UploadPartProgressCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }
        }
        void request_PutObjectProgressEvent(object sender, S3Sample.PutObjectProgressArgs e)
        {
            try
            {
                // Same event shape as the part handler, but for single-object puts. The part
                // fields are reported as they stand, since TransferFile clears only
                // IsMultiPartOperation.
                OnOperationFileProgress(
                    sender,
                    new OperationProgressEventArgs
                    {
                        ProgressBarDataType = ProgressBarDataType.SingleFileInfo,
                        PercentDoneForFile = e.PercentDone,
                        PercentDoneOverall = ProgressPercentOverall,

                        TotalBytes = e.TotalBytes,
                        CompletedBytes = e.TransferredBytes,
                        ErrorMessageToDisplay = _errorMessage,
                        ErrorOccured = _errorOccured,
                        FileIteration = CurrentFileIteration,
                        TotalFilesToTransfer = TotalFilesToTransfer,
                        CurrentPart = _currentPart,
                        TotalPartsToTransfer = _totalPartsToTransfer,
                        IsMultiPartOperation = _isMultiPartOperation,
                        CurrentFile = _filePathName
                    });
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null)
                {
                    Exception = exception
                };
                AspectHolder.PutObjectProgressCatchAll.OnException(args);
                switch (args.FlowBehavior)
                {
                    case PostSharp.Aspects.FlowBehavior.Continue:
                    case PostSharp.Aspects.FlowBehavior.Return:
                        args.Exception = null;
                        break;

                    case PostSharp.Aspects.FlowBehavior.ThrowException:
                        throw args.Exception;

                    default:
                        throw;
                }
            }
        }


        #region Used for Propagate when current exception is caught
        /// <summary>
        /// Creates each per-instance handler from its static prototype with CreateInstance, then
        /// calls RuntimeInitializeInstance on it. A handler used before this runs is null.
        /// </summary>
        private void InitializeInstanceAspects()
        {
            catchAllExceptions4 = (AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute)AspectHolder.RestoreFileFromCloudTransferHandler.CreateInstance(null);
            catchAllExceptions8 = (AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute)AspectHolder.RestoreFilesTransferHandler.CreateInstance(null);
            catchAllExceptions6 = (AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute)AspectHolder.TransferFileMultiPartTransferHandler.CreateInstance(null);
            catchAllExceptions7 = (AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute)AspectHolder.VerifyStorageContainerTransferHandler.CreateInstance(null);
            catchAllExceptions9 = (AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute)AspectHolder.DeleteFileFromCloudTransferHandler.CreateInstance(null);
            catchAllExceptions10 = (AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute)AspectHolder.DeleteFilesTransferHandler.CreateInstance(null);
            catchAllExceptions5 = (AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute)AspectHolder.TransferFileToCloudTransferHandler.CreateInstance(null);
            catchAllExceptions2 = (AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute)AspectHolder.RetrieveDirectoriesTransferHandler.CreateInstance(null);
            catchAllExceptions3 = (AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute)AspectHolder.RetrieveFilesTransferHandler.CreateInstance(null);
            catchAllExceptions10.RuntimeInitializeInstance();
            catchAllExceptions7.RuntimeInitializeInstance();
            catchAllExceptions9.RuntimeInitializeInstance();
            catchAllExceptions2.RuntimeInitializeInstance();
            catchAllExceptions6.RuntimeInitializeInstance();
            catchAllExceptions5.RuntimeInitializeInstance();
            catchAllExceptions8.RuntimeInitializeInstance();
            catchAllExceptions4.RuntimeInitializeInstance();
            catchAllExceptions3.RuntimeInitializeInstance();
        }

        /// <summary>
        /// Runs the instance setup again, replacing all nine per-instance handlers with new ones.
        /// </summary>
        protected void InitializeAspects()
        {
            InitializeInstanceAspects();
        }
        #endregion

        #endregion
#endregion functions

        /// <summary>
        /// Attributes Code Injector Aspect Class
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal sealed class AspectHolder
        {
            /// <summary>
            /// Aspects Initialization
            /// </summary>
            public static void Initialize()
            {
            }

            /// <summary>
            /// Prototypes shared by every instance. The CatchAll fields handle the outer layer
            /// directly. Most TransferHandler fields are copied per instance by
            /// InitializeInstanceAspects for the inner layer; the static methods
            /// DoPutObjectRequest, DoUploadPart and DoesBucketExist use theirs directly.
            /// </summary>
            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute StaticConstructorCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute RetrieveRootDirectoriesCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute RetrieveDirectoriesTransferHandler = new global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute RetrieveDirectoriesCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute RetrieveFilesTransferHandler = new global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute RetrieveFilesCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute TransferAllFilesCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute TransferAllFileItemsCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute TransferSingleFileCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute TransferFileCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute TransferFileToCloudTransferHandler = new global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute TransferFileToCloudCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute DoPutObjectRequestTransferHandler = new global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute DoPutObjectRequestCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute TransferFileMultiPartTransferHandler = new global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute TransferFileMultiPartCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute DoUploadPartTransferHandler = new global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute DoUploadPartCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute RestoreFilesTransferHandler = new global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute RestoreFilesCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute RestoreSingleFileCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute RestoreFileFromCloudTransferHandler = new global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute RestoreFileFromCloudCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute DeleteSingleFileCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute DeleteFilesTransferHandler = new global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute DeleteFilesCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute DeleteFileFromCloudTransferHandler = new global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute DeleteFileFromCloudCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute WriteObjectProgressCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute VerifyStorageContainerTransferHandler = new global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute VerifyStorageContainerCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute DoesBucketExistTransferHandler = new global::AttsInjectorHelper.AmazonTransferFileExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute DoesBucketExistCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute UploadPartProgressCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();

            internal static readonly global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute PutObjectProgressCatchAll = new global::AttributesCodeInjector.AttsException.CatchAllExceptionHandlingAttribute();
        }
    }
}
