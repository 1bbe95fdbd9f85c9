#region Using Directives

using Attributes;

using DeployLX.Licensing.v4;

using ICLInterface;

using LogItemXmlIO;

using MEFLoggerWpfWindow;

using PostSharp.Aspects;

using StorageTools;

using System;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;

using SolveDor;
using RalteDor.CopyController;
using RalteDor.TalvaNix;
using RalteDor.IclWebCommServiceRef;
using RalteDor.TaskActions;
using RalteDor.UpdateController;
using LockUnlockTreeViewModel;
using TreeViewInterface;
using Microsoft.Win32;
using CredentialStore;

using CSUtilities.Convert;
using Amazon.LS;

using MEFLoggerInterfaces;

#endregion
namespace RalteDor
{
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : ILockUnlockUI
    {
        #region shutDownTasks_TaskCompleted
        private void shutDownTasks_TaskCompleted(System.Threading.Tasks.Task obj)
        {
            // This runs whenever the shutdown task ends, whether it completed, faulted or was
            // cancelled, and the state of obj is not checked.
            Task.CancelAllRepeatingAsyncTasks();
        }
        #endregion
        #region DisposePollLoggerMessages
        /// <summary>
        /// The body is empty; any effect comes from the attribute applied to this method. The same
        /// holds for the other empty methods here that carry an attribute.
        /// </summary>
        [MainWindowPollLoggerMessagesCancellationToken]
        internal void DisposePollLoggerMessages()
        {
        }
        #endregion
        #region DisposeOfMiniProgressBar
        [MainWindowMiniProgressBarDispose]
        internal void DisposeOfMiniProgressBar()
        {
        }
        #endregion
        #region DoSaveUserSettings
        [DoSaveUserSettings]
        internal void DoSaveUserSettings()
        {
        }
        #endregion
        #region NullPointerRefs
        [NullPointerRefs]
        internal void NullPointerRefs()
        {
        }
        #endregion
        #region CloseWcfChannels
        [CloseWcfChannels]
        internal void CloseWcfChannels()
        {
        }
        #endregion
        #region DisposeOfPollWcfService
        [DisposeOfPollWcfService]
        internal void DisposeOfPollWcfService()
        {
        }
        #endregion
        #region DisposeOfPollLoggerMessages
        [DisposeOfPollLoggerMessages]
        internal void DisposeOfPollLoggerMessages()
        {
        }
        #endregion
        #region DisposeOfProgressBarWindow
        [DisposeOfProgressBarWindow]
        internal void DisposeOfProgressBarWindow()
        {
        }
        #endregion
        #region SaveBackupCheckedItems
        [SaveBackupCheckedItems]
        internal void SaveBackupCheckedItems()
        {
        }
        #endregion
        #region FlushAndCloseAllTraceListeners
        [FlushAndCloseAllTraceListeners]
        internal void FlushAndCloseAllTraceListeners(IclWebCommService currentChannel)
        {
        }
        #endregion
        #region ClearBackupList
        [ClearBackupList]
        internal void ClearBackupList(IclWebCommService currentChannel)
        {
            // With a null channel nothing is cleared. The backup list is keyed by IC.PriKey of
            // BackupTreeUserName, so the key follows that user name.
            if (currentChannel != null) currentChannel.ClearBackupList(IC.PriKey(BackupTreeUserName));
        }
        #endregion
        #region cbUseCompression_Click
        private void cbUseCompression_Click(object sender, RoutedEventArgs e)
        {
            // A null channel is passed, so which channel is used is left to WCFProxy.Use and the
            // attribute on the target method.
            DoWCFDoCompression(null);
        }
        #endregion
        [OnWCFProxyCallTest]
        private void DoWCFDoCompression(IclWebCommService currentChannel)
        {
            // The value comes from MainWindow.s.doCompression, not from the checkbox, so that
            // setting must already match the box when this runs.
            WCFProxy.Use(currentChannel, proxy => { proxy.UseCompression = MainWindow.s.doCompression; });
        }
        #region cbCompressionGZip_Click
        private void cbCompressionGZip_Click(object sender, RoutedEventArgs e)
        {
            // The GZip box chooses between two types: checked gives GZip, and unchecked or
            // indeterminate gives SevenZip.
            DoWCFUseCompressionType(null, (cbCompressionGZip.IsChecked == true) ? CompressionType.GZip : CompressionType.SevenZip);
        }
        #endregion
        #region cbCompressionDotNetZip_Click
        private void cbCompressionDotNetZip_Click(object sender, RoutedEventArgs e)
        {
            // This maps the opposite way to the GZip box: checked gives SevenZip, and unchecked
            // gives GZip.
            DoWCFUseCompressionType(null, (cbCompressionDotNetZip.IsChecked == true) ? CompressionType.SevenZip : CompressionType.GZip);
        }
        #endregion
        [OnWCFProxyCallTest]
        private void DoWCFUseCompressionType(IclWebCommService currentChannel, CompressionType useCompressionTypeEnum)
        {
            WCFProxy.Use(currentChannel, proxy => { proxy.CompressionTypeEnum = useCompressionTypeEnum; });
        }
        #region cbUseEncryption_Click
        private void cbUseEncryption_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion


        #region cbUseFileChunks_Click
        private void cbUseFileChunks_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true turns the indeterminate state
            // into false.
            DoWcfTransferInChunks(null, cbUseFileChunks.IsChecked == true);
        }
        #endregion
        [OnWCFProxyCallTest]
        private void DoWCFUseCloudService(IclWebCommService currentChannel, CloudService useCloudService)
        {
            WCFProxy.Use(currentChannel, proxy => { proxy.CloudServiceEnum = useCloudService; });
        }
        #region btnCancel_Click
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // The null check skips the event when nothing is subscribed; without it, raising the
            // event would throw.
            if (OnCancel != null) OnCancel(this, EventArgs.Empty);
        }
        #endregion
        #region menuItem_StartService_Click
        private void menuItem_StartService_Click(object sender, RoutedEventArgs e)
        {
            // Starting and stopping are both delegated to the poll task, so _doPollWcfServiceTask
            // must be set before these menu items are used.
            _doPollWcfServiceTask.StartWcfService();
        }
        #endregion
        #region menuItem_StopService_Click
        private void menuItem_StopService_Click(object sender, RoutedEventArgs e)
        {
            _doPollWcfServiceTask.StopWcfService();
        }
        #endregion
        private void miTest_Click(object sender, RoutedEventArgs e)
        {
        }
        #region btnScheduler_Click
        private void btnScheduler_Click(object sender, RoutedEventArgs e)
        {
            ShowSchedulerWindow();
        }

        private void ShowSchedulerWindow()
        {
            SchedulerWindow sw = new SchedulerWindow(this);
            // ShowDialog blocks this handler until the scheduler window closes. The window
            // receives this one through its constructor.
            sw.ShowDialog();
        }

        #endregion
        #region Lock/UnLock UI
        #region LockUI
        public void LockUI()
        {
        }
        #endregion
        #region UnLockUI
        public void UnLockUI()
        {
        }
        #endregion
        #endregion
    }
}
