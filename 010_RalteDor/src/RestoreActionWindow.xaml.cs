/*
 * Lets the user restore files they checked in the cloud tree, showing progress and results in list
 * boxes. The constructor lists the chosen files and subscribes to the main window's
 * OperationCompleted callback, which sets the result text. On confirmation, btnStartRestore_Click
 * turns the checked items into GetFileCloudItem records and RestoreFilesFromCloud drains that list
 * to the service in batches of 50, then begins one asynchronous restore call. The End callback
 * lists the restored files, clears the cloud tree's checked items and calls RestoreFilesFromCloud
 * again, which returns at once unless the list was refilled. Window_Closing removes the
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsMisc;
using AttributesCodeInjector.AttsThreading;
using AttsInjectorHelper;
using DirectoryTreeInterfaces;
using DirectoryTreeInterfaces.Interfaces;
using DirectoryTreeViewModel;
using DirectoryViewModelBase;
using DirectoryViewModelBase.Enums;
using ICLInterface;
using RalteDor.ProgressBar;
using RalteDor.WcfCallbacks;
using RalvaFen.CheckedDataModel;
using Unity;
using System.ServiceModel;
using RalteDor.IclWebCommServiceRef;
using StorageTools.CloudData;
using RalteDor;  using Attributes;
using ICLProgressBarInterface;
using System.ComponentModel;
using RalteDor.Enums;

namespace RalteDor
{
    /// <summary>
    /// Interaction logic for RestoreActionWindow.xaml
    /// </summary>
    public partial class RestoreActionWindow
    {
        #region CLASS MEMBERS
		  #region FIELDS...

        /// <summary>
        /// Maximum number of items sent per AddRestoreFilesBatched call; it also fixes the length
        /// of each batch array before trimming.
        /// </summary>
        private const int RestoreFilesBatchSize = 50;

        private ProgressBarService _progressBarService;
        private readonly List<IFileCheckedItem<IFileItem>> _fileCheckedItems;
        /// <summary>
        /// Work queue filled by btnStartRestore_Click and emptied from the front by
        /// RestoreFilesFromCloud, so after a full run it is empty rather than null.
        /// </summary>
        private List<GetFileCloudItem> _restoreFilesToSend;

        private int _batchCount = 0;

		  #endregion FIELDS...

		  #region PROPERTIES...

        /// <summary>
        /// Set only by the constructor after the selection passes its checks, so it stays null for
        /// a window closed at construction.
        /// </summary>
        public MainWindow MainWindowParent { get; private set; }

        [CatchAllExceptionHandling]
        public IMiniProgressBar MiniProgressBar
        {
            get
            {
                try
                {
                    // With no parent window there is no progress bar to return, so the getter
                    // yields null instead of throwing.
                    return MainWindowParent != null
                        ? MainWindowParent.MiniProgressBar
                        : null;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }

            set
            {
                try
                {
                    var windowParent = MainWindowParent;
                    // When the parent is not yet known, the assignment is handed to a background
                    // task that busy-waits until MainWindowParent is non-null and then sets the
                    // progress bar on it; otherwise the value is set directly.
                    if (windowParent == null)
                        Task.Factory.StartNew(() =>
                                              {
                                                  //Spin to wait for the parent window to become available.
                                                  while (MainWindowParent == null)
                                                  {
                                                  }
                                                  MainWindowParent.MiniProgressBar = value;

                                              });
                    else
                        windowParent.MiniProgressBar = value;

                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwards to the parent's factory: the getter gives null and the setter does nothing
        /// while there is no parent.
        /// </summary>
        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {

            get
            {
                return MainWindowParent != null
                    ? MainWindowParent.IclDuplexChannelFactory
                    : null;
            }

            set
            {
                if(MainWindowParent != null)
                    MainWindowParent.IclDuplexChannelFactory = value;
            }
        }

        /// <summary>
        /// Holds the channel last used to begin the asynchronous restore; DoWCFRestoreFilesCall
        /// writes it together with the async state object.
        /// </summary>
        public IclWebCommService CurrentChannel { get; set; }

        [CatchAllExceptionHandling]
        public ICommunicationObject CommunicationObject
        {
            get
            {
                try
                {
                    // A DuplexChannelFactory is a communication object, so the factory itself is
                    // returned through that interface, or null with no parent.
                    ICommunicationObject commObject = IclDuplexChannelFactory;
                    return commObject;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }

            private set
            {
                // Any attempt to assign this property fails; its value always comes from the
                // channel factory.
                throw new InvalidOperationException();
            }
        }

		  #endregion PROPERTIES...

		  #region CONSTRUCTORS...

        public RestoreActionWindow(MainWindow mainWindow, List<IFileCheckedItem<IFileItem>> fileCheckedItems)
        {
            InitializeComponent();

            // A null or empty selection shows the same message and closes before MainWindowParent,
            // the checked items or the event subscription are set, which is why Window_Closing
            // checks for a null parent.
            if (fileCheckedItems == null)
            {
                MessageBox.Show("You MUST select an item first to restore.");
                Close();
                return;
            }

            if (fileCheckedItems.Count == 0)
            {
                MessageBox.Show("You MUST select an item first to restore.");
                Close();
                return;
            }

            MainWindowParent = mainWindow;
            // Runs before any restore work so that the main window has picked its cloud service
            // for the calls made later.
            mainWindow.SetCloudServiceToUse();

            _fileCheckedItems = fileCheckedItems;

            ShowFilesToRestoreInListbox(string.Format("Files Selected for Restoration - {0};", _fileCheckedItems.Count), _fileCheckedItems);

            // Pairs with the removal in Window_Closing; without it the main window's callback
            // object would keep calling into this window after it is closed.
            MainWindowParent.IclWebDuplexCallbacks.OperationCompleted +=new OperationCompletedEventHandler(IclWebDuplexCallbacks_TransferCompleted);

        }

		  #endregion CONSTRUCTORS...

		  #region METHODS...

        /// <summary>
        /// Each file is added in small navy text, and the crimson header is added after them, so it
        /// sits below the list it counts.
        /// </summary>
        private void ShowFilesToRestoreInListbox(string header, IEnumerable<IFileCheckedItem<IFileItem>> itemsToDisplay)
        {
            foreach (IFileCheckedItem<IFileItem> item in itemsToDisplay)
            {
                restoreFeedBackListBox.Items.Add(new TextBlock
                                                 {
                                                     Text = item.FullName,
                                                     FontSize = 8,
                                                     Foreground = Brushes.Navy
                                                 });
            }

            restoreFeedBackListBox.Items.Add(new TextBlock
                                             {
                                                 Text = header,
                                                 FontSize = 9,
                                                 Foreground = Brushes.Crimson
                                             });
        }

        /// <summary>
        /// Same layout as the selection list, but fed by the service's restore result and ending in
        /// a green header; it is called from the asynchronous End callback.
        /// </summary>
        [OnGuiThread]
        private void ShowFilesRestoredSuccessInListbox(string header, IEnumerable<DeleteFileCloudItem> doWcfEndRestoreFilesFromCloud)
        {
            foreach (DeleteFileCloudItem item in doWcfEndRestoreFilesFromCloud)
            {
                successFeedBackListBox.Items.Add(new TextBlock
                                                 {
                                                     Text = item.FullName,
                                                     FontSize = 8,
                                                     Foreground = Brushes.Navy
                                                 });
            }

            successFeedBackListBox.Items.Add(new TextBlock
                                             {
                                                 Text = header,
                                                 FontSize = 9,
                                                 Foreground = Brushes.Green
                                             });
        }

        [CatchAllExceptionHandling]
        void IclWebDuplexCallbacks_TransferCompleted(object sender, IOperationCompletedEventArgs e)
        {
            try
            {
                // Cancellation is tested first, so a cancelled operation shows "Cancelled"
                // whatever its OperationResult is; only a completed operation is judged as failed
                // or successful.
                if (e.OperationCancelled)
                {
                    txtResults.Foreground = new SolidColorBrush(Colors.OrangeRed);
                    txtResults.Text = "Cancelled";
                }
                else if (!e.OperationResult)
                {
                    txtResults.Foreground = new SolidColorBrush(Colors.Red);
                    txtResults.Text = "Failed";
                }
                else
                {
                    txtResults.Foreground = new SolidColorBrush(Colors.Green);
                    txtResults.Text = "Success";
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void btnStartRestore_Click(object sender, RoutedEventArgs e)
        {

            MessageBoxResult result = MessageBox.Show("This will RESTORE the checked items from your cloud account.  Do you want to continue?", "Restore items", MessageBoxButton.YesNo, MessageBoxImage.Question);

            // Only a No answer stops here; otherwise a new progress bar service replaces any
            // previous one and the queue is rebuilt from the full selection.
            if (result == MessageBoxResult.No)
                return;

            _progressBarService = new ProgressBarService();
            _progressBarService.Start(ProgressBarEventHandlerTypeEnum.RestoreEventHandler, TalvaNix.Enums.ProgressBarType.Small, "Processing");

            var paraObject = new ParallelActions.DoParallelForCreateRestoreFiles();
            // ToList makes a list that RestoreFilesFromCloud can shrink with RemoveRange while it
            // batches.
            _restoreFilesToSend = paraObject.CreateRestoreFilesCollection(_fileCheckedItems, _progressBarService).ToList();

            RestoreFilesFromCloud();
        }

        [OnGuiThread]
        [CatchAllExceptionHandling]
        [ShowWaitCursor]
        void RestoreFilesFromCloud()
        {
            try
            {
                if (_restoreFilesToSend == null)
                    return;

                if (_restoreFilesToSend.Count == 0)
                {
                    return;
                }

                // Only the first batch of a run asks the service to drop earlier data; later
                // batches are appended to it.
                bool clearPriorData = true;

                GetFileCloudItem[] filesToRestore;
                int batchSize;
                do
                {
                    filesToRestore = new GetFileCloudItem[RestoreFilesBatchSize];
                    // Example with 120 queued files: batches of 50, 50 and 20 are sent, and the
                    // loop ends when the count reaches zero.
                    batchSize = _restoreFilesToSend.Count >= RestoreFilesBatchSize ? RestoreFilesBatchSize : _restoreFilesToSend.Count;
                    _restoreFilesToSend.CopyTo(0, filesToRestore, 0, batchSize);

                    // A final batch shorter than 50 leaves empty slots in the array, so it is cut
                    // to the remaining count; with exactly 50 left no resize happens.
                    if (_restoreFilesToSend.Count < RestoreFilesBatchSize)
                    {
                        Array.Resize<GetFileCloudItem>(ref filesToRestore, _restoreFilesToSend.Count);
                    }

                    // Removing the copied items shrinks the queue, which is what ends the loop.
                    _restoreFilesToSend.RemoveRange(0, batchSize);

                    DoWCFAddRestoreFilesBatched(null, filesToRestore, clearPriorData);

                    clearPriorData = false;

                } while (_restoreFilesToSend.Count > 0);

                // The checked items and, later, the channel travel with the asynchronous call in
                // this object so the End callback can read them from AsyncState.
                var asyncCallObject = new AsyncRestoreCallObject<IclWebCommService>
                {
                    FileCheckedItems = _fileCheckedItems,
                    CurrentChannel = null,
                    ResultObject = null
                };

                // Runs once, after every batch has been added, so the service restores the whole
                // accumulated set in one call; null is passed for the channel argument.
                DoWCFRestoreFilesCall(null, asyncCallObject);

            }
            catch (Exception ex)
            {
                throw;
            }

        }

        [ServiceExceptionHandling]
        [OnWCFProxyCallTest]
        private void DoWCFAddRestoreFilesBatched(IclWebCommService currentChannel, GetFileCloudItem[] filesToRestore, bool clearPriorData)
        {
            // The clearPriorData flag is passed through unchanged, so the caller controls whether
            // this batch starts a new set.
            currentChannel.AddRestoreFilesBatched(filesToRestore, clearPriorData);
        }

        [ServiceExceptionHandling]
        [OnWCFProxyCallTest(AsynchronousCallType = OnWCFProxyCallTestAttribute.AsynchronousCallEnum.BeginCall)]
        void DoWCFRestoreFilesCall(IclWebCommService currentChannel, AsyncRestoreCallObject<IclWebCommService> asyncCallObject)
        {
            // The channel stays open for the End call; the callback's aspect closes it afterwards.
            asyncCallObject.CurrentChannel = CurrentChannel = currentChannel;
            // OnEndRestoreFilesFromCloudCallback is the completion routine and receives
            // asyncCallObject back as AsyncState.
            currentChannel.BeginRestoreFilesFromCloud(new AsyncCallback(OnEndRestoreFilesFromCloudCallback), asyncCallObject);
        }


        [OnWCFProxyCall(AsynchronousCallType = OnWCFProxyCallAttribute.AsynchronousCallEnum.EndCall)]
        private void OnEndRestoreFilesFromCloudCallback(IAsyncResult asyncResult)
        {
            try
            {

                // Anything other than the expected state object makes the callback throw, which
                // the catch below logs.
                var asyncObject = asyncResult.AsyncState as AsyncRestoreCallObject<IclWebCommService>;
                if (asyncObject == null)
                    throw new InvalidOperationException("The AsyncCallObject cannot be null.");

                // The End call must use the same channel that began the request, taken from the
                // state object rather than from a new channel.
                DeleteFileCloudItem[] wcfOperationResult = asyncObject.CurrentChannel.EndRestoreFilesFromCloud(asyncResult);

                if (wcfOperationResult == null)
                    return;

                // Keys must be unique; a duplicate Key makes ToDictionary throw, and the catch
                // logs it without showing any results.
                Dictionary<string, DeleteFileCloudItem> dict = wcfOperationResult.ToDictionary(key => key.Key);
                if (dict.Count == 0)
                    return;

                // The header counts the result array, which equals the dictionary count when no
                // exception was thrown above.
                ShowFilesRestoredSuccessInListbox(string.Format("Files Restored Successfully = {0};", wcfOperationResult.Length), wcfOperationResult);

                // The cloud tree view model is resolved from the main window's Unity container
                // under the DirectoryCloudTree name, so its checked items are cleared only after a
                // non-empty result.
                var tmpViewModel =
                    ((IMainWindow)MainWindowParent).UnityContainer.Resolve<DirectoryTreeViewModelAdapterBase>(
                        ViewModelTypeEnum.DirectoryCloudTree.ToString());

                tmpViewModel.ClearAllCheckedItems();

                //Send more files if they exist
                RestoreFilesFromCloud();
            }
            catch (Exception ex)
            {
                // Failures in the callback are logged and not rethrown, so the window stays open
                // with whatever results were already shown.
                LogWinEvents.LogWinEventsHelper.LogErrorMessage("RestoreActionWindow.OnEndRestoreFilesFromCloudCallback method threw an exception - " + ex.Message);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The progress bar exists only after a restore was started, hence the null check
            // before it is taken out of topmost mode.
            if (_progressBarService != null)
                _progressBarService.SetTopMostWindow(false);

            _batchCount = 0;
            if (MainWindowParent != null)
                MainWindowParent.IclWebDuplexCallbacks.OperationCompleted -= IclWebDuplexCallbacks_TransferCompleted;

        }
        
		  #endregion METHODS...

        #region CLASSES...
        /// <summary>
        /// Typed by channel so the same state object can carry any channel type through the Begin
        /// and End calls.
        /// </summary>
        private class AsyncRestoreCallObject<TChannel>
        {
            public List<IFileCheckedItem<IFileItem>> FileCheckedItems;
            public TChannel CurrentChannel;
            public object ResultObject;           
        }

        #endregion CLASSES...

        #endregion CLASS MEMBERS
    }
}
