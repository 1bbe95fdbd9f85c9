/*
 * Keeps the compression algorithm selected by enum value and forwards each compress and decompress
 * call to it unchanged.
 */
namespace FileProcessor.Compression
{
    using System.IO;

    using AttributesCodeInjector.AttsException;

    using FileProcessor.Compression.Algorithms;
    using FileProcessor.Interfaces;

    internal class CompressionTools : ICompressionTools
    {
        /// <summary>
        /// Only the CompressionType setter assigns this, so that property must be set before any
        /// Compress or Decompress call.
        /// </summary>
        private CompressionAlgorithm _currentCompressionAlgorithm;

        private CompressionTypeEnum _compressionType;

        public CompressionTypeEnum CompressionType
        {
            get
            {
                return _compressionType;
            }

            set
            {
                _compressionType = value;
                // Each assignment builds a fresh algorithm instance, even when the same type is
                // assigned again.
                _currentCompressionAlgorithm = CompressionFactory.CreateCompressionAlgorithm(value);
            }
        }

        [CatchAllExceptionHandling]
        public FileInfo Compress(FileInfo fi)
        {
            return _currentCompressionAlgorithm.Compress(fi);
        }

        [CatchAllExceptionHandling]
        public FileInfo Decompress(FileInfo fi)
        {
            return _currentCompressionAlgorithm.Decompress(fi);
        }

        [CatchAllExceptionHandling]
        public FileInfo Compress(FileInfo fi, out FileStream compressedStream)
        {
            // compressedStream comes straight from the algorithm and may be null when the
            // algorithm skipped the file.
            return _currentCompressionAlgorithm.Compress(fi, out compressedStream);
        }
    }
}
