using System;
using System.Windows.Media.Imaging;
using DirectoryTreeInterfaces.Interfaces;
using DirectoryTreeViewModel.Delegates;
using DirectoryViewModelBase.BaseClasses;
using DirectoryViewModelBase.Enums;
using ICLInterface;
using RalvaFen.Interfaces.DriveViewInterfaces;
using AttributesCodeInjector.AttsException;

namespace DirectoryTreeViewModel.ViewModel.DriveViewModel
{
    /// <summary>
    /// Represents a drive that exists on the machine, exposed as a ListViewItem.
    /// </summary>
    public sealed class DriveInfoViewModel : ListViewItemViewModel, IDriveItemViewModel
    {
        #region Fields (2)

        private readonly IDriveItem _driveInfoItem;

        readonly IDriveViewModel _driveViewModel;

        #endregion Fields

        #region Properties (2)

        public string DriveName
        {
            get
            {
                // Returns an empty string rather than null when no drive item was supplied, so
                // bindings show a blank name.
                if (_driveInfoItem == null)
                {
                    return string.Empty;
                }

                return _driveInfoItem.DriveName;
            }
        }

        /// <summary>
        /// Obsolete Property (8.20.2011) - Causes problems upon soon enough creation of bitmap resources off the UI thread, as in some cases that currently occurs from directory monitoring.
        /// </summary>
        /// <remarks>NOTE: The old behavior will create a copy of bitmaps that are later loaded in the primary UI thread - This will result in cross-thread violations when later in the UI thread. Therefore, this property is no longer exposed, and extra memory usage will be avoided. Finally, XAML icons are used instead of bitmaps, and forthe limited number of file types, this works for now - more XAML icons can be easily added.  Furthermore, if bitmaps are needed in the future, then they can be created and passed into the constructor in the UI thread (8.20.2011).</remarks>
        [Obsolete("(8.20.2011) Removed, since can cause cross-thread errors if resource created on seperate thread.  Furthermore, the XAML icons are now used instead of the old bitmap images.", true)]
        public BitmapSource DriveImage
        {
            get
            {
                if (_driveInfoItem == null)
                {
                    return null;
                }

                return _driveInfoItem.DriveIcon;
            }
        }

        #endregion Properties

        #region Constructors (1)

        [CatchAllExceptionHandling]
        public DriveInfoViewModel(IMainWindow mainWindow, ViewModelTypeEnum viewModelType, IDriveViewModel driveViewModel, IDriveItem driveInfoItem)
            : base(mainWindow, viewModelType)
        {
            // Both dependencies may be null; every member that uses them checks for null first.
            _driveViewModel = driveViewModel;
            _driveInfoItem = driveInfoItem;
        }

        #endregion Constructors

        #region Methods (1)

        // Protected Methods (1) 

        [CatchAllExceptionHandling]
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // Base handling runs first; the selection report is only sent when IsSelected changes
            // to true, so deselecting a drive raises nothing.
            if (propertyName == "IsSelected")
            {
                if (this.IsSelected)
                {
                    // A drive without a parent view model can still be selected, but its selection
                    // is then reported nowhere.
                    if (_driveViewModel != null)
                    {
                        ((DriveViewModel)_driveViewModel).OnSelectedItem(new SelectedItemEventArgs
                        {
                            DirectoryName = (_driveInfoItem != null ? _driveInfoItem.GetRootDirectory : String.Empty),
                            DirectoryInfo = (_driveInfoItem != null ? _driveInfoItem.DirectoryInfo : null),
                            DriveInfo = (_driveInfoItem != null ? _driveInfoItem.DriveInfoI : null)
                        });
                    }
                }
            }
        }

        #endregion Methods
    }
}
