/*
 * Exposes a settable collection of drive item view models and relays selection notifications
 * through an event. The constructor only passes the window and view-model type on to the base
 * class. OnSelectedItem forwards the arguments it is given, with this view model as sender.
 */
using System.Collections.ObjectModel;
using DirectoryTreeViewModel;
using SolveDor;
using DirectoryTreeViewModel.Delegates;
using AttributesCodeInjector.AttsException;
using DirectoryViewModelBase.BaseClasses;
using DirectoryViewModelBase.Enums;
using ICLInterface;
using RalvaFen.Interfaces.DriveViewInterfaces;

namespace DirectoryTreeViewModel.ViewModel.DriveViewModel
{
    #region Delegates
    #endregion

    public sealed class DriveViewModel : ViewModelBase, IDriveViewModel
    {
        #region Fields
        #endregion

        #region Properties
        #endregion

        #region Constructor
        [CatchAllExceptionHandling]
        public DriveViewModel(IMainWindow mainWindow, ViewModelTypeEnum viewModelType)
            : base(mainWindow, viewModelType)
        {
        }
        #endregion

        #region Public Implement
        private ObservableCollection<IDriveItemViewModel> _drives;
        public ObservableCollection<IDriveItemViewModel> Drives
        {
            get { return _drives; }
            set
            {
                // Drives is null until first assigned, and this setter raises no change
                // notification, so bindings won't see a replaced collection.
                _drives = value;
            }
        }

        [CatchAllExceptionHandling]
        public void OnSelectedItem(SelectedItemEventArgs selectedItemEventArgs)
        {
            // With no subscribers the event is null; this check avoids a NullReferenceException
            // and makes the call do nothing.
            if (SelectedItemEvent != null)
                SelectedItemEvent(this, selectedItemEventArgs);
        }

        public event SelectedItemEventHandler SelectedItemEvent;
        #endregion
    }
}
