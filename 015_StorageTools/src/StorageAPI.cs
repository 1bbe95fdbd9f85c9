using System;
using System.Collections.Generic;
using System.IO;
using DirectoriesNFilesRetriever;
using FileProcessor;
using StorageTools.BackupData;
using AttributesCodeInjector.AttsException;
using System.Reflection;

namespace StorageTools
{
    /// <summary>
    /// Class includes file read and write and general serialization methods that are used by other assemblies in the
    /// system.
    /// </summary>
    public static class StorageAPI
    {
        /// <summary>
        /// Gets chunk size in bytes
        /// </summary>
        public static int ChunkSize
        {
            // 5*1024*1024 gives 5,242,880 bytes per chunk.
            get { return 5*1024*1024; }
        }

        /// <summary>
        /// Gets or sets bool that indicates whether to use compression during a backup or not
        /// </summary>
        public static bool UseCompression { get; set; }

        /// <summary>
        /// Gets or sets compression type
        /// </summary>
        public static CompressionTypeEnum CompressionType
        {
            // The compression type lives on Processor, so setting it here changes it for every
            // caller of Processor, not only this class.
            get { return Processor.CompressionType; }
            set { Processor.CompressionType = value; }
        }

        /// <summary>
        /// Gets or sets flag indicating whether file transfers are being done in chunks or not.
        /// </summary>
        public static bool TransferInChunks { get; set; }

        #region Directory and files

        /// <summary>
        /// Gets list of the all the files for a given directory, gets files in subdirectories as well.
        /// </summary>
        /// <param name="directoryPath">Full path to the directory.</param>
        /// <param name="files">List of found files.</param>
        [CatchAllExceptionHandling]
        public static void GetFilesforDirectoryPath(string directoryPath, out List<string> files)
        {
            Retriever.GetFiles(directoryPath, out files);
        }

        #endregion

        #region Read/Write

        /// <summary>
        /// Opens file at the given path.
        /// </summary>
        /// <param name="filePath">Path to the file.</param>
        /// <param name="fileStream">Output file stream.</param>
        /// <param name="isReadOnly">Bool whether file is read only.</param>
        /// <returns>Information about the file.</returns>
        [CatchAllExceptionHandling]
        public static FileInfo OpenFile(string filePath, out FileStream fileStream, out bool isReadOnly)
        {
            isReadOnly = false;

            try
            {
                // With compression on, isReadOnly keeps the false set above, because only LoadFile
                // reports the read-only flag.
                return UseCompression
                           ? Processor.CompressFile(filePath, out fileStream)
                           : Processor.LoadFile(filePath, out fileStream, out isReadOnly);
            }
            catch (Exception)
            {
                // On any failure the caller gets a null stream and a null FileInfo, so callers
                // must check for null rather than expect an exception.
                fileStream = null;
                return null;
            }
        }

        /// <summary>
        /// Saves the file at the destination path location. The data should have come from an OpenFile() method before.
        /// Data can't be saved as a local file (not stream) in this method.
        /// </summary>
        /// <param name="filePath">Path to the file (full path to the file with the file name included)</param>
        /// <param name="fileSize">File size in bytes</param>
        /// <param name="fileStream">File data (file stream)</param>
        /// <param name="overallProgressData">Overall progress data callback delegate</param>
        /// <returns>True if file saved successfully, False - not.</returns>
       [CatchAllExceptionHandling]
        public static bool SaveFile(string filePath, long fileSize, Stream fileStream,
                                    Delegates.OperationOverallProgressData overallProgressData)
        {
            return Processor.SaveFile(filePath, fileSize, fileStream, (percentDone, bytesCompleted, bytesTotal) =>
            {
                // With no callback supplied the lambda returns false to Processor.SaveFile.
                var callbackResult = false;

                if (overallProgressData != null)
                {
                    // The same percentDone is passed twice, so the overall progress and the
                    // current item progress always report the same value.
                    callbackResult = overallProgressData(percentDone, percentDone, bytesCompleted, bytesTotal);
                }

                return callbackResult;
            });
        }

        #endregion

        #region File in chunks

