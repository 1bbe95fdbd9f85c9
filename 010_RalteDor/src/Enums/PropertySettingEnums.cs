/*
 * Names settings for file chunks, compression types, encryption, window state and size, Azure dev
 * mode, cloud service and cache, and two tree view container widths.
 */
namespace RalteDor.Enums {

    public enum PropertySettingEnums  {
        UseFileChunks,
        UseCompression,
        GZipCompressionType,
        DotNetCompressionType,
        UseEncryption,
        UseWindowState,
        WindowsHeight,
        WindowsWidth,
        UseAzureDevMode,
        CloudService,
        UseCloudCache,
        TreeView1ContainerWidth,
        TreeView2ContainerWidth
    }
}
