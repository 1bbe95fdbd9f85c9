/*
 * View model exposing the drive entries as an observable collection.
 */
using System.Collections.ObjectModel;

namespace RalvaFen.Interfaces.DriveViewInterfaces
{
    public interface IDriveViewModel
    {
        ObservableCollection<IDriveItemViewModel> Drives { get; }
    }
}
