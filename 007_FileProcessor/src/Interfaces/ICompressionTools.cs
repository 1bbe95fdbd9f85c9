/*
 * Contract that CompressionTools implements: choose an algorithm through CompressionType, then
 * compress or decompress files through it.
 */
namespace FileProcessor.Interfaces
{
    using System.IO;

    internal interface ICompressionTools
    {
        CompressionTypeEnum CompressionType { get; set; }

        FileInfo Compress(FileInfo fi);
        FileInfo Decompress(FileInfo fi);

        FileInfo Compress(FileInfo fi, out FileStream compressedStream);
    }
}
