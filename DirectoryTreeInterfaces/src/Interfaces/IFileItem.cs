using System;

namespace DirectoryTreeInterfaces.Interfaces
{
    /// <summary>
    /// A file shown in the trees, local or in the cloud.
    /// </summary>
    public interface IFileItem
    {
        /// <summary>
        /// File name without the extension.
        /// </summary>
        string FileName { get; }
        string FileNameWithExtension { get; }
        string FullPathName { get; }
        string DirectoryName { get; }
        long FileSize { get; }
        DateTime FileLastModified { get; }

        /// <summary>
        /// Key of the file in cloud storage.
        /// </summary>
        string CloudKey { get; }
    }
}
