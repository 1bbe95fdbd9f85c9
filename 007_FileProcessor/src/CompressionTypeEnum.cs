/*
 * Selects which algorithm CompressionFactory builds; the numeric values follow declaration order.
 */
namespace FileProcessor
{
    public enum CompressionTypeEnum
    {
        MicrosoftGZipStream,
        DotNetZip
    }
}
