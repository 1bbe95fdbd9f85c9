/*
 * Drives the web service end to end through the generated client proxy. Each test uses its own
 * ServiceSession, which holds the client, a working folder and the callbacks that collect progress
 * and completion. Uploads, backups and scheduled tasks return before their work ends, so tests
 * block on Callbacks.WaitForCompletion to get the outcome. A drive's selection must go through
 * SaveSelection's Start, batches, End order before backups or paged reads can use it. The settings
 * test reads the static CloudServicesAPI values, and the account-key test deletes the registry
 * values it wrote, since both are shared by the whole process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Microsoft.Win32;
using RalteDor.IclWebCommServiceRef;
using SelsaVel;
using StorageTools.BackupData;
using StorageTools.CloudData;
using Xunit;

namespace Service.Tests
{
    /// <summary>
    /// Each operation group of the ICL Web Service, called through the client's generated proxy over
    /// loopback net.tcp, with the stand-in stores behind the cloud providers.
    /// </summary>
    public class ServiceTests
    {
        private const string Drive = @"C:\";

        private static FileBackupItem Item(string fullName, int scheduleNumber)
        {
            // Fills the name fields from the full path: a full name ending in "/f3.txt" gives Name
            // "f3.txt" and the enclosing folder as DirectoryName.
            return new FileBackupItem { FullName = fullName, DirectoryName = Path.GetDirectoryName(fullName), Name = Path.GetFileName(fullName), ScheduleNumber = scheduleNumber };
        }

        /// <summary>
        /// Sends a drive's selection the way the client does: Start, the batches, End.
        /// </summary>
        private static void SaveSelection(ServiceSession session, FileBackupItem[] files, DirectoryBackupItem[] directories, string drive = Drive)
        {
            session.Client.StartSetFilesToBackup(drive);
            // Sends batches of 100, so 150 files go as items 0–99 and then 100–149; an empty array
            // sends no file batch, but the directory batch and End are still sent.
            for (int i = 0; i < files.Length; i += 100)
            {
                session.Client.SetFilesToBackupByBatch(drive, session.Folder, files.Skip(i).Take(100).ToArray());
            }
            // Directories go in a single batch, however many there are.
            session.Client.SetDirectoriesToBackupByBatch(drive, session.Folder, directories);
            session.Client.EndSetFilesToBackup(drive, session.Folder);
        }

        /// <summary>
        /// Uploads one file through the service and returns its listing entry.
        /// </summary>
        private static GetFileCloudItem UploadAndList(ServiceSession session, string file)
        {
            session.Client.TransferFileToCloud(file);
            Assert.True(session.Callbacks.WaitForCompletion().Result);
            // Manual uploads are listed under ManualBackups/ plus the file's directory without its
            // leading slash, ending in "/"; for example, /tmp/x/one.txt is listed under
            // ManualBackups/tmp/x/.
            var folderKey = "ManualBackups/" + Path.GetDirectoryName(file).TrimStart('/') + "/";
            // Single fails the test if the name is missing or appears twice in the listing.
            return session.Client.CloudRetrieveFiles(folderKey, "/").Files.Single(f => f.Name == Path.GetFileName(file));
        }

        [Fact]
        public void SettingsReachTheCloudLibrary()
        {
            using (var session = new ServiceSession())
            {
                // Each setting goes over the channel, while the assertions read the static
                // CloudServicesAPI in this process, so the service must update that same static
                // state.
                session.Client.DoCompression(true);
                session.Client.UseCompressionType(CompressionType.DotNetZip);
                session.Client.DoTransferInChunks(true);
                session.Client.UseCloudServiceType(CloudService.Azure);
                session.Client.UseDevelopmentMode(true);

                Assert.True(CloudServicesAPI.UseCompression);
                // The client sends the proxy's enum, but the library stores its own enum types, so
                // the assertions compare against those.
                Assert.Equal(FileProcessor.CompressionTypeEnum.DotNetZip, CloudServicesAPI.CompressionType);
                Assert.True(CloudServicesAPI.TransferInChunks);
                Assert.Equal(SelsaVel.Enums.CloudService.Azure, CloudServicesAPI.CloudServiceType);
                Assert.True(CloudServicesAPI.UseDevelopmentMode);
            }
        }

        [Fact]
        public void AccountKeysAreStoredAndReadBack()
        {
            using (var session = new ServiceSession())
            {
                var keys = new WcfCloudAccountRegistry
                           {
                               WcfCloudAccountRegistryKeys = new[]
                                                             {
                                                                 new WcfCloudAccountRegistryKeys { RegistryName = CloudAcctRegistryEnums.AmazonAccessKey, RegistryValue = "AKIAEXAMPLE" },
                                                                 new WcfCloudAccountRegistryKeys { RegistryName = CloudAcctRegistryEnums.AmazonSecretAccessKey, RegistryValue = "example-secret" }
                                                             }
                           };
                // A second registry set with names only and no values, used as the request for
                // reading the values back.
                var names = new WcfCloudAccountRegistry
                            {
                                WcfCloudAccountRegistryKeys = keys.WcfCloudAccountRegistryKeys.Select(k => new WcfCloudAccountRegistryKeys { RegistryName = k.RegistryName }).ToArray()
                            };
                try
                {
                    Assert.True(session.Client.SetCloudAccountRegistryKeys(keys));

                    var read = session.Client.GetCloudAccountRegistryKeys(names).WcfCloudAccountRegistryKeys;

                    // Values are expected back in the same order as the names were requested.
                    Assert.Equal(new object[] { "AKIAEXAMPLE", "example-secret" }, read.Select(k => k.RegistryValue).ToArray());
                }
                finally
                {
                    // The values were written under Software\RalteDor\ on the local machine hive;
                    // each one is deleted by its enum name, and false means a value that was never
                    // written doesn't throw.
                    using (var key = Registry.LocalMachine.OpenSubKey(@"Software\RalteDor\", true))
                    {
                        foreach (var name in keys.WcfCloudAccountRegistryKeys)
                        {
                            key.DeleteValue(name.RegistryName.ToString(), false);
                        }
                    }
                }
            }
        }

        [Fact]
        public void SelectionIsSavedInBatchesAndPagedBack()
        {
            using (var session = new ServiceSession())
            {
                // 150 files make SaveSelection send two file batches.
                var files = Enumerable.Range(0, 150).Select(i => Item(Path.Combine(session.Folder, "f" + i + ".txt"), 1)).ToArray();
                SaveSelection(session, files, new[] { new DirectoryBackupItem { FullName = session.Folder, Name = "d", ScheduleNumber = 1 } });

                int total;
                Assert.True(session.Client.StartGetFilesForBackup(out total, Drive));
                Assert.Equal(150, total);
                // Two pages of up to 100: the first returns 100 and the second the remaining 50,
                // and together they must match the saved order.
                var paged = session.Client.GetFilesforBackupByBatch(100).Concat(session.Client.GetFilesforBackupByBatch(100)).ToArray();
                // Closes the file read sequence before the directory read starts.
                session.Client.EndGetFilesForBackup();
                Assert.Equal(files.Select(f => f.FullName), paged.Select(f => f.FullName));

                Assert.True(session.Client.StartGetDirectoriesforBackup(out total, Drive));
                Assert.Equal(session.Folder, session.Client.GetDirectoriesforBackupByBatch(100).Single().FullName);
                session.Client.EndGetDirectoriesForBackup();
            }
        }

        [Fact]
        public void FailedStartGetFilesDoesNotBlockTheNextStart()
        {
            using (var session = new ServiceSession())
            {
                int total;
                // The class's CatchAllExceptionHandling logs the failure and the call returns false.
                Assert.False(session.Client.StartGetFilesForBackup(out total, ""));

                // The flag of the Start/End sequence is set only once Start succeeded (S17), so the
                // next Start is not refused.
                SaveSelection(session, new[] { Item(session.WriteFile("a.txt", "a"), 1) }, new DirectoryBackupItem[0]);
                Assert.True(session.Client.StartGetFilesForBackup(out total, Drive));
                session.Client.EndGetFilesForBackup();
            }
        }

        [Fact]
        public void NullBatchDoesNotFaultTheSession()
        {
            using (var session = new ServiceSession())
            {
                // The class's CatchAllExceptionHandling logs the ArgumentNullException instead of
                // faulting the call, so the channel stays usable.
                session.Client.SetFilesToBackupByBatch(Drive, session.Folder, null);
                // A later call on the same client shows the channel did not fault.
                session.Client.DoCompression(true);
            }
        }

        [Theory]
        [InlineData(CloudService.AmazonS3)]
        [InlineData(CloudService.Azure)]
        public void UploadsOneFile(CloudService provider)
        {
            using (var session = new ServiceSession())
            {
                session.Client.UseCloudServiceType(provider);
                session.Client.TransferFileToCloud(session.WriteFile("one.txt", "one"));

                var completion = session.Callbacks.WaitForCompletion();
                // Against S3 the upload fails with a 403 progress entry; against Azure it must
                // finish with no failed files.
                if (provider == CloudService.AmazonS3)
                {
                    // The S3 stand-in refuses every DevPay request: no user token was issued.
                    Assert.False(completion.Result);
                    Assert.Contains(session.Callbacks.Progress, p => p.ErrorOccured && p.ErrorMessageToDisplay.Contains("(403) Forbidden"));
                    return;
                }
                Assert.True(completion.Result);
                Assert.Equal(0, completion.FailedCount);
                Assert.NotEmpty(session.Callbacks.Progress);
            }
        }

        [Fact]
        public void UploadsAFolder()
        {
            using (var session = new ServiceSession())
            {
                // Two files at different depths, so a total of 2 shows that the folder upload
                // walks into subfolders.
                session.WriteFile(@"tree/a.txt", "a");
                session.WriteFile(@"tree/sub/b.txt", "b");

                session.Client.TransferAllFilesToCloud(Path.Combine(session.Folder, "tree"));

                var completion = session.Callbacks.WaitForCompletion();
                Assert.True(completion.Result);
                Assert.Equal(2, completion.TotalCount);
            }
        }

        [Fact]
        public void BacksUpADrivesSavedSelection()
        {
            using (var session = new ServiceSession())
            {
                var files = new[] { Item(session.WriteFile("a.txt", "a"), 1), Item(session.WriteFile("b.txt", "b"), 2) };
                SaveSelection(session, files, new DirectoryBackupItem[0]);

                // Backs up the drive whose selection was just saved; both files count, even though
                // their schedule numbers differ.
                session.Client.StartBackupForDrives(new[] { Drive });

                var completion = session.Callbacks.WaitForCompletion();
                Assert.True(completion.Result);
                Assert.Equal(2, completion.TotalCount);
            }
        }

        [Fact]
        public void RunsAScheduledTaskById()
        {
            using (var session = new ServiceSession())
            {
                session.Client.UseCloudServiceType(CloudService.Azure);
                // The drive the service runs the schedule for: "/" under Mono.
                var drive = Environment.GetLogicalDrives()[0];
                SaveSelection(session, new[] { Item(session.WriteFile("a.txt", "a"), 1), Item(session.WriteFile("b.txt", "b"), 2) }, new DirectoryBackupItem[0], drive);

                // The id the client and ICLTaskScheduler send (S1).
                session.Client.DoScheduledTask("Schedule1");

                var completion = session.Callbacks.WaitForCompletion();
                Assert.True(completion.Result);
                // Of the two saved files, only the one with schedule number 1 runs for Schedule1,
                // so the total is 1.
                Assert.Equal(1, completion.TotalCount);
                // The key is the drive's "/", then the file's path without its root: the file's own
                // path. The listing drops a root from the prefix it is given, so a second "/" leads.
                var stored = session.Client.CloudRetrieveFiles("/" + session.Folder + "/", "/").Files;
                // Each stored key carries a trailing ";" after the path, as the listing returns
                // it.
                Assert.Equal(new[] { session.Folder + "/a.txt;" }, stored.Select(f => f.Key));
            }
        }

        [Fact]
        public void ListsRootFoldersFoldersAndFiles()
        {
            using (var session = new ServiceSession())
            {
                var file = session.WriteFile("listed.txt", "listed");
                UploadAndList(session, file);

                Assert.Contains("ManualBackups/", session.Client.CloudRetrieveRootDirectories().Directories);
                // The first segment of the file's path under ManualBackups/; a file under /tmp,
                // for example, gives ManualBackups/tmp/.
                var top = "ManualBackups/" + file.TrimStart('/').Split('/')[0] + "/";
                Assert.Contains(top, session.Client.CloudRetrieveDirectories("ManualBackups/", "/").Directories);
            }
        }

        [Fact]
        public void RestoresAndDeletesThroughBeginEnd()
        {
            using (var session = new ServiceSession())
            {
                var file = session.WriteFile("restored.txt", "restored");
                var item = UploadAndList(session, file);
                // Removing the local copy means the content check can only pass if the restore
                // wrote the file.
                File.Delete(file);

                session.Client.AddRestoreFilesBatched(new[] { item }, true);
                // Uses the proxy's Begin/End pair with no callback or state; End blocks until the
                // restore completes.
                var restored = session.Client.EndRestoreFilesFromCloud(session.Client.BeginRestoreFilesFromCloud(null, null));
                Assert.True(restored.Single().WasDeleted);
                Assert.Equal("restored", File.ReadAllText(file));

                session.Client.AddDeleteFilesBatched(new[] { item }, true);
                var deleted = session.Client.EndDeleteFilesFromCloud(session.Client.BeginDeleteFilesFromCloud(null, null));
                Assert.True(deleted.Single().WasDeleted);
            }
        }

        [Fact]
        public void CancelsTheRunningTransfer()
        {
            using (var session = new ServiceSession())
            {
                // 200 files of 10,000 characters make the transfer long enough that the cancel
                // arrives while it is still running.
                for (int i = 0; i < 200; i++)
                {
                    session.WriteFile(@"many/" + i + ".txt", new string('x', 10000));
                }

                session.Client.TransferAllFilesToCloud(Path.Combine(session.Folder, "many"));
                session.Client.CancelCurrentFileOperation();

                Assert.True(session.Callbacks.WaitForCompletion().Cancelled);
            }
        }

        [Fact]
        public void TwoClientsEachGetTheirOwnCompletion()
        {
            using (var first = new ServiceSession())
            using (var second = new ServiceSession())
            {
                for (int i = 0; i < 20; i++)
                {
                    first.WriteFile(@"many/" + i + ".txt", new string('x', 10000));
                }

                // The first client's 20-file transfer is still running when the second client
                // calls, and the first client's completion must still report all 20.
                first.Client.TransferAllFilesToCloud(Path.Combine(first.Folder, "many"));
                // A second client's operation while the first one's transfer runs (no drives: no work).
                second.Client.StartBackupForDrives(new string[0]);

                Assert.Equal(20, first.Callbacks.WaitForCompletion().TotalCount);
            }
        }

        [Fact]
        public void HandsOverTheTraceMessages()
        {
            using (var session = new ServiceSession())
            {
                // The logger behind it registers the listener that collects the trace messages.
                session.Client.FlushAndCloseAllTraceListeners();
                var text = "service trace " + Guid.NewGuid();
                // A unique text, so the search can only match this test's own message.
                Trace.WriteLine(text);

                MEFLogger.WcfCustomListener.WcfTraceListenerMessage[] messages;
                Assert.True(session.Client.GetWcfTraceListenerMessages(out messages));
                Assert.Contains(text, messages.SelectMany(m => m.Messages));
            }
        }
    }
}
