using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace DirectoryTreeInterfaces.Interfaces
{
    /// <summary>
    /// A drive in the drive list, local or in the cloud.
    /// </summary>
    public interface IDriveItem
    {
        string DriveName { get; }
        string GetRootDirectory { get; }
        DirectoryInfo DirectoryInfo { get; }
        DriveInfo DriveInfoI { get; }

        [Obsolete("(8.20.2011) Removed, since can cause cross-thread errors if resource created on seperate thread.  Furthermore, the XAML icons are now used instead of the old bitmap images.", true)]
        BitmapSource DriveIcon { get; }
    }
}
