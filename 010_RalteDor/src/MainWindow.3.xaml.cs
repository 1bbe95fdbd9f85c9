/*
 * Connects the main window's compression, chunking, cancel, service and scheduler controls to
 * actions on an IclWebCommService channel, a cancel event, a polling task and a scheduler window.
 * Click handlers pass a null channel to helpers marked with OnWCFProxyCallTest, and those helpers
 * call the channel directly. Cancel raises the CancelCurrentOperation event instead of calling the
 * service. Service start and stop go through the _doPollWcfServiceTask field.
 */
#region Using Directives

using Attributes;

using ICLInterface;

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
using RalteDor.IclWebCommServiceRef;
using RalteDor.TaskActions;
using TreeViewInterface;
using Microsoft.Win32;
using CredentialStore;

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
        #region ClearBackupList
        /// <summary>
        /// Unlike the private helpers below, this one is internal and checks for a null channel
        /// itself before calling the service.
        /// </summary>
        [OnWCFProxyCallTest]
        internal void ClearBackupList(IclWebCommService currentChannel)
        {
            // With a null channel nothing is cleared.
            if (currentChannel != null) currentChannel.ClearBackupLists();
        }
        #endregion
        #region cbUseCompression_Click
        private void cbUseCompression_Click(object sender, RoutedEventArgs e)
        {
            // A null channel is passed, so which channel is used is left to the attribute on the
            // target method.
            DoWCFDoCompression(null);
        }
        #endregion
        [OnWCFProxyCallTest]
        private void DoWCFDoCompression(IclWebCommService currentChannel)
        {
            // The nullable IsChecked value is passed on unchanged, so an indeterminate box reaches
            // the service as null rather than false.
            currentChannel.DoCompression(cbUseCompression.IsChecked);
        }
        #region cbCompressionGZip_Click
        private void cbCompressionGZip_Click(object sender, RoutedEventArgs e)
        {
            // The GZip box chooses between two types: checked gives MicrosoftGZipStream, and
            // unchecked gives DotNetZip.
            DoWCFUseCompressionType(null, (cbCompressionGZip.IsChecked == true) ? CompressionType.MicrosoftGZipStream : CompressionType.DotNetZip);
        }
        #endregion
        #region cbCompressionDotNetZip_Click
        private void cbCompressionDotNetZip_Click(object sender, RoutedEventArgs e)
        {
            // This maps the opposite way to the GZip box: checked gives DotNetZip, and unchecked
            // gives MicrosoftGZipStream.
            DoWCFUseCompressionType(null, (cbCompressionDotNetZip.IsChecked == true) ? CompressionType.DotNetZip : CompressionType.MicrosoftGZipStream);
        }
        #endregion
        [OnWCFProxyCallTest]
        private void DoWCFUseCompressionType(IclWebCommService currentChannel, CompressionType useCompressionTypeEnum)
        {
            // No null check on the channel is made here; both click handlers above pass null and
            // one of the two compression types.
            currentChannel.UseCompressionType(useCompressionTypeEnum);
        }
        #region cbUseEncryption_Click
        private void cbUseEncryption_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion


        #region cbUseFileChunks_Click
        private void cbUseFileChunks_Click(object sender, RoutedEventArgs e)
        {
            // Comparing with true turns an unchecked or indeterminate box into false, unlike the
            // compression handler, which passes IsChecked through as is.
            DoWcfTransferInChunks(null, cbUseFileChunks.IsChecked == true);
        }
        #endregion
        [OnWCFProxyCallTest]
        private void DoWCFUseCloudService(IclWebCommService currentChannel, CloudService useCloudService)
        {
            // The chosen CloudService value is forwarded to the channel without a null check.
            currentChannel.UseCloudServiceType(useCloudService);
        }
        #region btnCancel_Click
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Checking for subscribers first avoids a NullReferenceException when nothing has
            // registered for cancellation; the window passes itself as the sender.
            if (CancelCurrentOperation != null) CancelCurrentOperation(this, EventArgs.Empty);
        }
        #endregion
        #region menuItem_StartService_Click
        private void menuItem_StartService_Click(object sender, RoutedEventArgs e)
        {
            // The polling task field is dereferenced directly, so it must be set before either
            // service menu item is used.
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
            // A new scheduler window is created on every click, and the main window is passed to
            // its constructor.
            SchedulerWindow sw = new SchedulerWindow(this);
            // ShowDialog is modal, so this method does not return until the scheduler window is
            // closed.
            sw.ShowDialog();
        }

        #endregion
    }
}
