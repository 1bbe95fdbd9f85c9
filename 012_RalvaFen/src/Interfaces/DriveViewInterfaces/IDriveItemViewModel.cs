/*
 * View model for one drive entry, with its name plus selection and check flags.
 */
using System;
using System.Windows.Media.Imaging;

namespace RalvaFen.Interfaces.DriveViewInterfaces
{
    public interface IDriveItemViewModel
    {
        string DriveName { get; }

        /// <summary>
        /// Marked obsolete with the error flag set, so any use of DriveImage fails to compile.
        /// </summary>
        [Obsolete("(8.20.2011) Removed, since can cause cross-thread errors if resource created on seperate thread.  Furthermore, the XAML icons are now used instead of the old bitmap images.", true)]
        BitmapSource DriveImage { get; }

        bool IsSelected { get; set; }
        bool IsChecked { get; set; }
    }
}
