namespace FileProcessor.Compression.Algorithms
{
    using System;
    using System.IO;

    using AttributesCodeInjector.AttsException;

    using Ionic.Zip;
    using Ionic.Zlib;

    internal class DotNetZipAlgorithm : CompressionAlgorithm
    {
        [CatchAllExceptionHandling]
        public override FileInfo Compress(FileInfo fi)
        {
            using (FileStream sourceToZip = fi.OpenRead())
            {
                if ((File.GetAttributes(fi.FullName) & FileAttributes.Hidden) == FileAttributes.Hidden || fi.Extension == ".zip")
                {
                    return fi;
                }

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
                    // A zip archive holding the file as its one entry, as the ".zip" name says.
                    using (var zipStream = new ZipOutputStream(compressedFile, true) { CompressionLevel = CompressionLevel.BestCompression })
                    {
                        zipStream.PutNextEntry(fi.Name);
                        sourceToZip.CopyTo(zipStream);
                    }

                    Console.WriteLine(
                        "Compressed {0} from {1} to {2} bytes.", fi.Name, fi.Length, compressedFile.Length);
                }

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
