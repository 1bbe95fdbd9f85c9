/*
 * Wraps a few calls to the ICL web communication service and gates the backup and upload dialogs
 * on stored cloud credentials. The WCF wrappers carry the OnWCFProxyCallTest attribute and take
 * the channel as their first parameter. They turn any exception into false or null rather than
 * letting it reach the UI. CheckAccountInfoExist reads the Amazon keys through one of those
 * wrappers, and the backup button and both upload menu items call it before opening a modal
 * window. Closing the window shows a wait message and hands shutdown to a task whose completion is
 * reported through an event.
 */
#region

using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Security.Permissions;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Attributes;
using LogWinEvents;
using AttsInjectorHelper;
using DirectoryTreeInterfaces;
using DirectoryViewModelBase.BaseClasses;
using SolveDor;
using ICLInterface;
using ICLProgressBarInterface;
using TalvaNix;
using RalteDor.IclWebCommServiceRef;
using RalteDor.Properties;
using RalteDor.TaskActions;
using RalteDor.TreeViewItems;
using MEFLoggerWpfWindow;
using Microsoft.Win32;
using PostSharp.Aspects;
using TreeViewInterface;
using FileMode = System.IO.FileMode;
using ProgressEventArgs = DirectoryViewModelBase.BaseClasses.ProgressEventArgs;
using RadioButton = System.Windows.Controls.RadioButton;
using Timer = System.Timers.Timer;
#endregion

