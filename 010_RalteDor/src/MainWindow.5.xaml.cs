using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ComponentModel;
using System.Windows.Threading;
using System.IO;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Diagnostics.Eventing;
using System.Configuration;
using System.Xml.XPath;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Security.Principal;
using System.Resources;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using Microsoft.Practices.Unity;
using MEFLogger;
using MEFLoggerInterfaces;
using DirectoryViewModelBase;
using DirectoryViewModelBase.BaseClasses;
using RalteDor.ViewModel;
using ImageNexus.SyteVex.NET.Library.ICLInterface;
using RalteDor.EventRaisers;
using RalteDor.Delegates;
using RalteDor.IclWebCommServiceRef;
using RalteDor.TaskActions;
using RalteDor.Attributes;
using ICLProgressBarInterface;
using AttsInjectorHelper;
using AttributesCodeInjector;
using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsThreading;
using AttributesCodeInjector.AttsMisc;
using Amazon.S3;
using CredentialStore;
using ImageNexusBusinessLogic;


namespace RalteDor
{
    public partial class MainWindow : Window, TreeViewInterface.ILockUnlockUI, ICLInterface.IMainWindow
    {
        #region Private Fields

        /// <summary>
        /// This is a reference to the WCF service object, which will provide the ICLWeb calls.
        /// 
        /// (Note: This is a custom type of ICommunicationObject.  And it does not have any generic or static references.
        /// Using the term Original for these type of instantiated objects, which we get from the restored
        /// AppDomains, because this is the object as it was originally created.)
        /// </summary>
        [NonSerialized()]
        private IclWebCommServiceRef.OriginalChannel<IclWebCommServiceRef.IclWebCommService> _wcfServiceOriginalChannel;

        /// <summary>
        /// This is a reference to the cloud provider object, which will provide the cloud provider calls.
        /// </summary>
        IclWebCommServiceRef.CloudService amazonS3 = null;

        /// <summary>
        /// This is the flag to tell us that the hosted service is the destination.  Need to capture and this static
        /// in OnMainWindow of every AppDomain.
        /// </summary>
        private static bool _destinationIsIN;

        /// <summary>
        /// This is the channel factory that produces the IclWebCommService channels. It stays null
        /// until a factory is created.
        /// </summary>
        IChannelFactory<RalteDor.IclWebCommServiceRef.IclWebCommService> factory = null;

        /// <summary>
        /// This holds the service proxy separately from _wcfServiceOriginalChannel. The WCF helper
        /// methods below take their channel as a parameter, so they do not depend on either field
        /// being set.
        /// </summary>
        RalteDor.IclWebCommServiceRef.IclWebCommService amazonS3Service = null;
        /// <summary>
        /// This binding is used for the WCF connection to the web service.
        /// </summary>
        WSHttpBinding binding;


        /// <summary>
        /// This is to fix a bug here, where going from one credential scheme to another, there is a need to 
        /// dispose of the _pollLoggerMessages and set them to null.  (Ideally, would have done this years ago!)
        /// </summary>
        private DispatcherTimer _pollLoggerMessages;

        /// <summary>
        /// This is the progressbar window, which is used during the FileSyncTask and the BackupFilesTask.
        /// </summary>
        DetailedProgressBar _ic_minibar_window = null;
        
        /// <summary>
        /// This is the thread handle for _ic_minibar_window.  
        /// </summary>
        Thread _ic_minibar_window_thread = null;

        delegate void action();
        /// <summary>
        /// This is control for the TreeViewEnumerationTask.  We are setting this to 1 so that only one thread is at a time enumerating Directory and Backup data.
        /// </summary>
        SemaphoreSlim TreeViewEnumerationTaskSemaphore = new SemaphoreSlim(1);

        /// <summary>
        /// This is the flag that the ProcessWindow class needs.  It's done here on the main window (instead of the MainWindowViewModel) 
        /// because when the TreeViewEntity  are processed, this may close as the tree is enumerated.  The ProcessWindow class looks 
        /// for the EndTask event which is raised on the MainWindowViewModel.  This secondary variable is a pseudo work-around.
        /// </summary>
        bool _shutdownIsRequested = false;

        #endregion

        #region Public Static Fields

