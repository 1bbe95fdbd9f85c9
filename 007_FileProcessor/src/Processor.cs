namespace FileProcessor
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    using AttributesCodeInjector.AttsException;

    using FileProcessor.Compression;
    using FileProcessor.Delegates;
    using FileProcessor.Interfaces;

    /// <summary>
    /// Static facade over the file processing classes: file read and write, compression, chunking
    /// and XML serialization, as used by the StorageTools assembly, the cloud library and the client.
    /// </summary>
    public static class Processor
    {
        /// <summary>
        /// Chunk size in bytes (5*1024*1024 gives 5,242,880 bytes per chunk), the same as
        /// StorageAPI.ChunkSize.
        /// </summary>
        private const int ChunkSize = 5 * 1024 * 1024;

        /// <summary>
        /// Buffer size in bytes used while a stream is copied to a file.
        /// </summary>
        private const int CopyBufferSize = 81920;

        private static readonly ICompressionTools _compressionTools = new CompressionTools
                                                                      {
                                                                          CompressionType = CompressionTypeEnum.MicrosoftGZipStream
                                                                      };

        /// <summary>
        /// Gets or sets the compression type used by CompressFile; MicrosoftGZipStream until set.
        /// </summary>
        public static CompressionTypeEnum CompressionType
        {
            get
            {
                return _compressionTools.CompressionType;
            }

            set
            {
                _compressionTools.CompressionType = value;
            }
        }

        #region Read/Write

        /// <summary>
        /// Compresses the file beside itself (".gz" or ".zip" appended to its name) and opens the
        /// compressed file.
        /// </summary>
        /// <param name="filePath">Path to the file.</param>
        /// <param name="fileStream">Stream over the compressed file, positioned at its start.</param>
        /// <returns>Information about the compressed file.</returns>
        [CatchAllExceptionHandling]
        public static FileInfo CompressFile(string filePath, out FileStream fileStream)
        {
            var compressedFile = _compressionTools.Compress(new FileInfo(filePath), out fileStream);

            // A hidden file, or one that already carries the algorithm's extension, is not
            // compressed again; the algorithm hands it back without a stream, so it is opened as it is.
            if (fileStream == null && compressedFile != null)
            {
                fileStream = compressedFile.Open(FileMode.Open, FileAccess.Read, FileShare.Read);
            }

            return compressedFile;
        }

        /// <summary>
        /// Opens the file for reading.
        /// </summary>
        /// <param name="filePath">Path to the file.</param>
        /// <param name="fileStream">Read-only stream over the file.</param>
        /// <param name="isReadOnly">True when the file carries the ReadOnly attribute.</param>
        /// <returns>Information about the file.</returns>
        [CatchAllExceptionHandling]
        public static FileInfo LoadFile(string filePath, out FileStream fileStream, out bool isReadOnly)
        {
            var fileInfo = new FileInfo(filePath);

            fileStream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read);
            isReadOnly = fileInfo.IsReadOnly;

            return fileInfo;
        }

        /// <summary>
        /// Writes the stream to the file at the given path, creating its folder when missing and
        /// replacing a file of that name.
        /// </summary>
        /// <param name="filePath">Full path to the file, with the file name included.</param>
        /// <param name="fileSize">Size of the data in bytes, used for the progress figures.</param>
        /// <param name="fileStream">File data.</param>
        /// <param name="progressData">Called after each block written; returning true cancels the save.</param>
        /// <returns>True if the whole stream was saved, False if the callback cancelled it.</returns>
        [CatchAllExceptionHandling]
        public static bool SaveFile(string filePath, long fileSize, Stream fileStream, OperationProgressData progressData)
        {
            var directoryName = Path.GetDirectoryName(Path.GetFullPath(filePath));
            if (!string.IsNullOrEmpty(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }

            var buffer = new byte[CopyBufferSize];
            long bytesCompleted = 0;

            using (var outputFile = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                int bytesRead;
                while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    outputFile.Write(buffer, 0, bytesRead);
                    bytesCompleted += bytesRead;

                    if (progressData == null)
                    {
                        continue;
                    }

                    var percentDone = fileSize > 0 ? (int)Math.Min(100, bytesCompleted * 100 / fileSize) : 100;
                    if (progressData(percentDone, bytesCompleted, fileSize))
                    {
                        return false;
                    }
                }
            }

            return true;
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
            return new FileInfo(filePath).Length;
        }

        /// <summary>
        /// Calculates number of chunks for a file with a given path; the last chunk may be shorter.
        /// </summary>
        /// <param name="filePath">Path to the file.</param>
        /// <returns>Number of chunks for a file (0 for an empty file).</returns>
        [CatchAllExceptionHandling]
        public static long CalculateFileChunkQuantity(string filePath)
        {
            var length = GetFileLength(filePath);

            return (length + ChunkSize - 1) / ChunkSize;
        }

        /// <summary>
        /// Opens a given file in chunks and returns them one at a time. Each chunk is copied to a
        /// temporary file that is deleted when its stream is closed.
        /// </summary>
        /// <param name="filePath">Path to the file.</param>
        /// <returns>Streams over each chunk in turn, positioned at their start.</returns>
        public static IEnumerable<FileStream> LoadFileInChunks(string filePath)
        {
            var buffer = new byte[ChunkSize];
            var fileName = Path.GetFileName(filePath);
            var chunkNumber = 0;

            using (var sourceFile = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                int bytesRead;
                while ((bytesRead = ReadFully(sourceFile, buffer)) > 0)
                {
                    var chunkPath = Path.Combine(Path.GetTempPath(), fileName + "." + Guid.NewGuid().ToString("N") + ".chunk" + chunkNumber++);
                    var chunkStream = new FileStream(chunkPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None,
                                                     4096, FileOptions.DeleteOnClose);
                    chunkStream.Write(buffer, 0, bytesRead);
                    chunkStream.Position = 0;

                    yield return chunkStream;
                }
            }
        }

        private static int ReadFully(Stream stream, byte[] buffer)
        {
            var total = 0;
            int bytesRead;
            while (total < buffer.Length && (bytesRead = stream.Read(buffer, total, buffer.Length - total)) > 0)
            {
                total += bytesRead;
            }

            return total;
        }

        #endregion

        #region Xml serialization

        /// <summary>
        /// Serializes the object as XML into the file of the given name in the given folder,
        /// creating the folder when missing and replacing a file of that name.
        /// </summary>
        /// <typeparam name="T">Type of the object, XML-serializable.</typeparam>
        /// <param name="objectToSerialize">Object to save.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="folderPath">Folder the file is saved in.</param>
        [CatchAllExceptionHandling]
        public static void SaveXmlSerializedStream<T>(T objectToSerialize, string fileName, string folderPath)
        {
            Directory.CreateDirectory(folderPath);

            var serializer = new XmlSerializer(typeof(T));
            using (var outputFile = new FileStream(Path.Combine(folderPath, fileName), FileMode.Create, FileAccess.Write, FileShare.None))
            {
                serializer.Serialize(outputFile, objectToSerialize);
            }
        }

        /// <summary>
        /// Loads an object saved by SaveXmlSerializedStream from the file of the given name in the given folder.
        /// </summary>
        /// <typeparam name="T">Type of the object, XML-serializable.</typeparam>
        /// <param name="fileName">File name.</param>
        /// <param name="folderPath">Folder the file was saved in.</param>
        /// <param name="deserializedObject">The loaded object, or the type's default when loading failed.</param>
        /// <returns>True if the object was loaded, False if the file is missing or does not hold a T.</returns>
        public static bool LoadXmlSerializedStream<T>(string fileName, string folderPath, out T deserializedObject)
        {
            deserializedObject = default(T);

            return LoadXmlSerializedStream(Path.Combine(folderPath, fileName), ref deserializedObject);
        }

        /// <summary>
        /// Loads an object saved as XML from the file at the given path.
        /// </summary>
        /// <typeparam name="T">Type of the object, XML-serializable.</typeparam>
        /// <param name="filePath">Full path to the file.</param>
        /// <param name="deserializedObject">Receives the loaded object; left as it was when loading failed.</param>
        /// <returns>True if the object was loaded, False if the file is missing or does not hold a T.</returns>
        public static bool LoadXmlSerializedStream<T>(string filePath, ref T deserializedObject)
        {
            if (!File.Exists(filePath))
            {
                return false;
            }

            var serializer = new XmlSerializer(typeof(T));
            try
            {
                using (var inputFile = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    deserializedObject = (T)serializer.Deserialize(inputFile);
                }
            }
            catch (InvalidOperationException)
            {
                // The serializer wraps malformed XML, or XML of another type, in this exception.
                return false;
            }

            return true;
        }

        #endregion
    }
}
