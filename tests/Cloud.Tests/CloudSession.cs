using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using SelsaVel;
using SelsaVel.CloudStorage;
using SelsaVel.CloudStorage.AmazonS3;
using SelsaVel.Delegates;
using SelsaVel.Enums;
using StorageTools.BackupData;
using StorageTools.CloudData;
using Xunit;

namespace Cloud.Tests
{
    /// <summary>
    /// CloudServicesAPI is static, so every cloud test runs in this one collection, one at a time.
    /// </summary>
    [CollectionDefinition("Cloud")]
    public class CloudCollection
    {
    }

    /// <summary>
    /// One test's cloud session: the chosen provider with the library's default settings, a temp
    /// folder, and the progress and completion callbacks a caller passes, recorded.
    /// </summary>
    internal sealed class CloudSession : IDisposable
    {
        private readonly List<OperationProgressEventArgs> _progress = new List<OperationProgressEventArgs>();
        private readonly Queue<OperationCompletedEventArgs> _completions = new Queue<OperationCompletedEventArgs>();
        private readonly CloudService _provider;

        public CloudSession(CloudService provider)
        {
            _provider = provider;
            CloudServicesAPI.UseCompression = false;
            CloudServicesAPI.TransferInChunks = false;
            CloudServicesAPI.UseDevelopmentMode = false;
            CloudServicesAPI.CloudServiceType = provider;

            Folder = Path.Combine(Path.GetTempPath(), "CloudTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Progress = (sender, e) => { lock (_progress) _progress.Add(e); };
            Completed = (sender, e) =>
            {
                lock (_completions)
                {
                    _completions.Enqueue(e);
                    Monitor.PulseAll(_completions);
                }
            };
        }

        public string Folder { get; private set; }

        public OperationFileProgress Progress { get; private set; }

        public OperationCompletedEventHandler Completed { get; private set; }

        public List<OperationProgressEventArgs> ProgressReports
        {
            get { lock (_progress) return new List<OperationProgressEventArgs>(_progress); }
        }

        /// <summary>
        /// Waits up to half a minute for the next completion callback.
        /// </summary>
        public OperationCompletedEventArgs WaitForCompletion()
        {
            lock (_completions)
            {
                if (_completions.Count == 0 && !Monitor.Wait(_completions, TimeSpan.FromSeconds(30)))
                {
                    throw new TimeoutException("No completion callback arrived.");
                }
                return _completions.Dequeue();
            }
        }

        /// <summary>
        /// Amazon S3 jobs end at the DevPay purchase check: no user token was issued, so the S3
        /// stand-in refuses every request. For Amazon S3 this asserts the operation failed with the
        /// 403 Forbidden refusal reported and returns true; for Azure it returns false.
        /// </summary>
        public bool EndedAtPurchaseCheck(bool result)
        {
            if (_provider != CloudService.AmazonS3)
            {
                return false;
            }
            Assert.False(result);
            Assert.Contains(ProgressReports, p => p.ErrorOccured && p.ErrorMessageToDisplay.Contains("(403) Forbidden"));
            return true;
        }

        /// <summary>
        /// Writes a file under the temp folder (creating its folders) and returns its full path.
        /// </summary>
        public string WriteFile(string relativePath, string content)
        {
            var fullPath = Path.Combine(Folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            File.WriteAllText(fullPath, content);
            return fullPath;
        }

        /// <summary>
        /// Lists the files of a cloud folder, as the client's restore window asks for them.
        /// </summary>
        public GetFileCloudItem[] ListFiles(string cloudFolder)
        {
            Assert.True(CloudServicesAPI.StartRetrieveFiles(cloudFolder, Progress, Completed, "/"));
            WaitForCompletion();
            CloudRetrieveFiles files;
            CloudServicesAPI.GetCloudFiles(out files);
            return files.Files;
        }

        /// <summary>
        /// Uploads one file through the API and waits for its completion callback.
        /// </summary>
        public OperationCompletedEventArgs UploadFile(string path)
        {
            CloudServicesAPI.TransferFileToCloud(Progress, Completed, path);
            return WaitForCompletion();
        }

        /// <summary>
        /// The cloud folder this session's files go to under a key prefix ("ManualBackups", a
        /// drive letter): the prefix, then the temp folder's path without its root.
        /// </summary>
        public string CloudFolder(string keyPrefix)
        {
            return keyPrefix + Folder + "/";
        }

        /// <summary>
        /// Saves a drive's selection (its files, no directories) in the session folder, as the
        /// client sends it.
        /// </summary>
        public void SaveSelection(string driveName, params FileBackupItem[] files)
        {
            CloudServicesAPI.ClearBackupList(driveName);
            CloudServicesAPI.SetFilesToBackup(driveName, Folder, files.ToList());
            CloudServicesAPI.SetDirectoriesToBackup(driveName, Folder, new List<DirectoryBackupItem>());
            CloudServicesAPI.SaveBackupList(driveName, Folder);
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
            // Uploads also leave their entries in the local cloud cache.
            var cacheRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "IxroTor", "CloudCache");
            if (Directory.Exists(cacheRoot))
            {
                foreach (var cached in Directory.GetDirectories(cacheRoot, Path.GetFileName(Folder), SearchOption.AllDirectories))
                {
                    Directory.Delete(cached, true);
                }
            }
        }
    }
}
