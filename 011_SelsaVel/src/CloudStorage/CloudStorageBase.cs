/*
 * Base class for cloud storage providers. Update reads CloudOperationAction, checks connectivity,
 * and hands control to upload, delete or restore loops, which call abstract per-file hooks that
 * each derived provider supplies. Uploads collect local paths and pass them through
 * FilterFilesAction. TransferAllFilesToCloud then calls TransferFile, and through it
 * TransferFileToCloud, once per path, while CreateFinalKeyName reads the static KeyName prefix
 * that the upload entry point last set. The loops share the progress fields, FailureCount and
 * TotalCount with the provider and check CancellationToken before each file. Other helpers fill
 * listings, read and write account settings in the local machine registry, and run an action on a
 * worker thread that can be cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;
using SolveDor;
using SelsaVel.CloudCache;
using SelsaVel.CloudStorage.AmazonS3;
using SelsaVel.CloudStorage.Enums;
using SelsaVel.CloudStorage.Interfaces;

using LogWinEvents;
using MEFLoggerInterfaces.Enums;
using MEFLoggerInterfaces.Interfaces;
using RegistryManipulator;
using RegistryManipulator.Enums;
using StorageTools;
using StorageTools.BackupData;
using StorageTools.CloudData;

using System.Diagnostics;
using System.Threading;


namespace SelsaVel.CloudStorage
{
    internal abstract class CloudStorageBase
    {
        /// <summary>
        /// Overall percent, written before each item by RestoreFiles and TransferAllFilesToCloud.
        /// For example, the third of four files gives (3 / 4) * 100 = 75.
        /// </summary>
        protected int ProgressPercentOverall;
        /// <summary>
        /// CurrentFileIteration is the 1-based position of the file being handled and
        /// TotalFilesToTransfer is the run's total. TransferSingleFile sets both to 1.
        /// </summary>
        protected int CurrentFileIteration;
        protected int TotalFilesToTransfer;

        /// <summary>
        /// Static, so one prefix is shared by every instance of every derived provider. Each
        /// transfer entry point overwrites it, and CreateFinalKeyName uses whatever value was
        /// written last.
        /// </summary>
        protected static string KeyName = "ManualBackups/";

        /// <summary>
        /// RetrievedDirectories and RetrievedFiles hold the last listing made by
        /// RetrieveItemsFromCloud. They are overwritten even when that retrieval returns false.
        /// </summary>
        protected ICloudRetrieveDirectories RetrievedDirectories;
        protected ICloudRetrieveFiles RetrievedFiles;


        protected CloudStorageBase()
        {
            // MaxCount is abstract, so this assignment runs the derived setter before the derived
            // constructor body has run. The setter must not rely on fields that the derived
            // constructor sets.
            MaxCount = 100;
        }



        /// <summary>
        /// Backing delegate for OperationFileProgress. Both OnRetrieveFileProgress and
        /// OnOperationFileProgress raise it.
        /// </summary>
        private OperationFileProgress _OperationFileProgress;
        private OperationOverallProgress _TransferOverallProgress;

        /// <summary>
        /// Lock-free accessors: read the current delegate, build the new invocation list, and swap
        /// it in only if the field still holds what was read. If another thread changed the field
        /// in between, CompareExchange returns the newer value and the loop retries with it, so no
        /// concurrent subscription or removal is lost.
        /// </summary>
        public event OperationFileProgress OperationFileProgress
        {
            add
            {
                OperationFileProgress handler2;
                var handler83 = _OperationFileProgress;
                do
                {
                    handler2 = handler83;
                    var handler3 = (OperationFileProgress)Delegate.Combine(handler2, value);
                    handler83 = Interlocked.CompareExchange(ref _OperationFileProgress, handler3, handler2);
                } while (handler83 != handler2);
            }
            remove
            {
                OperationFileProgress handler2;
                var handler83 = _OperationFileProgress;
                do
                {
                    handler2 = handler83;
                    // Removing a handler that was never added returns the list unchanged, so the
                    // swap succeeds and nothing changes.
                    var handler3 = (OperationFileProgress)Delegate.Remove(handler2, value);
                    handler83 = Interlocked.CompareExchange(ref _OperationFileProgress, handler3, handler2);
                } while (handler83 != handler2);
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern as OperationFileProgress, applied to the overall-progress
        /// delegate.
        /// </summary>
        public event OperationOverallProgress TransferOverallProgress
        {
            add
            {
                OperationOverallProgress handler2;
                var handler83 = _TransferOverallProgress;
                do
                {
                    handler2 = handler83;
                    var handler3 = (OperationOverallProgress)Delegate.Combine(handler2, value);
                    handler83 = Interlocked.CompareExchange(ref _TransferOverallProgress, handler3, handler2);
                } while (handler83 != handler2);
            }
            remove
            {
                OperationOverallProgress handler2;
                var handler83 = _TransferOverallProgress;
                do
                {
                    handler2 = handler83;
                    var handler3 = (OperationOverallProgress)Delegate.Remove(handler2, value);
                    handler83 = Interlocked.CompareExchange(ref _TransferOverallProgress, handler3, handler2);
                } while (handler83 != handler2);
            }
        }


        public abstract BackgroundWorker CurrentBackgroundWorker { get; set; }

        public abstract DoWorkEventArgs CurrentDoWorkEventArgs { get; set; }

        internal abstract CloudAccountKeys ThisCloudAccountKeys { get; set; }

        /// <summary>
        /// Selects what Update runs. Update sets it back to None after any run that passes the
        /// connectivity check.
        /// </summary>
        public CloudOperationActions CloudOperationAction { get; set; }

        /// <summary>
        /// Update resets FailureCount and TotalCount to 0. TransferAllFilesToCloud then sets
        /// TotalCount to the file count and adds 1 to FailureCount for each failed file.
        /// </summary>
        public int FailureCount { get; set; }

        public int TotalCount { get; set; }

        internal virtual void Initialize(object initData = null)
        {

        }

        #region PROPERTIES

        internal abstract int MaxCount { get; set; }

        internal abstract string Marker { get; set; }

        public string FilePath { get; set; }
        public string DirectoryPath { get; set; }

        public string DriveName { get; set; }

        public GetFileCloudItem FileCloudItem { get; set; }

        public List<FileBackupItem> FileBackupItems { get; set; }

        public List<GetFileCloudItem> FileCloudItems { get; set; }
        /// <summary>
        /// Update assigns this only for DeleteFiles and RestoreFiles; every other action leaves it
        /// null.
        /// </summary>
        public List<DeleteFileCloudItem> SuccessfulOperationCloudItems { get; protected set; }

        internal abstract ICloudRetrieveDirectories DirectoriesFromCloud { get; }

        internal abstract ICloudRetrieveFiles FilesFromCloud { get; }

        /// <summary>
        /// Checked at the start of each item in RestoreFiles and TransferAllFilesToCloud, so a
        /// cancel that arrives during a file takes effect before the next file starts.
        /// </summary>
        internal abstract CancellationToken CancellationToken { get; set; }

        #endregion PROPERTIES



        #region ABSTRACT_METHODS


        /// <summary>
        /// Receives the full candidate list, and only the paths it returns are transferred.
        /// Returning an empty list makes both TransferAllFiles overloads report success without
        /// transferring anything.
        /// </summary>
        protected abstract List<string> FilterFilesAction(List<string> files);

        /// <summary>
        /// RestoreFiles calls this after each item with byte counts of 0 and 0, the overall percent
        /// and the item's full name.
        /// </summary>
        protected abstract void ProgressCallback(double totalBytesRead, double totalBytes, int iProgressPercentage, string message);

        #endregion ABSTRACT_METHODS


        #region VIRTUAL_METHODS

        /// <summary>
        /// Resets the prefix, lists the directory's files through StorageAPI, and filters them. The
        /// short-circuit || returns true when nothing is left; otherwise the result is that of
        /// TransferAllFilesToCloud.
        /// </summary>
        protected virtual bool TransferAllFiles(string directoryPath)
        {

            KeyName = "ManualBackups/";

            List<string> filesList;
            StorageAPI.GetFilesforDirectoryPath(directoryPath, out filesList);

            var finalFilesToTransferList = FilterFilesAction(filesList);

            return (finalFilesToTransferList.Count == 0) || TransferAllFilesToCloud(finalFilesToTransferList);
        }

        protected virtual bool TransferAllFiles(string driveName, List<FileBackupItem> fileBackupItems)
        {
            if (fileBackupItems == null) throw new ArgumentNullException("fileBackupItems");
            // An empty list returns false here, unlike the directory overload, which returns true
            // when filtering leaves nothing. All three checks run before KeyName is written, so a
            // rejected call leaves the prefix unchanged.
            if (fileBackupItems.Count == 0) return false;
            if (string.IsNullOrEmpty(driveName)) throw new ArgumentNullException("driveName");
            // We don't want ":" in URL path, so strip it
            KeyName = StorageAPI.TrimDriveName(driveName) + "/";

            var filesList = new List<string>(fileBackupItems.Count);
            // Only FullName is carried forward; no other field of the backup items reaches the
            // filter or the transfer.
            filesList.AddRange(fileBackupItems.Select(fileBackupItem => fileBackupItem.FullName));

            var finalFilesToTransferList = FilterFilesAction(filesList);

            return (finalFilesToTransferList.Count == 0) || TransferAllFilesToCloud(finalFilesToTransferList);
        }

        /// <summary>
        /// Counts the run as file 1 of 1. ProgressPercentOverall is not touched here and keeps
        /// whatever value an earlier run left.
        /// </summary>
        protected virtual bool TransferSingleFile(string filePath)
        {
            KeyName = "ManualBackups/";

            CurrentFileIteration = 1;
            TotalFilesToTransfer = 1;
            return TransferFile(filePath);
        }

        /// <summary>
        /// Restores items one by one through RestoreFile, reporting progress after each. It returns
        /// false only on cancel; items that fail individually are just left out of
        /// restoredCloudItems.
        /// </summary>
        protected virtual bool RestoreFiles(List<GetFileCloudItem> fileCloudItems, out List<DeleteFileCloudItem> restoredCloudItems)
        {
            if (fileCloudItems == null) throw new ArgumentNullException("fileCloudItems");

            restoredCloudItems = new List<DeleteFileCloudItem>();
            float filesToRestore = fileCloudItems.Count;
            float filesRestored = 0;

            foreach (GetFileCloudItem item in fileCloudItems)
            {
                // ThrowIfCancellationRequested runs inside try only so the cancel is logged. The
                // method then returns false, and restoredCloudItems keeps the items restored
                // before the cancel, which Update still stores.
                if (CancellationToken.IsCancellationRequested)
                {
                    try
                    {
                        CancellationToken.ThrowIfCancellationRequested();

                    }
                    catch (OperationCanceledException)
                    {
                        LogWinEventsHelper.LogWarningMessage("CloudStorageBase.TransferAllFilesToCloud method received the cancel param1.  Operation Aborted.");
                    }
                    return false; // we'll stop transferring files here
                }

                // The counter rises before RestoreFile runs, so the percent covers the item in
                // progress: with 4 items, the first gives 25 and the last gives 100. With an empty
                // list the loop never runs, no division by zero happens, and the result is true.
                filesRestored++;
                ProgressPercentOverall = (int)((filesRestored / filesToRestore) * 100);
                bool result = RestoreFile(item);
                if (result)
                {
                    // Only successful restores are recorded, each copied into a
                    // DeleteFileCloudItem with WasDeleted set to true.
                    restoredCloudItems.Add(new DeleteFileCloudItem() { Key = item.Key, DirectoryName = item.DirectoryName, FullName = item.FullName, Name = item.Name, WasDeleted = true });
                }
                CurrentFileIteration = (int)filesRestored;
                TotalFilesToTransfer = (int)filesToRestore;
                ProgressCallback(0, 0, ProgressPercentOverall, item.FullName);
            }

            return true;
        }

        /// <summary>
        /// Dispatches listing actions after a connectivity check and stores the result in
        /// RetrievedDirectories or RetrievedFiles for the caller to read afterwards.
        /// </summary>
        internal virtual bool RetrieveItemsFromCloud(CloudOperationActions cloudRetrieveActions, string parentDirectory = "", string delimiter = "")
        {
            if (!CheckConnectivity())
                return false;

            bool retrieveResult;
            switch (cloudRetrieveActions)
            {
                case CloudOperationActions.RetrieveRootDirectories:
                    ICloudRetrieveDirectories directories;
                    retrieveResult = RetrieveRootDirectories(out directories);
                    RetrievedDirectories = directories;
                    return retrieveResult;
                case CloudOperationActions.RetrieveDirectories:
                    ICloudRetrieveDirectories dirs;
                    // Always asks for at most 100 entries with "/" as the marker. parentDirectory
                    // and delimiter come from the caller, and both default to "".
                    retrieveResult = RetrieveDirectories(parentDirectory, 100, "/", out dirs, delimiter);
                    RetrievedDirectories = dirs;
                    return retrieveResult;
                case CloudOperationActions.RetrieveFiles:
                    ICloudRetrieveFiles files;
                    retrieveResult = RetrieveFiles(parentDirectory, out files, delimiter);
                    RetrievedFiles = files;
                    return retrieveResult;
                // Any other action, including None, transfers, deletes and restores, throws here
                // because only listings are served by this method.
                default:
                    throw new ArgumentOutOfRangeException("cloudRetrieveActions");
            }
        }

        /// <summary>
        /// A root listing is an empty parent path with "/" as the delimiter.
        /// </summary>
        protected virtual bool RetrieveRootDirectories(out ICloudRetrieveDirectories directories)
        {
            return RetrieveDirectories("", 100, "/", out directories, "/");
        }

        /// <summary>
        /// Runs the action in CloudOperationAction once and returns its result. A false
        /// connectivity check returns false without clearing the action, so the next call tries the
        /// same action again.
        /// </summary>
        [CatchAllExceptionHandling]
        public bool Update()
        {
            bool returnResult = false;
            FailureCount = 0;
            TotalCount = 0;
            // Cleared so a run that stops early hands back no items of the previous run.
            SuccessfulOperationCloudItems = null;
            if (CheckConnectivity())
            {
                // Joins the local month, day, year, minute and second with underscores. The result
                // goes into the name of the stream log file opened for this run.
                string timeString = DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second;
                switch (CloudOperationAction)
                {
                    // None returns before the reset. The three listing actions fall through with
                    // returnResult still false, because RetrieveItemsFromCloud serves them, not
                    // Update.
                    case CloudOperationActions.None:
                        return false;
                    case CloudOperationActions.RetrieveRootDirectories:
                    case CloudOperationActions.RetrieveDirectories:
                    case CloudOperationActions.RetrieveFiles:
                        break;
                    // Each file action runs between StartStreamWriterLogfile and
                    // EndStreamWriterLogFile on the logger cast to ILoggerStreamWriterType. The
                    // cast throws InvalidCastException if the logger does not implement that
                    // interface.
                    case CloudOperationActions.TransferFile:
                        ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).StartStreamWriterLogfile(string.Format("TransferFile_{0}.txt", timeString), "Transfer Single File");
                        returnResult = TransferSingleFile(FilePath);
                        ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).EndStreamWriterLogFile();
                        break;
                    case CloudOperationActions.TransferFilesByDirectoryPath:
                        ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).StartStreamWriterLogfile(string.Format("TransferFilesByDirectoryPath_{0}.txt", timeString), "Transfer Files by Directory Path");
                        returnResult = TransferAllFiles(DirectoryPath);
                        ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).EndStreamWriterLogFile();
                        break;
                    case CloudOperationActions.TransferFilesByDriveName:
                        // FileBackupItems must be set before this action runs; if it is null,
                        // reading Count throws before any log file is opened. The same rule holds
                        // for FileCloudItems in the delete and restore cases.
                        MefLoggerAttribute.Logger.SetNumberOfFilesToProcess(LoggerTypeEnum.Cloud, FileBackupItems.Count);
                        ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).StartStreamWriterLogfile(string.Format("TransferFilesByDriveName_{0}.txt", timeString), "Transfer Files by Drive Name");
                        returnResult = TransferAllFiles(DriveName, FileBackupItems);
                        ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).EndStreamWriterLogFile();
                        break;
                    case CloudOperationActions.DeleteFile:
                        ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).StartStreamWriterLogfile(string.Format("DeleteFile_{0}.txt", timeString), "Delete Single File");
                        returnResult = DeleteSingleFile(FileCloudItem);
                        ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).EndStreamWriterLogFile();
                        break;
                    case CloudOperationActions.DeleteFiles:
                        MefLoggerAttribute.Logger.SetNumberOfFilesToProcess(LoggerTypeEnum.Cloud, FileCloudItems.Count);
                        ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).StartStreamWriterLogfile(string.Format("DeleteFiles_{0}.txt", timeString), "Delete Files");
                        List<DeleteFileCloudItem> successResult;
                        returnResult = DeleteFiles(FileCloudItems, out successResult);
                        // The out list is stored even when DeleteFiles returns false, so a partial
                        // success list still reaches the caller.
                        SuccessfulOperationCloudItems = successResult;
                        ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).EndStreamWriterLogFile();
                        break;
                    case CloudOperationActions.RestoreFiles:
                        MefLoggerAttribute.Logger.SetNumberOfFilesToProcess(LoggerTypeEnum.Cloud, FileCloudItems.Count);
                        ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).StartStreamWriterLogfile(string.Format("RestoreFiles_{0}.txt", timeString), "Restore Files");
                        List<DeleteFileCloudItem> restoreResult;
                        returnResult = RestoreFiles(FileCloudItems, out restoreResult);
                        SuccessfulOperationCloudItems = restoreResult;
                        ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).EndStreamWriterLogFile();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // After this reset, a repeated Update with no new action hits the None case and
                // returns false.
                CloudOperationAction = CloudOperationActions.None;
            }
            return returnResult;
        }

        /// <summary>
        /// Opens the local file, passes its stream and FileInfo to TransferFileToCloud, and logs
        /// the outcome with the file size.
        /// </summary>
        [CatchAllExceptionHandling]
        protected virtual bool TransferFile(string filePath)
        {
            MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.Cloud, MessageTypeEnum.Informational, "File to transfer ->" + filePath, null);
            FileStream fileStream;
            bool result;
            // OpenFile returns the FileInfo and the stream, plus a flag that is logged as a
            // read-only warning. The transfer is still attempted when the flag is set.
            FileInfo fileInfo = StorageAPI.OpenFile(filePath, out fileStream, out result);
            if (result)
            {
                MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.Cloud, MessageTypeEnum.Warning, "File marked with ReadOnly attribute.", null);
            }
            bool functionalResult = TransferFileToCloud(fileStream, fileInfo);
            // A null FileInfo is logged with the size "0".
            string fileSize = fileInfo != null ? fileInfo.Length.FileSizeConverter() : "0";
            MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.Cloud, String.Format("File transfered -> {0}; result {1}; size {2}", filePath, functionalResult, fileSize), functionalResult, null);
            return functionalResult;

        }

        /// <summary>
        /// Passes statusCode straight through from DeleteFileFromCloud and logs the item's full
        /// name with the result.
        /// </summary>
        [CatchAllExceptionHandling]
        protected virtual bool DeleteFile(GetFileCloudItem fileCloudItem, out int statusCode)
        {
            var functionalResult = DeleteFileFromCloud(fileCloudItem, out statusCode);
            MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.Cloud,
                String.Format("Delete File -> {0} with result {1}.", fileCloudItem.FullName, functionalResult),
                functionalResult, null);
            return functionalResult;
        }

        /// <summary>
        /// Wraps RestoreFileFromCloud with a log entry. Its result decides whether RestoreFiles
        /// records the item.
        /// </summary>
        protected virtual bool RestoreFile(GetFileCloudItem fileCloudItem)
        {
            var functionalResult = RestoreFileFromCloud(fileCloudItem);
            MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.Cloud,
                String.Format("Restore File -> {0} with result {1}.", fileCloudItem.FullName, functionalResult),
                functionalResult, null);
            return functionalResult;
        }

        /// <summary>
        /// Transfers every path, keeping going after failures. Any single failure makes the result
        /// false, but cancel returns false at once. For example, with 4 files where the second
        /// fails, the percent runs 25, 50, 75, 100, the result is false, and FailureCount ends at
        /// 1.
        /// </summary>
        [CatchAllExceptionHandling]
        protected virtual bool TransferAllFilesToCloud(ICollection<string> files)
        {
            var result = true;

            // The null check comes before TotalCount is set, so a null list leaves the counters at
            // the values Update reset.
            if (files == null)
            {
                throw new ArgumentNullException("files");
            }

            // Progress related
            float progressPointer = 0;
            TotalCount = files.Count;
            float filesToProgress = TotalCount;

            foreach (string fl in files)
            {
                if (CancellationToken.IsCancellationRequested)
                {
                    try
                    {
                        CancellationToken.ThrowIfCancellationRequested();

                    }
                    catch (OperationCanceledException)
                    {
                        LogWinEventsHelper.LogWarningMessage("AmazonS3Tools.TransferAllFilesToCloud method received the cancel param1.  Operation Aborted.");
                    }
                    return false; // we'll stop transferring files here
                }

                progressPointer++;
                ProgressPercentOverall = (int)((progressPointer / filesToProgress) * 100);
                CurrentFileIteration = (int)progressPointer;
                TotalFilesToTransfer = (int)filesToProgress;
                bool fileResult = TransferFile(fl);
                result &= fileResult;

                FailureCount += (fileResult) ? 0 : 1;

            }

            return result;
        }

        /// <summary>
        /// Builds the object key as the shared prefix plus the rootless path. For example,
        /// "C:\Data\a.txt" with the prefix "ManualBackups/" gives "ManualBackups/Data/a.txt;C".
        /// </summary>
        [CatchAllExceptionHandling]
        protected internal static string CreateFinalKeyName(FileInfo fileInfo)
        {
            var fullName = GetFilePathWithoutRoot(fileInfo.FullName, true);

            string s = KeyName + fullName;
            return s;
        }

        /// <summary>
        /// This will take the file path and get rid of the drive letter and move the path separators
        /// to forward slashes for cloud compliance.
        /// </summary>
        /// <param name="fullName"></param>
        /// <param name="addPathRootToEnd">Appends the path root after a semicolon.</param>
        [CatchAllExceptionHandling]
        public static string GetFilePathWithoutRoot(string fullName, bool addPathRootToEnd)
        {
            // GetPathRoot throws on an empty path, which the root listing passes.
            var pathRoot = fullName.Length == 0 ? string.Empty : Path.GetPathRoot(fullName);
            // A relative path has an empty root and is kept whole: "a\b.txt" becomes "a/b.txt", or
            // "a/b.txt;" when the root is appended.
            var newFilePath = string.IsNullOrEmpty(pathRoot) ? fullName : fullName.Substring(pathRoot.Length);
            // With "C:\Data\a.txt" the root is "C:\", so the remainder "Data\a.txt" becomes
            // "Data/a.txt".
            string tring = newFilePath.Replace("\\", "/");
            tring = tring.Replace("\\", "/");
            if (addPathRootToEnd)
            {
                // TrimEnd strips every trailing ':', '\' and '/' from the root, so "C:\" becomes "C" and
                // a Unix root "/" becomes empty, keeping the delimiter out of the file's last key part.
                tring = tring + ";" + pathRoot.TrimEnd(":\\/".ToCharArray());
            }
            return tring;
        }

        /// <summary>
        /// Use this method to update anything in the File Barr about the operation
        /// </summary>
        [CatchAllExceptionHandling]
        internal void OnRetrieveFileProgress(OperationProgressEventArgs progressEventArgs)
        {
            // Raises the file-progress event with this instance as the sender. With no
            // subscribers, nothing happens.
            if (_OperationFileProgress != null) _OperationFileProgress(this, progressEventArgs);
        }

        /// <summary>
        /// This method overrides the registry keys for the Cloud provider.
        /// </summary>
        /// <param name="cloudAccountRegistryCollection"></param>
        [CatchAllExceptionHandling]
        internal virtual bool SetAccountRegistryKeys<TEnum>(ICloudAccountRegistryCollection<TEnum> cloudAccountRegistryCollection)
        {
            // A null collection returns false. Otherwise the method returns true even if some
            // writes failed, because each failure is only logged.
            if (cloudAccountRegistryCollection == null)
                return false;

            foreach (var cloudAccountRegistryKeyAndValue in cloudAccountRegistryCollection.ICloudAccountRegistryKeys)
            {
                if (cloudAccountRegistryKeyAndValue == null)
                    continue;

                TEnum registryName = cloudAccountRegistryKeyAndValue.RegistryName;
                object registryValue = cloudAccountRegistryKeyAndValue.RegistryValue;

                // The key container is checked before every write, not once for the whole
                // collection.
                CloudServicesAPI.VerifyCoreRegistryKeyContainerExist();
                // Each value is written under LocalMachine, using the enum member's ToString text
                // as the value name.
                if (!RegistryAPI.SetRegistryKeyValue(RegistryRootKeysEnum.LocalMachine, "Software\\RalteDor\\", registryName.ToString(), registryValue))
                    LogWinEventsHelper.LogErrorMessage(String.Format("'SetAccountRegistryKeys' method failed to set the new cloud RegKey '{0}'.", registryName));

            }
            return true;
        }

        /// <summary>
        /// This method retrieves the registry key for the Cloud account providers keys.  This is done
        /// when someone hands over the cloud keys to the API with the intent to have a single permenant
        /// app configuration.
        /// </summary>
        [CatchAllExceptionHandling]
        internal virtual ICloudAccountRegistryCollection<TEnum> GetAccountRegistryKeys<TEnum>(ICloudAccountRegistryCollection<TEnum> cloudAccountRegistryCollection)
        {
            // A null collection returns null. Otherwise each entry is filled in place, and the
            // same collection object is returned.
            if (cloudAccountRegistryCollection == null)
                return null;

            foreach (var cloudAccountRegistryKey in cloudAccountRegistryCollection.ICloudAccountRegistryKeys)
            {

                if (cloudAccountRegistryKey == null)
                    continue;

                TEnum registryName = cloudAccountRegistryKey.RegistryName;

                CloudServicesAPI.VerifyCoreRegistryKeyContainerExist();
                object registryValue;
                if (!RegistryAPI.GetRegistryKeyValue(RegistryRootKeysEnum.LocalMachine, "Software\\RalteDor\\", registryName.ToString(), out registryValue))
                    LogWinEventsHelper.LogErrorMessage(String.Format("'GetAccountRegistryKeys' method failed to get the cloud RegKey '{0}' for RegValue {1}.", registryName, registryValue));

                // Assigned even when the read failed, so the entry then holds whatever
                // GetRegistryKeyValue set in its out parameter.
                cloudAccountRegistryKey.RegistryValue = registryValue;
            }
            return cloudAccountRegistryCollection;
        }

        /// <summary>
        /// This method retrieves the registry value of a single Cloud provider key.
        /// </summary>
        /// <param name="cloudAccountRegistryKey"></param>
        [CatchAllExceptionHandling]

        protected internal virtual ICloudAccountRegistryKeys<TEnum> GetAccountRegistryKeyValue<TEnum>(ICloudAccountRegistryKeys<TEnum> cloudAccountRegistryKey)
        {
            // The argument is not null-checked, so a null key throws when RegistryName is read.
            TEnum registryName = cloudAccountRegistryKey.RegistryName;

            CloudServicesAPI.VerifyCoreRegistryKeyContainerExist();
            object registryValue;
            if (!RegistryAPI.GetRegistryKeyValue(RegistryRootKeysEnum.LocalMachine, @"Software\RalteDor\",
                registryName.ToString(), out registryValue))
                LogWinEventsHelper.LogErrorMessage(String.Format(
                                                       "'GetAccountRegistryKeys' method failed to get the cloud RegKey '{0}' for RegValue {1}.",
                                                       registryName, registryValue));

            cloudAccountRegistryKey.RegistryValue = registryValue;
            return cloudAccountRegistryKey;
        }

        /// <summary>
        /// Runs action on a new thread with param2 first and then param1, polling its completion
        /// every 10 ms. The param1 passed to Start is ignored, because the lambda uses the captured
        /// values. The method returns true once the action finishes. A null cancelCheckAction waits
        /// until completion; a null action returns true almost at once.
        /// </summary>
        [CatchAllExceptionHandling]
        protected bool AsyncWaitUploadFileWithCancel<TParam2, TParam1>(TParam1 param1, TParam2 param2, Action<TParam2, TParam1> action, Func<bool> cancelCheckAction)
        {
            var manualResetEvent = new ManualResetEvent(false);
            var thread = new Thread((item) =>
            {
                if (action != null)
                    action(param2, param1);
                manualResetEvent.Set();
            });
            thread.Start(param1);
            while (!manualResetEvent.WaitOne(10))
            {
                if (cancelCheckAction == null || (!cancelCheckAction())) continue;
                // cancel thread; the task-based operations set no DoWorkEventArgs
                if (CurrentDoWorkEventArgs != null) CurrentDoWorkEventArgs.Cancel = true;
                // On cancel, the method marks the worker's DoWorkEventArgs when one exists, aborts
                // the thread, and returns false without waiting for the thread to end.
                thread.Abort();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same polling and cancel behavior as the two-parameter overload, with param3 passed third
        /// to the action.
        /// </summary>
        [CatchAllExceptionHandling]
        protected bool AsyncWaitUploadFileWithCancel<TParam2, TParam1, TParam3>(TParam1 param1, TParam2 param2, TParam3 param3, Action<TParam2, TParam1, TParam3> action, Func<bool> cancelCheckAction)
        {
            var manualResetEvent = new ManualResetEvent(false);
            var thread = new Thread((item) =>
            {
                if (action != null)
                    action(param2, param1, param3);
                manualResetEvent.Set();
            });
            thread.Start(param1);
            while (!manualResetEvent.WaitOne(10))
            {
                if (cancelCheckAction == null || (!cancelCheckAction()))
                    continue;
                // cancel thread; the task-based operations set no DoWorkEventArgs
                if (CurrentDoWorkEventArgs != null) CurrentDoWorkEventArgs.Cancel = true;
                thread.Abort();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike OnRetrieveFileProgress, this passes on the given sender, so derived code can
        /// relay another object's progress events unchanged.
        /// </summary>
        [CatchAllExceptionHandling]
        protected internal void OnOperationFileProgress(object sender, OperationProgressEventArgs e)
        {
            if (_OperationFileProgress != null)
            {
                _OperationFileProgress(sender, e);
            }
        }

        #endregion VIRTUAL_METHODS


        #region ABSTRACT_METHODS

        protected abstract bool RestoreSingleFile(GetFileCloudItem fileCloudItem);

        internal abstract bool VerifyStorageContainerExist(string containerName);

        /// <summary>
        /// Called from RetrieveItemsFromCloud and RetrieveRootDirectories, always with maxCount 100
        /// and the marker "/".
        /// </summary>
        protected abstract bool RetrieveDirectories(string parentDirectory, int maxCount, string marker,
            out ICloudRetrieveDirectories directories, string delimiter = "/");

        protected abstract bool RetrieveFiles(string parentDirectory, out ICloudRetrieveFiles files, string delimiter = "/");

        /// <summary>
        /// Update uses DeleteSingleFile for the DeleteFile action. For DeleteFiles it stores the
        /// out list of DeleteFiles in SuccessfulOperationCloudItems.
        /// </summary>
        protected abstract bool DeleteSingleFile(GetFileCloudItem fileCloudItem);

        protected abstract bool DeleteFiles(List<GetFileCloudItem> fileCloudItems,
            out List<DeleteFileCloudItem> successfulDeletedCloudItems);

        /// <summary>
        /// Gates both Update and RetrieveItemsFromCloud; a false result ends either one with false
        /// before any work starts.
        /// </summary>
        public abstract bool CheckConnectivity();
        /// <summary>
        /// Receives the stream and FileInfo produced by StorageAPI.OpenFile. Its bool becomes the
        /// per-file result counted by TransferAllFilesToCloud.
        /// </summary>
        protected abstract bool TransferFileToCloud(FileStream fileStream, FileInfo fileInfo);
        protected abstract void AddToCloudCache(CloudCacheMetaData cloudMetaData);
        protected abstract bool DeleteFileFromCloud(GetFileCloudItem fileCloudItem, out int statusCode);
        protected abstract bool RestoreFileFromCloud(GetFileCloudItem fileCloudItem);

        #endregion ABSTRACT_METHODS

        /// <summary>
        /// Spins in a loop reading the stopwatch, so the calling thread stays busy for the whole
        /// wait. A value of 0 returns at once, and a negative value throws.
        /// </summary>
        protected static void PauseFor(int milliseconds)
        {
            if (milliseconds < 0)
            {
                throw new ArgumentOutOfRangeException("Cannot give negative numbers for the pause time.");
            }

            var stopwatch = new Stopwatch();
            stopwatch.Start();
            while (stopwatch.ElapsedMilliseconds < milliseconds) ;
        }

        /// <summary>
        /// Tests whether the given path itself is a directory, but creates its parent. For example,
        /// "C:\out\file.txt" is not a directory, so "C:\out" is created, and CreateDirectory does
        /// nothing when that parent already exists.
        /// </summary>
        internal static void CheckDirectoryExistAndCreate(string fileSaveLocation)
        {
            if (!Directory.Exists(fileSaveLocation))
            {
                string directorySaveLocation = Path.GetDirectoryName(fileSaveLocation);
                Directory.CreateDirectory(directorySaveLocation);
            }
        }
    }
}
