/*
 * Tests StorageAPI's per-drive backup lists, its OpenFile with and without GZip compression, the
 * data contract namespace of FileBackupItem, and Processor's XML save and load by ref. Saving a
 * list writes a file whose name holds the list kind and the drive letter. Retrieving it returns
 * false with an empty list when that file is absent. UseCompression is static, so every test that
 * changes it sets it back to false.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using FileProcessor;
using StorageTools;
using StorageTools.BackupData;
using Xunit;

namespace Foundation.Tests
{
    /// <summary>
    /// xUnit runs tests of one named collection one at a time, so the static compression settings
    /// are not changed under a running test.
    /// </summary>
    [Collection("Processor static state")]
    public class StorageApiTests
    {
        /// <summary>
        /// The two items have different ScheduleNumber values (2 and 0), so a round trip shows both
        /// the order and each item's own schedule.
        /// </summary>
        private static List<FileBackupItem> SomeFiles()
        {
            return new List<FileBackupItem>
                   {
                       new FileBackupItem { FullName = @"C:\Users\a\b.txt", DirectoryName = @"C:\Users\a", Name = "b.txt", ScheduleNumber = 2 },
                       new FileBackupItem { FullName = @"C:\Users\a\c.doc", DirectoryName = @"C:\Users\a", Name = "c.doc", ScheduleNumber = 0 }
                   };
        }

        [Fact]
        public void SavesAndRetrievesADrivesBackupLists()
        {
            using (var folder = new TempFolder())
            {
                var directories = new List<DirectoryBackupItem>
                                  {
                                      new DirectoryBackupItem { FullName = @"C:\Users\a", Name = "a", ScheduleNumber = 1, IsIndeterminate = true }
                                  };

                // The file list and the directory list of one drive are saved by separate calls
                // and land in separate files.
                StorageAPI.SaveBackupList(@"C:\", folder.Path, SomeFiles());
                StorageAPI.SaveBackupList(@"C:\", folder.Path, directories);

                // Drive "C:\" becomes the letter C in both file names, inside a RalteDor subfolder
                // of the given folder.
                Assert.True(File.Exists(Path.Combine(folder.Path, "RalteDor", "ICLBackupList_Files_C.blf")));
                Assert.True(File.Exists(Path.Combine(folder.Path, "RalteDor", "ICLBackupList_Directories_C.blf")));

                List<FileBackupItem> files;
                Assert.True(StorageAPI.RetrieveBackupList(@"C:\", folder.Path, out files));
                Assert.Equal(new[] { @"C:\Users\a\b.txt", @"C:\Users\a\c.doc" }, files.Select(f => f.FullName));
                Assert.Equal(new[] { 2, 0 }, files.Select(f => f.ScheduleNumber));
                Assert.Equal("b.txt", files[0].Name);
                Assert.Equal(@"C:\Users\a", files[0].DirectoryName);

                List<DirectoryBackupItem> readDirectories;
                // "C:" without the backslash finds the list saved under "C:\", so both spellings
                // map to the same drive letter.
                Assert.True(StorageAPI.RetrieveBackupList("C:", folder.Path, out readDirectories));
                var directory = Assert.Single(readDirectories);
                Assert.Equal(@"C:\Users\a", directory.FullName);
                Assert.Equal("a", directory.Name);
                Assert.Equal(1, directory.ScheduleNumber);
                Assert.True(directory.IsIndeterminate);
            }
        }

        [Fact]
        public void RetrievingAListNeverSavedGivesFalseAndAnEmptyList()
        {
            using (var folder = new TempFolder())
            {
                // Only drive D's file list is saved; drive C has no lists at all.
                StorageAPI.SaveBackupList(@"D:\", folder.Path, SomeFiles());

                List<FileBackupItem> files;
                Assert.False(StorageAPI.RetrieveBackupList(@"C:\", folder.Path, out files));
                Assert.Empty(files);

                List<DirectoryBackupItem> directories;
                // D has a file list but no directory list, and the two are kept apart, so this
                // still gives false.
                Assert.False(StorageAPI.RetrieveBackupList(@"D:\", folder.Path, out directories));
                Assert.Empty(directories);
            }
        }

        [Fact]
        public void OpensAFileWithoutCompression()
        {
            using (var folder = new TempFolder())
            {
                var source = folder.WriteFile("plain.txt", "plain content");
                StorageAPI.UseCompression = false;

                FileStream stream;
                bool isReadOnly;
                var info = StorageAPI.OpenFile(source, out stream, out isReadOnly);
                using (stream)
                using (var reader = new StreamReader(stream))
                {
                    Assert.Equal(source, info.FullName);
                    Assert.False(isReadOnly);
                    Assert.Equal("plain content", reader.ReadToEnd());
                }
                // Without compression OpenFile opens the source itself and writes no .gz file
                // beside it.
                Assert.False(File.Exists(source + ".gz"));
            }
        }

        [Fact]
        public void OpensAFileWithCompression()
        {
            using (var folder = new TempFolder())
            {
                // "compress me " is 12 characters, so 500 repeats give 6000 characters of
                // repetitive text, which GZip shrinks well below its length.
                var content = string.Concat(Enumerable.Repeat("compress me ", 500));
                var source = folder.WriteFile("big.txt", content);
                StorageAPI.UseCompression = true;
                StorageAPI.CompressionType = CompressionTypeEnum.MicrosoftGZipStream;
                try
                {
                    FileStream stream;
                    bool isReadOnly;
                    var info = StorageAPI.OpenFile(source, out stream, out isReadOnly);
                    using (stream)
                    using (var reader = new StreamReader(new GZipStream(stream, CompressionMode.Decompress)))
                    {
                        // With compression OpenFile returns the info of source + ".gz" and a
                        // stream of GZip data, which decompresses back to the original text.
                        Assert.Equal(source + ".gz", info.FullName);
                        Assert.True(info.Length < content.Length);
                        Assert.Equal(content, reader.ReadToEnd());
                    }
                }
                finally
                {
                    // Restored even when an assertion fails, so later tests start without
                    // compression.
                    StorageAPI.UseCompression = false;
                }
            }
        }

        [Fact]
        public void OpeningAMissingFileGivesNulls()
        {
            using (var folder = new TempFolder())
            {
                // Both settings are tried: a missing source gives a null info and a null stream
                // either way.
                foreach (var useCompression in new[] { false, true })
                {
                    StorageAPI.UseCompression = useCompression;
                    FileStream stream;
                    bool isReadOnly;
                    var info = StorageAPI.OpenFile(Path.Combine(folder.Path, "gone.txt"), out stream, out isReadOnly);
                    Assert.Null(info);
                    Assert.Null(stream);
                }
                StorageAPI.UseCompression = false;
            }
        }

        [Fact]
        public void BackupItemsAreDataContractsInTheirNamespace()
        {
            // The serialized XML must name the StorageTools.BackupData contract namespace, and the
            // array must read back with the same values.
            var serializer = new DataContractSerializer(typeof(FileBackupItem[]));
            using (var buffer = new MemoryStream())
            {
                serializer.WriteObject(buffer, SomeFiles().ToArray());
                var xml = System.Text.Encoding.UTF8.GetString(buffer.ToArray());
                Assert.Contains("http://schemas.datacontract.org/2004/07/StorageTools.BackupData", xml);

                buffer.Position = 0;
                var read = (FileBackupItem[])serializer.ReadObject(buffer);
                Assert.Equal(@"C:\Users\a\b.txt", read[0].FullName);
                Assert.Equal(2, read[0].ScheduleNumber);
            }
        }

        [Fact]
        public void ClientLoadByRefKeepsTheObjectWhenTheFileIsMissing()
        {
            using (var folder = new TempFolder())
            {
                var list = new BackupList();
                list.SetCollection(SomeFiles());
                Processor.SaveXmlSerializedStream(list, "cache.txt", folder.Path);

                BackupList loaded = null;
                // loaded starts as null; on success the call replaces it with the deserialized
                // list.
                Assert.True(Processor.LoadXmlSerializedStream(Path.Combine(folder.Path, "cache.txt"), ref loaded));
                Assert.Equal(2, loaded.FileBackupItems.Count);

                var kept = loaded;
                // For a missing file the call returns false and leaves the caller's reference as
                // it was, which Assert.Same confirms.
                Assert.False(Processor.LoadXmlSerializedStream(Path.Combine(folder.Path, "missing.txt"), ref loaded));
                Assert.Same(kept, loaded);
            }
        }
    }
}
