using System.Windows.Controls;
using AttributesCodeInjector.AttsException;
using DirectoryTreeViewModel;
using RalvaFen;

namespace RalteDor.TaskActions
{
    /// <summary>
    /// Creates the directory tree adapters for the main window and the restore window. Each
    /// adapter lists its drives and sets the tree's data context when it is built; its progress
    /// and footer events are routed to the window that owns the tree.
    /// </summary>
    public static class DirectoryTreeViewTasks
    {
        #region Parameters

        /// <summary>
        /// The desktop tree of the main window.
        /// </summary>
        public class DirectoryTreeViewTaskParams
        {
            public MainWindow MainWindow;
            public ListView ListViewInstance;
            public TreeView TreeViewInstance;
            public TreeViewUserControl TreeViewUserControl;
        }

        /// <summary>
        /// The cloud tree of the restore window; Directories are the cloud's root folders.
        /// </summary>
        public class DirectoryCloudTreeViewTaskParams
        {
            public RestoreCloudWindow RestoreCloudWindow;
            public ListView ListViewInstance;
            public TreeView TreeViewInstance;
            public TreeViewUserControl TreeViewUserControl;
            public string[] Directories;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the desktop adapter and keeps it on the main window, which hands it to the
        /// backup tree items next, so it is built before this returns.
        /// </summary>
        [CatchAllExceptionHandling]
        public static void CreateDirectoryTreeViewTask(DirectoryTreeViewTaskParams taskParams)
        {
            var mainWindow = taskParams.MainWindow;
            var adapter = new DirectoryTreeViewModelAdapter(mainWindow, taskParams.TreeViewUserControl,
                                                            taskParams.ListViewInstance, taskParams.TreeViewInstance);

            adapter.SetProgressBarResetCallback(mainWindow.ResetFooterProgressBar);
            adapter.SetProgressBarValueCallback(mainWindow.SetFooterProgress);
            adapter.SetEndProgressBarCallback(mainWindow.EndFooterProgressBar);
            adapter.SetFooterHeaderTextCallback(mainWindow.SetFooterHeaderText);

            mainWindow._directoryTreeViewModelAdapter = adapter;
        }

        /// <summary>
        /// Builds the cloud adapter over the given root folders and keeps it on the restore
        /// window, whose restore and delete buttons read the ticked items from it.
        /// </summary>
        [CatchAllExceptionHandling]
        public static void CreateDirectoryCloudTreeViewTask(DirectoryCloudTreeViewTaskParams taskParams)
        {
            var restoreCloudWindow = taskParams.RestoreCloudWindow;
            var adapter = new DirCloudTreeViewModelAdapter(restoreCloudWindow.MainWindowParent,
                                                           taskParams.TreeViewUserControl,
                                                           taskParams.ListViewInstance, taskParams.TreeViewInstance,
                                                           taskParams.Directories);

            adapter.SetProgressBarResetCallback(restoreCloudWindow._footerProgressBarDirectories.ResetFooterProgressBarCallback);
            adapter.SetProgressBarValueCallback(restoreCloudWindow._footerProgressBarDirectories.SetFooterProgressCallback);
            adapter.SetEndProgressBarCallback(restoreCloudWindow._footerProgressBarDirectories.EndFooterProgressBarCallback);
            adapter.SetFooterHeaderTextCallback(restoreCloudWindow.SetFooterHeaderTextCallback);

            restoreCloudWindow._dirCloudTreeViewModelAdapter = adapter;
        }

        #endregion
    }
}
