using System.Collections.Generic;
using DirectoryTreeInterfaces.Interfaces;
using RalvaFen.Interfaces.DirectoryViewInterfaces;
using Unity;

namespace ICLInterface
{
    /// <summary>
    /// The client's main window as the view models see it: its Unity container, where the tree
    /// adapters are registered by name, and the cloud listing of a folder.
    /// </summary>
    public interface IMainWindow
    {
        UnityContainer UnityContainer { get; }

        List<IFileItem> GetCloudFilesForDirectory(IDirectoryItemViewModel directoryItemViewModel, string directoryName);

        List<IDirectoryItem> GetCloudDirectoriesForDirectory(IDirectoryItemViewModel directoryItemViewModel, string directoryName);
    }
}
