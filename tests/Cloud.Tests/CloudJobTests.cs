/*
 * Runs each cloud job of CloudServicesAPI end to end inside a CloudSession for one provider. Each
 * test writes local files, starts a job with the session's progress and completion handlers, then
 * blocks on WaitForCompletion for the result, the totals and the cancel flag. Jobs that upload
 * return early when EndedAtPurchaseCheck says the provider stopped there, so the asserts after it
 * run only for a provider that got through. The calls are static on CloudServicesAPI and keep
 * lists between calls, so the class shares the "Cloud" collection and never runs in parallel with
 * the other tests in it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using SelsaVel;
using SelsaVel.CloudStorage;
using SelsaVel.Enums;
using StorageTools.BackupData;
using StorageTools.CloudData;
using Xunit;

namespace Cloud.Tests
{
    /// <summary>
    /// The cloud jobs through CloudServicesAPI over the stand-in stores: Azure carries the jobs,
    /// Amazon S3 ends at the DevPay purchase check.
    /// </summary>
    [Collection("Cloud")]
    public class CloudJobTests
    {
        [Theory]
        [InlineData(CloudService.AmazonS3)]
        [InlineData(CloudService.Azure)]
        public void TransferFileToCloud_StoresTheFileUnderManualBackupsWithItsMetadataAndCachesIt(CloudService provider)
        {
            using (var session = new CloudSession(provider))
            {
                var path = session.WriteFile("a.txt", "hello");

                // A caller's progress handler that takes its time (as a remote one does) keeps the
                // upload running past the first poll of the wait loop for a cancel.
                CloudServicesAPI.TransferFileToCloud((sender, e) =>
                {
                    session.Progress(sender, e);
                    // The pause applies only once a report carries a byte total, so the delay
                    // falls inside the upload and not before it starts.
                    if (e.TotalBytes > 0) Thread.Sleep(30);
                }, session.Completed, path);
                var completion = session.WaitForCompletion();
                // Returns when the provider stopped at the purchase check, because the asserts
                // below hold only for a finished upload.
                if (session.EndedAtPurchaseCheck(completion.Result)) return;

                Assert.True(completion.Result);
                Assert.False(completion.Cancelled);
                Assert.Equal(1, completion.TotalCount);
                // The reported file name may end in ';', the same ending the key carries below.
                Assert.Contains(session.ProgressReports, p => p.CurrentFile.EndsWith("a.txt") || p.CurrentFile.EndsWith("a.txt;"));
                var item = Assert.Single(session.ListFiles(session.CloudFolder("ManualBackups")));
                // The key is the folder name, then the full local path, then ';': for a path
                // /tmp/x/a.txt it is ManualBackups/tmp/x/a.txt;.
                Assert.Equal("ManualBackups" + path + ";", item.Key);
                Assert.Equal("a.txt", item.Name);
                // 5 is the byte count of "hello", so the stored size is that of the raw content.
                Assert.Equal(5, item.FileSize);
                // The cache file sits under the common application data folder and is named after
                // the key without its ';' plus .txt; it must mention the local path.
                var cacheFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "IxroTor", "CloudCache", "ManualBackups" + path + ".txt");
                Assert.Contains(path, File.ReadAllText(cacheFile));
            }
        }

        [Theory]
        [InlineData(CloudService.AmazonS3)]
        [InlineData(CloudService.Azure)]
        public void TransferAllFilesToCloud_SecondRunUploadsOnlyTheFileWhoseTimesChanged(CloudService provider)
        {
            using (var session = new CloudSession(provider))
            {
                session.WriteFile("a.txt", "a");
                // Placed in a subfolder, so the cloud key must also keep the folder structure.
                var changed = session.WriteFile(@"sub/b.txt", "b");

                CloudServicesAPI.TransferAllFilesToCloud(session.Progress, session.Completed, session.Folder);
                var first = session.WaitForCompletion();
                if (session.EndedAtPurchaseCheck(first.Result)) return;
                // Moving the write time an hour ahead marks only b.txt as changed, so the second
                // run should pick up one file of the two.
                File.SetLastWriteTime(changed, DateTime.Now.AddHours(1));
                CloudServicesAPI.TransferAllFilesToCloud(session.Progress, session.Completed, session.Folder);
                var second = session.WaitForCompletion();

                Assert.True(first.Result);
                Assert.Equal(2, first.TotalCount);
                Assert.True(second.Result);
                Assert.Equal(1, second.TotalCount);
                Assert.Equal(0, second.FailedCount);
                // a.txt is listed exactly once at the top level and b.txt exactly once under sub/,
                // so the second upload did not leave a duplicate.
                Assert.Equal(new[] { "a.txt" }, session.ListFiles(session.CloudFolder("ManualBackups")).Select(f => f.Name));
                Assert.Equal(new[] { "b.txt" }, session.ListFiles(session.CloudFolder("ManualBackups") + "sub/").Select(f => f.Name));
                // Each report reaches the caller once, and the filter's reports carry their percent.
                var reports = session.ProgressReports;
                Assert.Equal(reports.Count, reports.Distinct().Count());
                Assert.All(reports.Where(p => p.CurrentFile.StartsWith("Parallel Filter-Files Operation at ")), p => Assert.NotEqual(0, p.PercentDoneForFile));
            }
        }

        [Fact]
        public void SaveBackupList_PagesTheDrivesSelectionBackInBatches()
        {
            using (var session = new CloudSession(CloudService.AmazonS3))
            {
                var files = new[] { "a.txt", "b.txt", "c.txt" }.Select(n => new FileBackupItem { FullName = Path.Combine(session.Folder, n), Name = n }).ToList();
                // Two calls for the same drive and folder add up to one selection, so the drive
                // holds three files after the second call.
                CloudServicesAPI.SetFilesToBackup(@"C:\", session.Folder, files.Take(2).ToList());
                CloudServicesAPI.SetFilesToBackup(@"C:\", session.Folder, files.Skip(2).ToList());
                CloudServicesAPI.SetDirectoriesToBackup(@"C:\", session.Folder, new List<DirectoryBackupItem> { new DirectoryBackupItem { FullName = session.Folder, Name = "d" } });
                // Saved before ClearBackupList empties the in-memory list, so the reads below can
                // only come from what was saved.
                CloudServicesAPI.SaveBackupList(@"C:\", session.Folder);
                CloudServicesAPI.ClearBackupList();

                int fileCount, directoryCount;
                // Loads the saved files for the drive and returns their count; the batched calls
                // then page through them.
                Assert.True(CloudServicesAPI.StartGetFilesForBackup(@"C:\", out fileCount));
                FileBackupItem[] firstBatch, lastBatch;
                // With three files and batches of 2, the first call reports that more remain, and
                // the second, holding the rest, reports the end.
                Assert.True(CloudServicesAPI.GetItemsforBackupBatched(2, out firstBatch));
                Assert.False(CloudServicesAPI.GetItemsforBackupBatched(2, out lastBatch));
                // After this call the same batched method serves directories; the single directory
                // fits one batch, so the call returns false at once.
                Assert.True(CloudServicesAPI.StartGetDirectoriesForBackup(@"C:\", out directoryCount));
                DirectoryBackupItem[] directories;
                Assert.False(CloudServicesAPI.GetItemsforBackupBatched(2, out directories));

                Assert.Equal(3, fileCount);
                Assert.Equal(new[] { "a.txt", "b.txt", "c.txt" }, firstBatch.Concat(lastBatch).Select(f => f.Name));
                Assert.Equal(1, directoryCount);
                Assert.Equal("d", Assert.Single(directories).Name);
            }
        }

        [Theory]
        [InlineData(CloudService.AmazonS3)]
        [InlineData(CloudService.Azure)]
        public void StartBackupForDrives_UploadsEachDrivesSelectionUnderItsDrivePrefix(CloudService provider)
        {
            using (var session = new CloudSession(provider))
            {
                var a = session.WriteFile("a.txt", "a");
                var b = session.WriteFile("b.txt", "b");
                // Each drive gets its own saved selection of one file, keyed by the drive string.
                session.SaveSelection(@"D:\", new FileBackupItem { FullName = a, Name = "a.txt" });
                session.SaveSelection(@"E:\", new FileBackupItem { FullName = b, Name = "b.txt" });
                // The in-memory list is emptied, so the job has to start from the saved
                // selections.
                CloudServicesAPI.ClearBackupList();

                CloudServicesAPI.StartBackupForDrives(session.Progress, session.Completed, @"D:\", @"E:\");

                // One completion per drive, so the test waits twice; the purchase check below
                // counts as passed if either upload succeeded.
                var results = new[] { session.WaitForCompletion().Result, session.WaitForCompletion().Result };
                if (session.EndedAtPurchaseCheck(results.Any(r => r))) return;
                Assert.Equal(new[] { true, true }, results);
                // The files land under a folder named by the drive letter alone, with no colon or
                // backslash.
                Assert.Equal("a.txt", Assert.Single(session.ListFiles(session.CloudFolder("D"))).Name);
                Assert.Equal("b.txt", Assert.Single(session.ListFiles(session.CloudFolder("E"))).Name);
            }
        }

        [Theory]
        [InlineData(CloudService.AmazonS3)]
        [InlineData(CloudService.Azure)]
        public void StartBackupForDrives_MissingFileInTheSelection_CountsOnlyItFailedAndUploadsTheRest(CloudService provider)
        {
            using (var session = new CloudSession(provider))
            {
                var names = new[] { "a.txt", "b.txt", "c.txt", "d.txt", "e.txt" };
                var items = names.Select(n => new FileBackupItem { FullName = session.WriteFile(n, n), Name = n }).ToList();
                // A sixth item that is never written, so the job meets one missing file among five
                // real ones.
                items.Add(new FileBackupItem { FullName = Path.Combine(session.Folder, "missing.txt"), Name = "missing.txt" });
                session.SaveSelection(@"G:\", items.ToArray());

                CloudServicesAPI.StartBackupForDrives(session.Progress, session.Completed, @"G:\");

                var completion = session.WaitForCompletion();
                if (session.EndedAtPurchaseCheck(completion.Result)) return;
                // One failure makes the whole result false, yet the total still counts all six
                // items and the other five are listed in the cloud.
                Assert.False(completion.Result);
                Assert.Equal(6, completion.TotalCount);
                Assert.Equal(1, completion.FailedCount);
                Assert.Equal(names, session.ListFiles(session.CloudFolder("G")).Select(f => f.Name).OrderBy(n => n));
            }
        }

        [Theory]
        [InlineData(CloudService.AmazonS3)]
        [InlineData(CloudService.Azure)]
        public void StartBackupForDrives_EmptySelection_CompletesWithNothingToTransfer(CloudService provider)
        {
            using (var session = new CloudSession(provider))
            {
                // Saving with no items gives the drive an empty selection.
                session.SaveSelection(@"F:\");

                CloudServicesAPI.StartBackupForDrives(session.Progress, session.Completed, @"F:\");

                var completion = session.WaitForCompletion();
                Assert.False(completion.Cancelled);
                // There is no purchase check here: with nothing to transfer, the job is expected
                // to complete with a zero total for either provider.
                Assert.Equal(0, completion.TotalCount);
            }
        }

        [Fact]
        public void TransferAllFilesToCloud_AFolderThatDoesNotExistReportsNoTotalOfTheRunBefore()
        {
            using (var session = new CloudSession(CloudService.Azure))
            {
                session.WriteFile("a.txt", "a");
                CloudServicesAPI.TransferAllFilesToCloud(session.Progress, session.Completed, session.Folder);
                Assert.Equal(1, session.WaitForCompletion().TotalCount);

                // This folder was never created; its total must be 0 and not the 1 left from the
                // first run, so the count starts afresh on each run.
                CloudServicesAPI.TransferAllFilesToCloud(session.Progress, session.Completed, Path.Combine(session.Folder, "none"));
                Assert.Equal(0, session.WaitForCompletion().TotalCount);
            }
        }

        [Theory]
        [InlineData(CloudService.AmazonS3, 2)]
        [InlineData(CloudService.Azure, 0)]
        public void StartScheduledBackup_UploadsTheItemsOfThatScheduleOrAllForZero(CloudService provider, int scheduleNumber)
        {
            using (var session = new CloudSession(provider))
            {
                // The drives come from the machine; under Mono the first is "/".
                var drive = Environment.GetLogicalDrives()[0];
                var a = session.WriteFile("a.txt", "a");
                var b = session.WriteFile("b.txt", "b");
                // a.txt belongs to schedule 1 and b.txt to schedule 2, so schedule 2 should upload
                // one file and schedule 0 both.
                session.SaveSelection(drive, new FileBackupItem { FullName = a, Name = "a.txt", ScheduleNumber = 1 },
                                             new FileBackupItem { FullName = b, Name = "b.txt", ScheduleNumber = 2 });

                CloudServicesAPI.StartScheduledBackup(session.Progress, session.Completed, scheduleNumber);

                var completion = session.WaitForCompletion();
                if (session.EndedAtPurchaseCheck(completion.Result)) return;
                Assert.True(completion.Result);
                Assert.Equal(scheduleNumber == 0 ? 2 : 1, completion.TotalCount);
                // a.txt shows up in the reports only when all schedules run, which proves that
                // schedule 2 left it out.
                Assert.Equal(scheduleNumber == 0, session.ProgressReports.Any(p => p.CurrentFile != null && p.CurrentFile.Contains("a.txt")));
            }
        }

        [Theory]
        [InlineData(CloudService.AmazonS3)]
        [InlineData(CloudService.Azure)]
        public void Retrieve_ListsRootFoldersSubFoldersAndFiles(CloudService provider)
        {
            using (var session = new CloudSession(provider))
            {
                var path = session.WriteFile(@"sub/c.txt", "c");
                // Later than the file's creation, which Mono takes as the earlier of its change times.
                var lastWriteTime = DateTime.Today.AddDays(1).AddHours(4);
                File.SetLastWriteTime(path, lastWriteTime);
                if (session.EndedAtPurchaseCheck(session.UploadFile(path).Result)) return;

                CloudRetrieveDirectories roots, folders;
                Assert.True(CloudServicesAPI.StartRetrieveRootDirectories(session.Progress, session.Completed));
                // Each Start call is followed by its Get, which hands out what that retrieval
                // collected.
                CloudServicesAPI.GetCloudRootDirectories(out roots);
                Assert.True(CloudServicesAPI.StartRetrieveDirectories(session.CloudFolder("ManualBackups"), session.Progress, session.Completed, "/"));
                CloudServicesAPI.GetCloudDirectories(out folders);
                var file = Assert.Single(session.ListFiles(session.CloudFolder("ManualBackups") + "sub/"));

                Assert.Contains("ManualBackups/", roots.Directories);
                // Only sub/ is listed under ManualBackups, as the full cloud folder path with a
                // closing slash.
                Assert.Equal(new[] { session.CloudFolder("ManualBackups") + "sub/" }, folders.Directories);
                Assert.Equal("c.txt", file.Name);
                // DirectoryName may use either separator, so it is split on both before its last
                // part is compared.
                Assert.Equal("sub", file.DirectoryName.Split('/', '\\').Last());
                // FullName gives the local path, without the ManualBackups prefix the key has.
                Assert.DoesNotContain("ManualBackups", file.FullName);
                // Each retrieval's handler leaves the service when it returns, so none hears a report twice.
                Assert.Equal(session.ProgressReports.Count, session.ProgressReports.Distinct().Count());
                if (provider == CloudService.Azure)
                {
                    // Azure lists the last-write time it stored; S3 lists the object's own time.
                    Assert.Equal(lastWriteTime.ToString(CultureInfo.InvariantCulture), file.LastModified);
                }
            }
        }

        [Theory]
        [InlineData(CloudService.AmazonS3)]
        [InlineData(CloudService.Azure)]
        public void StartRestoreFilesFromCloud_WritesTheQueuedFileBackWithItsContent(CloudService provider)
        {
            using (var session = new CloudSession(provider))
            {
                var path = session.WriteFile("a.txt", "original");
                if (session.EndedAtPurchaseCheck(session.UploadFile(path).Result)) return;
                var item = Assert.Single(session.ListFiles(session.CloudFolder("ManualBackups")));
                // Deleted locally, so the restore has to write the file back.
                File.Delete(path);

                // Restores work on a queue: items are added here and StartRestoreFilesFromCloud
                // runs over them.
                CloudServicesAPI.AddRestoreFilesBatched(new[] { item }, true);
                // The result object goes in by ref and must come back completed.
                var asyncResult = new CompletedAsyncResult<DeletedResults>(null, null, null);
                CloudServicesAPI.StartRestoreFilesFromCloud(session.Progress, session.Completed, ref asyncResult);

                Assert.True(asyncResult.IsCompleted);
                Assert.True(session.WaitForCompletion().Result);
                // The result list holds the restored item once, with its key and WasDeleted set.
                var restored = Assert.Single(CloudServicesAPI.GetRestoredCloudItemResults());
                Assert.True(restored.WasDeleted);
                Assert.Equal(item.Key, restored.Key);
                Assert.Equal("original", File.ReadAllText(path));
            }
        }

        [Theory]
        [InlineData(CloudService.AmazonS3)]
        [InlineData(CloudService.Azure)]
        public void StartDeleteFilesFromCloud_DeletesTheQueuedFileAndReportsIt(CloudService provider)
        {
            using (var session = new CloudSession(provider))
            {
                if (session.EndedAtPurchaseCheck(session.UploadFile(session.WriteFile("a.txt", "a")).Result)) return;
                var item = Assert.Single(session.ListFiles(session.CloudFolder("ManualBackups")));

                CloudServicesAPI.AddDeleteFilesBatched(new[] { item }, true);
                var asyncResult = new CompletedAsyncResult<DeletedResults>(null, null, null);
                CloudServicesAPI.StartDeleteFilesFromCloud(session.Progress, session.Completed, ref asyncResult);

                Assert.True(asyncResult.IsCompleted);
                Assert.True(session.WaitForCompletion().Result);
                var deleted = Assert.Single(CloudServicesAPI.GetDeletedCloudItemResults());
                Assert.True(deleted.WasDeleted);
                Assert.Equal(item.Key, deleted.Key);
                // Nothing is left under ManualBackups once the queued delete has run.
                Assert.Empty(session.ListFiles(session.CloudFolder("ManualBackups")));
            }
        }

        [Theory]
        [InlineData(CloudService.AmazonS3)]
        [InlineData(CloudService.Azure)]
        public void CancelCurrentFileOperation_CompletionReportsTheOperationCancelled(CloudService provider)
        {
            using (var session = new CloudSession(provider))
            {
                session.WriteFile("a.txt", "a");
                session.WriteFile("b.txt", "b");

                // Cancelled from the first file's upload progress, while that upload runs.
                CloudServicesAPI.TransferAllFilesToCloud((sender, e) =>
                {
                    session.Progress(sender, e);
                    // The pause after the cancel gives the job's cancel check time to see the flag
                    // before this upload ends.
                    if (e.CurrentFile != null && e.CurrentFile.Contains(Path.GetFileName(session.Folder)))
                    {
                        CloudServicesAPI.CancelCurrentFileOperation();
                        Thread.Sleep(30);
                    }
                }, session.Completed, session.Folder);

                var completion = session.WaitForCompletion();
                if (session.EndedAtPurchaseCheck(completion.Result)) return;
                // A cancelled job reports Cancelled and a false result.
                Assert.True(completion.Cancelled);
                Assert.False(completion.Result);
            }
        }
    }
}