        /// <summary>
        /// Gets file size in bytes for a file with the given path.
        /// </summary>
        /// <param name="filePath">Path to the file.</param>
        /// <returns>File length in bytes.</returns>
        [CatchAllExceptionHandling]
        public static long GetFileLength(string filePath)
        {
            return Processor.GetFileLength(filePath);
        }

        /// <summary>
        /// Calculates number of chunks for a file with a given path
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        /// <returns>Number of chunks for a file</returns>
        [CatchAllExceptionHandling]
        public static long CalculateFileChunkQuantity(string filePath)
        {
            return Processor.CalculateFileChunkQuantity(filePath);
        }

        /// <summary>
        /// Enumerable that opens a given file in chunks and returns them one at a time
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <returns>Chunk containing the file stream</returns>
        [CatchAllExceptionHandling]
        public static IEnumerable<FileStream> OpenFileInChunks(string filePath)
        {
            // This is an iterator, so nothing here runs until the caller starts enumerating;
            // compression and chunk loading happen lazily, one chunk per MoveNext.
            if (UseCompression)
            {
                FileStream fileStream;
                Processor.CompressFile(filePath, out fileStream);
                // The compressed output is a different file, so its name replaces filePath and the
                // handle is closed before LoadFileInChunks reopens it by path; without the close
                // that file would still be held open by this stream.
                filePath = fileStream.Name;
                fileStream.Close();
            }

            var fileInChunks = Processor.LoadFileInChunks(filePath);

            foreach (FileStream fileStream in fileInChunks)
            {
                yield return fileStream;
            }
        }

        /// <summary>
        /// Intended to assemble a file from chunks; currently does nothing.
        /// </summary>
        /// <param name="filePath">path to file</param>
        [CatchAllExceptionHandling]
        public static void AssemblefileFromChunks(string filePath)
        {
        }

        #endregion

        #region Backup list

        /// <summary>
        /// Trims drive name char by char form the end of the name if any of the characters is
        /// in the trim character collection  using overloaded TrimEnd method.
        /// </summary>
        /// <param name="driveName">drive name</param>
        /// <returns>drive name trimmed</returns>
        [CatchAllExceptionHandling]
        public static string TrimDriveName(string driveName)
        {
            // Only trailing backslashes, colons and slashes are removed, so "C:\" becomes "C" and
            // Mono's "/" becomes empty; characters elsewhere in the name are kept.
            var trimChars = new[] { Convert.ToChar("\\"), Convert.ToChar(":"), Convert.ToChar("/") };
            return driveName.TrimEnd(trimChars);
        }

        /// <summary>
        /// Saves given backup list of files into a file based on drive name and backup device storage location
        /// </summary>
        /// <param name="driveName">drive name</param>
        /// <param name="locationPath">backup device storage location</param>
        /// <param name="filesToBackup">files to backup</param>
        [CatchAllExceptionHandling]
        public static void SaveBackupList(string driveName, string locationPath, List<FileBackupItem> filesToBackup)
        {
            var backupList = new BackupList();

            backupList.SetCollection(filesToBackup);

            var trimmedDriveName = TrimDriveName(driveName);
            const string extension = ".blf";
            // The file name must match the one built in the RetrieveBackupList overload for files,
            // or a saved list will not be found again.
            var fileName = "ICLBackupList_Files_" + trimmedDriveName + extension;
            // The list is stored in a "RalteDor" subfolder of locationPath; both save and retrieve
            // build this same path.
            var path = Path.Combine(locationPath, "RalteDor\\");

            Processor.SaveXmlSerializedStream(backupList, fileName, path);
        }

        /// <summary>
        /// Saves given backup list of directories into a file based on drive name and backup device storage location
        /// </summary>
        /// <param name="driveName">drive name</param>
        /// <param name="locationPath">backup device storage location</param>
        /// <param name="directoriesToBackup">directories to backup</param>
        [CatchAllExceptionHandling]
        public static void SaveBackupList(string driveName, string locationPath, List<DirectoryBackupItem> directoriesToBackup)
        {
            var backupList = new BackupList();

            backupList.SetCollection(directoriesToBackup);

            var trimmedDriveName = TrimDriveName(driveName);
            const string extension = ".blf";
            // Directory lists use a separate "_Directories_" name, so the file and directory lists
            // for one drive do not overwrite each other.
            var fileName = "ICLBackupList_Directories_" + trimmedDriveName + extension;
            var path = Path.Combine(locationPath, "RalteDor\\");

            Processor.SaveXmlSerializedStream(backupList, fileName, path);
        }

