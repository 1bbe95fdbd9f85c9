/*
 * Exercises the compression paths of FileProcessor against files in a TempFolder. It covers GZip
 * decompression through CompressionTools and Processor.CompressFile, which returns the file it
 * produced along with an open stream the caller must dispose. Processor.CompressionType is static,
 * so a test that changes it sets GZip back in a finally block. The class runs in the "Processor
 * static state" collection so that no other test sees the change.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using FileProcessor;
using FileProcessor.Compression;
using Xunit;

namespace Foundation.Tests
{
    /// <summary>
    /// Compression through Processor.CompressFile with DotNetZip (GZip goes through StorageApiTests),
    /// and the decompression the code offers (GZip only; DotNetZipAlgorithm.Decompress throws).
    /// </summary>
    [Collection("Processor static state")]
    public class CompressionTests
    {
        /// <summary>
        /// 400 repeats of one line make the body large enough for the zip to come out smaller than
        /// the source.
        /// </summary>
        private static readonly string Content = string.Concat(Enumerable.Repeat("backup me, line after line\n", 400));

        [Fact]
        public void GZipDecompressesBackUnderTheFileName()
        {
            using (var folder = new TempFolder())
            {
                var source = Path.Combine(folder.Path, "report.txt");
                // The .gz file is written with the framework's own GZipStream, so decompression is
                // checked against a standard stream and not against the code's own compressor.
                using (var gzip = new GZipStream(File.Create(source + ".gz"), CompressionMode.Compress))
                using (var writer = new StreamWriter(gzip, Encoding.UTF8))
                {
                    writer.Write(Content);
                }

                // The code's own decompression writes the file back under its name without ".gz".
                var tools = new CompressionTools { CompressionType = CompressionTypeEnum.MicrosoftGZipStream };
                var decompressed = tools.Decompress(new FileInfo(source + ".gz"));
                Assert.Equal(source, decompressed.FullName);
                Assert.Equal(Content, File.ReadAllText(source));
            }
        }

        [Fact]
        public void DotNetZipCompressesToAZipArchiveBesideTheFile()
        {
            using (var folder = new TempFolder())
            {
                var source = folder.WriteFile("report.txt", Content);
                Processor.CompressionType = CompressionTypeEnum.DotNetZip;
                try
                {
                    FileStream stream;
                    // The returned stream is read directly as a zip archive below, so it has to be
                    // open on the .zip content.
                    var compressed = Processor.CompressFile(source, out stream);
                    using (stream)
                    {
                        Assert.Equal(source + ".zip", compressed.FullName);
                        Assert.True(compressed.Length < new FileInfo(source).Length);
                        using (var zip = new Ionic.Zip.ZipInputStream(stream))
                        using (var reader = new StreamReader(zip, Encoding.UTF8))
                        {
                            // The single entry is named after the source file, without its folder.
                            Assert.Equal("report.txt", zip.GetNextEntry().FileName);
                            Assert.Equal(Content, reader.ReadToEnd());
                        }
                    }
                }
                finally
                {
                    Processor.CompressionType = CompressionTypeEnum.MicrosoftGZipStream;
                }
            }
        }

        [Fact]
        public void AnAlreadyCompressedFileIsOpenedAsItIs()
        {
            using (var folder = new TempFolder())
            {
                // A name already ending in .gz is taken as compressed whatever its content, so
                // CompressFile returns it unchanged and opens it.
                var source = folder.WriteFile("archive.gz", "not compressed again");
                Processor.CompressionType = CompressionTypeEnum.MicrosoftGZipStream;

                FileStream stream;
                var result = Processor.CompressFile(source, out stream);
                using (stream)
                using (var reader = new StreamReader(stream))
                {
                    Assert.Equal(source, result.FullName);
                    Assert.Equal("not compressed again", reader.ReadToEnd());
                }
                // No second .gz file was made beside it.
                Assert.False(File.Exists(source + ".gz"));
            }
        }

        [Fact]
        public void CompressingAMissingFileGivesNothing()
        {
            using (var folder = new TempFolder())
            {
                // CatchAllExceptionHandling logs the FileNotFoundException and the call returns null.
                FileStream stream;
                Assert.Null(Processor.CompressFile(Path.Combine(folder.Path, "none.txt"), out stream));
                // The stream is null as well, so the caller has nothing to dispose.
                Assert.Null(stream);
            }
        }
    }
}
