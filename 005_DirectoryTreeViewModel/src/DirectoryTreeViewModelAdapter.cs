/*
 * Builds the desktop drive and folder view. The constructor registers the adapter in the main
 * window's Unity container. It then fills a DriveViewModel with one entry per system drive, queues
 * that model as the list view's DataContext and subscribes to drive selection. When a drive is
 * selected, the handler records the prior and current drive on the tree control. It wraps that
 * drive's root directory in a one-item DirectoryViewModel, queues it as the tree view's
 * DataContext and then raises DriveSelected. The progress methods attach callers' handlers to
 * static events on TreeViewItemViewModel.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using RalvaFen;
using DirectoryTreeViewModel.Delegates;
using System.IO;
using DirectoryTreeViewModel.ViewModel.DriveViewModel;
using System.Collections.ObjectModel;
using TreeViewInterface;
using ICLInterface;
using AttributesCodeInjector.AttsException;
using DirectoryTreeViewModel.Enums;
using DirectoryTreeViewModel.ViewModel.DirectoryViewModel;
using RalvaFen.Interfaces.DriveViewInterfaces;
using RalvaFen.Interfaces.DirectoryViewInterfaces;
using System.Windows.Threading;
using DirectoryViewModelBase.Enums;
using Unity;
using DirectoryViewModelBase.BaseClasses;

namespace DirectoryTreeViewModel 
{
    public class DirectoryTreeViewModelAdapter : DirectoryTreeViewModelAdapterBase
    {
        private readonly TreeViewUserControl _treeViewUserControl;
        private readonly ListView _directoryListView;
        private readonly TreeView _treeView;
        private readonly DriveViewModel _driveViewModel;
        private readonly ILockUnlockUI _lockUnlockUi;

        /// <summary>
        /// Raised when a drive has been selected.
        /// </summary>
        public event SelectedItemEventHandler DriveSelected;

        /// <summary>
        /// Represents the tree view itself.
        /// </summary>
        public TreeViewUserControl TreeViewUserControl { get { return _treeViewUserControl; } }

        /// <summary>
        /// Each step needs the one before: registration needs ViewModelType from the base
        /// constructor, and the drive items need _driveViewModel.
        /// </summary>
        [CatchAllExceptionHandling]
        public DirectoryTreeViewModelAdapter(IMainWindow mainWindow, TreeViewUserControl treeViewUserControl,
            ListView listView, TreeView treeView)
            : base(mainWindow, ViewModelTypeEnum.Desktop, (int)DirectoryTreeViewModelAdapterEnum.Desktop)
        {
            _treeViewUserControl = treeViewUserControl;
            _directoryListView = listView;
            _treeView = treeView;
            // The main window must also implement ILockUnlockUI, or this cast throws
            // InvalidCastException while the adapter is being built.
            _lockUnlockUi = (ILockUnlockUI)mainWindow;
		
            //register instance
            mainWindow.UnityContainer.RegisterInstance(typeof(DirectoryTreeViewModelAdapter),
                                                       ViewModelType.ToString(), this);
            // Registering the same instance under the base type too, with the same name, lets
            // lookups by either type resolve this adapter.
            mainWindow.UnityContainer.RegisterInstance(typeof (DirectoryTreeViewModelAdapterBase),
			                                           ViewModelType.ToString(), this);

            //instantiate
            _driveViewModel = new DriveViewModel(mainWindow, ViewModelType);

            //get drives; 
            System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
            // No filtering is done: every drive GetDrives returns gets its own view model, so a
            // machine with C: and D: gives a two-item collection.
            var driveItems =
                new ObservableCollection<IDriveItemViewModel>(drives.Select(
                    driveInfo => new DriveInfoViewModel(mainWindow, ViewModelType, _driveViewModel, 
                        new DesktopDataModel.DriveDataModel.DriveInfoItem(driveInfo)))
                        .ToList());
            _driveViewModel.Drives = driveItems;

            //set context - queue with dispatcher (this is to ensure any data binding is queued)
            treeViewUserControl.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                                       new Action<ListView, DriveViewModel>(SetDataContext),
                                                       _directoryListView, new object[]
                                                                               {
                                                                                   _driveViewModel
                                                                               });
            
            //events; so any future nodes that are selected will raise an event in our
            //adapter.  This is simply middle man pattern here so we can ensure
            //everything goes well when a drive/folder has been selected.
            _driveViewModel.SelectedItemEvent += DriveInfoViewModel_SelectedItemEvent;
        }

        /// <summary>
        /// Runs through the dispatcher, so the DataContext is set on the control's thread after
        /// earlier queued work.
        /// </summary>
        private void SetDataContext(ListView listView, DriveViewModel driveViewModel)
        {
            //data-context
            listView.DataContext = driveViewModel;
        }

        /// <summary>
        /// Builds a one-element array so the new tree has the selected drive's root directory as
        /// its only top node.
        /// </summary>
        private void DriveInfoViewModel_SelectedItemEvent(object sender, SelectedItemEventArgs e)
        {
            //onto directory info object model
            var driveInfos = new DesktopDataModel.DirectoryDataModel.DirectoryInfoItem[1];
            driveInfos[0] = new DesktopDataModel.DirectoryDataModel.DirectoryInfoItem(e.DirectoryInfo);

            //set for treeViewUserControl
            TreeViewUserControl.PriorDriveSelected = TreeViewUserControl.CurrentDriveSelected;
            // The old current drive becomes the prior one. Selecting C:\ and then D:\ leaves Prior
            // "C:\" and Current "D:\". e.DriveInfo must be non-null here.
            TreeViewUserControl.CurrentDriveSelected = e.DriveInfo.Name;
            
            //create view model
            var items =
                new ObservableCollection<IDirectoryItemViewModel>(driveInfos.Select(
                    directoryInfo => new DirectoryInfoViewModel(MainWindowParent, ViewModelType,
                                                                TreeViewUserControl, directoryInfo, null, null))
                        .ToList());
            // A new DirectoryViewModel is built on every selection, replacing the tree's whole
            // model rather than updating it.
            var directoryViewModel =
                new DirectoryViewModel(MainWindowParent, ViewModelType, items);

            //queue with dispatcher - to make sure any data binding is queued
            TreeViewUserControl.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                                       new Action<TreeView, DirectoryViewModel>(SetTreeViewContext), _treeView,
                                                       new object[]
                                                           {
                                                               directoryViewModel
                                                           });

            //raise event, we selected a drive
            OnDriveSelected(e);
        }

        /// <summary>
        /// Called through the dispatcher, like SetDataContext, so the tree's DataContext changes on
        /// its own thread.
        /// </summary>
        private void SetTreeViewContext(TreeView treeView, DirectoryViewModel directoryViewModel)
        {
            //data-context
            treeView.DataContext = directoryViewModel;
        }

        [CatchAllExceptionHandling]
        private void OnDriveSelected(SelectedItemEventArgs e)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot leave a null to invoke.
            var temp = DriveSelected;
            if (temp != null)
            {
                temp(this, e);
            }
        }

        #region Progress Bar Handlers

        /// <summary>
        /// The handler is checked for null before it is attached, so a null argument throws and
        /// leaves the event unchanged.
        /// </summary>
        [CatchAllExceptionHandling]
        public void SetProgressBarResetCallback(EventHandler<ProgressEventArgs> resetProgressBarCallback)
        {
            if (resetProgressBarCallback == null)
            {
                throw new ArgumentNullException("resetProgressBarCallback");
            }

            // The event is static, so the handler is shared by every TreeViewItemViewModel and
            // every adapter. Each call adds it once more, so two calls make it run twice per
            // raise.
            TreeViewItemViewModel.ResetProgressBar += resetProgressBarCallback;
        }

        [CatchAllExceptionHandling]
        public void SetProgressBarValueCallback(EventHandler<ProgressEventArgs> setProgressValueCallback)
        {
            if (setProgressValueCallback == null)
            {
                throw new ArgumentNullException("setProgressValueCallback");
            }

            // Same static subscription as above: repeated calls stack the handler.
            TreeViewItemViewModel.SetProgressValue += setProgressValueCallback;
        }

        [CatchAllExceptionHandling]
        public void SetEndProgressBarCallback(EventHandler setEndProgressCallback)
        {
            if (setEndProgressCallback == null)
            {
                throw new ArgumentNullException("setEndProgressCallback");
            }

            // Uses plain EventHandler, unlike the others, so no ProgressEventArgs reach this
            // callback.
            TreeViewItemViewModel.EndProgressBar += setEndProgressCallback;
        }

        [CatchAllExceptionHandling]
        public void SetFooterHeaderTextCallback(EventHandler<ProgressEventArgs> setFooterHeaderCallback)
        {
            if (setFooterHeaderCallback == null)
            {
                throw new ArgumentNullException("setFooterHeaderCallback");
            }

            // Added to a static event, so it stays attached for as long as the type is loaded
            // unless it is removed.
            TreeViewItemViewModel.SetFooterHeaderText += setFooterHeaderCallback;
        }

        #endregion
    }
}