        /// <summary>
        /// Retrieves saved backup list based on drive name and backup device storage location
        /// </summary>
        /// <param name="driveName">drive name</param>
        /// <param name="locationPath">backup device storage location</param>
        /// <param name="filesToBackup">files to backup</param>
        /// <returns>True if the list was loaded, False - not.</returns>
        [CatchAllExceptionHandling]
        public static bool RetrieveBackupList(string driveName, string locationPath, out List<FileBackupItem> filesToBackup)
        {
            // The out list is created first so the caller receives an empty list, never null, when
            // loading fails and the method returns false.
            filesToBackup = new List<FileBackupItem>();
            var backupList = new BackupList();

            // LoadXmlSerializedStream assigns backupList through its out parameter, so this
            // instance and its collection are replaced and not read afterwards.
            backupList.SetCollection(filesToBackup);

            var trimmedDriveName = TrimDriveName(driveName);
            const string extension = ".blf";
            // This name must stay identical to the one SaveBackupList writes for the files list.
            var fileName = "ICLBackupList_Files_" + trimmedDriveName + extension;
            var path = Path.Combine(locationPath, "RalteDor\\");

            var success = Processor.LoadXmlSerializedStream(fileName, path, out backupList);

            if (!success) return false;

            // On success the result is the deserialized list, not the empty list made above.
            filesToBackup = backupList.FileBackupItems;

            return true;
        }

        /// <summary>
        /// Retrieves saved backup list based on drive name and backup device storage location
        /// </summary>
        /// <param name="driveName">drive name</param>
        /// <param name="locationPath">backup device storage location</param>
        /// <param name="directoriesToBackup">directories to backup</param>
        /// <returns>True if the list was loaded, False - not.</returns>
        [CatchAllExceptionHandling]
        public static bool RetrieveBackupList(string driveName, string locationPath, out List<DirectoryBackupItem> directoriesToBackup)
        {
            // The out list starts empty so a failed load leaves the caller with an empty list
            // instead of null.
            directoriesToBackup = new List<DirectoryBackupItem>();
            var backupList = new BackupList();

            backupList.SetCollection(directoriesToBackup);

            var trimmedDriveName = TrimDriveName(driveName);
            const string extension = ".blf";
            // This name must stay identical to the one SaveBackupList writes for the directories
            // list.
            var fileName = "ICLBackupList_Directories_" + trimmedDriveName + extension;
            var path = Path.Combine(locationPath, "RalteDor\\");

            var success = Processor.LoadXmlSerializedStream(fileName, path, out backupList);

            if (!success) return false;

            // On success the deserialized directory list replaces the empty list made above.
            directoriesToBackup = backupList.DirectoryBackupItems;

            return true;
        }

        #endregion

        #region Assembly wrapper methods

        [CatchAllExceptionHandling]
        public static bool GetAssembly(string fileName, out Assembly assembly)
        {
            // Loads the assembly from a file path; the true result is returned only when no
            // exception is thrown.
            assembly = Assembly.LoadFrom(fileName);

            return true;
        }

        [CatchAllExceptionHandling]
        public static bool GetReferenceAssemblies(Assembly assembly, out AssemblyName[] assemblyNames)
        {
            assemblyNames = assembly.GetReferencedAssemblies();

            return true;
        }

        [CatchAllExceptionHandling]
        public static Assembly GetAssemblyForAssemblyName(AssemblyName assemblyName)
        {
            // A null name is rejected explicitly with an ArgumentNullException naming the
            // parameter.
            if (assemblyName == null)
            {
                throw new ArgumentNullException("assemblyName");
            }
            // Loads by assembly identity, so resolution follows the normal probing rules instead
            // of a file path.
            return Assembly.Load(assemblyName);
        }

        [CatchAllExceptionHandling]
        public static Assembly GetExecutingAssembly()
        {
            // Returns the assembly that contains this class, not the caller's assembly.
            return Assembly.GetExecutingAssembly();
        }

        #endregion
    }
}
