/*
 * Lets the user pick a directory and upload all of its files through a WCF duplex service held by
 * the main window. Browsing enables the upload button. Clicking it sets a busy flag, starts a
 * marquee progress bar and fires the transfer, whose outcome comes back later through the main
 * window's OperationCompleted callback. That callback clears the flag and shows Cancelled, Failed,
 * Success with failures or Success. While the flag is set, closing the window asks for
 * confirmation and, if accepted, cancels the operation through the progress bar service.
 */
#region using

using System;
using System.ServiceModel;
using System.Windows;
using System.Windows.Media;
using AttsInjectorHelper;
using RalteDor.Enums;
using System.ComponentModel;
using ICLInterface;
using TalvaNix.Enums;
using RalteDor.IclWebCommServiceRef;
using RalteDor.ProgressBar;
using Attributes;
using System.ServiceProcess;
using System.Windows.Controls;
using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsMisc;
using MEFLoggerInterfaces.Interfaces;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;

#endregion

namespace RalteDor
{
    /// <summary>
    /// Interaction logic for UploadDirectoryWindow.xaml
    /// </summary>
    public partial class UploadDirectoryWindow
    {
        #region logger

        public ILogger Logger { get; set; }

        #endregion

        #region MainWindowParent

        public MainWindow MainWindowParent { get; private set; }

        #endregion

        #region When using CLOUD WCF service

        /// <summary>
        /// Forwards to the main window's factory: it reads as null and ignores writes when there is
        /// no parent, as with the parameterless constructor.
        /// </summary>
        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get => MainWindowParent?.IclDuplexChannelFactory;
            set
            {
                if (MainWindowParent != null) MainWindowParent.IclDuplexChannelFactory = value;
            }
        }

        public IclWebCommService CurrentChannel { get; set; }

        [CatchAllExceptionHandling]
        public ICommunicationObject CommunicationObject
        {
            // A DuplexChannelFactory is itself an ICommunicationObject, so the factory is returned
            // directly; the private setter always throws.
            get => IclDuplexChannelFactory;

            private set => throw new InvalidOperationException();
        }

        #endregion

        #region class instances

        private bool _doingDirectoryUploadOp;
        private readonly ProgressBarService _progressBarService;

        #endregion

        public UploadDirectoryWindow()
        {
            this.InitializeAspects();

            InitializeComponent();
        }

        /// <summary>
        /// parameterized constructor.
        /// </summary>
        /// <param name="mainWindow">parameter passed by caller</param>
        [CatchAllExceptionHandling]
        public UploadDirectoryWindow(MainWindow mainWindow)
        {
            this.InitializeAspects();

            InitializeComponent();
            MainWindowParent = mainWindow;
            // Selects the cloud service on the main window before this window subscribes to that
            // window's callbacks.
            mainWindow.SetCloudServiceToUse();
            _progressBarService = new ProgressBarService();

            // ReSharper disable once PossibleNullReferenceException
            MainWindowParent.IclWebDuplexCallbacks.OperationCompleted +=
                IclWebDuplexCallbacks_TransferCompleted;
            // Removed once the window has closed (Closing can still be cancelled).
            Closed += (sender, e) => MainWindowParent.IclWebDuplexCallbacks.OperationCompleted -= IclWebDuplexCallbacks_TransferCompleted;
        }

        /// <summary>
        /// Hook for subclasses, called before InitializeComponent by both constructors; here it
        /// does nothing.
        /// </summary>
        protected virtual void InitializeAspects()
        {
        }

        #region callbacks

        [CatchAllExceptionHandling]
        private void IclWebDuplexCallbacks_TransferCompleted(object sender, IOperationCompletedEventArgs e)
        {
            // With the flag cleared, a later close no longer prompts; the path is cleared and the
            // button disabled, so another upload needs a new browse first.
            _doingDirectoryUploadOp = false;
            btnUploadAllFiles.IsEnabled = false;
            txtDirectoryPath.Text = string.Empty;

            // Cancellation is checked before the result, so a cancelled run shows Cancelled
            // whatever OperationResult holds.
            if (e.OperationCancelled)
            {
                txtResults2.Foreground = new SolidColorBrush(Colors.OrangeRed);
                txtResults2.Text = "Cancelled";
            }
            else if (e.OperationResult == false)
            {
                // Red only when every file failed, e.g. 10 of 10, while 3 of 10 gives orange; a
                // false result with FailedCount and TotalCount both 0 also counts as all failed.
                txtResults2.Foreground = new SolidColorBrush(e.FailedCount == e.TotalCount ? Colors.Red : Colors.Orange);
                txtResults2.Text = e.FailedCount == e.TotalCount ? "Failed" : "Success with failures";
            }
            else
            {
                txtResults2.Foreground = new SolidColorBrush(Colors.Green);
                txtResults2.Text = "Success";
            }
        }

        /// <summary>
        /// browse and find the file to be uploaded
        /// </summary>
        [CatchAllExceptionHandling]
        private void btnBrowseDirectories_Click(object sender, RoutedEventArgs e)
        {
            var folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = @"Select Directory to upload.",
                ShowNewFolderButton = false
            };

            System.Windows.Forms.DialogResult result = folderBrowserDialog1.ShowDialog();

            // Any other result, such as closing the dialog without choosing, leaves the previous
            // path and button state unchanged.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                txtDirectoryPath.Text = folderBrowserDialog1.SelectedPath;
                btnUploadAllFiles.IsEnabled = true; //upload button
            }
        }

        [CatchAllExceptionHandling, ShowWaitCursor]
        private void btnUploadAllFiles_Click(object sender, RoutedEventArgs e)
        {
            // Set before the transfer starts so that closing the window while it runs asks for
            // confirmation.
            _doingDirectoryUploadOp = true;
            _progressBarService.Start(ProgressBarEventHandlerTypeEnum.BackupEventHandler, ProgressBarType.Marquee,
                "Processing");
            txtResults2.Foreground = new SolidColorBrush(Colors.Orange);
            txtResults2.Text = @"Processing";

            DoWCFTransferAllFilesToCloud(null);
        }

        /// <summary>
        /// The call only starts the transfer; its outcome arrives later through
        /// IclWebDuplexCallbacks_TransferCompleted, over the channel left open for it.
        /// </summary>
        [OnWCFProxyCallTest(AsynchronousCallType = OnWCFProxyCallTestAttribute.AsynchronousCallEnum.BeginCall), ServiceExceptionHandling]
        private void DoWCFTransferAllFilesToCloud(IclWebCommService currentChannel)
        {
            currentChannel.TransferAllFilesToCloud(txtDirectoryPath.Text);
        }

        [CatchAllExceptionHandling]
        private void UploadSingleDirectoryWindow_Closing(object sender, CancelEventArgs e)
        {
            if (_doingDirectoryUploadOp == false)
                return;

            // Takes the progress window off topmost before the message box is shown.
            _progressBarService.SetTopMostWindow(false);

            // The default result is Cancel, so pressing Enter keeps the window open and the
            // operation running.
            MessageBoxResult result = MessageBox.Show(@"This will cancel the current operation!  Do you want to continue?",
                @"Cancel Operation", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);

            switch (result)
            {
                case MessageBoxResult.OK:
                    e.Cancel = false;
                    // The close goes ahead and the running operation is cancelled through the
                    // progress bar service.
                    _progressBarService.DoCancelOperation();
                    break;
                case MessageBoxResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }

        #endregion
    }
}
