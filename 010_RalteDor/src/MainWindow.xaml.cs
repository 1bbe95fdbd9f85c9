/*
 * Main application window: the constructor disables the window, creates a shared Unity container,
 * registers itself and a message service in it, and starts polling logger messages only when the
 * application property "UseLogger" is present. On load it shows a wait message and starts the
 * start-up routines, whose completion is reported through the TaskCompleted event. The remaining
 * handlers keep the cancel button aligned with the tree view splitter and list the files checked
 * for backup on the selected drive.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using ICLInterface;
using RalteDor.Enums;
using RalteDor.IclWebCommServiceRef;
using RalteDor.OSHelper;
using RalteDor.OSHelper.Enums;
using RalteDor.TaskActions;
using RalteDor.TreeViewItems;
using RalteDor.WcfCallbacks;
using MEFLoggerInterfaces.Enums;
using MEFLoggerInterfaces.Interfaces;
using Unity;
using StorageTools;
using TreeViewInterface;

using AttsInjectorHelper;
using ICLProgressBarInterface;
using TalvaNix;

namespace RalteDor
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : ILockUnlockUI, IMainWindow
	{
		#region Fields

		private BackupTreeViewItems _backupTreeViewItems;
		private RestoreCloudWindow _restoreCloudWindow;
		private ProgressBarWindow _progressBarWindow;
		private IclWebDuplexCallbacks _iclWebDuplexCallbacks;
		internal DirectoryTreeViewModel.DirectoryTreeViewModelAdapter _directoryTreeViewModelAdapter;
		private bool _didCheckAccountInfoPass;
		internal OperatingSystemTypeEnum _osType;
		private DoPollWcfServiceTask _doPollWcfServiceTask;
		private readonly DoPollLoggerMessages _doPollLoggerMessages;
		private MessageWindow _waitMessage;

		#endregion

		#region events

		public event EventHandler CancelCurrentOperation;
		public event EventHandler DeleteItems;

		#endregion

		#region Properties

		public MessageWindow WaitMessage
		{
			get { return _waitMessage; }
		}

		public CloudService CloudServiceInUse { get; internal set; }

		public static UnityContainer UnityContainer { get; internal set; }

		UnityContainer IMainWindow.UnityContainer
		{
			get { return UnityContainer; }
		}

		public IMiniProgressBar MiniProgressBar { get; set; }

		public IclWebDuplexCallbacks IclWebDuplexCallbacks
		{
			get { return _iclWebDuplexCallbacks; }
		}

		public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory { get; set; }

		public IclWebCommService CurrentChannel { get; set; }

		[ServiceExceptionHandling]
		public ICommunicationObject CommunicationObject
		{
			get
			{
				// The channel factory is returned, not CurrentChannel; the private setter throws,
				// so this property can only be read.
				return IclDuplexChannelFactory;
			}
			private set
			{
				throw new InvalidOperationException();
			}
		}

		public ILogger Logger { get; set; }

		[DoNotUseLogger]
		public static bool UseInternalLogger
		{
			get { return DoPollLoggerMessages.UseInternalLogger; }
		}

		#endregion

		[DoNotUseLogger]
		public MainWindow()
		{
			InitializeComponent();
			// The window starts disabled; nothing in this constructor enables it again.
			IsEnabled = false;
			// The container is static, so creating another MainWindow replaces the one seen
			// through MainWindow.UnityContainer and the IMainWindow property alike.
			UnityContainer = new UnityContainer();
			UnityContainer.RegisterInstance(typeof (MainWindow), "MainWindowService", this);
			UnityContainer.RegisterType<IShowMessageTestClass, ShowMessageTestClass>("ShowMessageService");

			// _doPollLoggerMessages is readonly and assigned only here, so without "UseLogger" it
			// stays null.
			if (Application.Current.Properties.Contains("UseLogger"))
			{
				SetWpfLoggerVisibility();
				_doPollLoggerMessages = new DoPollLoggerMessages(this);
				_doPollLoggerMessages.StartAsyncPollWcfLoggingMessages();
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			_waitMessage = new MessageWindow("Running ICL Start-Up Routines...");
			_waitMessage.Show();
			
			DoIclStartUpRoutinesTask startUpTasks = new DoIclStartUpRoutinesTask();
			// The handler is attached before the routines start, so completion is not missed if it
			// is raised during the call.
			startUpTasks.TaskCompleted += startUpTasks_TaskCompleted;
			startUpTasks.DoStartUpInitializeRoutines(this, Application.Current, null);
		}

		#region UI element events

		private void treeViewUserControl1_SplitterMoved(object sender, RalvaFen.EventArgs.SplitterEventArgs e)
		{
			// need to offset the cancel button so it remains in the same place, upon
			// the splitter movement.
			double btnCancelLeft = btnCancel.Margin.Left + e.TreeViewSplitterHorizontalChange;
			// The splitter change is added to the button's left margin, and negative results are
			// clamped; e.g. a margin of 50 moved by -80 gives -30, which becomes 0.
			btnCancelLeft = btnCancelLeft < 0 ? 0 : btnCancelLeft;
			btnCancel.Margin = new Thickness(btnCancelLeft, btnCancel.Margin.Top, btnCancel.Margin.Right, btnCancel.Margin.Bottom);
			// The new tree view container width is written to the user settings.
			RalteDor.Properties.Settings.Default.TreeView1ContainerWidth =
				treeViewUserControl1.TreeViewContainerWidth.Value;
		}

		private void btnShowFilesChecked_Click(object sender, RoutedEventArgs e)
		{
			var driveLetter = _directoryTreeViewModelAdapter.TreeViewUserControl.CurrentDriveSelected;

			// With no drive selected there is nothing to look up, so no window is shown.
			if (string.IsNullOrEmpty(driveLetter))
			{
				return;
			}

			var fileBackupItems = _backupTreeViewItems.GetFilesForBackupList(driveLetter);

			if (fileBackupItems == null)
			{
				return;
			}

			// A null or empty list returns early, so the dialog opens only when at least one file
			// is checked.
			if (fileBackupItems.Count == 0)
			{
				return;
			}

			var fileCheckedWindow = new FilesCheckedWindow(fileBackupItems);
			// ShowDialog blocks this handler until the files window is closed.
			fileCheckedWindow.ShowDialog();
		}

		#endregion
	}
}
