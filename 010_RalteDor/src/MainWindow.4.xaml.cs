/*
 * Builds the main window's controls in code, runs the startup steps that prepare the WCF service
 * connection and the backup tree view, and runs the shutdown steps that take them apart again.
 * Startup steps each return a bool, and startup ends in startUpTasks_TaskCompleted, which either
 * sends the saved cloud choice to the service or throws for the step that failed. Options and
 * account menu handlers first write to Settings.Default, then send the value to the service
 * through CurrentChannel or a channel passed in. Footer progress handlers react only to
 * DirectoryInfoViewModel senders. Shutdown steps depend on order, because NullPointerRefs clears
 * references that earlier steps still read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using AttsInjectorHelper;
using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsThreading;
using Attributes;
using DirectoryTreeInterfaces.Interfaces;
using DirectoryTreeViewModel.ViewModel.DirectoryViewModel;
using DirectoryViewModelBase.BaseClasses;
using SolveDor;
using ICLInterface;
using RalteDor.CloudSetups;
using RalteDor.Enums;
using RalteDor.IclWebCommServiceRef;
using RalteDor.OSHelper;
using RalteDor.OSHelper.Enums;
using RalteDor.Properties;
using RalteDor.TaskActions;
using RalteDor.TreeViewItems;
using RalvaFen;
using RalvaFen.Interfaces.DirectoryViewInterfaces;
using Microsoft.Win32;
using TreeViewInterface;
using WpfAssemblyInfo;
using TalvaNix;
using Task = System.Threading.Tasks.Task;
using LogWinEvents;
using EventArgs = System.EventArgs;
using MEFLoggerWpfWindow;
using RalvaFen.EventArgs;

namespace RalteDor
{
    #region MainWindow

    public partial class MainWindow : Window, ILockUnlockUI, IMainWindow 
    {
        #region Events

        internal void OnDeleteItems()
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the check and the call cannot leave a null delegate to invoke.
            var handler = DeleteItems;
            if (handler != null) handler(this, System.EventArgs.Empty);
        }

        #endregion

        #region Fields

        private SchedulerWindow _scheduleTaskWindow;

        #endregion Fields

        #region Layout

        /// <summary>
        /// These controls are built by InitializeComponent, not by markup, so each field stays null
        /// until that method has run.
        /// </summary>
        internal MenuItem cbUseCompression;
        internal MenuItem cbCompressionType;
        internal MenuItem cbCompressionGZip;
        internal MenuItem cbCompressionDotNetZip;
        internal MenuItem cbUseEncryption;
        internal MenuItem cbUseFileChunks;
        internal ComboBox cmbCloudService;
        internal MenuItem menuUploadSingleFile;
        internal MenuItem menuUploadSingleDirectory;
        internal MenuItem menuSetAmazonProductActivationKey;
        internal MenuItem menuSetAmazonS3AcctInfo;
        internal MenuItem menuSetAzureProductActivationKey;
        internal MenuItem cbDevMode;
        internal MenuItem miAbout;
        internal MenuItem miLogger;
        internal MenuItem miTest;
        internal Grid HeaderGrid;
        internal Button btnScheduler;
        internal Button btnUploadSingleFile;
        internal Button btnUploadDirectory;
        internal Button btnRestore;
        internal Grid logoGrid;
        internal TextBlock footerTextInfo;
        internal Button btnCancel;
        internal Button btnShowFilesChecked;
        internal System.Windows.Controls.ProgressBar footerProgressBar;
        internal Button btnMultiFunction;
        internal Button btnScheduleBackups;
        internal Ellipse wcfServiceStatusEllipse;
        internal ContextMenu Service;
        internal MenuItem menuItem_StartService;
        internal MenuItem menuItem_StopService;
        internal Grid gridForTreeView;
        internal TabControl mainTabControl;
        internal TabItem tabBackup;
        internal TreeViewUserControl treeViewUserControl1;

        /// <summary>
        /// Leaf controls are made first, then grouped into menus and panels, then docked. The
        /// DockPanel order decides the layout: the menu is docked above the header, the footer is
        /// docked at the bottom, and gridForTreeView, added last, fills the space left over.
        /// cmbCloudService gets its index, and cbDevMode its check state, before their change
        /// handlers are attached. As a result, the saved values shown at startup do not save
        /// settings again or call the service. The upload buttons share their handlers with the
        /// matching Upload menu items.
        /// </summary>
        public void InitializeComponent()
        {
            Closing += Window_Closing;
            Loaded += Window_Loaded;

            cbUseCompression = new MenuItem { Header = "Use Compression", IsCheckable = true };
            cbUseCompression.Click += cbUseCompression_Click;

            cbCompressionGZip = new MenuItem { Header = "GZip", IsCheckable = true };
            cbCompressionGZip.Click += cbCompressionGZip_Click;

            cbCompressionDotNetZip = new MenuItem { Header = "DotNetZip", IsCheckable = true };
            cbCompressionDotNetZip.Click += cbCompressionDotNetZip_Click;

            cbCompressionType = new MenuItem { Header = "Compression Type" };
            cbCompressionType.Items.Add(cbCompressionGZip);
            cbCompressionType.Items.Add(cbCompressionDotNetZip);

            cbUseEncryption = new MenuItem { Header = "Use Encryption", IsCheckable = true };
            cbUseEncryption.Click += cbUseEncryption_Click;

            cbUseFileChunks = new MenuItem { Header = "Use File Chunks", IsCheckable = true };
            cbUseFileChunks.Click += cbUseFileChunks_Click;

            // The items follow the stored numbers: 0 is Amazon S3 and 1 is Azure.
            cmbCloudService = new ComboBox();
            cmbCloudService.Items.Add("Amazon S3");
            cmbCloudService.Items.Add("Azure");
            cmbCloudService.SelectedIndex = Settings.Default.CloudService;
            cmbCloudService.SelectionChanged += cmbCloudService_SelectionChanged;

            menuUploadSingleFile = new MenuItem { Header = "Upload Single File" };
            menuUploadSingleFile.Click += MenuItem_menuUploadSingleFile;

            menuUploadSingleDirectory = new MenuItem { Header = "Upload Single Directory" };
            menuUploadSingleDirectory.Click += MenuItem_menuUploadSingleDirectory;

            menuSetAmazonProductActivationKey = new MenuItem { Header = "Amazon Product Activation Key" };
            menuSetAmazonProductActivationKey.Click += menuSetProductActivationKey_Click;

            menuSetAmazonS3AcctInfo = new MenuItem { Header = "Amazon S3 Account Info" };
            menuSetAmazonS3AcctInfo.Click += menuSetAmazonS3AcctInfo_Click;

            menuSetAzureProductActivationKey = new MenuItem { Header = "Azure Account Info" };
            menuSetAzureProductActivationKey.Click += menuSetAzureProductActivationKey_Click;

            cbDevMode = new MenuItem { Header = "Development Mode", IsCheckable = true, IsChecked = Settings.Default.UseAzureDevMode };
            cbDevMode.Checked += cbDevMode_Checked;
            cbDevMode.Unchecked += cbDevMode_Unchecked;

            miAbout = new MenuItem { Header = "About" };
            miAbout.Click += miAbout_Click;

            miLogger = new MenuItem { Header = "Logger", Visibility = Visibility.Collapsed };
            miLogger.Click += miLogger_Click;

            miTest = new MenuItem { Header = "Test" };
            miTest.Click += miTest_Click;

            var optionsMenu = new MenuItem { Header = "Options" };
            optionsMenu.Items.Add(cbUseCompression);
            optionsMenu.Items.Add(cbCompressionType);
            optionsMenu.Items.Add(cbUseEncryption);
            optionsMenu.Items.Add(cbUseFileChunks);
            optionsMenu.Items.Add(cmbCloudService);

            var uploadMenu = new MenuItem { Header = "Upload" };
            uploadMenu.Items.Add(menuUploadSingleFile);
            uploadMenu.Items.Add(menuUploadSingleDirectory);

            var accountMenu = new MenuItem { Header = "Account" };
            accountMenu.Items.Add(menuSetAmazonProductActivationKey);
            accountMenu.Items.Add(menuSetAmazonS3AcctInfo);
            accountMenu.Items.Add(menuSetAzureProductActivationKey);
            accountMenu.Items.Add(cbDevMode);

            var helpMenu = new MenuItem { Header = "Help" };
            helpMenu.Items.Add(miAbout);
            helpMenu.Items.Add(miLogger);
            helpMenu.Items.Add(miTest);

            var mainMenu = new Menu();
            mainMenu.Items.Add(optionsMenu);
            mainMenu.Items.Add(uploadMenu);
            mainMenu.Items.Add(accountMenu);
            mainMenu.Items.Add(helpMenu);

            btnScheduler = new Button { Content = "Scheduler" };
            btnScheduler.Click += btnScheduler_Click;

            btnUploadSingleFile = new Button { Content = "Upload File" };
            btnUploadSingleFile.Click += MenuItem_menuUploadSingleFile;

            btnUploadDirectory = new Button { Content = "Upload Directory" };
            btnUploadDirectory.Click += MenuItem_menuUploadSingleDirectory;

            btnRestore = new Button { Content = "Restore" };
            btnRestore.Click += btnRestore_Click;

            var headerButtons = new StackPanel { Orientation = Orientation.Horizontal };
            headerButtons.Children.Add(btnScheduler);
            headerButtons.Children.Add(btnUploadSingleFile);
            headerButtons.Children.Add(btnUploadDirectory);
            headerButtons.Children.Add(btnRestore);

            logoGrid = new Grid { HorizontalAlignment = HorizontalAlignment.Right };

            HeaderGrid = new Grid();
            HeaderGrid.Children.Add(headerButtons);
            HeaderGrid.Children.Add(logoGrid);

            footerTextInfo = new TextBlock { VerticalAlignment = VerticalAlignment.Center };

            btnCancel = new Button
                            {
                                Content = "Cancel",
                                HorizontalAlignment = HorizontalAlignment.Left,
                                Visibility = Visibility.Hidden
                            };
            btnCancel.Click += btnCancel_Click;

            btnShowFilesChecked = new Button { Content = "Show Files Checked" };
            btnShowFilesChecked.Click += btnShowFilesChecked_Click;

            footerProgressBar = new System.Windows.Controls.ProgressBar
                                    {
                                        Width = 150,
                                        Height = 16,
                                        Visibility = Visibility.Hidden
                                    };

            btnMultiFunction = new Button { Content = "Backup Now" };
            btnMultiFunction.Click += btnMultiFunction_Click;

            btnScheduleBackups = new Button { Content = "Schedule Backups" };
            btnScheduleBackups.Click += btnScheduleBackups_Click;

            menuItem_StartService = new MenuItem { Header = "Start Service" };
            menuItem_StartService.Click += menuItem_StartService_Click;

            menuItem_StopService = new MenuItem { Header = "Stop Service" };
            menuItem_StopService.Click += menuItem_StopService_Click;

            Service = new ContextMenu();
            Service.Items.Add(menuItem_StartService);
            Service.Items.Add(menuItem_StopService);

            wcfServiceStatusEllipse = new Ellipse { Width = 16, Height = 16, ContextMenu = Service };

            var footerInfo = new StackPanel { Orientation = Orientation.Horizontal };
            footerInfo.Children.Add(footerTextInfo);
            footerInfo.Children.Add(footerProgressBar);

            var footerButtons = new StackPanel
                                    {
                                        Orientation = Orientation.Horizontal,
                                        HorizontalAlignment = HorizontalAlignment.Right
                                    };
            footerButtons.Children.Add(btnShowFilesChecked);
            footerButtons.Children.Add(btnMultiFunction);
            footerButtons.Children.Add(btnScheduleBackups);
            footerButtons.Children.Add(wcfServiceStatusEllipse);

            var footerGrid = new Grid();
            footerGrid.Children.Add(footerInfo);
            footerGrid.Children.Add(btnCancel);
            footerGrid.Children.Add(footerButtons);

            treeViewUserControl1 = new TreeViewUserControl();

            tabBackup = new TabItem { Header = "Backup", Content = treeViewUserControl1 };

            mainTabControl = new TabControl();
            mainTabControl.Items.Add(tabBackup);
            mainTabControl.SelectionChanged += mainTabControl_SelectionChanged;

            gridForTreeView = new Grid();
            gridForTreeView.Children.Add(mainTabControl);

            var rootPanel = new DockPanel();
            DockPanel.SetDock(mainMenu, Dock.Top);
            rootPanel.Children.Add(mainMenu);
            DockPanel.SetDock(HeaderGrid, Dock.Top);
            rootPanel.Children.Add(HeaderGrid);
            DockPanel.SetDock(footerGrid, Dock.Bottom);
            rootPanel.Children.Add(footerGrid);
            rootPanel.Children.Add(gridForTreeView);

            Content = rootPanel;
        }

        #endregion Layout

        #region Event Handlers


        /// <summary>
        /// A failure while loading the assembly or opening the window only goes to debug output, so
        /// the user sees nothing.
        /// </summary>
        private void miAbout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Assembly assemblyObject;
                // The assembly is read from where this program runs, wherever it is installed.
                StorageTools.StorageAPI.GetAssembly(
                    Assembly.GetExecutingAssembly().Location,
                    out assemblyObject);
                // ShowDialog blocks this handler until the About window closes.
                var aboutWindow = new About(assemblyObject);
                aboutWindow.ShowDialog();
            }
            catch (System.Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }


        /// <summary>
        /// Opens as a modal dialog, passing this window in; the handler returns only after it
        /// closes.
        /// </summary>
        private void menuSetAmazonS3AcctInfo_Click(object sender, RoutedEventArgs e)
        {
            var setAwsS3AcctInfo = new SetAmazonS3AcctInfo(this);
            setAwsS3AcctInfo.ShowDialog();
        }

        /// <summary>
        /// Same modal pattern as the S3 account dialog; the menu item labelled for the activation
        /// key leads here.
        /// </summary>
        private void menuSetProductActivationKey_Click(object sender, RoutedEventArgs e)
        {
            var setAwsProdActKey = new SetAmazonDevPay(this);
            setAwsProdActKey.ShowDialog();
        }

        /// <summary>
        /// The Azure menu item opens the account info dialog, the same one VerifyAccountInfo shows
        /// when no credentials exist.
        /// </summary>
        private void menuSetAzureProductActivationKey_Click(object sender, RoutedEventArgs e)
        {
            var getAzureAcctInfo = new SetAzureAcctInfo(this);
            getAzureAcctInfo.ShowDialog();
        }

        /// <summary>
        /// Any exception from the log window is caught and discarded, so a failure shows nothing.
        /// </summary>
        private void miLogger_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The logger menu item is collapsed until SetWpfLoggerVisibility runs, and the poller
                // may still be missing at that point.
                if (_doPollLoggerMessages != null)
                {
                    _doPollLoggerMessages.ShowLogWindow();
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// SelectionChanged is a bubbling routed event, so selection changes inside the tab's tree
        /// and list views also reach this handler. Reading mainTabControl.SelectedIndex rather than
        /// the event args gives the same result for those. Only tab index 0 is handled; other
        /// indexes do nothing.
        /// </summary>
        private void mainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var selectedTabIndex = mainTabControl.SelectedIndex;
                switch (selectedTabIndex)
                {
                    case 0:
                    {
                            // On Windows XP the schedule button stays hidden, as CheckIfWindowsXp
                            // left it.
                            if (_osType != OperatingSystemTypeEnum.WindowsXp)
                                btnScheduleBackups.Visibility = Visibility.Visible;

                            btnMultiFunction.Content = "Backup Now";
                        }
                        break;

                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Keeps a single restore window. A second click shows the existing one again instead of
        /// opening another.
        /// </summary>
        private void btnRestore_Click(object sender, RoutedEventArgs e)
        {
            if (_restoreCloudWindow != null)
            {
                _restoreCloudWindow.Show();
                return;
            }


            _restoreCloudWindow = new RestoreCloudWindow(this);
            _restoreCloudWindow.Closed += _restoreCloudWindow_Closed;
            _restoreCloudWindow.Show();
        }


        /// <summary>
        /// Clearing the field lets the next Restore click build a new window instead of calling
        /// Show on a closed one.
        /// </summary>
        void _restoreCloudWindow_Closed(object sender, System.EventArgs e)
        {
            _restoreCloudWindow = null;
        }


        /// <summary>
        /// Forwards to the restore window, so it can be called only while that window is open; the
        /// field is null at any other time.
        /// </summary>
        public List<IFileItem> GetCloudFilesForDirectory(IDirectoryItemViewModel directoryItemViewModel,
                                                                string directoryName)
        {
            return _restoreCloudWindow.GetCloudFilesForDirectory(directoryItemViewModel, directoryName);
        }

        /// <summary>
        /// Same rule as GetCloudFilesForDirectory: this needs an open restore window.
        /// </summary>
        public List<IDirectoryItem> GetCloudDirectoriesForDirectory(IDirectoryItemViewModel directoryItemViewModel,
            string directoryName)
        {
            return _restoreCloudWindow.GetCloudDirectoriesForDirectory(directoryItemViewModel, directoryName);
        }

        /// <summary>
        /// Starts a new progress run. For example, e.Value 200 sets the maximum to 200, and a later
        /// SetFooterProgress with 50 fills a quarter of the bar.
        /// </summary>
        [OnGuiThreadWithOneParam(Priority = "Normal")]
        public void ResetFooterProgressBar(object sender, ProgressEventArgs e)
        {
            if (!(sender is DirectoryInfoViewModel))
                return;

            footerProgressBar.Value = 0d;
            footerProgressBar.Maximum = e.Value;
            footerProgressBar.Visibility = Visibility.Visible;
            footerTextInfo.Text = "Populating...";
        }

        /// <summary>
        /// The first progress report makes Cancel visible. The IsVisible check skips setting it
        /// again on later reports.
        /// </summary>
        [OnGuiThreadWithOneParam(Priority = "Normal")]
        public void SetFooterProgress(object sender, ProgressEventArgs e)
        {
            if (!(sender is DirectoryInfoViewModel))
                return;

            footerProgressBar.Value = e.Value;
            if (!btnCancel.IsVisible)
                btnCancel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hidden, not Collapsed, keeps the bar's space in the footer, so the layout does not shift
        /// between runs.
        /// </summary>
        [OnGuiThreadWithOneParam(Priority = "Normal")]
        public void EndFooterProgressBar(object sender, System.EventArgs e)
        {
            if (!(sender is DirectoryInfoViewModel))
                return;

            footerTextInfo.Text = "";
            footerProgressBar.Visibility = Visibility.Hidden;
            btnCancel.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Showing a message also offers Cancel, even when no progress value has arrived yet.
        /// </summary>
        [OnGuiThreadWithOneParam(Priority = "Normal")]
        public void SetFooterHeaderText(object sender, ProgressEventArgs e)
        {
            if (!(sender is DirectoryInfoViewModel))
                return;

            footerTextInfo.Text = e.Message;
            btnCancel.Visibility = Visibility.Visible;
        }

        #endregion Event Handlers

        #region Startup Methods

        private void cbDevMode_Checked(object sender, RoutedEventArgs e)
        {
            // The setting is saved before it is sent to the service, so the local choice is kept
            // even if the channel call fails, and SetCloudServiceToUse sends it again.
            Settings.Default.UseAzureDevMode = true;
            DoSaveUserSettings();

            DoWCFSetDevelopmentMode(null, true);
        }

        /// <summary>
        /// Mirrors cbDevMode_Checked: the setting is saved first, then sent to the service with the
        /// flag set to false.
        /// </summary>
        private void cbDevMode_Unchecked(object sender, RoutedEventArgs e)
        {
            Settings.Default.UseAzureDevMode = false;
            DoSaveUserSettings();
            DoWCFSetDevelopmentMode(null, false);
        }

        [OnWCFProxyCallTest]
        private void DoWCFSetDevelopmentMode(IclWebCommService currentChannel, bool useDevMode)
        {
            // The aspect passes a fresh channel; before the service connects it skips the call,
            // so the development-mode flag can be toggled then.
            var channel = currentChannel ?? CurrentChannel;
            if (channel != null)
                SetChannelDevelopmentMode(channel, useDevMode);
        }

        /// <summary>
        /// No null check here, so callers must pass an open channel; DoWCFSetDevelopmentMode makes
        /// sure of that.
        /// </summary>
        private void SetChannelDevelopmentMode(IclWebCommService currentChannel, bool useDevMode)
        {
            currentChannel.UseDevelopmentMode(useDevMode);
        }

        /// <summary>
        /// Runs when the startup task ends. The wait message is closed and the window enabled
        /// before the result is checked, so the window is not left disabled when a step failed.
        /// Reading obj.Result rethrows as an AggregateException if the task itself faulted.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem creating WCF connection to IIS server.  ICL May Terminate.")]
        private void startUpTasks_TaskCompleted(System.Threading.Tasks.Task<DoIclStartUpRoutinesTask.TaskObjectResult> obj)
        {
            if (_waitMessage != null)
            {
                _waitMessage.Close();
            }

            IsEnabled = true;

            // True means every startup step passed. Only then are the settings sent to the service
            // and the account info checked.
            if (obj.Result.Result)
            {
                // The saved cloud service goes to the service first, so the account check asks
                // for that service's keys.
                SetCloudServiceToUse();
                CheckAccountInfoExist();
                return;
            }

            // Each named step that can fail gives the same InvalidOperationException with the
            // task's message. Any other enum value raises ArgumentOutOfRangeException.
            switch (obj.Result.InitComponent)
            {
                case DoIclStartUpRoutinesTask.InitComponentEnum.CheckForXpOs:
                case DoIclStartUpRoutinesTask.InitComponentEnum.StartDirectoryTreeViewTask:
                case DoIclStartUpRoutinesTask.InitComponentEnum.SetEventHandlersForCallback:
                case DoIclStartUpRoutinesTask.InitComponentEnum.CreateServiceCallbacks:
                case DoIclStartUpRoutinesTask.InitComponentEnum.CreateWcfPoller:
                case DoIclStartUpRoutinesTask.InitComponentEnum.CreateServiceChannels:
                case DoIclStartUpRoutinesTask.InitComponentEnum.CreateBackupTreeView:
                case DoIclStartUpRoutinesTask.InitComponentEnum.CreateItemTemplate:
                    throw new InvalidOperationException(string.Format("Startup Init-Tasks failed: {0}.", obj.Result.Message));

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Like the other startup steps here, it returns true once its work is done and has no
        /// false branch of its own.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        internal bool SetItemTemplatesType()
        {
            treeViewUserControl1.SetItemTemplatesType(true);
            return true;
        }

        /// <summary>
        /// miLogger is built Collapsed, so until this runs the Logger menu item is hidden and
        /// miLogger_Click cannot be reached.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem stopping ICL Logger messages.  ICL May Terminate.")]
        private void SetWpfLoggerVisibility()
        {
            miLogger.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Must run before CreateDoPollWcfServiceTask, which hands this field to the poller.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        internal bool CreateIclWebDuplexCallbacks()
        {
            _iclWebDuplexCallbacks = new WcfCallbacks.IclWebDuplexCallbacks();
            return true;
        }

        /// <summary>
        /// Starts polling right away. DisposeOfPollWcfService cancels it at shutdown.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        internal bool CreateDoPollWcfServiceTask()
        {
            _doPollWcfServiceTask = new DoPollWcfServiceTask(this, _iclWebDuplexCallbacks);
            _doPollWcfServiceTask.StartAsyncPollWcfService();
            return true;
        }

        /// <summary>
        /// Properties.Add throws on a key that is already there, so this step can succeed only once
        /// for each application run.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        internal bool CreateBackupTreeViewItems()
        {
            _backupTreeViewItems = new BackupTreeViewItems(this, _directoryTreeViewModelAdapter);
            Application.Current.Properties.Add("BackupTreeViewItems", _backupTreeViewItems);
            return true;
        }

        /// <summary>
        /// The unboxing cast to double needs the stored TreeView1ContainerWidth setting to be a
        /// double exactly.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        internal bool StartDirectoryTreeViewTasks()
        {
            DirectoryTreeViewTasks.CreateDirectoryTreeViewTask(new DirectoryTreeViewTasks.DirectoryTreeViewTaskParams
                                                                   {
                                                                       MainWindow = this,
                                                                       ListViewInstance = treeViewUserControl1.DirectoryListView,
                                                                       TreeViewInstance = treeViewUserControl1.DetailsTreeView,
                                                                       TreeViewUserControl = treeViewUserControl1
                                                                   });

            treeViewUserControl1.SplitterMoved += treeViewUserControl1_SplitterMoved;
            treeViewUserControl1.TreeViewContainerWidth =
                new GridLength((double) GetPropertySetting(PropertySettingEnums.TreeView1ContainerWidth));

            // Lines Cancel up with the tree view: a container width of 500 puts its left margin at
            // 300, while the other margins stay as they were.
            btnCancel.Margin = new Thickness(treeViewUserControl1.TreeViewContainerWidth.Value - 200d,
                                             btnCancel.Margin.Top, btnCancel.Margin.Right, btnCancel.Margin.Bottom);

            // The tree view container can take at most 70 percent of the width.
            treeViewUserControl1.TreeViewContainerMaxWidthPercent = 70;
            return true;
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        internal bool SetEventHandlerForCancelOrder()
        {
            // Every cancel request reaches the static DirectoryInfoViewModel.CancelAsyncOperation.
            // Running this step twice would subscribe it twice.
            CancelCurrentOperation += DirectoryInfoViewModel.CancelAsyncOperation;
            return true;
        }

        /// <summary>
        /// The duplex factory ties service callbacks to the callbacks instance and takes its
        /// endpoint from the named configuration entry. It is opened before a channel is created
        /// from it. The three settings then go to the service, stopping at the first call that
        /// returns false. The compression type sent here is always GZip, whatever the type menus
        /// show.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        internal bool CreateChannelFactoryAndSetDefaultValues()
        {
            IclDuplexChannelFactory = new DuplexChannelFactory<IclWebCommService>(
                new InstanceContext(IclWebDuplexCallbacks), "NetNamedPipeBinding_IclWebCommService");
            IclDuplexChannelFactory.Open();
            CurrentChannel = IclDuplexChannelFactory.CreateChannel();

            if (!DoWcfUseCompression(null, cbUseCompression.IsChecked))
                return false;

            if (!DoWcfUseCompressionType(null, IclWebCommServiceRef.CompressionType.MicrosoftGZipStream))
                return false;

            return DoWcfTransferInChunks(null, cbUseFileChunks.IsChecked);
        }

        /// <summary>
        /// Saves the OS type for mainTabControl_SelectionChanged. On XP the two scheduler buttons
        /// are hidden. The step returns true either way, so XP is not a startup failure.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem checking for WindowsXP.  ICL May Terminate.")]
        internal bool CheckIfWindowsXp()
        {
            _osType = OsInfoHelper.GetOsInfo();
            if (_osType != OperatingSystemTypeEnum.WindowsXp)
                return true;

            btnScheduler.Visibility = Visibility.Hidden;
            btnScheduleBackups.Visibility = Visibility.Hidden;
            return true;
        }

        /// <summary>
        /// A passed check is cached, so later calls return at once. If no Azure credentials exist,
        /// the dialog opens; then the file store is checked again. A user who closes the dialog
        /// without saving leaves the flag false, and the next call asks again.
        /// </summary>
        private bool VerifyAccountInfo()
        {
            if (_didCheckAccountInfoPass)
                return true;

            if (!SetAzureAcctInfo.AzureFileCredentialStore.CredentialsExist)
            {
                var azureAcctInfo = new SetAzureAcctInfo(this);
                azureAcctInfo.ShowDialog();
            }

            _didCheckAccountInfoPass = SetAzureAcctInfo.AzureFileCredentialStore.DoesFileStoreExist();
            return _didCheckAccountInfoPass;
        }

        #endregion Startup Methods

        #region Event Handlers

        /// <summary>
        /// A null sender returns early. Because the handler is attached after the startup index is
        /// set, only user changes run it.
        /// </summary>
        [CatchAllExceptionHandling("Problem setting the cloud service.")]
        private void cmbCloudService_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cBox = (ComboBox) sender;
            if (cBox == null)
                return;

            // The choice is saved first, so SetCloudServiceToUse reads it and sends it to the
            // service.
            Settings.Default.CloudService = cBox.SelectedIndex;
            DoSaveUserSettings();
            SetCloudServiceToUse();
        }

        #endregion Event Handlers

        #region Methods

        /// <summary>
        /// Both values are read from the saved settings, not from the controls. Development mode is
        /// sent before the cloud service type. CloudServiceInUse is updated only after both calls
        /// return.
        /// </summary>
        internal void SetCloudServiceToUse()
        {
            var useDevAzureSettings = (bool) GetPropertySetting(PropertySettingEnums.UseAzureDevMode);
            var cloudService = (CloudService)GetPropertySetting(PropertySettingEnums.CloudService);

 
            DoWCFSetDevelopmentMode(null, useDevAzureSettings);
            DoWCFUseCloudService(null, cloudService);

            CloudServiceInUse = cloudService;
        }

        /// <summary>
        /// Values come back boxed, so callers must cast to each setting's stored type.
        /// UseCloudCache reads the restore window's cache setting.
        /// </summary>
        internal object GetPropertySetting(PropertySettingEnums propertySetting)
        {
            switch (propertySetting)
            {
                case PropertySettingEnums.UseFileChunks:
                    return Settings.Default.UseFileChunks;

                case PropertySettingEnums.UseCompression:
                    return Settings.Default.UseCompression;

                case PropertySettingEnums.GZipCompressionType:
                    return Settings.Default.GZipCompressionType;

                case PropertySettingEnums.DotNetCompressionType:
                    return Settings.Default.DotNetCompressionType;


                case PropertySettingEnums.UseEncryption:
                    return Settings.Default.UseEncryption;

                case PropertySettingEnums.UseWindowState:
                    return Settings.Default.UseWindowState;

                case PropertySettingEnums.WindowsHeight:
                    return Settings.Default.WindowsHeight;

                case PropertySettingEnums.WindowsWidth:
                    return Settings.Default.WindowsWidth;

                case PropertySettingEnums.UseAzureDevMode:
                    return Settings.Default.UseAzureDevMode;

                case PropertySettingEnums.UseCloudCache:
                    return Settings.Default.RestoreWindowUseCloudCache;

                case PropertySettingEnums.TreeView1ContainerWidth:
                    return Settings.Default.TreeView1ContainerWidth;

                case PropertySettingEnums.TreeView2ContainerWidth:
                    return Settings.Default.TreeView2ContainerWidth;

                case PropertySettingEnums.CloudService:
                    // The stored number maps 0 to AmazonS3 and 1 to Azure. Any other value, for
                    // example 2, throws ArgumentOutOfRangeException.
                    switch (Settings.Default.CloudService)
                    {
                        case 0:
                            return CloudService.AmazonS3;

                        case 1:
                            return CloudService.Azure;

                        default:
                            throw new ArgumentOutOfRangeException("cloudService");
                    }
                default:
                    throw new ArgumentOutOfRangeException("propertySetting");
            }
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        public void SetStatusEllipseColor(System.Windows.Media.Color color)
        {
            // Each call assigns a new brush and does not change the previous one.
            wcfServiceStatusEllipse.Fill = new SolidColorBrush { Color = color };
        }

        /// <summary>
        /// Forwards the cloud service type on the given channel. There is no null check in the
        /// body.
        /// </summary>
        [OnWCFProxyCallTest("")]
        [ServiceExceptionHandling(linkTitle: "Problem setting Service Binding to the Cloud.  Check Logfile.", linkurl: "http://cloudhelp.example/Documentation.aspx")]
        private void SetCloudService(IclWebCommService currentChannel, CloudService cloudService)
        {
            currentChannel.UseCloudServiceType(cloudService);
        }

        #endregion Methods

        #region Shutdown Methods

        /// <summary>
        /// The task passed in is never read, so the application shuts down even if the shutdown
        /// task faulted.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem disposing task in ShutDownProcessesTask.")]
        private void shutDownTasks_TaskCompleted(Task obj)
        {
            if (_waitMessage != null)
            {
                _waitMessage.Close();
            }

            Application.Current.Shutdown();
        }

        /// <summary>
        /// Only closes the log window; DisposeOfPollLoggerMessages cancels the poller itself.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem disposing of PollLoggerMessages.")]
        internal void DisposePollLoggerMessages()
        {
            if (_doPollLoggerMessages != null)
            {
                _doPollLoggerMessages.CloseLogWindow();
            }
        }

        /// <summary>
        /// Closes the mini progress window if one exists, and does nothing otherwise.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem disposing of mini progress bar.  Likely due to client logging off.")]
        internal void DisposeOfMiniProgressBar()
        {
            if (MiniProgressBar != null)
            {
                MiniProgressBar.CloseWindow();
            }
        }

        /// <summary>
        /// Saves the application settings first, then the tree view control's own settings if that
        /// control has been built.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("Could not save ICL settings.")]
        internal void DoSaveUserSettings()
        {
            Settings.Default.Save();
            if (treeViewUserControl1 != null)
            {
                treeViewUserControl1.SaveUserSettings();
            }
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("Could not NULL pointers on MainWindow.")]
        internal void NullPointerRefs()
        {
            _iclWebDuplexCallbacks = null;
            // The connection itself is closed by CloseWcfChannels, so that must run before this.
            CurrentChannel = null;
            // These fields are cleared here, so DisposeOfProgressBarWindow and
            // SaveBackupCheckedItems must run before this or they find null and do nothing.
            _progressBarWindow = null;
            _backupTreeViewItems = null;

            // Raise the ShutdownCompleted Event.
            if (this.ShutdownCompleted != null)
            {
                // This is the last step of the pointer clean-up. Subscribers are told shutdown is
                // complete only after the references above are released.
                this.ShutdownCompleted(this, new EventArgs());
            }
        }

        /// <summary>
        /// The channel is closed through its ICommunicationObject side. The CurrentChannel field
        /// stays set until NullPointerRefs clears it.
        /// </summary>
        [OnWCFProxyCallTest("This is the WCF method for closing the Wcf channel", AttributeExclude=true)]
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        internal void CloseWcfChannels()
        {
            if (CurrentChannel != null)
            {
                WcfExtensions.CloseConnection((ICommunicationObject) CurrentChannel);
            }
        }

        /// <summary>
        /// Only cancels the poller; the field keeps its reference.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem disposing WCF NamedPipeBinding Poll Service.")]
        internal void DisposeOfPollWcfService()
        {
            if (_doPollWcfServiceTask != null)
            {
                _doPollWcfServiceTask.Cancel();
            }
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("Problem disposing POLL Logger Messages.")]
        internal void DisposeOfPollLoggerMessages()
        {
            if (_doPollLoggerMessages != null)
            {
                _doPollLoggerMessages.Cancel();
            }
        }

        /// <summary>
        /// ApplicationClosing is set before Close, so it is already true when the window's own
        /// closing handlers run during that call.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        internal void DisposeOfProgressBarWindow()
        {
            if (_progressBarWindow != null)
            {
                _progressBarWindow.ApplicationClosing = true;
                ((Window) _progressBarWindow).Close();
            }
        }

        /// <summary>
        /// Saves the checked backup items, so it has to come before NullPointerRefs releases
        /// _backupTreeViewItems.
        /// </summary>
        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        internal void SaveBackupCheckedItems()
        {
            if (_backupTreeViewItems != null)
            {
                _backupTreeViewItems.TriggerSaveItemsForBackup();
            }
        }

        /// <summary>
        /// Flushes the service's trace listeners through the given channel, then the local MEF
        /// logger if one is set. The service call needs an open channel, so this belongs before
        /// CloseWcfChannels.
        /// </summary>
        [OnWCFProxyCallTest("")]
        [ServiceExceptionHandling(linkTitle: "Problem flushing and closing all Trace Listeners.  Check Logfile.", linkurl: "http://www.google.com")]
        [OnGuiThread]
        [CatchAllExceptionHandling("Problem closing WCF Channel for ICLWeb.  ICL May Terminate.")]
        internal void FlushAndCloseAllTraceListeners(IclWebCommService currentChannel)
        {
            currentChannel.FlushAndCloseAllTraceListeners();
            if (MefLoggerAttribute.Logger != null)
            {
                MefLoggerAttribute.Logger.FlushAndCloseAllTraceListeners();
            }
        }

        #endregion Shutdown Methods

    }

    #endregion MainWindow
}
