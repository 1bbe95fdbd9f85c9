/*
 * Lets the user pick drives from those the machine reports, shows the files queued for backup on
 * the selected drive, and asks the remote service to back up every checked drive. The window
 * reuses the main window's channel factory, progress bar and duplex callbacks, and the completion
 * callback colours and fills the result text. _doingBackupNowUploadOp is set after a start request
 * is sent and cleared by the completion callback. The Closing handler reads it to decide whether
 * closing must first confirm cancelling the running operation.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Attributes;

using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsMisc;
using AttributesCodeInjector.AttsThreading;

using AttsInjectorHelper;

using DirectoryTreeViewModel.Delegates;
using DirectoryTreeViewModel.ViewModel.DriveViewModel;
using DirectoryViewModelBase.Enums;
using ICLInterface;

using RalteDor.Enums;
using RalteDor.Interfaces;
using RalteDor.IclWebCommServiceRef;
using RalteDor.ProgressBar;
using RalteDor.WcfCallbacks;

using RalvaFen.Interfaces.DriveViewInterfaces;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using StorageTools.BackupData;

#endregion

namespace RalteDor
{
    public partial class BackupNowWindow : Window
    {
        /// <summary>
        /// True from a start click that sent a request until the completion callback runs; while
        /// true, closing the window asks whether to cancel.
        /// </summary>
        private bool _doingBackupNowUploadOp;

        private readonly DriveViewModel _driveViewModel;
        /// <summary>
        /// Supplies the per-drive file lists shown in the details list, looked up by drive name.
        /// </summary>
        private readonly IBackupTreeViewItems _backupTreeViewItems;
        private readonly ProgressBarService _progressBarService;

        /// <summary>
        /// Builds only the visual tree; no parent window, drive view model, progress service or
        /// callback is set here.
        /// </summary>
        public BackupNowWindow()
        {
            InitializeComponent();
        }

        [CatchAllExceptionHandling]
        public BackupNowWindow(MainWindow mainWindow)
        {
            InitializeComponent();

            MainWindowParent = mainWindow;
            mainWindow.SetCloudServiceToUse();
            _progressBarService = new ProgressBarService();
            _backupTreeViewItems = (IBackupTreeViewItems)Application.Current.Properties["BackupTreeViewItems"];

            // Backup completion arrives through the main window's duplex callbacks, over the
            // channel DoWCFStartBackupForDrives leaves open.
            MainWindowParent.IclWebDuplexCallbacks.OperationCompleted += IclWebDuplexCallbacks_TransferCompleted;
            // Removed once the window has closed (Closing can still be cancelled).
            Closed += (sender, e) => MainWindowParent.IclWebDuplexCallbacks.OperationCompleted -= IclWebDuplexCallbacks_TransferCompleted;

            // Every drive row shares this view model as its parent, and it becomes the data
            // context of the drive list.
            _driveViewModel = new DriveViewModel(mainWindow, ViewModelTypeEnum.FileAreaViewModel);
            var driveInfos = System.IO.DriveInfo.GetDrives();
            // One row per drive returned by DriveInfo.GetDrives, so a machine reporting C: and D:
            // shows two rows.
            var driveItemViews = driveInfos.Select(driveInfo => (IDriveItemViewModel)new DriveInfoViewModel(mainWindow,
                ViewModelTypeEnum.FileAreaViewModel, _driveViewModel,
                new DirectoryTreeViewModel.DesktopDataModel.DriveDataModel.DriveInfoItem(driveInfo))).ToList();

            _driveViewModel.Drives = new System.Collections.ObjectModel.ObservableCollection<IDriveItemViewModel>(driveItemViews);
            // Selecting a drive row raises this event, which reloads the details list for that
            // drive.
            _driveViewModel.SelectedItemEvent += DriveInfoViewModel_SelectedItemEvent;
            listViewBackupLists.DataContext = _driveViewModel;
        }

        #region NotifyProgressBar

        public MainWindow MainWindowParent { get; private set; }

        public ICLProgressBarInterface.IMiniProgressBar MiniProgressBar
        {
            [CatchAllExceptionHandling]
            get
            {
                // Without a parent window there is no progress bar to return, so null is returned.
                return MainWindowParent != null ? MainWindowParent.MiniProgressBar : null;
            }

            [CatchAllExceptionHandling]
            set
            {
                // With no parent yet, the assignment is handed to a background task that loops
                // until MainWindowParent is set and then stores the value; the setter itself
                // returns at once.
                if (MainWindowParent == null)
                {
                    Task.Factory.StartNew(() =>
                    {
                        while (MainWindowParent == null)
                        {
                        }
                        MainWindowParent.MiniProgressBar = value;
                    });
                    return;
                }
                MainWindowParent.MiniProgressBar = value;
            }
        }

        #endregion NotifyProgressBar

        #region WCF ChannelFactory stuff

        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get
            {
                // Both accessors delegate to the main window, so this window holds no factory of
                // its own.
                return MainWindowParent != null ? MainWindowParent.IclDuplexChannelFactory : null;
            }

            set
            {
                if (MainWindowParent != null) MainWindowParent.IclDuplexChannelFactory = value;
            }
        }

        public IclWebCommService CurrentChannel { get; set; }

        public ICommunicationObject CommunicationObject
        {
            [CatchAllExceptionHandling]
            get
            {
                // The channel factory is itself a communication object, so the main window's
                // factory is returned, or null when there is no parent.
                return IclDuplexChannelFactory;
            }

            [CatchAllExceptionHandling]
            private set
            {
                // Any assignment through the private setter throws, so the value only ever comes
                // from the factory getter.
                throw new InvalidOperationException();
            }
        }

        #endregion WCF ChannelFactory stuff

        #region WCF TransferCompletedCallback

        [CatchAllExceptionHandling]
        private void IclWebDuplexCallbacks_TransferCompleted(object sender, IOperationCompletedEventArgs e)
        {
            // Cleared before the result is shown, so a later close no longer asks to cancel.
            _doingBackupNowUploadOp = false;
            if (e.OperationCancelled)
            {

                txtResults.Foreground = new SolidColorBrush(Colors.OrangeRed);
                txtResults.Text = "Cancelled";
            }
            else if (!e.OperationResult)
            {
                // Red "Failed" only when every item failed, e.g. 5 of 5; with 2 of 5 failed the
                // text is orange "Success with failures".
                txtResults.Foreground = new SolidColorBrush(e.FailedCount == e.TotalCount ? Colors.Red : Colors.Orange);
                txtResults.Text = e.FailedCount == e.TotalCount ? "Failed" : "Success with failures";
            }
            else
            {
                txtResults.Foreground = new SolidColorBrush(Colors.Green);
                txtResults.Text = "Success";
            }
        }

        #endregion WRC TransferCompletedCallback

        #region ListView ItemsSource

        [CatchAllExceptionHandling]
        [ShowWaitCursor]
        private void DriveInfoViewModel_SelectedItemEvent(object sender, SelectedItemEventArgs e)
        {
            var files = _backupTreeViewItems.GetFilesForBackupList(e.DriveInfo.Name);
            SetListViewItemSource(files);
            // A null list shows "Empty Set", while an empty list shows a count of 0.
            var countStr = files != null ? files.Count.ToString(CultureInfo.InvariantCulture) : "Empty Set";
            txtResults.Text = string.Format("Backup Count = {0}", countStr);
        }

        [CatchAllExceptionHandling]
        [OnGuiThread]
        private void SetListViewItemSource(IEnumerable<FileBackupItem> filesForBackupList)
        {
            // Assigning ItemsSource replaces the previous drive's file list rather than adding to
            // it.
            listViewBackupListDetails.ItemsSource = filesForBackupList;
        }

        #endregion ListView ItemsSource

        #region Start BackupNow

        [CatchAllExceptionHandling]
        [ShowWaitCursor]
        private void btnStartBackupNow_Click(object sender, RoutedEventArgs e)
        {
            // Collects the names of checked drive rows in list order; selection in the list does
            // not count, only the check state.
            var checkedDrives = _driveViewModel.Drives.Where(driveInfoViewModel =>
                driveInfoViewModel.IsChecked).Select(driveInfoViewModel => driveInfoViewModel.DriveName).ToArray();
            // With no drive checked, nothing is sent, no progress is started and the in-progress
            // flag stays false.
            if (checkedDrives.Length == 0)
            {
                MessageBox.Show("You must select some drive to backup first.");
                return;
            }
            // The progress display starts before the request is sent, so it is already showing
            // while the call is made.
            _progressBarService.Start(ProgressBarEventHandlerTypeEnum.BackupEventHandler,
                TalvaNix.Enums.ProgressBarType.ImageUploading, "Processing");
            txtResults.Foreground = new SolidColorBrush(Colors.Orange);
            txtResults.Text = "Processing...";
            // The flag is set only after this call returns, so a close during the call itself does
            // not prompt.
            DoWCFStartBackupForDrives(null, checkedDrives);
            _doingBackupNowUploadOp = true;
        }

        [OnWCFProxyCallTest(AsynchronousCallType = OnWCFProxyCallTestAttribute.AsynchronousCallEnum.BeginCall)]
        [ServiceExceptionHandling(PostMessageToConsole = true)]
        private void DoWCFStartBackupForDrives(IclWebCommService currentChannel, string[] checkedDrives)
        {
            currentChannel.StartBackupForDrives(checkedDrives);
        }

        #endregion Start BackupNow

        #region Cancel operation During Closing

        [CatchAllExceptionHandling]
        private void BackupNowTool_Closing(object sender, CancelEventArgs e)
        {
            // With no backup in progress the window closes without asking.
            if (!_doingBackupNowUploadOp)
            {
                return;
            }
            // The progress window stops being top-most first so it cannot cover the confirmation
            // box.
            _progressBarService?.SetTopMostWindow(false);

            // Cancel is the default button, so pressing Enter keeps the window open.
            switch (MessageBox.Show("This will cancel the current operation!  Do you want to continue?",
                "Cancel Operation", MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel,
                MessageBoxOptions.None))
            {
                // OK lets the close go ahead and asks the progress service to cancel the running
                // operation.
                case MessageBoxResult.OK:
                    e.Cancel = false;
                    _progressBarService.DoCancelOperation();
                    break;

                case MessageBoxResult.Cancel:
                    // Cancel stops the close; the operation keeps running and the flag stays true.
                    e.Cancel = true;
                    break;
            }
        }

        #endregion Cancel operation During Closing
    }
}
