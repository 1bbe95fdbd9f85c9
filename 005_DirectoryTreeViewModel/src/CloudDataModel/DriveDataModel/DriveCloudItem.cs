using DirectoryTreeInterfaces.Interfaces;
using System;
using System.IO;
using System.Windows.Media.Imaging;
using AttributesCodeInjector.AttsException;

namespace DirectoryTreeViewModel.CloudDataModel.DriveDataModel
{
    /// <summary>
    /// Cloud drive entry that holds only a name; the DirectoryInfo and DriveInfoI members return
    /// null, so callers must not rely on them for cloud drives.
    /// </summary>
    public class DriveCloudItem : IDriveItem
    {       
        /// <summary>
        /// Static, so the flag is shared by every instance in the process and never reset.
        /// </summary>
        private static bool _driveIconsLoaded = false;

        /// <summary>
        /// For Base interface reasons.
        /// </summary>
        public DirectoryInfo DirectoryInfo { get { return null; } }

        /// <summary>
        /// For Base interface reasons.
        /// </summary>
        public DriveInfo DriveInfoI { get { return null; } }

        /// <summary>
        /// Gets the root/name-name; this can only be set in the constructor.
        /// </summary>
        public string GetRootDirectory { get { return DriveName; } }
        
        /// <summary>
        /// Gets the name of the drive being passed in.
        /// </summary>
        public string DriveName { get; private set; }

        /// <summary>
        /// Gets the drive icon; this can only be set in the constructor.
        /// </summary>
        [Obsolete("(8.20.2011) Removed, since can cause cross-thread errors if resource created on seperate thread.  Furthermore, the XAML icons are now used instead of the old bitmap images.", true)]
        public BitmapSource DriveIcon { get; private set; }

        /// <summary>
        /// Default constructor for initializing DriveInfo objects.
        /// </summary>
        /// <param name="driveName">Name of the drive to wrap around.</param>
        [CatchAllExceptionHandling]
        public DriveCloudItem(string driveName)
        {
            //instantiate
            DriveName = driveName;

            //--> Only do this once <--//
            //drives - since this won't change during debug or at runtime.
            if (_driveIconsLoaded) return;
            // Only the first instance created reaches this line; later constructors return early
            // and just set DriveName.
            _driveIconsLoaded = true;
        }
    }
}
