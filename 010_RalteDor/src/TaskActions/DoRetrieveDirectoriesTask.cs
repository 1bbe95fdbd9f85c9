/*
 * Fetches the sub-directories of one cloud directory on a background task and turns each returned
 * path into a DirectoryCloudItem. DoGetCloudDirectoriesForDirectory packs the view model,
 * directory name and optional restore window into a TaskObjectState and starts
 * DoTaskActionCallback. That callback asks the service for the paths under the name, using "/" as
 * separator, and hands them to DirectoryCloudItems. When a RestoreCloudWindow is given, its footer
 * message and directory progress bar follow the conversion item by item.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using AttributesCodeInjector.AttsException;
using ICLInterface;
using RalteDor.Interfaces;
using RalteDor.IclWebCommServiceRef;
using Attributes;
using AttsInjectorHelper;
using DirectoryTreeInterfaces.Interfaces;
using DirectoryTreeViewModel.CloudDataModel.DirectoryDataModel;
using RalvaFen.Interfaces.DirectoryViewInterfaces;
using System.ServiceModel;
using System.Threading;

namespace RalteDor.TaskActions
{
    public class DoRetrieveDirectoriesTask
    {
        #region -- Task Object State Holder

        class TaskObjectState
        {
            public IDirectoryItemViewModel DirectoryItemViewModel;
            public string DirectoryName;
            public RestoreCloudWindow RestoreCloudWindow;
        }

        #endregion

        public MainWindow MainWindowParent { get; set; }

        /// <summary>
        /// Reads and writes the parent window's factory. It returns null, and ignores writes, while
        /// MainWindowParent is unset.
        /// </summary>
        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get
            {
                if (MainWindowParent != null)
                {
                    return MainWindowParent.IclDuplexChannelFactory;
                }
                return null;
            }
            set
            {
                if (MainWindowParent != null)
                {
                    MainWindowParent.IclDuplexChannelFactory = value;
                }
            }
        }

        /// <summary>
        /// Exposes the shared factory through its ICommunicationObject interface. The private
        /// setter throws, so changes go through IclDuplexChannelFactory only.
        /// </summary>
        [CatchAllExceptionHandling]
        public ICommunicationObject CommunicationObject
        {
            get
            {
                return IclDuplexChannelFactory;
            }
            private set
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Unlike the backup task, this does not set MainWindowParent, so the factory properties
        /// return null unless the caller assigned it beforehand. directoryName defaults to null and
        /// reaches the service call unchanged.
        /// </summary>
        public Task<List<IDirectoryItem>> DoGetCloudDirectoriesForDirectory(
            IDirectoryItemViewModel defaultDirectoryItemModel,
            string directoryName = null,
            RestoreCloudWindow restoreCloudWindow = null)
        {
            Task<List<IDirectoryItem>> tdirs = 
                Task.Factory.StartNew<List<IDirectoryItem>>(DoTaskActionCallback,
                    new TaskObjectState
                        {
                            DirectoryItemViewModel = defaultDirectoryItemModel,
                            DirectoryName = directoryName,
                            RestoreCloudWindow = restoreCloudWindow
                        });

            return tdirs;
        }

        /// <summary>
        /// Runs on the task created by DoGetCloudDirectoriesForDirectory. A null or empty
        /// Directories array gives an empty list; any exception is written to the console and the
        /// event log and the task result is null, so callers must handle both outcomes.
        /// </summary>
        List<IDirectoryItem> DoTaskActionCallback(Object arg)
        {
            try
            {
                TaskObjectState objectState = (TaskObjectState)arg;

                // If the service call returns null, reading Directories on the next lines throws.
                // The catch below then turns that into a null task result.
                CloudRetrieveDirectories cloudRetrieveDirectories = 
                    CloudRetrieveDirectories(null, objectState);

                List<IDirectoryItem> cloudDirectories = null;

                string[] directories = cloudRetrieveDirectories.Directories;

                if (directories != null)
                {
                    int directoryCount = directories.Length;
                    if (directoryCount > 0)
                    {
                        var statusMessage = string.Format("Retrieving {0} sub-directories for directory {1}",
                                                          directoryCount, objectState.DirectoryName);

                        var restoreCloudWindow = objectState.RestoreCloudWindow;

                        // The restore window is optional; without one no footer is updated.
                        restoreCloudWindow?.SetFooterMessage(statusMessage);
                        // The maximum is count minus 1 because DirectoryCloudItems reports
                        // zero-based item indexes. DirectoryCloudItems sets the same message and
                        // resets the bar again with the same values.
                        restoreCloudWindow?._footerProgressBarDirectories.ResetFooterProgressBar(directoryCount - 1);

                        // The "/" delimiter matches the separator sent to the service in
                        // CloudRetrieveDirectories.
                        cloudDirectories = DirectoryCloudItems(
                            objectState.DirectoryName,
                            directories,
                            restoreCloudWindow,
                            objectState.DirectoryItemViewModel,
                            "/".ToCharArray());
                    }
                    else
                    {
                        cloudDirectories = new List<IDirectoryItem>();
                    }
                } 
                else
                {
                    cloudDirectories = new List<IDirectoryItem>();
                }

                return cloudDirectories;
            }
            catch(Exception err)
            {
                Console.WriteLine(err.Message);
                LogWinEvents.LogWinEventsHelper.LogErrorMessage("DoRetrieveDirectoriesTask.DoTaskActionCallback method threw an exception - " + err.Message);
            }

            return null;
        }

        /// <summary>
        /// Static and internal, so other code can call it with its own delimiter. A null
        /// directories array throws on the first line; the task callback only calls it with a
        /// non-empty array. restoreCloudWindow may be null, and every use of it is
        /// null-conditional.
        /// </summary>
        internal static List<IDirectoryItem> DirectoryCloudItems(
            string fullDirectoryPath,
            string[] directories,
            RestoreCloudWindow restoreCloudWindow,
            IDirectoryItemViewModel directoryItemViewModel,
            char[] delimiter)
        {
            int directoryCount = directories.Length;
            var statusMessage = string.Format("Retrieving {0} sub-directories for directory {1}",
                directoryCount, fullDirectoryPath);

            restoreCloudWindow?.SetFooterMessage(statusMessage);
            restoreCloudWindow?._footerProgressBarDirectories.ResetFooterProgressBar(directoryCount - 1);

            int directoryNumber = 0;
            // The capacity is the raw count. Empty entries are skipped, so the list can end up
            // with fewer items than directories has.
            var directoryItems = new List<IDirectoryItem>(directoryCount);

            foreach (string subDirectory in directories)
            {
                if (string.IsNullOrEmpty(subDirectory))
                    continue;

                string directoryName = subDirectory;
                string[] splitItems = subDirectory.Split(delimiter);
                // The name is the second-to-last segment, which is the last directory name when
                // the path ends with the delimiter. "docs/photos/" splits into docs, photos and an
                // empty string, giving photos. A single segment such as "docs" gives itself, and
                // "docs/photos" gives docs.
                int suffixPos = 0;
                if (splitItems.Length >= 2)
                    suffixPos = splitItems.Length - 2;
                directoryName = splitItems[suffixPos];

                // Each item keeps the full path as well as the short name. The window passed in is
                // null when no restore window was given.
                directoryItems.Add(new DirectoryCloudItem(
                        restoreCloudWindow?.MainWindowParent,
                        directoryItemViewModel,
                        directoryName, subDirectory));

                // The post-increment reports 0 for the first added item. With no skipped entries,
                // the last report therefore equals the count-minus-1 maximum set above; skipped
                // entries do not advance the counter.
                restoreCloudWindow?._footerProgressBarDirectories.SetFooterProgress(directoryNumber++);
                // Pauses the worker thread at least a millisecond per entry, so conversion time
                // grows with the size of the listing.
                Thread.Sleep(1);
            }
            return directoryItems;
        }

        [OnWCFProxyCallTest]
        [ServiceExceptionHandling]
        CloudRetrieveDirectories CloudRetrieveDirectories(
            IclWebCommService currentChannel,
            TaskObjectState objectState)
        {
            // Requests the entries under DirectoryName with "/" as separator. The result's
            // Directories may be null, which the task callback treats as an empty listing.
            CloudRetrieveDirectories result = 
                currentChannel.CloudRetrieveDirectories(
                    objectState.DirectoryName,
                    "/");

            return result;
        }
    }
}
