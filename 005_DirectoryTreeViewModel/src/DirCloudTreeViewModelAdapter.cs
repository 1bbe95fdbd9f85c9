/*
 * Wires the cloud drive list and the cloud directory tree into WPF controls. The constructor
 * registers the adapter in the Unity container and builds a drive view model from the given drive
 * names. It queues that model as the list view's DataContext and subscribes to drive selection. On
 * each selection it records the prior and current drive, builds a fresh one-node directory tree
 * rooted at the drive and binds it to the tree view. It then raises DriveSelected. The progress
 * setters attach caller handlers to static TreeViewItemViewModel events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using DirectoryTreeViewModel.CloudDataModel.DirectoryDataModel;
using DirectoryTreeViewModel.CloudDataModel.DriveDataModel;
using DirectoryTreeViewModel.Delegates;
using DirectoryTreeViewModel.ViewModel.DirectoryViewModel;
using DirectoryTreeViewModel.ViewModel.DriveViewModel;
using DirectoryViewModelBase.BaseClasses;
using ICLInterface;
using RalvaFen;
using RalvaFen.Interfaces.DirectoryViewInterfaces;
using RalvaFen.Interfaces.DriveViewInterfaces;
using TreeViewInterface;
using Unity;
using DirectoryViewModelBase.Enums;
using AttributesCodeInjector.AttsException;


namespace DirectoryTreeViewModel
{
    public class DirCloudTreeViewModelAdapter : DirectoryTreeViewModelAdapterBase
    {
        private readonly TreeViewUserControl _treeViewUserControl;
        private readonly ListView _directoryListView;
        private readonly TreeView _treeView;
        private readonly DriveViewModel _driveCloudViewModel;

        private DirectoryViewModel _directoryCloudViewModel;

        private readonly ILockUnlockUI _lockUnlockUi;
        public event SelectedItemEventHandler DriveSelected;

        public TreeViewUserControl TreeViewUserControl
        {
            get { return _treeViewUserControl; }
        }

        public DriveViewModel DriveCloudViewModel
        {
            get { return _driveCloudViewModel; }
        }




        [CatchAllExceptionHandling]
        public DirCloudTreeViewModelAdapter(IMainWindow mainWindow, TreeViewUserControl treeViewUserControl,
            ListView listView,
            TreeView treeView, string[] drives)
            : base(mainWindow, ViewModelTypeEnum.DirectoryCloudTree, 2378)
        {
            _treeViewUserControl = treeViewUserControl;
            _directoryListView = listView;
            _treeView = treeView;

            // Direct cast, so the main window must implement ILockUnlockUI or the constructor
            // throws InvalidCastException.
            _lockUnlockUi = (ILockUnlockUI)mainWindow;

            //Register the ViewModelAdapter
            mainWindow.UnityContainer.RegisterInstance(typeof(DirCloudTreeViewModelAdapter),
                ViewModelTypeEnum.DirectoryCloudTree.ToString(), this);

            // The same instance is registered under both the concrete and the base type with the
            // name "DirectoryCloudTree". Resolving either type by that name returns this adapter.
            mainWindow.UnityContainer.RegisterInstance(typeof (DirectoryTreeViewModelAdapterBase),
                ViewModelTypeEnum.DirectoryCloudTree.ToString(), this);

            _driveCloudViewModel = new DriveViewModel(mainWindow, ViewModelTypeEnum.DirectoryCloudTree);

            // Creates one DriveInfoViewModel per drive name, in array order. An empty array gives
            // an empty drive list, and a null array makes Select throw ArgumentNullException.
            _driveCloudViewModel.Drives =
                new ObservableCollection<IDriveItemViewModel>(
                    drives.Select(
                        driveName =>
                            new DriveInfoViewModel(mainWindow, ViewModelTypeEnum.DirectoryCloudTree,
                                _driveCloudViewModel, new DriveCloudItem(driveName))).ToList());

            // BeginInvoke only queues the assignment, so the constructor returns before the list
            // view is bound. The binding appears once the dispatcher runs the queued call.
            listView.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                new Action<ListView, DriveViewModel>(SetDataContextCallback), _directoryListView,
                _driveCloudViewModel);

            _driveCloudViewModel.SelectedItemEvent += _driveCloudViewModel_SelectedItemEvent;
        }

        private void SetDataContextCallback(ListView listView, DriveViewModel driveCloudViewModel)
        {
            listView.DataContext = driveCloudViewModel;
        }

        [CatchAllExceptionHandling]
        private void _driveCloudViewModel_SelectedItemEvent(object sender, SelectedItemEventArgs e)
        {
            // The current drive is copied to the prior one before being overwritten, so the user
            // control always holds the last two selections.
            TreeViewUserControl.PriorDriveSelected = TreeViewUserControl.CurrentDriveSelected;
            TreeViewUserControl.CurrentDriveSelected = e.DirectoryName;

            // The tree root is a single item whose name and path are both the selected drive name.
            // The tree is rebuilt from scratch on every selection.
            IEnumerable<DirectoryCloudItem> directoryList = new[]
                {
                    new DirectoryCloudItem(MainWindowParent, null, e.DirectoryName, e.DirectoryName)
                };

            ObservableCollection<IDirectoryItemViewModel> driveItemCloudViewModelList =
                new ObservableCollection<IDirectoryItemViewModel>(directoryList.Select(directoryItem =>
                        new DirectoryInfoViewModel(MainWindowParent,
                            ViewModelType,
                            TreeViewUserControl,
                            directoryItem)).ToList());

            _directoryCloudViewModel = new DirectoryViewModel(MainWindowParent, ViewModelType,
                driveItemCloudViewModelList);

            // Invoke runs synchronously, so the tree view already shows the new directory model
            // when DriveSelected is raised below.
            _treeView.Dispatcher.Invoke(DispatcherPriority.Normal,
                new Action<TreeView, DirectoryViewModel>(SetTreeViewContext), _treeView, _directoryCloudViewModel);

            OnDriveSelected(e);
        }

        private void SetTreeViewContext(TreeView treeView, DirectoryViewModel directoryCloudViewModel)
        {
            treeView.DataContext = directoryCloudViewModel;
        }

        [CatchAllExceptionHandling]
        private void OnDriveSelected(SelectedItemEventArgs e)
        {
            // With no subscribers the event is null, and the selection ends quietly.
            if (DriveSelected != null)
            {
                DriveSelected(this, e);
            }
        }

        [CatchAllExceptionHandling]
        public void SetProgressBarResetCallback(EventHandler<ProgressEventArgs> resetProgressBarCallback)
        {
            if (resetProgressBarCallback == null)
                throw new ArgumentNullException("resetProgressBarCallback");

            // TreeViewItemViewModel's event is static, so the handler fires for progress from
            // every tree item. Each call adds another subscription, and passing the same delegate
            // twice makes it run twice.
            TreeViewItemViewModel.ResetProgressBar += resetProgressBarCallback;
        }

        [CatchAllExceptionHandling]
        public void SetProgressBarValueCallback(EventHandler<ProgressEventArgs> setProgressValueCallback)
        {
            if (setProgressValueCallback == null) throw new ArgumentNullException("setProgressValueCallback");

            // Also a static event, so a registered handler stays attached, and its target stays
            // reachable, until something unsubscribes it.
            TreeViewItemViewModel.SetProgressValue += setProgressValueCallback;
        }

        [CatchAllExceptionHandling]
        public void SetEndProgressBarCallback(EventHandler setEndProgressCallback)
        {
            if (setEndProgressCallback == null) throw new ArgumentNullException("setEndProgressCallback");

            TreeViewItemViewModel.EndProgressBar += setEndProgressCallback;
        }

        [CatchAllExceptionHandling]
        public void SetFooterHeaderTextCallback(EventHandler<ProgressEventArgs> setFooterHeaderCallback)
        {
            if(setFooterHeaderCallback == null)
                throw new ArgumentNullException("setFooterHeaderCallback");

            TreeViewItemViewModel.SetFooterHeaderText += setFooterHeaderCallback;
        }


        /// <summary>
        /// Wraps a cloud directory in a DirectoryInfoViewModel the same way the selection handler
        /// builds the tree root.
        /// </summary>
        private IDirectoryItemViewModel CloudDataModelSelect(DirectoryCloudItem directoryItem)
        {
            return new DirectoryInfoViewModel(MainWindowParent, ViewModelType,
                TreeViewUserControl, directoryItem);
        }
    }
}
