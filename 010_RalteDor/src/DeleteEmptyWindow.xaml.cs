/*
 * A WPF window that deletes the user's checked files from cloud storage through the main window's
 * WCF duplex service. The constructor lists the selected items and subscribes to the parent's
 * completion callback. The Start button confirms, builds delete items, and DeleteFilesFromCloud
 * sends them in batches of 50 before starting an asynchronous delete. The End callback lists the
 * deleted files, clears checked items in the cloud tree view model, prunes the cloud cache, and
 * calls DeleteFilesFromCloud again, which returns at once because the batching loop has already
 * emptied the pending list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using Attributes;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;
using AttributesCodeInjector.AttsMisc;
using AttributesCodeInjector.AttsThreading;
using DirectoryViewModelBase.Enums;
using DirectoryTreeViewModel;
using ICLInterface;
using ICLProgressBarInterface;
using TalvaNix;
using TalvaNix.Enums;
using RalteDor.CloudCache;
using RalteDor.Enums;
using RalteDor.IclWebCommServiceRef;
using RalteDor.ParallelActions;
using RalteDor.ProgressBar;
using RalvaFen.CheckedDataModel;
using LogWinEvents;
using StorageTools.CloudData;
using Unity;

namespace RalteDor
{
    public partial class DeleteEmptyWindow
    {
        #region Properties
        public MainWindow MainWindowParent { get; private set; }

        /// <summary>
        /// Getter yields null until MainWindowParent is assigned; the setter forwards to the
        /// parent, deferring the assignment when no parent exists yet.
        /// </summary>
        [CatchAllExceptionHandling]
        public IMiniProgressBar MiniProgressBar
        {
            get
            {
                IMiniProgressBar returnValue = MainWindowParent?.MiniProgressBar;

                return returnValue;
            }

            set
            {
                MainWindow windowParent = MainWindowParent;
                var value1 = value;

                // When there is no parent yet, the assignment is moved to a background task that
                // waits until MainWindowParent is set.
                if (windowParent == null)
                    Task.Factory.StartNew(() => { System.Threading.SpinWait.SpinUntil(() => MainWindowParent != null); MainWindowParent.MiniProgressBar = value1; });
                else
                    windowParent.MiniProgressBar = value1;
            }
        }

        /// <summary>
        /// Both accessors proxy the parent's factory; without a parent the getter returns null and
        /// the setter silently drops the value.
        /// </summary>
        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get { return MainWindowParent?.IclDuplexChannelFactory; }
            set { if (MainWindowParent != null) MainWindowParent.IclDuplexChannelFactory = value; }
        }
        public IclWebCommService CurrentChannel { get; set; }

        /// <summary>
        /// Exposes the parent's channel factory as a communication object; only reads are
        /// supported, since the private setter always throws.
        /// </summary>
        [CatchAllExceptionHandling]
        public System.ServiceModel.ICommunicationObject CommunicationObject
        {
            get { return IclDuplexChannelFactory; }
            private set { throw new InvalidOperationException(); }
        }
        #endregion
        #region Constructors and Destructor
        /// <summary>
        /// A null or empty selection shows a message and closes before MainWindowParent is set or
        /// the callback is subscribed, which is why Window_Closing checks the parent for null.
        /// </summary>
        public DeleteEmptyWindow(MainWindow mainWindow, List<IFileCheckedItem<DirectoryTreeInterfaces.Interfaces.IFileItem>> fileCheckedItems)
        {
            InitializeComponent();

            if (fileCheckedItems == null)
            {
                MessageBox.Show("You MUST select an item first to delete.");
                Close();
                return;
            }

            if (fileCheckedItems.Count == 0)
            {
                MessageBox.Show("You MUST select an item first to delete.");
                Close();
                return;
            }

            // The parent must be set before SetCloudServiceToUse and the callback subscription
            // below, which both go through it.
            MainWindowParent = mainWindow;

            //Get the handle to our WCF channel
            mainWindow.SetCloudServiceToUse();
            _fileCheckedItems = fileCheckedItems;

            ShowFilesToDeleteInListbox(string.Format("Files Selected for Deletion - {0};", _fileCheckedItems.Count), _fileCheckedItems);

            // Subscribes to the parent's shared callback; Window_Closing removes the handler.
            MainWindowParent.IclWebDuplexCallbacks.OperationCompleted += IclWebDuplexCallbacks_TransferCompleted;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Filled once by the constructor and read by the Start button and the async call object;
        /// left null when the constructor closes early.
        /// </summary>
        private readonly List<IFileCheckedItem<DirectoryTreeInterfaces.Interfaces.IFileItem>> _fileCheckedItems;
        private ProgressBarService _progressBarService;
        /// <summary>
        /// Pending delete items, drained in place by the batching loop in DeleteFilesFromCloud.
        /// </summary>
        private List<GetFileCloudItem> _deleteFilesToSend;
        private int _batchCount;

        /// <summary>
        /// Items are added first and the header last, so the count line appears at the bottom of
        /// the list.
        /// </summary>
        private void ShowFilesToDeleteInListbox(string header, IEnumerable<IFileCheckedItem<DirectoryTreeInterfaces.Interfaces.IFileItem>> itemsToDisplay)
        {
            foreach (var item in itemsToDisplay)
            {
                deleteFeedBackListBox.Items.Add(new System.Windows.Controls.TextBlock { Text = item.FullName, FontSize = 8, Foreground = System.Windows.Media.Brushes.Navy });
            }

            deleteFeedBackListBox.Items.Add(new System.Windows.Controls.TextBlock { Text = header, FontSize = 9, Foreground = System.Windows.Media.Brushes.Crimson });
        }

        /// <summary>
        /// Called from the asynchronous End callback; the attribute marks it for the GUI thread
        /// because it touches the list box.
        /// </summary>
        [OnGuiThread]
        private void ShowFilesDeletedSuccessInListbox(string header, IEnumerable<DeleteFileCloudItem> doWcfEndDeleteFilesFromCloud)
        {
            foreach (var item in doWcfEndDeleteFilesFromCloud)
            {
                successFeedBackListBox.Items.Add(new System.Windows.Controls.TextBlock { Text = item.FullName, FontSize = 8, Foreground = System.Windows.Media.Brushes.Navy });
            }

            successFeedBackListBox.Items.Add(new System.Windows.Controls.TextBlock { Text = header, FontSize = 9, Foreground = System.Windows.Media.Brushes.Green });
        }

        /// <summary>
        /// Cancellation is tested first, so a cancelled operation shows "Cancelled" whatever
        /// OperationResult holds.
        /// </summary>
        [CatchAllExceptionHandling]
        private void IclWebDuplexCallbacks_TransferCompleted(object sender, IOperationCompletedEventArgs e)
        {
            if (e.OperationCancelled)
            {
                txtResults.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.OrangeRed);
                txtResults.Text = "Cancelled";
            }
            else if (!e.OperationResult)
            {
                txtResults.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                txtResults.Text = "Failed";
            }
            else
            {
                txtResults.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Green);
                txtResults.Text = "Success";
            }
        }

        /// <summary>
        /// With YesNo buttons the result is Yes or No, so only an explicit No stops the delete.
        /// </summary>
        private void btnStartDelete_Click(object sender, RoutedEventArgs e)
        {
            var results = MessageBox.Show("This will DELETE the checked items from your cloud account.  Do you want to continue?",
               "Delete items", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None);

            if (results == MessageBoxResult.No)
                return;

            // A new progress dialog is started per click and passed to the collection builder;
            // Window_Closing later drops its top-most state.
            _progressBarService = new ProgressBarService();
            _progressBarService.Start(ProgressBarEventHandlerTypeEnum.DeleteEventHandler, ProgressBarType.ProgressDialog, "Processing");

            var deleteFiles = new DoParallelForCreateDeleteFiles();
            _deleteFilesToSend = deleteFiles.CreateDeleteFilesCollection(_fileCheckedItems, _progressBarService, null, null).ToList();
            DeleteFilesFromCloud();
        }

        [OnGuiThread]
        [CatchAllExceptionHandling]
        [ShowWaitCursor]
        private void DeleteFilesFromCloud()
        {
            // Returns when the pending list is null or empty, which is also how the re-entry from
            // the End callback ends.
            if (_deleteFilesToSend == null)
                return;

            if (_deleteFilesToSend.Count == 0)
                return;

            //Send the files in batches of 50, the first batch clears any prior data
            bool clearPriorData = true;

            // Example with 120 items: batches of 50, 50 and 20 are sent; only the first clears
            // prior data, and the last array is shrunk from 50 to 20 slots.
            do
            {
                var filesToDelete = new GetFileCloudItem[50];
                int count = _deleteFilesToSend.Count >= 50 ? 50 : _deleteFilesToSend.Count;
                _deleteFilesToSend.CopyTo(0, filesToDelete, 0, count);

                // Count is checked before RemoveRange, so it still holds this batch's size; a
                // batch of exactly 50 keeps the full array.
                if (_deleteFilesToSend.Count < 50)
                    Array.Resize(ref filesToDelete, _deleteFilesToSend.Count);

                _deleteFilesToSend.RemoveRange(0, count);
                DoWCFAddDeleteFilesBatched(null, filesToDelete, clearPriorData);
                clearPriorData = false;
            } while (_deleteFilesToSend.Count > 0);

            // The call object carries the checked items to the End callback through AsyncState;
            // CurrentChannel is filled in by DoWCFDeleteFilesCall.
            var asyncCallObject = new AsyncDeleteCallObject<IclWebCommService>
            {
                FileCheckedItems = _fileCheckedItems,
                CurrentChannel = null,
                ResultObject = null
            };

            // Starts the delete only after every batch has been added, so the service holds the
            // full set.
            DoWCFDeleteFilesCall(null, asyncCallObject);
        }

        [OnWCFProxyCallTest]
        [ServiceExceptionHandling]
        private void DoWCFAddDeleteFilesBatched(IclWebCommService currentChannel, GetFileCloudItem[] filesToDelete, bool clearPriorData)
        {
            currentChannel.AddDeleteFilesBatched(filesToDelete, clearPriorData);
        }

        [OnWCFProxyCallTest(AsynchronousCallType = OnWCFProxyCallTestAttribute.AsynchronousCallEnum.BeginCall)]
        [ServiceExceptionHandling]
        private void DoWCFDeleteFilesCall(IclWebCommService currentChannel, AsyncDeleteCallObject<IclWebCommService> asyncCallObject)
        {
            // The channel stays open for the End call; the callback's aspect closes it afterwards.
            asyncCallObject.CurrentChannel = CurrentChannel = currentChannel;
            currentChannel.BeginDeleteFilesFromCloud(OnEndDeleteFilesFromCloud, asyncCallObject);
        }

        /// <summary>
        /// State object round-tripped through IAsyncResult.AsyncState between the Begin and End
        /// calls.
        /// </summary>
        private class AsyncDeleteCallObject<TChannel>
        {
            public List<IFileCheckedItem<DirectoryTreeInterfaces.Interfaces.IFileItem>> FileCheckedItems;
            public TChannel CurrentChannel;
            public object ResultObject;
        }

        /// <summary>
        /// Any exception, including a wrong AsyncState type, is caught and logged, so the window
        /// shows nothing for that run.
        /// </summary>
        [OnWCFProxyCallAttribute(AsynchronousCallType = OnWCFProxyCallAttribute.AsynchronousCallEnum.EndCall)]
        private void OnEndDeleteFilesFromCloud(IAsyncResult asyncResult)
        {
            try
            {
                var asyncCallObject = asyncResult.AsyncState as AsyncDeleteCallObject<IclWebCommService>;

                if (asyncCallObject == null)
                    throw new InvalidOperationException("The AsyncCallObject cannot be null.");

                // The End call must use the same channel that began the call, taken from the state
                // object.
                var deleteFilesFromCloud = asyncCallObject.CurrentChannel.EndDeleteFilesFromCloud(asyncResult);

                //Is it possible no files were deleted?
                if (deleteFilesFromCloud == null)
                    return;

                //Get a list of all the unique keys returned by the web service
                var deleteDictionary = deleteFilesFromCloud.ToDictionary(key => key.Key);

                //There is nothing in this key list, so there is nothing to show
                if (deleteDictionary.Count == 0)
                    return;

                //Keep only the items the web service reports as deleted
                var selectedForDeletionItems = deleteFilesFromCloud.Where(item => item.WasDeleted).ToArray();


                // Only items flagged WasDeleted are listed and counted; for example, 10 returned
                // with 7 deleted shows "Files Deleted Successfully = 7;".
                ShowFilesDeletedSuccessInListbox(string.Format("Files Deleted Successfully = {0};", selectedForDeletionItems.Length), selectedForDeletionItems);

                // Checked items are cleared in the cloud tree view model resolved by name
                // from the main window's container, not in this window.
                var directoryTreeViewModelResolved = ((IUnityContainer)((IMainWindow)MainWindowParent).UnityContainer).Resolve<DirectoryTreeViewModelAdapterBase>(ViewModelTypeEnum.DirectoryCloudTree.ToString());
                // Every checked item in the cloud tree is cleared, including any the service did
                // not delete.
                directoryTreeViewModelResolved.ClearAllCheckedItems();
                // The local cloud cache is pruned only for the items the service deleted.
                CloudCacheDeleter.DeleteCloudCacheItems(selectedForDeletionItems);

                // The pending list was emptied before the Begin call, so this returns at once
                // unless new items were queued since.
                DeleteFilesFromCloud();
            }
            catch (Exception ex)
            {
                LogWinEventsHelper.LogErrorMessage("MainWindow.OnEndDeleteFilesFromCloud method threw an exception - " + ex.Message);
            }
        }

        #endregion

        #region Button Actions

        /// <summary>
        /// Resets the batch counter and detaches from the parent's shared callback so a closed
        /// window receives no further completion events.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_progressBarService != null) _progressBarService.SetTopMostWindow(false);
            _batchCount = 0;
            if (MainWindowParent != null) MainWindowParent.IclWebDuplexCallbacks.OperationCompleted -= IclWebDuplexCallbacks_TransferCompleted;
        }

        #endregion
    }
}
