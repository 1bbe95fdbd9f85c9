/*
 * Maps the cloud cache folder under the machine-wide application data directory into names and
 * items for a restore window. The root listing returns bare top-level folder names with a trailing
 * "/". The directory listing strips the cache root from each subfolder path, rewrites separators
 * to "/", and hands the results to DoRetrieveDirectoriesTask. The file listing reads one XML
 * metadata file per entry into FileCloudItem objects while driving the window's footer progress
 * bar. All three public methods catch exceptions, write them to the console and return false, so
 * callers must check the Boolean rather than trust the out value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using DirectoryTreeInterfaces.Interfaces;
using RalteDor.TaskActions;
using RalvaFen.Interfaces.DirectoryViewInterfaces;

namespace RalteDor.CloudCache
{
    public static class CloudCacheRetriever
    {
        /// <summary>
        /// Set once by the static constructor; it ends in a backslash so callers append a relative
        /// path directly, and ParseCloudCacheName uses its segment count.
        /// </summary>
        static readonly String CloudCacheLocationPath = "";

        static CloudCacheRetriever()
        {
            var programDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            CloudCacheLocationPath = programDataPath + @"\IxroTor\CloudCache\";
        }






        public static Boolean GetCloudRootDirectories(out String[] rootDirectories)
        {
            // Assigned first so the out value is an empty array, not null, if the listing throws.
            rootDirectories = new String[] { };
            
            try
            {
                // Simple format
                rootDirectories = Directory.GetDirectories(CloudCacheLocationPath);
                // Rewrites the array in place, so rootDirectories ends up holding names such as
                // "photos/" rather than full paths.
                int count = ParseCloudCacheNameForRoot(rootDirectories);

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);

                return false;
            }
        }

        public static Boolean GetCloudDirectoriesForDirectory(String directoryFullPathName,
            RestoreCloudWindow restoreCloudWindow,
            IDirectoryItemViewModel directoryItemViewModel, 
            out List<IDirectoryItem> subDirectories)
        {
            subDirectories = new List<IDirectoryItem>();

            try
            {
                // The two replacements turn every separator into a backslash, so "a/b\c" and
                // "a\b/c" both become "a\b\c" before being appended to the cache root.
                String subPathName = directoryFullPathName.Replace("\\", @"/").Replace(@"/", @"\");

                var pathName = CloudCacheLocationPath + subPathName;

                var directories = Directory.GetDirectories(pathName);

                // Order matters: ParseCloudCacheName strips the root and yields "/"-joined names,
                // then ConvertCloudCacheName turns any remaining backslash into "/", so
                // DirectoryCloudItems receives names split on '/'.
                ParseCloudCacheName(directories);
                ConvertCloudCacheName(directories);

                subDirectories = DoRetrieveDirectoriesTask.DirectoryCloudItems(pathName, directories,
                    restoreCloudWindow, directoryItemViewModel, new Char[] { '/' });

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);

                return false;
            }
        }

        public static Boolean GetCloudFilesForDirectory(String directoryFullPathName, RestoreCloudWindow restoreCloudWindow,
            out List<IFileItem> cloudCacheFiles)
        {
            cloudCacheFiles = new List<IFileItem>();

            try
            {
                String subPathName = directoryFullPathName.Replace("\\", @"/").Replace(@"/", @"\");

                var pathName = CloudCacheLocationPath + subPathName;

                var files = Directory.GetFiles(pathName);
                
                var count = files.Length;

                var statusMessage = String.Format("Retrieving {0} files for directory {1}",
                    count, directoryFullPathName);
                restoreCloudWindow.SetFooterMessage(statusMessage);

                // Progress values run from 0 to count - 1; with 5 files the bar is reset to 4 and
                // the last SetFooterProgress call reports 4.
                restoreCloudWindow._footerProgressBarFiles.ResetFooterProgressBar(count - 1);

                // Replaces the earlier list, so after a later exception the out value holds the
                // items added before the failure.
                cloudCacheFiles = new List<IFileItem>(count);

                // One metadata variable is passed by ref for every file, so each load overwrites
                // the values read for the previous file.
                CloudCacheMetaData cloudCacheMetaData = default(CloudCacheMetaData);

                Single smIndex = 0;
                foreach (var file in files)
                {
                    if (String.IsNullOrEmpty(file))
                    {
                        continue;
                    }

                    FileProcessor.Processor.LoadXmlSerializedStream(file, ref cloudCacheMetaData);
                    


                    // FileSize is converted to Int64 here; the fifth argument is always an empty
                    // string.
                    cloudCacheFiles.Add(new DirectoryTreeViewModel.CloudDataModel.DirectoryDataModel.FileCloudItem(
                        cloudCacheMetaData.FinalKeyName,
                        cloudCacheMetaData.FileName,
                        cloudCacheMetaData.FilePath,
                        cloudCacheMetaData.DirectoryName,
                        "",
                        Convert.ToInt64(cloudCacheMetaData.FileSize),
                        cloudCacheMetaData.LastWriteTime));
                    restoreCloudWindow._footerProgressBarFiles.SetFooterProgress(smIndex++);
                    // Adds a one-millisecond pause per file, so a directory of 1000 files takes at
                    // least about a second in this loop.
                    Thread.Sleep(1);

                }

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);

                return false;
            }
        }

        static void ConvertCloudCacheName(String[] directories)
        {
            var count = directories.Length;

            for (var index = 0; index < count; index++)
            {
                var directoryName = directories[index];
                // The net effect converts each backslash to a forward slash; entries already in
                // "a/b/" form pass through unchanged.
                directories[index] = directoryName.Replace(@"\", @"\").Replace(@"\", @"/");
            }
        }

        /// <summary>
        /// Removes the cache root segments from each full path, leaving the cloud name with a
        /// trailing "/". With a root of C:\ProgramData\IxroTor\CloudCache\ (four segments),
        /// "C:\ProgramData\IxroTor\CloudCache\a\b" becomes "a/b/". Changes the array in place.
        /// </summary>
        static int ParseCloudCacheName(String[] directories)
        {
            // RemoveEmptyEntries drops the empty piece after the trailing backslash, so the array
            // length is the number of leading segments to skip in every directory path.
            var windowsCloudCacheLocationArray =
                CloudCacheLocationPath.Split(@"\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            var count = directories.Length;

            for (var index = 0; index < count; index++)
            {
                var directoryName = directories[index];

                var directoryItemArray = directoryName.Split(@"\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                var cloudDirectoryNameSb = new StringBuilder();

                // A path with no more segments than the root yields an empty string.
                for (var i = windowsCloudCacheLocationArray.Length; i < directoryItemArray.Length; i++)
                {
                    var directoryItem = directoryItemArray[i];

                    cloudDirectoryNameSb.Append(directoryItem);
                    cloudDirectoryNameSb.Append(@"/");
                }

                directories[index] = cloudDirectoryNameSb.ToString();
            }

            return count;
        }

        static int ParseCloudCacheNameForRoot(String[] directories)
        {
            var count = directories.Length;

            for (var index = 0; index < count; index++)
            {
                var directoryName = directories[index];

                // Directory.GetDirectories returns paths without a trailing separator, so the last
                // piece is the folder name: "...\CloudCache\photos" becomes "photos/".
                var directoryItemArray = directoryName.Split(@"\".ToCharArray());

                directories[index] = directoryItemArray[directoryItemArray.Length - 1] + @"/";
            }

            return count;
        }
    }
}
