/*
 * Lets a user pick one file and ask the parent window's duplex service channel to transfer it,
 * then shows the outcome when a completion callback arrives. Browsing fills the file name box and
 * enables the upload button. An upload click sets an in-progress flag, starts an indeterminate
 * progress bar and shows Processing before the transfer call. The completion handler clears that
 * flag, disables the button and colours the result text. The closing handler reads the same flag
 * to ask before cancelling a pending transfer.
 */
#region Using Directives

using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsMisc;
using ICLInterface;
using RalteDor.Enums;
using RalteDor.IclWebCommServiceRef;
using RalteDor.ProgressBar;
using RalteDor.WcfCallbacks;
using Microsoft.Win32;
using MEFLoggerInterfaces.Interfaces;
using PostSharp.Aspects;
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Windows;
using System.Windows.Media;
using Attributes;
using TalvaNix.Enums;
using AttsInjectorHelper;

#endregion

namespace RalteDor
{
    public partial class UploadFileWindow : Window
    {
        #region Private Fields

        /// <summary>
        /// Set to true by an upload click and back to false by the completion handler; while it is
        /// true, closing the window asks the user first.
        /// </summary>
        private bool _doingFileUploadOp;
        /// <summary>
        /// Stays null with the parameterless constructor; an upload click then throws before using
        /// it, because MainWindowParent is also null.
        /// </summary>
        private readonly ProgressBarService _progressBarService;

        #endregion

        #region Public Properties

        /// <summary>
        /// Has no storage of its own: it reads and writes the parent's factory, returns null
        /// without a parent, and drops assignments in that case.
        /// </summary>
        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get { return MainWindowParent != null ? MainWindowParent.IclDuplexChannelFactory : null; }
            set
            {
                if (MainWindowParent != null)
                    MainWindowParent.IclDuplexChannelFactory = value;
            }
        }

        public IclWebCommService CurrentChannel { get; set; }
        public ILogger Logger { get; set; }

        [CatchAllExceptionHandling]
        public ICommunicationObject CommunicationObject
        {
            // Exposes the same factory as an ICommunicationObject; the setter always throws, so
            // callers can only read this property.
            get { return IclDuplexChannelFactory; }
            private set { throw new InvalidOperationException(); }
        }

        public MainWindow MainWindowParent { get; private set; }

        #endregion

        #region Constructors

        public UploadFileWindow()
        {
            this.InitializeAspects();
            this.InitializeComponent();
        }

        [CatchAllExceptionHandling]
        public UploadFileWindow(MainWindow mainWindow)
        {
            this.InitializeAspects();
            InitializeComponent();
            MainWindowParent = mainWindow;
            mainWindow.SetCloudServiceToUse();
            _progressBarService = new ProgressBarService();
            MainWindowParent.IclWebDuplexCallbacks.OperationCompleted += IclWebDuplexCallbacks_TransferCompleted;
            // Removed once the window has closed (Closing can still be cancelled).
            Closed += (sender, e) => MainWindowParent.IclWebDuplexCallbacks.OperationCompleted -= IclWebDuplexCallbacks_TransferCompleted;
        }

        /// <summary>
        /// Empty virtual hook that both constructors call before InitializeComponent, so an
        /// override runs before any control exists.
        /// </summary>
        protected virtual void InitializeAspects()
        {
        }

        #endregion

        #region Wcf Event Methods

        [CatchAllExceptionHandling]
        void IclWebDuplexCallbacks_TransferCompleted(object sender, IOperationCompletedEventArgs e)
        {
            // Cleared first, so closing the window after any outcome no longer asks for
            // confirmation.
            _doingFileUploadOp = false;
            btnUploadSingleFile.IsEnabled = false;
            txtFileName.Text = String.Empty;
            // Cancellation is checked before OperationResult, so a cancelled operation shows
            // Cancelled whatever its result flag says.
            if (e.OperationCancelled)
            {
                txtResults.Foreground = new SolidColorBrush(Colors.OrangeRed);
                txtResults.Text = @"Cancelled";
            }
            else if (!e.OperationResult)
            {
                txtResults.Foreground = new SolidColorBrush(Colors.Red);
                txtResults.Text = @"Failed";
            }
            else
            {
                txtResults.Foreground = new SolidColorBrush(Colors.Green);
                txtResults.Text = @"Success";
            }
        }

        #endregion

        #region Control Event Methods

        [CatchAllExceptionHandling]
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // Allows one file of any extension.
            var dlg = new OpenFileDialog { DefaultExt = ".*", Filter = @"All files (*.*)|*.*" };

            bool? result = dlg.ShowDialog();

            // A dismissed dialog returns false or null, which leaves the earlier file name and
            // button state unchanged.
            if(result != true)
                return;

            txtFileName.Text = dlg.FileName;
            btnUploadSingleFile.IsEnabled = true;
        }

        [ShowWaitCursor]
        [CatchAllExceptionHandling]
        private void btnUploadSingleFile_Click(object sender, RoutedEventArgs e)
        {
            if (MainWindowParent == null)
                throw new NullReferenceException("MainWindow instance MUST be set before calling this method.");

            // Set before the transfer call starts, so a close attempt during the transfer triggers
            // the confirmation prompt.
            _doingFileUploadOp = true;

            _progressBarService.Start(ProgressBarEventHandlerTypeEnum.BackupEventHandler,
                            ProgressBarType.IndeterminateProgress, "Processing");

            txtResults.Foreground = new SolidColorBrush(Colors.Orange);
            txtResults.Text = @"Processing";

            DoWCFTransferFileToCloud(null);
        }

        #endregion

        #region Wcf Delegates

        [ServiceExceptionHandling]
        [OnWCFProxyCallTest(AsynchronousCallType = OnWCFProxyCallTestAttribute.AsynchronousCallEnum.BeginCall)]
        private void DoWCFTransferFileToCloud(IclWebCommService currentChannel)
        {
            // Only the path string is sent; the result arrives later through the duplex callback
            // on this channel, which stays open for it, not from this call's return.
            currentChannel.TransferFileToCloud(txtFileName.Text);
        }

        #endregion

        #region Form Closing

        [CatchAllExceptionHandling]
        private void uploadFileWindow_Closing(object sender, CancelEventArgs e)
        {
            // With no transfer pending, the window closes without a prompt and the progress bar is
            // not touched.
            if(!_doingFileUploadOp)
                return;

            _progressBarService.SetTopMostWindow(false);

            // Cancel is the default button, so the default choice keeps the window and the
            // transfer running.
            var messageBoxResult = MessageBox.Show("This will cancel the current operation!  Do you want to continue?", "Cancel Operation",
                                                   MessageBoxButton.OKCancel, MessageBoxImage.Warning,
                                                   MessageBoxResult.Cancel, MessageBoxOptions.None);

            switch (messageBoxResult)
            {
                case MessageBoxResult.OK:
                    // Lets the close go ahead and asks the progress bar service to cancel the
                    // running operation.
                    e.Cancel = false;
                    _progressBarService.DoCancelOperation();
                    break;

                case MessageBoxResult.Cancel:
                    // Stops the close; the flag stays set, so the next close attempt asks again.
                    e.Cancel = true;
                    break;
            }
        }

        #endregion
    }
}
