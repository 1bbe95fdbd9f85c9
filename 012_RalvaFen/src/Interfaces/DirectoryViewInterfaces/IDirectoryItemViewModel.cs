/*
 * Tree-view model of a directory. It exposes the display name and image, child files and child
 * directories as observable collections, an indeterminate check state and the underlying directory
 * item.
 */
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using DirectoryTreeInterfaces.Interfaces;

namespace RalvaFen.Interfaces.DirectoryViewInterfaces
{
    public interface IDirectoryItemViewModel : ITreeViewItemViewModel
    {
        string DirectoryName { get; }
        BitmapImage DirectoryImage { get; }
        ObservableCollection<IFileItemViewModel> Files { get; }
        ObservableCollection<IDirectoryItemViewModel> DirectoriesOnly { get; }
        
        bool IsIndeterminate { get; set; }

        IDirectoryItem DirectoryItem { get; }
    }
}