        /// <summary>
        /// This is the static _rsm reference, which we need across AppDomains.  If null, we need to
        /// instantiate a new RootStorageManager in LockUnlockControl.  All else, we should be able
        /// to just reference this static ResourceManager.  This will avoid us from calling
        /// RootStorageManager.CreateRootStorageManagerICLResourcesResources multiple times.
        /// </summary>
        public static ResourceManager static_rsm;


        #endregion

        #region Public Properties

        //
        // Summary:
        //     Gets or sets the System.ServiceModel.ICommunicationObject instance that represents
        //     the state of the channel.
        //
        // Returns:
        //     The System.ServiceModel.ICommunicationObject instance that represents the state
        //     of the channel.
        [CatchAllExceptionHandling("")]
        public ICommunicationObject CommunicationObject { get; private set; }
        #endregion

        #region Captions

        /// <summary>
        /// This is the UI text for the Lock/Unlock button, which will change based on the state of the button.
        /// </summary>
        private string _btnUnlockCaption = "";
        /// <summary>
        /// The field and the button caption are kept in step. Reading the property returns the last
        /// value written, not whatever the button currently shows if it was changed elsewhere.
        /// </summary>
        public string BtnUnlockCaption
        {
            get
            {
                return _btnUnlockCaption;
            }
            set
            {
                _btnUnlockCaption = value;
                // This writes straight to a WPF control, and the setter carries no OnGuiThread
                // attribute. Callers must therefore already be on the dispatcher thread, or WPF
                // throws a cross-thread InvalidOperationException.
                this.btnUnlock.Content = value;
            }
        }

        /// <summary>
        /// This is the UI text for the IN/CDL/BOOMIdisk button, which will change based on the state of the button.
        /// </summary>
        private string _btnStorageServerCaption = "";
        /// <summary>
        /// Same pattern as BtnUnlockCaption: the backing field and the button content are updated
        /// together.
        /// </summary>
        public string btnStorageServerCaption
        {
            get
            {
                return _btnStorageServerCaption;
            }
            set
            {
                _btnStorageServerCaption = value;
                // This is a direct control write with no marshalling, so it has the same
                // dispatcher-thread requirement as the unlock caption.
                this.btnStorageServer.Content = value;
            }
        }

        #endregion

        #region Constructors

        public MainWindow()
        {
            _log.Debug("Enter: MainWindow::MainWindow()");

            // InitializeComponent must run before anything touches the named controls. The caption
            // setters write to btnUnlock and btnStorageServer, which are null until this call.
            InitializeComponent();

            _log.Debug("Exit: MainWindow::MainWindow()");
        }

        #endregion

        #region Ctor TaskFunctions

        //
        // Summary:
        //     TaskFunction_DoIclStartUpRoutinesTask Ctor
        //     Make a call to the WCF service and get the Admin name, so we can display label to the user.
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem creating WCF connection to IIS server.  ICL May Terminate.")]        
        private void startUpTasks_TaskCompleted(System.Threading.Tasks.Task<DoIclStartUpRoutinesTask.TaskObjectResult> drt)
        {
            // The startup result says how many times this handler has been reached for the current
            // AppDomain. Only the first call (1) builds the callbacks and starts the follow-up
            // tasks. The second call (2) only logs. Any other count falls through and does
            // nothing, so none of the startup work is repeated.
            switch (drt.Result.NumberOfCallsToEachAppDomain)
            {
                case (1):
                    {
                        // DoThisFirst stuff:
                        CreateIclWebDuplexCallbacks();

                        // Now, Do the Follow-Up Tasks!
                        // RE_enable other startup tasks now, which don't require the preliminary tasks to be completed:
                        CreateDoPollWcfServiceTask();

                        // This runs after the duplex callbacks and the poll task are created. Keep
                        // that order so the backup tree is restored only once the service plumbing
                        // exists.
                        CreateBackupTreeViewItems();

                        // The directory tree tasks start after the backup items are restored. Both
                        // enumerations then share the single-slot
                        // TreeViewEnumerationTaskSemaphore, so only one enumerates at a time.
                        StartDirectoryTreeViewTasks();

                        // Open/close clicks on the tree are handled only from this point, once
                        // every startup step above has been issued. Setting this earlier would let
                        // user clicks reach trees that are still being built.
                        HandleOpenCloseOnClick = true;
                    }
                    break;

                case (2):
                    {
                        _log.Info("About to set explorer level in the configuration");
                    }
                    break;
            }
        }

