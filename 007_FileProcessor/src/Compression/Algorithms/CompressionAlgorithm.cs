/*
 * Base contract for compression strategies: each one turns a file into a compressed or
 * decompressed file and returns that file.
 */
namespace FileProcessor.Compression.Algorithms
{
    using System.IO;

    internal abstract class CompressionAlgorithm
    {
        public abstract FileInfo Compress(FileInfo fi);
        public abstract FileInfo Compress(FileInfo fi, out FileStream compressedStream);
        public abstract FileInfo Decompress(FileInfo fi);
    }
}
