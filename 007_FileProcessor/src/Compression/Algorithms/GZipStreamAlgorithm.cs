/*
 * Compresses and decompresses files with GZipStream by copying between file streams. Each compress
 * call writes a sibling file with ".gz" appended to the name. Each decompress call writes a file
 * whose name has its last extension removed. Both print a line to the console.
 */
namespace FileProcessor.Compression.Algorithms
{
    using System;
    using System.IO;
    using System.IO.Compression;

    using AttributesCodeInjector.AttsException;

    internal class GZipStreamAlgorithm : CompressionAlgorithm
    {
        [CatchAllExceptionHandling]
        public override FileInfo Compress(FileInfo fi)
        {
            using (FileStream sourceToZip = fi.OpenRead())
            {
                // Hidden files and files already ending in ".gz" are returned unchanged and no new
                // file is written; the using still closes the source stream opened above.
                if ((File.GetAttributes(fi.FullName) & FileAttributes.Hidden) == FileAttributes.Hidden || fi.Extension == ".gz")
                {
                    return fi;
                }

                using (FileStream compressedFile = File.Create(fi.FullName + ".gz"))
                {
                    // leaveOpen is true, so disposing the GZipStream flushes the final compressed
                    // block into compressedFile but leaves that file open, letting the Length
                    // below report the finished size.
                    using (var zipStream = new GZipStream(compressedFile, CompressionMode.Compress, true))
                    {
                        sourceToZip.CopyTo(zipStream);
                    }

                    Console.WriteLine(
                        "Compressed {0} from {1} to {2} bytes.", fi.Name, fi.Length, compressedFile.Length);
                }
            }

            return new FileInfo(fi.FullName + ".gz");
        }

        [CatchAllExceptionHandling]
        public override FileInfo Compress(FileInfo fi, out FileStream compressedStream)
        {
            // Stays null when the file is skipped, so callers have to check it before use.
            compressedStream = null;
            using (FileStream sourceToZip = fi.OpenRead())
            {
                if ((File.GetAttributes(fi.FullName) & FileAttributes.Hidden) == FileAttributes.Hidden || fi.Extension == ".gz")
                {
                    return fi;
                }

                using (FileStream compressedFile = File.Create(fi.FullName + ".gz"))
                {
                    using (var zipStream = new GZipStream(compressedFile, CompressionMode.Compress, true))
                    {
                        sourceToZip.CopyTo(zipStream);
                    }

                    Console.WriteLine(
                        "Compressed {0} from {1} to {2} bytes.", fi.Name, fi.Length, compressedFile.Length);
                }

                // Opened only after the writer above has been disposed, so it reads the complete
                // .gz file; the caller owns this stream and must close it.
                compressedStream = new FileStream(fi.FullName + ".gz", FileMode.Open);
            }

            return new FileInfo(fi.FullName + ".gz");
        }

        [CatchAllExceptionHandling]
        public override FileInfo Decompress(FileInfo fi)
        {
            FileInfo decompressedStream;
            using (FileStream sourceToUnzip = fi.OpenRead())
            {
                string origname = fi.FullName;
                // Removes the last extension, whatever it is; for example "C:\data\log.txt.gz"
                // becomes "C:\data\log.txt".
                string currentFileName = origname.Remove(origname.Length - fi.Extension.Length);
                using (FileStream decompressedFile = File.Create(currentFileName))
                {
                    using (var zipStream = new GZipStream(sourceToUnzip, CompressionMode.Decompress))
                    {
                        zipStream.CopyTo(decompressedFile);
                        Console.WriteLine("Decompressed: {0}", fi.Name);
                    }
                }

                decompressedStream = new FileInfo(currentFileName);
            }

            return decompressedStream;
        }
    }
}