        //
        // Summary:
        //     TaskFunction_DispatchSetItemTemplatesType Ctor
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        private void SetItemTemplatesType()
        {
        }

        //
        // Summary:
        //     TaskFunction_DoSetWpfLoggerGridVisibility
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem stopping ICL Logger messages.  ICL May Terminate.")]        
        private void SetWpfLoggerVisibility()
        {
        }

        //
        // Summary:
        //     TaskFunction_CreateIclWebDuplexCallbacks Ctor
        //     Creates the client side Callback for the WCF Service ICLWeb.  And does the originalChannelFactory thing.
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        private void CreateIclWebDuplexCallbacks()
        {
        }

        //
        // Summary:
        //     TaskFunction_CreateDoPollWcfServiceTask Ctor
        //     The the FIRST call to ICLWeb must occur on the main thread, because on small file sets we were getting a 
        //     cross-thread exception.  So, here we call it on the main thread so we it never happens..
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        private void CreateDoPollWcfServiceTask()
        {
            _log.Debug("Enter: MainWindow::_TaskFunction_CreateDoPollWcfServiceTask()");

            _log.Debug("Exit: MainWindow::_TaskFunction_CreateDoPollWcfServiceTask()");
        }

        //
        // Summary:
        //     TaskFunction_CreateBackupTreeViewItems Ctor
        //     Restores Backup Checked Items
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        private void CreateBackupTreeViewItems()
        {
            _log.Debug("Enter: MainWindow::_TaskFunction_CreateBackupTreeViewItems()");

            _log.Debug("Exit: MainWindow::_TaskFunction_CreateBackupTreeViewItems()");
        }

        //
        // Summary:
        //     TaskFunction_StartDirectoryTreeViewTasks Ctor
        //     Start The DirectoryTreeView Tasks, but only when the presentation layer has fully loaded (initialized).
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        private void StartDirectoryTreeViewTasks()
        {
        }

        //
        // Summary:
        //     TaskFunction_SetEventHandlerForCancelOrder Ctor
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        private void SetEventHandlerForCancelOrder()
        {
        }

        /// <summary>
        /// This is public so code outside the window can recolor the status indicator. It is marked
        /// to run on the GUI thread because it changes UI state.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        public void SetStatusEllipseColor(Color clr)
        {
        }

        #endregion
        
        #region WCF and ICL Web Service Methods        