namespace RalteDor {
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, ILockUnlockUI, IMainWindow {

        #region Public Methods

        #region WCF Channel Methods

        [OnWCFProxyCallTest]
        private bool DoWcfUseCompression(IclWebCommService currentChannel, bool useCompression) {
            // Any exception from the service is swallowed and reported only as a false result, so
            // callers must check the return value to know the setting was applied.
            try {
                currentChannel.DoCompression(useCompression);
                return true;
            }
            catch (Exception exc) {
                string message = exc.ToString();
                return false;
            }
        }

        [OnWCFProxyCallTest]
        private bool DoWcfUseCompressionType(IclWebCommService currentChannel,
            CompressionType microsoftGZipStream) {
            try {
                // The parameter name aside, whatever CompressionType value the caller passes is
                // sent unchanged to the service.
                currentChannel.UseCompressionType(microsoftGZipStream);
                return true;
            }
            catch (Exception exc) {
                string message = exc.ToString();
                return false;
            }
        }

        [OnWCFProxyCallTest]
        private bool DoWcfTransferInChunks(IclWebCommService currentChannel, bool isChecked) {
            try {

                // The flag is passed straight through, so unchecking the option sends false and
                // turns chunked transfer off.
                currentChannel.DoTransferInChunks(isChecked);

                return true;
            }
            catch (Exception exc) {
                string message = exc.ToString();
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Reads what the account dialogs save: for Azure the local credential store (through
        /// VerifyAccountInfo), otherwise the Amazon S3 keys kept by the service. Both keys must be
        /// non-empty; if either is missing the user is told where to enter them and the caller should
        /// not start a backup or upload.
        /// </summary>
        internal bool CheckAccountInfoExist() {
            // For Azure the check is delegated entirely and the Amazon keys are never read.
            if (CloudServiceInUse == CloudService.Azure) return VerifyAccountInfo();
            string accessKey, secretAccessKey;
            GetAmazonS3AcctInfo(out accessKey, out secretAccessKey);
            // Null and empty values are treated alike, so a key stored as an empty string still
            // counts as missing.
            if (string.IsNullOrEmpty(accessKey) || string.IsNullOrEmpty(secretAccessKey)) {
                MessageBox.Show(
                    "You need to setup your Amazon AWSAccessKeyId and your AWSSecretAccessKey to backup. Go to Account, Amazon S3 Account Info to enter them.");
                return false;
            }
            return true;
        }

        private void GetAmazonS3AcctInfo(out string accessKey, out string secretAccessKey) {
            WcfCloudAccountRegistry cloudRegistry = new WcfCloudAccountRegistry();
            // Each slot holds a key name; the reply is read back by the same indices, so access
            // key at 0 and secret at 1 must stay in this order.
            cloudRegistry.WcfCloudAccountRegistryKeys = new WcfCloudAccountRegistryKeys[2];
            cloudRegistry.WcfCloudAccountRegistryKeys[0] = new WcfCloudAccountRegistryKeys();
            cloudRegistry.WcfCloudAccountRegistryKeys[0].RegistryName = CloudAcctRegistryEnums.AmazonAccessKey;

            cloudRegistry.WcfCloudAccountRegistryKeys[1] = new WcfCloudAccountRegistryKeys();
            cloudRegistry.WcfCloudAccountRegistryKeys[1].RegistryName =
                CloudAcctRegistryEnums.AmazonSecretAccessKey;

            // The channel argument is null here; any exception, including one caused by a null
            // channel, is logged and turns into a null result.
            cloudRegistry = DoWCFGetAmazonAccountRegistryKeys(null, cloudRegistry);
            // A failed call, or no channel factory, gives no registry; both keys then read as
            // missing.
            accessKey = (string)cloudRegistry?.WcfCloudAccountRegistryKeys[0].RegistryValue;
            secretAccessKey = (string)cloudRegistry?.WcfCloudAccountRegistryKeys[1].RegistryValue;
        }

        [OnWCFProxyCallTest]
        private WcfCloudAccountRegistry DoWCFGetAmazonAccountRegistryKeys(IclWebCommService currentChannel,
            WcfCloudAccountRegistry cloudAccountRegistry) {
            // The request object names which keys to fetch, and the service's returned object is
            // expected to carry their values.
            try {
                return currentChannel.GetCloudAccountRegistryKeys(cloudAccountRegistry);
            }
            catch (Exception ex) {
                string s = ex.ToString();
                LogWinEventsHelper.LogErrorMessage("MainWindow.DoWCFGetAmazonAccountRegistryKeys method threw an exception - " + s);
                return null;
            }
        }

        /// <summary>
        /// A throwaway thread only posts the action to this window's dispatcher with BeginInvoke,
        /// so the caller returns at once and the action later runs on the UI thread with paramItem
        /// as its single argument.
        /// </summary>
        public void OnGuiThreadMethodCall<T>(Action<T> action, T paramItem) where T : class {

            new Thread(() => {
                Dispatcher.BeginInvoke(action, DispatcherPriority.Normal, paramItem);
            }).Start();

        }

        /// <summary>
        /// Dispatcher.Invoke blocks only the helper thread until the action has run on the UI
        /// thread; the caller itself still returns immediately.
        /// </summary>
        public void OnGuiThreadMethodCall(Action action) {

            new Thread(() => {
                Dispatcher.Invoke(action);
            }).Start();
        }

        #endregion

        #region Button Click Events

        private void btnScheduleBackups_Click(object sender, RoutedEventArgs e) {
            try {
               

                // Any failure while opening the scheduler is caught here and goes unreported.
                ShowSchedulerWindow();

            }
            catch (Exception ex) {
                string message = ex.ToString();
            }
        }

        private void btnMultiFunction_Click(object sender, RoutedEventArgs e) {
            try {
                // The button does nothing unless the Backup tab is selected.
                if (tabBackup.IsSelected) {

                        // Missing credentials stop the flow before the tree is saved or a window
                        // is opened; the user has already been shown a message.
                        if (!CheckAccountInfoExist()) return;

                        // The tree items are saved before the dialog opens so the backup window
                        // works from the current selection; a null tree is simply skipped.
                        if (_backupTreeViewItems != null) _backupTreeViewItems.TriggerSaveItemsForBackup();

                        BackupNowWindow backupNowWindow = new BackupNowWindow(this);
                        // ShowDialog keeps this handler blocked until the backup window closes.
                        backupNowWindow.ShowDialog();
                }


            }
            catch (Exception exc) {
                string message = exc.ToString();
            }
        }

        #endregion

        #region Menu Click Events

        private void MenuItem_menuUploadSingleFile(object sender, RoutedEventArgs e) {
            try {
                // An upload window is created only when credentials exist; otherwise the user sees
                // only the message from the check.
                if (CheckAccountInfoExist()) {
                    UploadFileWindow uploadFileWindow = new UploadFileWindow(this);
                    uploadFileWindow.ShowDialog();
                }
            }
            catch (Exception exc) {
                string mess = exc.ToString();
            }
        }

        private void MenuItem_menuUploadSingleDirectory(object sender, RoutedEventArgs e) {
            try {
                // Same credential gate as the single-file upload, leading to the directory upload
                // window instead.
                if (CheckAccountInfoExist()) {
                    UploadDirectoryWindow uploadDirectoryWindow = new UploadDirectoryWindow(this);
                    uploadDirectoryWindow.ShowDialog();
                }
            }
            catch (Exception exc) {
                string mess = exc.ToString();
            }
        }
        #endregion

        #region Window Events

        private void Window_Closing(object sender, CancelEventArgs e) {
            try {

                // The wait window is kept in a field, apparently so the completion handler can
                // reach it later.
                _waitMessage = new MessageWindow("Running ICL Shut-down Routines...");
                _waitMessage.Show();

                DoIclShutDownRoutinesTask shutDownTasks = new DoIclShutDownRoutinesTask();
                // The handler is attached before the routines start so a quickly finishing task
                // cannot complete unnoticed.
                shutDownTasks.TaskCompleted += shutDownTasks_TaskCompleted;
                // The closing event is not cancelled here, so the shutdown routines run while the
                // window proceeds to close.
                shutDownTasks.DoShutDownRoutines(this, Application.Current, null);
            }
            catch (Exception exc) {
                // Unlike the other handlers in this file, a failure here is written to the event
                // log rather than discarded.
                LogWinEventsHelper.LogErrorMessage(exc.ToString());
            }
        }

        #endregion

    }
}
