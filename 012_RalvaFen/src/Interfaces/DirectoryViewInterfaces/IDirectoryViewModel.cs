/*
 * View model exposing the top-level directory nodes as an observable collection.
 */
using System.Collections.ObjectModel;

namespace RalvaFen.Interfaces.DirectoryViewInterfaces
{
    public interface IDirectoryViewModel
    {
        ObservableCollection<IDirectoryItemViewModel> Directories { get; }
    }
}
