/*
 * Carries the selected directory name, image name and optional directory or drive info to
 * selection handlers.
 */
using System;

namespace DirectoryTreeViewModel.Delegates
{
    public class SelectedItemEventArgs : EventArgs
    {
        public string DirectoryName;
        public System.IO.DirectoryInfo DirectoryInfo;
        public string ImageName;
        public System.IO.DriveInfo DriveInfo;
    }
}
