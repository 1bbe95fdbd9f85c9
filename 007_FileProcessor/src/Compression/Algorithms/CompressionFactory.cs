/*
 * Maps a CompressionTypeEnum value to a new algorithm instance, so CompressionTools chooses
 * behaviour by enum value instead of by concrete class.
 */
namespace FileProcessor.Compression.Algorithms
{
    using System;

    using AttributesCodeInjector.AttsException;

    internal static class CompressionFactory
    {
        [CatchAllExceptionHandling]
        public static CompressionAlgorithm CreateCompressionAlgorithm(CompressionTypeEnum compressionType)
        {
            switch (compressionType)
            {
                case CompressionTypeEnum.MicrosoftGZipStream:
                    return new GZipStreamAlgorithm();
                
                case CompressionTypeEnum.DotNetZip:
                    return new DotNetZipAlgorithm();

                // Any value outside the two enum members, for example an integer cast to the enum,
                // reaches this branch.
                default:
                    throw new ArgumentOutOfRangeException("compressionType");
            }
        }
    }
}