        //
        // Summary:
        //     TaskFunction_SetCloudService Ctor
        //     Setting the WCF service to a public variable so it can be used outside this TaskFunction_!
        [OnWCFProxyCallTest("")]
        [ServiceExceptionHandling(linkTitle: "Problem setting Service Binding to the Cloud.  Check Logfile.", linkurl: "http://cloudhelp.example/Documentation.aspx")]
        private void SetCloudService(IclWebCommServiceRef.IclWebCommService _iclWebCommServiceRef, IclWebCommServiceRef.CloudService _cloudService)
        {            
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        private void CreateChannelFactoryAndSetDefaultValues()
        {
        }

        [OnWCFProxyCallTest("")]
        [ServiceExceptionHandling(linkTitle: "Problem setting Service for Compression.  Check Logfile.", linkurl: "http://www.google.com")]
        [CatchAllExceptionHandling("Problem setting Service for GZiping Files On Server.  ICL May Terminate.")]
        private void DoWcfUseCompression(IclWebCommServiceRef.IclWebCommService _wcfServiceOriginalChannel, bool useCompression)
        {
        }

        [OnWCFProxyCallTest("")]
        [ServiceExceptionHandling(linkTitle: "Problem setting Service for Compression.  Check Logfile.", linkurl: "http://www.google.com")]
        [CatchAllExceptionHandling("Problem setting Service for Compression.  ICL May Terminate.")]        
        private void DoWcfUseCompressionType(IclWebCommServiceRef.IclWebCommService _wcfServiceOriginalChannel, IclWebCommServiceRef.CompressionType ct)
        {
            _log.Debug("Enter: MainWindow::fileSyncTask_DoWcfUseCompressionType()");
                       
            _log.Debug("Exit: MainWindow::fileSyncTask_DoWcfUseCompressionType()");
        }

        [OnWCFProxyCallTest("")]
        [ServiceExceptionHandling(linkTitle: "Problem setting Service for File Chunking.  Check Logfile.", linkurl: "http://www.google.com")]
        [CatchAllExceptionHandling("Problem setting Service for file chunking on server.  ICL May Terminate.")]
        private void DoWcfTransferInChunks(IclWebCommServiceRef.IclWebCommService _wcfServiceOriginalChannel, bool transferInChunks)
        {
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("Problem checking for WindowsXP.  ICL May Terminate.")]
        private void CheckIfWindowsXp()
        {
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        private void CheckAccountInfoExist()
        {
        }

        /// <summary>
        /// This gets the Amazon account registry keys.
        /// </summary>
        /// <param name="wcfServiceRef"></param>
        /// <returns></returns>
        [OnWCFProxyCallTest("")]
        [ServiceExceptionHandling(linkTitle: "Problem setting Service for File Chunking.  Check Logfile.", linkurl: "http://www.google.com")]
        private void DoWCFGetAmazonAccountRegistryKeys(IclWebCommServiceRef.IclWebCommService _wcfServiceOriginalChannel, IclWebCommServiceRef.WcfCloudAccountRegistry wcfCloudAccountRegistry)
        {
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// These methods are used to update and end the footer progress bar.  Need this because the
        /// FileSync lives in the StorageTools Library, and needs this method here.  Also use when unzipping.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        public void ResetFooterProgressBar(object sender, ProgressEventArgs e)
        {
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        public void SetFooterProgress(object sender, ProgressEventArgs e)
        {
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        public void EndFooterProgressBar(object sender, EventArgs e)
        {
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        public void SetFooterHeaderText(object sender, ProgressEventArgs e)
        {
        }

        [CatchAllExceptionHandling("")]
        [ShowWaitCursor]
        private void btnScheduleBackups_Click(object sender, RoutedEventArgs e)
        {
        }

        [CatchAllExceptionHandling("")]
        private void btnMultiFunction_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Upload Single File To Cloud Menu Item.
        /// (must make a call to the UploadSystemFileTask
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CatchAllExceptionHandling("")]
        private void MenuItem_menuUploadSingleFile(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// BackupDirectory Menu Item
        /// (must make a call to the UploadSystemSubdirectoriesTask)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CatchAllExceptionHandling("")]
        private void MenuItem_menuUploadSingleDirectory(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        ///  You must close the form in the new thread in which it was opened.
        ///  This doesn't mean that the form can't close itself when the new thread
        ///  exits, or that you can't marshal back a Close call from another thread.
        ///  This is what we have to do.  Otherwise, we will get a exception here:
        ///  (1) CalledOnNoCreationThread - We can reach this error by calling Close from the creation
        ///  thread, but no Thread.Run method has been defined for the form.
        /// </summary>
        public void ClosePollWcfServiceWindow()
        {
        }

        #endregion

        #region Shut Down Methods

        /// <summary>
        /// This is the WCF method for disposing of the ICL Web Service
        /// </summary>
        [OnWCFProxyCallTest("")]
        [ServiceExceptionHandling(linkTitle: "Problem flushing and closing all Trace Listeners.  Check Logfile.", linkurl: "http://www.google.com")]
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem closing WCF Channel for ICLWeb.  ICL May Terminate.")]
        private bool FlushAndCloseAllTraceListeners(IclWebCommServiceRef.IclWebCommService _wcfServiceOriginalChannel)
        {
            return default(bool);
        }

        /// <summary>
        /// This is the WCF method for disposing of the ICL Web Service
        /// </summary>
        [OnWCFProxyCallTest("")]
        [ServiceExceptionHandling(linkTitle: "Problem clearing Backup List on Client during Scheduled Backups.  Check Logfile.", linkurl: "http://www.google.com")]
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem clearing backup list on the client application.  ICL May Terminate.")]
        private bool ClearBackupList(IclWebCommServiceRef.IclWebCommService _wcfServiceOriginalChannel)
        {
            return default(bool);
        }

        /// <summary>
        /// This is here for when the closing button is clicked, so the disposes are handled appropriately.
        /// </summary>
        [CatchAllExceptionHandling("An exception occurred during ICLWeb closing, like some objects closing before others.")]
        private void Window_Closing(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// This completion handler runs on the GUI thread after the shutdown task finishes. It
        /// receives the finished task, so any fault from the task is carried in that argument.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem disposing task in ShutDownProcessesTask.")]
        private void shutDownTasks_TaskCompleted(System.Threading.Tasks.Task closePollWindowTask)
        {
            _log.Debug("Enter: MainWindow::shutDownTasks_TaskCompletedHandler()");

            _log.Debug("Exit: MainWindow::shutDownTasks_TaskCompletedHandler()");
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("Problem disposing of PollLoggerMessages.")]        
        private void DisposePollLoggerMessages()
        {
        }

        /// <summary>
        /// This is for the _ic_minibar_window window
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem disposing of mini progress bar.  Likely due to client logging off.")]        
        private void DisposeOfMiniProgressBar()
        {
            _log.Debug("Enter: MainWindow::_ic_minibar_window_thickButtonEvent()");

            _log.Info("RalteDor: OnCancelThread().");

            _log.Debug("Exit: MainWindow::_ic_minibar_window_thickButtonEvent()");
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("Could not save ICL settings.")]
        private void DoSaveUserSettings()
        {
        }
        
        [OnGuiThread]
        [CatchAllExceptionHandling("Could not NULL pointers on MainWindow.")]
        private void NullPointerRefs()
        {
            _log.Debug("Enter: MainWindow::_null_pointer_refs()");

            // Raise the ShutdownCompleted Event.
            if (this.ShutdownCompleted != null)
            {
                // This is the last step of the pointer clean-up. Subscribers are told shutdown is
                // complete only after the entry log for this method.
                this.ShutdownCompleted(this, new EventArgs());
            }

            _log.Debug("Exit: MainWindow::_null_pointer_refs()");
        }
        #endregion
        
        #region User Preference Methods
        
        /// <summary>
        /// This is the WCF method for closing the Wcf channel
        /// </summary>
        [OnWCFProxyCallTest("This is the WCF method for closing the Wcf channel", AttributeExclude=true)]
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        private void CloseWcfChannels()
        {

        }

        /// <summary>
        /// Just like ClosePollWcfServiceWindow Task.  We will call Close() for the same reason as this thread started
        /// on the GUI thread.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem disposing WCF NamedPipeBinding Poll Service.")]        
        private void DisposeOfPollWcfService()
        {
        }

        /// <summary>
        /// This stops the logger poll timer so that closing the window does not leave a timer
        /// ticking against a disposed UI.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem disposing POLL Logger Messages.")]        
        private void DisposeOfPollLoggerMessages()
        {
            _log.Debug("Enter: MainWindow::DisposeOfPollLoggerMessages()");

            // We have to do this, so that the call to Close() doesn't need to disconnect the polling window in two threads.
            if (_pollLoggerMessages != null)
            {
                // The timer is stopped before the reference is dropped. A DispatcherTimer that is
                // still running keeps firing its Tick on the dispatcher even after this field is
                // cleared.
                _pollLoggerMessages.Stop();
                // Clearing the field makes a second call a no-op through the null check above.
                // That lets this method be reached from more than one shutdown path.
                _pollLoggerMessages = null;
            }

            _log.Debug("Exit: MainWindow::DisposeOfPollLoggerMessages()");
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        private void DisposeOfProgressBarWindow()
        {
        }

        /// <summary>
        /// SaveBackupCheckedItems is being used so the ICL_Service knows what to backup.  We get the list
        /// off of the GUI (here).
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        private void SaveBackupCheckedItems()
        {
            _log.Debug("Enter: MainWindow::SaveBackupCheckedItems()");

            _log.Debug("Exit: MainWindow::SaveBackupCheckedItems()");
        }

        #endregion

        #region Onclick and Checked Events
        [CatchAllExceptionHandling("Problem attempting to use Compression.  ICL May Terminate.")]        
        private void cbUseCompression_Click(object sender, RoutedEventArgs e)
        {
             _log.Debug("Enter: MainWindow::cbUseCompression_Click()");

            _log.Debug("Exit: MainWindow::cbUseCompression_Click()");
        }

        [OnWCFProxyCallTest("")]
        [CatchAllExceptionHandling("Problem attempting to use GZip Compression.  ICL May Terminate.")]
        private void cbCompressionGZip_Click(object sender, RoutedEventArgs e)
        {
        }

        [CatchAllExceptionHandling("Problem attempting to use DotNetZip Compression.  ICL May Terminate.")]        
        private void cbCompressionDotNetZip_Click(object sender, RoutedEventArgs e)
        {
             _log.Debug("Enter: MainWindow::cbCompressionDotNetZip_Click()");

            _log.Debug("Exit: MainWindow::cbCompressionDotNetZip_Click()");
        }

        /// <summary>
        /// This is destined for ContainerWcfService via the pipeline.
        /// </summary>
        [OnWCFProxyCallTest("")]
        [CatchAllExceptionHandling("Problem attempting to use File Chunking.  ICL May Terminate.")]
        private void cbUseFileChunks_Click(object sender, RoutedEventArgs e)
        {
            _log.Debug("Enter: MainWindow::cbUseFileChunks_Click()");
            
            _log.Debug("Exit: MainWindow::cbUseFileChunks_Click()");
        }

        [OnWCFProxyCallTest("")]
        [CatchAllExceptionHandling("")]
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
        }

        [ShowWaitCursor]
        [CatchAllExceptionHandling("Problem starting ICL Service.  ICL May Terminate.")]        
        private void menuItem_StartService_Click(object sender, RoutedEventArgs e)
        {
        }

        [ShowWaitCursor]
        [CatchAllExceptionHandling("Problem starting ICL Service.  ICL May Terminate.")]
        private void menuItem_StopService_Click(object sender, RoutedEventArgs e)
        {
        }

        [CatchAllExceptionHandling("Problem with scheduler.  ICL May Terminate.")]
        private void btnScheduler_Click(object sender, RoutedEventArgs e)
        {
        }

        [CatchAllExceptionHandling("Problem with scheduler.  ICL May Terminate.")]
        private void ShowSchedulerWindow()
        {
        }

        #endregion
      

        #region Public Functions

        [OnGuiThread]
        [CatchAllExceptionHandling("Problem with LockUI.  ICL May Terminate.")]
        public void LockUI()
        {
            _log.Info("Sending Message to Message Queue: MainWindow::LockUI()");

            // The activation file is written only in app mode. Otherwise LockUI just logs.
            if (InAppMode)
                SolveDor.LockActivation.DoLockActivationFile();
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        public void UnLockUI()
        {
            _log.Info("Sending Message to Message Queue: MainWindow::UnLockUI()");
            // This mirrors LockUI: the unlock of the activation file happens only in app mode. The
            // called method's name indicates it acts only if an active lock exists, so repeated
            // unlocks are expected to be harmless.
            if (InAppMode)
                SolveDor.LockActivation.DoUnlockActivationFileIfActiveExists();
        }

        #endregion

        #region ICL MainWindow Members
        [CatchAllExceptionHandling("Problem showing ICL About window.")]        
        private void miAbout_Click(object sender, RoutedEventArgs e)
        {
        }

        [CatchAllExceptionHandling("Problem showing ICL Logger.")]
        private void miLogger_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Raised from NullPointerRefs at the end of shutdown. Listeners should not expect this
        /// window's state to be usable once they receive it.
        /// </summary>
        public event EventHandler ShutdownCompleted;
        #endregion

        #region TabItem Changed Event Handlers
        [CatchAllExceptionHandling("Problem showing ICL tab handler for backups tab.  Check Logger.")]
        private void mainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _log.Debug("Enter: MainWindow::mainTabControl_SelectionChanged()");

            // SEE HERE: http://stackoverflow.com/questions/3988257/wpf-tabcontrol-selectionchanged-event
            _log.Debug("Exit: MainWindow::mainTabControl_SelectionChanged()");
        }



        #endregion

        #region WCF Testing
        /// <summary>
        /// This switches the service into development mode for testing. The flag is sent over the
        /// given channel rather than the field.
        /// </summary>
        [OnWCFProxyCallTest("")]
        [ServiceExceptionHandling(linkTitle: "Problem setting Service Development Mode.  Check Logfile.", linkurl: "http://www.google.com")]
        private void DoWCFSetDevelopmentMode(IclWebCommServiceRef.IclWebCommService _wcfServiceOriginalChannel, bool value)
        {                        
        }

        #endregion

    }
}
