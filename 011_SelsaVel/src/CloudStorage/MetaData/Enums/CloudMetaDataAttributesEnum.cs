/*
 * Names the metadata attributes, matching the seven properties of CloudCacheMetaData one to one.
 */
namespace SelsaVel.CloudStorage.MetaData.Enums
{
    public enum CloudMetaDataAttributesEnum
    {
        CreationTime,
        LastWriteTime,
        FinalKeyName,
        DirectoryName,
        FileName,
        FilePath,
        FileSize
    }
}
