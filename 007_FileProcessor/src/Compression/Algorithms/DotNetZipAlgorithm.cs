namespace FileProcessor.Compression.Algorithms
{
    using System;
    using System.IO;

    using AttributesCodeInjector.AttsException;

    using Ionic.Zlib;

    internal class DotNetZipAlgorithm : CompressionAlgorithm
    {
        [CatchAllExceptionHandling]
        public override FileInfo Compress(FileInfo fi)
        {
            using (FileStream sourceToZip = fi.OpenRead())
            {
                // Hidden files and files already ending in ".zip" come back unchanged, so nothing
                // is compressed twice.
                if ((File.GetAttributes(fi.FullName) & FileAttributes.Hidden) == FileAttributes.Hidden || fi.Extension == ".zip")
                {
                    return fi;
                }

                // This overload writes no output: any other file ends in NotSupportedException.
                throw new NotSupportedException();
            }
        }

        [CatchAllExceptionHandling]
        public override FileInfo Compress(FileInfo fi, out FileStream compressedStream)
        {
            compressedStream = null;
            using (FileStream sourceToZip = fi.OpenRead())
            {
                if ((File.GetAttributes(fi.FullName) & FileAttributes.Hidden) == FileAttributes.Hidden || fi.Extension == ".zip")
                {
                    return fi;
                }

                using (FileStream compressedFile = File.Create(fi.FullName + ".zip"))
                {
                    // leaveOpen keeps compressedFile usable once the zlib stream is disposed and
                    // flushed, so its Length below is the final size.
                    using (var zlibstream = new ZlibStream(compressedFile, Ionic.Zlib.CompressionMode.Compress, CompressionLevel.BestCompression, true))
                    {
                        sourceToZip.CopyTo(zlibstream);
                    }

                    Console.WriteLine(
                        "Compressed {0} from {1} to {2} bytes.", fi.Name, fi.Length, compressedFile.Length);
                }

                // Reopened after the writer is closed; the caller owns this stream and must
                // dispose it. It stays null when the input was returned unchanged.
                compressedStream = new FileStream(fi.FullName + ".zip", FileMode.Open);
            }

            return new FileInfo(fi.FullName + ".zip");
        }

        [CatchAllExceptionHandling]
        public override FileInfo Decompress(FileInfo fi)
        {
            throw new NotSupportedException();
        }
    }
}
