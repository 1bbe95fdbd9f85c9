/*
 * Backs a WPF window that browses the directories and files a cloud service holds and lets the
 * user check items to restore or delete. On construction it loads the root directories, either
 * from the local cloud cache when that option is on or through a background retrieval task, and
 * passes them to DirectoryTreeViewTasks to build the tree; the two public GetCloud... methods
 * return a directory's subdirectories or files the same way, cache first. Static start and end
 * events from DirectoryInfoViewModel drive footer messages and lock or unlock the tree UI, and the
 * window removes those handlers when closing. Background work reaches the controls only through
 * OnGuiThreadMethodCall, which the nested FooterProgressBar and ConcurrentFooterListBox both use.
 * Restore and delete each hand the checked items to a new window and close this one.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsMisc;
using AttributesCodeInjector.AttsThreading;
using DirectoryTreeInterfaces.Interfaces;
using DirectoryTreeViewModel;
using DirectoryTreeViewModel.ViewModel.DirectoryViewModel;
using DirectoryViewModelBase.BaseClasses;
using RalteDor.IclWebCommServiceRef;
using RalteDor.ProgressBar;
using RalteDor.Properties;
using RalteDor.CloudCache;
using RalteDor.TaskActions;
using RalvaFen.CheckedDataModel;
using RalvaFen.EventArgs;
using RalvaFen.Interfaces.DirectoryViewInterfaces;
using RalteDor.Enums;
using TreeViewInterface;
using ICLProgressBarInterface;


namespace RalteDor
{
	/// <summary>
	/// Interaction logic for RestoreCloudWindow.xaml
	/// </summary>
	public partial class RestoreCloudWindow : ILockUnlockUI
	{
		#region events
		/// <summary>
		/// Event that notifies that a long time operation wants to abort
		/// </summary>
		public event EventHandler CancelCurrentOperation;


		#endregion events

		/// <summary>
		/// Supplies the checked items for restore and delete; it is not assigned in this class, so
		/// it must be set before either button is used.
		/// </summary>
		internal DirCloudTreeViewModelAdapter _dirCloudTreeViewModelAdapter;

		/// <summary>
		/// With only this constructor, just InitializeComponent runs and every readonly helper
		/// stays null, which is why the footer methods check for null.
		/// </summary>
		public RestoreCloudWindow()
		{
			InitializeComponent();
		}

		[CatchAllExceptionHandling]
		public RestoreCloudWindow(MainWindow mainWindow)
			: this()
		{
			MainWindowParent = mainWindow;

			// Cache choice is read once here; the checkbox handlers change it later for the
			// per-directory lookups.
			_useCloudCache = (bool)mainWindow.GetPropertySetting(PropertySettingEnums.UseCloudCache);
			checkBoxUseCloudCache.IsChecked = _useCloudCache;

			mainWindow.SetCloudServiceToUse();
			// Starts the footer message thread at once, so it must exist before any
			// SetFooterMessage call below or from the events.
			_concurrentFooterListBox = new ConcurrentFooterListBox(this);
			_footerProgressBarDirectories = new FooterProgressBar(this, footerProgressBarDirectories);
			_footerProgressBarFiles = new FooterProgressBar(this, footerProgressBarFiles);
			treeViewUserControl2.SetItemTemplatesType(false);

			// All three retrieval tasks must be built before GetCloudRootDirectories, which uses
			// _getRootDirectoriesTask when the cache is off or misses.
			_getRootDirectoriesTask = new DoRetrieveRootDirectoriesTask
				{
					MainWindowParent = MainWindowParent
				};
			_retrieveTask = new DoRetrieveFilesTask
				{
					MainWindowParent = MainWindowParent
				};
			_getDirectoryTask = new DoRetrieveDirectoriesTask
			{
				MainWindowParent = MainWindowParent
			};

			// The standalone progress bar service only runs when the cache is off, so
			// _progressBarService stays null otherwise.
			if (!_useCloudCache)
			{
				_progressBarService = new ProgressBarService();
				_progressBarService.Start(ProgressBarEventHandlerTypeEnum.RestoreEventHandler, TalvaNix.Enums.ProgressBarType.StandAlone, "Processing");
			}

			GetCloudRootDirectories();

			// These are static events on DirectoryInfoViewModel, so RestoreCloudTool_Closing
			// unsubscribes them; else they would keep this window after it closes.
			CancelCurrentOperation += DirectoryInfoViewModel.CancelAsyncOperation;
			DirectoryInfoViewModel.StartPopluateDirectories += DirectoryCloudItemViewModel_StartPopluateDirectories;
			DirectoryInfoViewModel.EndPopulateDirectories += DirectoryCloudItemViewModel_EndPopulateDirectories;
			DirectoryInfoViewModel.StartPopulateFiles += DirectoryCloudItemViewModel_StartPopulateFiles;
			DirectoryInfoViewModel.EndPopulateFiles += DirectoryCloudItemViewModel_EndPopulateFiles;
			DirectoryInfoViewModel.StartUpdatePropertyValues += DirectoryCloudItemViewModel_StartUpdatePropertyValues;
			DirectoryInfoViewModel.EndUpdatePropertyValues += DirectoryCloudItemViewModel_EndUpdatePropertyValues;

			treeViewUserControl2.SplitterMoved += treeViewUserControl2_SplitterMoved;
			treeViewUserControl2.TreeViewContainerWidth = new GridLength((double)MainWindowParent.GetPropertySetting(PropertySettingEnums.TreeView2ContainerWidth));
			// Places the checkbox 200 units left of the tree container's right edge; a saved width
			// of 350 gives a left margin of 150.
			checkBoxUseCloudCache.Margin = new Thickness(treeViewUserControl2.TreeViewContainerWidth.Value - 200, checkBoxUseCloudCache.Margin.Top, checkBoxUseCloudCache.Margin.Right, checkBoxUseCloudCache.Margin.Bottom);
			treeViewUserControl2.TreeViewContainerMaxWidth = 500;
		}

		void treeViewUserControl2_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// Moves the checkbox by the splitter's horizontal change and clamps at 0: left 150
			// with a change of -180 gives -30, stored as 0.
			var left = checkBoxUseCloudCache.Margin.Left + e.TreeViewSplitterHorizontalChange;
			left = left < 0 ? 0 : left;

			checkBoxUseCloudCache.Margin = new Thickness(left, checkBoxUseCloudCache.Margin.Top,
			                                             checkBoxUseCloudCache.Margin.Right,
			                                             checkBoxUseCloudCache.Margin.Bottom);

			// Only the in-memory setting is updated here.
			Settings.Default.TreeView2ContainerWidth = treeViewUserControl2.TreeViewContainerWidth.Value;
		}

		/// <summary>
		/// Sets _isPropertiesUpdating so the populate handlers below stay silent until the update
		/// ends, keeping their messages and unlocks from cutting into it.
		/// </summary>
		private void DirectoryCloudItemViewModel_StartUpdatePropertyValues(object sender, EventArgs e)
		{
			SetFooterMessage("Updating items.  This may take a while...");
			_isPropertiesUpdating = true;
			LockUI();
		}

		/// <summary>
		/// Clearing the flag and calling EndCloudTransaction hides both footer bars and unlocks the
		/// UI the start handler locked.
		/// </summary>
		private void DirectoryCloudItemViewModel_EndUpdatePropertyValues(object sender, EventArgs e)
		{
			_isPropertiesUpdating = false;
			EndCloudTransaction();
		}

		private void DirectoryCloudItemViewModel_StartPopluateDirectories(object sender, EventArgs e)
		{
			if (_isPropertiesUpdating)
				return;
			SetFooterMessage("Retrieving directories from cloud service.  This may take a while...");
			LockUI();
		}

		private void DirectoryCloudItemViewModel_EndPopulateDirectories(object sender, EventArgs e)
		{
			if (_isPropertiesUpdating)
				return;
			SetFooterMessage("Retrieve directories completed.");
			EndCloudTransaction();
		}

		/// <summary>
		/// Unlike the directory handler, this shows a message but does not lock the UI, and its end
		/// handler does not unlock.
		/// </summary>
		private void DirectoryCloudItemViewModel_StartPopulateFiles(object sender, EventArgs e)
		{
			if (_isPropertiesUpdating)
				return;
			SetFooterMessage("Retrieving files from cloud service.  This may take a while...");

		}

		private void DirectoryCloudItemViewModel_EndPopulateFiles(object sender, EventArgs e)
		{
			if (_isPropertiesUpdating)
				return;
			SetFooterMessage("Retrieve files completed.");
		}

		private void btnStartRestore_Click(object sender, RoutedEventArgs e)
		{
			// A false result ends the click with no message from this window.
			if (!MainWindowParent.CheckAccountInfoExist())
				return;

			BeginRestoreFilesFromCloud();
		}

		[CatchAllExceptionHandling]
		private void BeginRestoreFilesFromCloud()
		{
			List<IFileCheckedItem<IFileItem>> checkedItems;
			_dirCloudTreeViewModelAdapter.GetListOfCheckedItems(out checkedItems);

			// A null list and an empty list get the same prompt; only a non-empty list opens the
			// restore window.
			if (checkedItems == null)
				MessageBox.Show("You MUST select an item first to restore.");
			else if (checkedItems.Count == 0)
				MessageBox.Show("You MUST select an item first to restore.");
			else
			{
				var message = string.Format("Restore {0} files from cloud service.  This may take a while...", checkedItems.Count);
				SetFooterMessage(message);
				// The checked items move to the new window, and this window closes right after
				// showing it.
				var restoreActionWindow = new RestoreActionWindow(MainWindowParent, checkedItems);
				restoreActionWindow.Show();
				Close();
			}

		}

		[ShowWaitCursor]
		public List<IFileItem> GetCloudFilesForDirectory(IDirectoryItemViewModel directoryItemViewModel, string directoryName)
		{
			if (directoryItemViewModel == null)
			{
				throw new ArgumentNullException("directoryItemViewModel");
			}
			if (directoryName == null)
			{
				throw new ArgumentNullException("directoryName");
			}

			List<IFileItem> items;
			// A cache hit returns at once; a miss, or the cache being off, falls through to the
			// cloud retrieval task. The view model is only validated, not passed on.
			if (_useCloudCache && CloudCacheRetriever.GetCloudFilesForDirectory(directoryName, this, out items))
			{
				return items;
			}

			Task<List<IFileItem>> task = _retrieveTask.DoGetCloudFilesforDirectory(directoryName, this, null);

			//wait for the task to complete
			if (!task.Wait(10))
			{
				Thread.Sleep(10);
			}

			// If the task is not done within 10 ms the thread sleeps another 10 ms; Result then
			// blocks until the task finishes and rethrows a failure wrapped in AggregateException,
			// so the method always returns synchronously.
			return task.Result;
		}

		public List<IDirectoryItem> GetCloudDirectoriesForDirectory(IDirectoryItemViewModel directoryItemViewModel, string directoryName)
		{
			if (directoryItemViewModel == null)
			{
				throw new ArgumentNullException("directoryItemViewModel");
			}
			if (directoryName == null)
			{
				throw new ArgumentNullException("directoryName");
			}

			List<IDirectoryItem> items;
			// Same cache-first order as the files lookup, but here the view model is passed both
			// to the cache and to the retrieval task.
			if (_useCloudCache && CloudCacheRetriever.GetCloudDirectoriesForDirectory(directoryName, this, directoryItemViewModel, out items))
			{
				return items;
			}

			Task<List<IDirectoryItem>> task = _getDirectoryTask.DoGetCloudDirectoriesForDirectory(directoryItemViewModel, directoryName, this);

			//wait for the task to complete
			if (!task.Wait(10))
			{
				Thread.Sleep(10);
			}

			// Result blocks until the task completes, as in the files lookup.
			return task.Result;
		}

		[CatchAllExceptionHandling]
		private void GetCloudRootDirectories()
		{
            string[] directories;
            // Both paths end in CreateDirectoryCloudTreeViewTask with the same three controls;
            // only where the directory names come from differs.
            if (_useCloudCache && CloudCacheRetriever.GetCloudRootDirectories(out directories))
            {
                DirectoryTreeViewTasks.CreateDirectoryCloudTreeViewTask(
                    new DirectoryTreeViewTasks.DirectoryCloudTreeViewTaskParams
                    {
                        RestoreCloudWindow = this,
                        ListViewInstance = treeViewUserControl2.DirectoryListView,
                        TreeViewInstance = treeViewUserControl2.DetailsTreeView,
                        TreeViewUserControl = treeViewUserControl2,
                        Directories = directories
                    });
            }
            else
            {
                // Tree building then happens in the completion callback, not in this method.
                _getRootDirectoriesTask.TaskCompleted += GetRootDirectoriesTaskTaskCompleted;
                _getRootDirectoriesTask.DoGetCloudRootDirectories(this, null, null);
            }
		}

		/// <summary>
		/// Null results and empty directory arrays leave the tree unbuilt, with no message to the
		/// user.
		/// </summary>
		private void GetRootDirectoriesTaskTaskCompleted(Task<CloudRetrieveDirectories> task)
		{
			if (task.Result == null)
				return;

			if (task.Result.Directories.Length == 0)
				return;

			DirectoryTreeViewTasks.CreateDirectoryCloudTreeViewTask(new DirectoryTreeViewTasks.DirectoryCloudTreeViewTaskParams
			{
				RestoreCloudWindow = this,
				ListViewInstance = treeViewUserControl2.DirectoryListView,
				TreeViewInstance = treeViewUserControl2.DetailsTreeView,
				TreeViewUserControl = treeViewUserControl2,
				Directories = task.Result.Directories
			});

		}

		/// <summary>
		/// Shared end step for directory population and property updates: hides both footer bars
		/// and unlocks the drives and tree UI.
		/// </summary>
		private void EndCloudTransaction()
		{
			_footerProgressBarDirectories.EndFooterProgressBar();
			_footerProgressBarFiles.EndFooterProgressBar();
			UnLockUI();
		}

		#region progressbar members

		private MainWindow _mainWindowParent;
		/// <summary>
		/// True between the start and end property-update events; the populate handlers return
		/// early while it is set.
		/// </summary>
		private bool _isPropertiesUpdating;
		private readonly ConcurrentFooterListBox _concurrentFooterListBox;
		private readonly DoRetrieveFilesTask _retrieveTask;
		private readonly DoRetrieveDirectoriesTask _getDirectoryTask;
		private readonly DoRetrieveRootDirectoriesTask _getRootDirectoriesTask;
		/// <summary>
		/// Null when the cloud cache was on at construction, since the service is only started
		/// otherwise.
		/// </summary>
		private readonly ProgressBarService _progressBarService;
		internal readonly FooterProgressBar _footerProgressBarDirectories;
		internal readonly FooterProgressBar _footerProgressBarFiles;
		/// <summary>
		/// Read by both GetCloud... lookups on each call, so toggling the checkbox affects the next
		/// lookup without reloading the tree.
		/// </summary>
		private bool _useCloudCache;

		/// <summary>
		/// set message on progress bar
		/// </summary>
		/// <param name="footerMessage"></param>
		internal void SetFooterMessage(string footerMessage)
		{
			// Only null when the window was built with the parameterless constructor.
			if (_concurrentFooterListBox == null)
				return;
			_concurrentFooterListBox.AddMessage(footerMessage);
		}


		/// <summary>
		/// This is a callback for when directory data is changing the footer
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void SetFooterHeaderTextCallback(object sender, ProgressEventArgs e)
		{
			// Only events raised by a DirectoryInfoViewModel update the footer; other senders are
			// ignored.
			var vm = sender as DirectoryInfoViewModel;
			if (vm == null)
				return;
			SetFooterHeaderText(e.Message);
		}

		[CatchAllExceptionHandling]
		[OnGuiThread]
		private void SetFooterHeaderText(string message)
		{
			if (_concurrentFooterListBox == null)
				return;
			_concurrentFooterListBox.AddMessage(message);
		}



		#endregion progressbar members

		#region progress bar classes

		/// <summary>
		/// Wraps one XAML ProgressBar; every change is posted to the GUI thread through the
		/// window's OnGuiThreadMethodCall, so these methods may be called from any thread.
		/// </summary>
		public class FooterProgressBar
		{
			/// <summary>
			/// Carries the target bar and values to the GUI callback, which reads the bar from here
			/// rather than from this.
			/// </summary>
			class DispatcherParams
			{
				public FooterProgressBar FooterProgressBar;
				public double Value;
				public double Count;
			}

			private readonly RestoreCloudWindow _restoreCloudWindow;
			private readonly System.Windows.Controls.ProgressBar _footerProgressBar;

			public FooterProgressBar(RestoreCloudWindow restoreCloudWindow, System.Windows.Controls.ProgressBar footerProgressBar)
			{
				_restoreCloudWindow = restoreCloudWindow;
				_footerProgressBar = footerProgressBar;
			}

			/// <summary>
			/// Sets up the initial values for the progress bar
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			public void ResetFooterProgressBarCallback(object sender, ProgressEventArgs e)
			{
				var vm = sender as DirectoryInfoViewModel;
				if (vm == null)
					return;
				ResetFooterProgressBar(e.Value);
			}

			/// <summary>
			/// Example: ResetFooterProgressBar(250) sets the bar to 0 of 250 and shows it;
			/// SetFooterProgress(125) later fills it halfway.
			/// </summary>
			[CatchAllExceptionHandling]
			public void ResetFooterProgressBar(double count)
			{
				_restoreCloudWindow.OnGuiThreadMethodCall(SetFooterProgressBarInitValuesCallback, new DispatcherParams
				{
					FooterProgressBar = this,
					Value = 0,
					Count = count
				});
			}

			private void SetFooterProgressBarInitValuesCallback(DispatcherParams obj)
			{
				obj.FooterProgressBar._footerProgressBar.Value = obj.Value;
				obj.FooterProgressBar._footerProgressBar.Maximum = obj.Count;
				// Each reset makes the bar visible again after a previous EndFooterProgressBar hid
				// it.
				obj.FooterProgressBar._footerProgressBar.Visibility = Visibility.Visible;
			}
			/// <summary>
			/// This is a callback for when directory data is changing the footer
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			public void SetFooterProgressCallback(object sender, ProgressEventArgs e)
			{
				var vm = sender as DirectoryInfoViewModel;
				if (vm == null)
					return;
				SetFooterProgress(e.Value);
			}

			/// <summary>
			/// Only Value is sent; Maximum stays as the last reset set it.
			/// </summary>
			[CatchAllExceptionHandling]
			public void SetFooterProgress(double value)
			{
				_restoreCloudWindow.OnGuiThreadMethodCall(SetFooterProgressBarCallback, new DispatcherParams
				{
					FooterProgressBar = this,
					Value = value
				});
			}

			private void SetFooterProgressBarCallback(DispatcherParams obj)
			{
				obj.FooterProgressBar._footerProgressBar.Value = obj.Value;
			}

			/// <summary>
			/// This is a callback for when all processing is completed
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			public void EndFooterProgressBarCallback( object sender, System.EventArgs e)
			{
				var vm = sender as DirectoryInfoViewModel;
				if (vm == null)
					return;
				EndFooterProgressBar();
			}

			[CatchAllExceptionHandling]
			public void EndFooterProgressBar()
			{
				_restoreCloudWindow.OnGuiThreadMethodCall(SetFooterProgressBarVisiblityCallback, new DispatcherParams
				{
					FooterProgressBar = this,
					Value = 0.0
				});
			}

			private void SetFooterProgressBarVisiblityCallback(DispatcherParams obj)
			{
				// Hidden keeps the bar's layout space, so the footer does not shift when it
				// disappears.
				obj.FooterProgressBar._footerProgressBar.Visibility = Visibility.Hidden;
			}
		}

		/// <summary>
		/// Producer and consumer for footer text: AddMessage may be called from any thread, and one
		/// background thread moves messages to footerTextListBox on the GUI thread.
		/// </summary>
		private class ConcurrentFooterListBox : IDisposable
		{
			class DispatcherParams
			{
				public RestoreCloudWindow RestoreCloudWindow;
				public string Message;
			}

			private Thread _listBoxThread;
			private ConcurrentBag<string> _listBoxMessages;
			private bool _cancelListboxThread;
			private readonly RestoreCloudWindow _restoreCloudWindow;

			public ConcurrentFooterListBox(RestoreCloudWindow restoreCloudWindow)
			{
				_restoreCloudWindow = restoreCloudWindow;
				StartListViewThread();
			}

			public void AddMessage(string message)
			{
				_listBoxMessages.Add(message);
			}

			private void StartListViewThread()
			{
				// A background thread does not keep the process alive if Dispose is never called.
				_listBoxThread = new Thread(PopulateListViewCallback)
				{
					IsBackground = true
				};
				// The bag is created before Start, because the new thread reads it from its first
				// loop pass.
				_listBoxMessages = new ConcurrentBag<string>();
				_listBoxThread.Start(this);
			}

			private void PopulateListViewCallback(object state)
			{
				var footerListBox = (ConcurrentFooterListBox)state;
				while (!footerListBox._cancelListboxThread)
				{
					// At most one message is taken per 10 ms pass, about 100 per second;
					// ConcurrentBag keeps no order, so messages are shown in whatever order
					// TryTake yields them.
					if (!footerListBox._listBoxMessages.IsEmpty)
					{
						string message;
						if (footerListBox._listBoxMessages.TryTake(out message))
							footerListBox.AddListboxMessage(message);
					}
					Thread.Sleep(10);
				}
			}

			/// <summary>
			/// Each message gets its own OnGuiThreadMethodCall, so this thread never waits on the
			/// GUI.
			/// </summary>
			private void AddListboxMessage(string message)
			{
				_restoreCloudWindow.OnGuiThreadMethodCall(AddListboxItemCallback, new DispatcherParams
				{
					RestoreCloudWindow = _restoreCloudWindow,
					Message = message
				});
			}

			private void AddListboxItemCallback(DispatcherParams obj)
			{
				// Each message becomes a new navy TextBlock of size 8; items are only ever added,
				// never removed.
				obj.RestoreCloudWindow.footerTextListBox.Items.Add(new TextBlock
				{
					Text = obj.Message,
					FontSize = 8,
					Foreground = Brushes.Navy
				});
			}

			/// <summary>
			/// Stops the polling loop and waits up to 500 ms for the thread to exit; messages still
			/// in the bag are not shown.
			/// </summary>
			public void Dispose()
			{
				_cancelListboxThread = true;
				_listBoxThread.Join(500);
				_listBoxThread = null;
			}
		}

		#endregion

		#region UI Lock/Unlock UI
		/// <summary>
		/// Passing false disables both the drive selector and the tree; UnLockUI passes true to
		/// enable them again.
		/// </summary>
		[CatchAllExceptionHandling]
		[OnGuiThread]
		public void LockUI()
		{
			treeViewUserControl2.LockUnLockDrivesUi(false);
			treeViewUserControl2.LockUnLockTreeViewUi(false);
		}

		[CatchAllExceptionHandling]
		[OnGuiThread]
		public void UnLockUI()
		{
			treeViewUserControl2.LockUnLockDrivesUi(true);
			treeViewUserControl2.LockUnLockTreeViewUi(true);
		}


		#endregion UI Lock/UnLockUI

		/// <summary>
		/// Saves tree settings, releases the progress bar window's topmost state, stops the footer
		/// thread, then removes this window's handlers from the static events.
		/// </summary>
		private void RestoreCloudTool_Closing(object sender, CancelEventArgs e)
		{
			if (treeViewUserControl2 != null)
				treeViewUserControl2.SaveUserSettings();

			if (_progressBarService != null)
				_progressBarService.SetTopMostWindow(false);

			if (_concurrentFooterListBox != null)
				_concurrentFooterListBox.Dispose();

			DirectoryInfoViewModel.StartPopluateDirectories -= DirectoryCloudItemViewModel_StartPopluateDirectories;
			DirectoryInfoViewModel.EndPopulateDirectories -= DirectoryCloudItemViewModel_EndPopulateDirectories;
			DirectoryInfoViewModel.StartPopulateFiles -= DirectoryCloudItemViewModel_StartPopulateFiles;
			DirectoryInfoViewModel.EndPopulateFiles -= DirectoryCloudItemViewModel_EndPopulateFiles;
			DirectoryInfoViewModel.StartUpdatePropertyValues -= DirectoryCloudItemViewModel_StartUpdatePropertyValues;
			DirectoryInfoViewModel.EndUpdatePropertyValues -= DirectoryCloudItemViewModel_EndUpdatePropertyValues;
			// The footer callbacks DirectoryTreeViewTasks added to the static tree item events.
			TreeViewItemViewModel.ResetProgressBar -= _footerProgressBarDirectories.ResetFooterProgressBarCallback;
			TreeViewItemViewModel.SetProgressValue -= _footerProgressBarDirectories.SetFooterProgressCallback;
			TreeViewItemViewModel.EndProgressBar -= _footerProgressBarDirectories.EndFooterProgressBarCallback;
			TreeViewItemViewModel.SetFooterHeaderText -= SetFooterHeaderTextCallback;
		}

		/// <summary>
		/// Raises CancelCurrentOperation, which the constructor wired to
		/// DirectoryInfoViewModel.CancelAsyncOperation.
		/// </summary>
		[CatchAllExceptionHandling]
		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			if (CancelCurrentOperation != null)
				CancelCurrentOperation(this, EventArgs.Empty);
		}

		[CatchAllExceptionHandling]
		private void btnDelete_Click(object sender, RoutedEventArgs e)
		{
			List<IFileCheckedItem<IFileItem>> checkedItems;
			_dirCloudTreeViewModelAdapter.GetListOfCheckedItems(out checkedItems);

			// Same checks and hand-off as restore, but opens DeleteEmptyWindow with the checked
			// items before closing.
			if (checkedItems == null)
				MessageBox.Show("You MUST select an item first to delete.");
			else if (checkedItems.Count == 0)
				MessageBox.Show("You MUST select an item first to delete.");
			else
			{
				var message = string.Format("Deleting {0} files from cloud service.  This may take a while...", checkedItems.Count);
				SetFooterMessage(message);
				var deleteEmptyWindow = new DeleteEmptyWindow(MainWindowParent, checkedItems);
				deleteEmptyWindow.Show();
				Close();
			}


		}



		#region ILockUnlockUI


		/// <summary>
		/// Set only by the constructor that takes the main window; it stays null after the
		/// parameterless constructor.
		/// </summary>
		public MainWindow MainWindowParent
		{
			get { return _mainWindowParent; }

			private set
			{
				_mainWindowParent = value;
			}
		}

		public IMiniProgressBar MiniProgressBar
		{
			[CatchAllExceptionHandling]
			get
			{
				return MainWindowParent == null ? null : MainWindowParent.MiniProgressBar;
			}
			[CatchAllExceptionHandling]
			set
			{
				// With no parent yet, the assignment is deferred to a task that loops until
				// MainWindowParent is set, then passes the value on.
				if (MainWindowParent == null)
				{
					Task.Factory.StartNew(() =>
					{
						while (MainWindowParent == null)
						{ }
						MainWindowParent.MiniProgressBar = value;
					});
				}
				else
					MainWindowParent.MiniProgressBar = value;

			}
		}

		/// <summary>
		/// Forwards to the main window's factory; with no parent the getter returns null and the
		/// setter does nothing.
		/// </summary>
		public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
		{
			get
			{
				return MainWindowParent == null ? null : MainWindowParent.IclDuplexChannelFactory;
			}
			set
			{
				if (MainWindowParent != null)
					MainWindowParent.IclDuplexChannelFactory = value;
			}
		}

		public IclWebCommService CurrentChannel { get; set; }

		/// <summary>
		/// Exposes the duplex channel factory as the communication object; the setter is private
		/// and always throws InvalidOperationException.
		/// </summary>
		public ICommunicationObject CommunicationObject
		{
			[CatchAllExceptionHandling]
			get { return IclDuplexChannelFactory; }
			[CatchAllExceptionHandling]
			private set
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Runs action with paramItem on this window's dispatcher from a new thread, so the caller
		/// returns at once. Each call makes its own thread, so two quick calls may reach the GUI in
		/// either order.
		/// </summary>
		[CatchAllExceptionHandling]
		public void OnGuiThreadMethodCall<T>(Action<T> action, T paramItem) where T : class
		{
			ThreadStart threadStart = () => {
				// Send is the highest dispatcher priority, so the action runs ahead of other
				// queued dispatcher work.
				var operation = Dispatcher.BeginInvoke(DispatcherPriority.Send, action, paramItem);
				DispatcherOperationStatus status = operation.Status;
				// Waits in 1 s slices until the operation completes, and stops early if it is
				// aborted, for example when the dispatcher shuts down.
				while (status != DispatcherOperationStatus.Completed)
				{
					status = operation.Wait(TimeSpan.FromMilliseconds(1000));
					if (status == DispatcherOperationStatus.Aborted)
						break;
				}
			};

			new Thread(threadStart).Start();
		}
		#endregion ILockUnlockUI

		/// <summary>
		/// Also stores the choice in the RestoreWindowUseCloudCache setting; the tree already
		/// loaded is not rebuilt.
		/// </summary>
		private void checkBoxUseCloudCache_Checked(object sender, RoutedEventArgs e)
		{
			_useCloudCache = true;
			Settings.Default.RestoreWindowUseCloudCache = true;
		}

		private void checkBoxUseCloudCache_Unchecked(object sender, RoutedEventArgs e)
		{
			_useCloudCache = false;
			Settings.Default.RestoreWindowUseCloudCache = false;
		}
	}
}
