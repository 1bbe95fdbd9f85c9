/*
 * Drives a progress window for backup, restore and delete operations from duplex service
 * callbacks. The constructor resolves the main window from the Unity container and attaches a
 * completion handler to its shared callback object. Start creates or reuses the window, attaches
 * one of three progress handlers chosen by the operation kind, and fills the labels with zero
 * placeholders. Each progress event then reads the callbacks' current transfer progress and
 * redraws both bars. On completion the service detaches its handlers and forgets the window. On
 * cancel from the window it asks the service to cancel and sets the window aside, so the next
 * Start builds a fresh one.
 */
using System;
using System.ServiceModel;
using System.Windows.Forms;
using ICLInterface;
using SolveDor;
using TalvaNix;
using TalvaNix.Enums;
using RalteDor.Enums;
using RalteDor.IclWebCommServiceRef;
using RalteDor.WcfCallbacks;
using Attributes;
using AttsInjectorHelper;
using AttributesCodeInjector.AttsException;
using Unity;

namespace RalteDor.ProgressBar
{
    /// <summary>
    /// One instance is bound to one callback object for its whole lifetime; only the window
    /// references and the remembered handler kind change between operations.
    /// </summary>
    public class ProgressBarService
    {
        /// <summary>
        /// Null until Start first runs, and null again after a completion or a cancel.
        /// </summary>
        public ProgressBarWindow ProgressBarWindow
        {
            get { return _progressBarWindow; }
        }

        /// <summary>
        /// Passes through to the main window's factory, so every holder of the main window sees the
        /// same value; reads give null and writes are dropped when there is no parent.
        /// </summary>
        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get { return _mainWindowParent == null ? null : _mainWindowParent.IclDuplexChannelFactory; }
            set { if (_mainWindowParent != null) _mainWindowParent.IclDuplexChannelFactory = value; }
        }

        /// <summary>
        /// Remembers which progress handler the subscribe step attached, because the unsubscribe
        /// step takes no argument and must remove that same handler.
        /// </summary>
        private ProgressBarEventHandlerTypeEnum _progressBarEventHandlerTypeEnum;
        /// <summary>
        /// Shared callback object taken from the main window; progress data is read from it rather
        /// than from the event arguments.
        /// </summary>
        private readonly IclWebDuplexCallbacks _iclWebDuplexCallbacks;
        private ProgressBarWindow _progressBarWindow;
        /// <summary>
        /// Window set aside by a cancel, kept only so the next completion can detach its
        /// OnOperationCompleted handler.
        /// </summary>
        private ProgressBarWindow _cancelledProgressBarWindow;
        private readonly MainWindow _mainWindowParent;

        /// <summary>
        /// Exposes the channel factory as its base communication object; the private setter always
        /// throws, so the property can only be read.
        /// </summary>
        public ICommunicationObject CommunicationObject
        {
            [CatchAllExceptionHandling]
            get { return IclDuplexChannelFactory; }
            [CatchAllExceptionHandling]
            private set { throw new InvalidOperationException(); }

        }

        public ProgressBarService()
        {
            // The cast throws if the registration named MainWindowService resolves to another
            // type, and the next line fails if it resolves to null.
            _mainWindowParent = (MainWindow) ((IUnityContainer) MainWindow.UnityContainer).Resolve(typeof (MainWindow), "MainWindowService");

            // This completion handler is attached before any window's handler, stays for the
            // service's lifetime and runs for every operation.
            _iclWebDuplexCallbacks = _mainWindowParent.IclWebDuplexCallbacks;
            // This is called when the Operation is Completed is on all event handlers.
            _iclWebDuplexCallbacks.OperationCompleted += IclWebDuplexCallbacks_OperationCompleted;
        }

        /// <summary>
        /// An existing window is reused, so the window type and the cancel and completion wiring
        /// are set only when the window is created; a later call with a different ProgressBarType
        /// keeps the old type.
        /// </summary>
        public void Start(ProgressBarEventHandlerTypeEnum progressBarEventHandlerTypeEnum, ProgressBarType progressBarTypeEnum, [System.Runtime.InteropServices.Optional] string overallStatusText)
        {
            if (_progressBarWindow == null)
            {
                _progressBarWindow = new ProgressBarWindow();
                _progressBarWindow.SetProgressBarType(progressBarTypeEnum);
                _progressBarWindow.CancelOperation += _progressBarWindow_CancelOperation;
                // This is to close the window (this is ** NOT ** the traditional operation completed)
                _iclWebDuplexCallbacks.OperationCompleted += _progressBarWindow.OnOperationCompleted;
            }

            _progressBarWindow.Show();
            _progressBarWindow.StartProgressBars = true;
            SubscribeProgressBarEventHandler(progressBarEventHandlerTypeEnum);

            ResetProgressBarLabels(progressBarEventHandlerTypeEnum);
            // Replaces the placeholder overall status written by the reset with the caller's text.
            _progressBarWindow.OverallStatusText = overallStatusText;
        }

        /// <summary>
        /// Does nothing when no window is open, for example after a completion or a cancel.
        /// </summary>
        public void SetTopMostWindow(bool topMost)
        {
            if (_progressBarWindow != null)
                _progressBarWindow.SetTopMostWindow(topMost);
        }

        /// <summary>
        /// Does nothing when no window is open, for example after a completion or a cancel.
        /// </summary>
        public void DoCancelOperation()
        {
            if (_progressBarWindow != null)
                _progressBarWindow.DoCancelOperation();
        }

        [CatchAllExceptionHandling]
        private void _progressBarWindow_CancelOperation(object sender, EventArgs e)
        {
            DoWCFCancelCurrentFileOperation(null);
            // Dropping the window here means any progress events still arriving for the cancelled
            // operation hit the null check and are ignored. The next Start then creates and wires
            // a new window. The dropped window keeps its completion handler until the cancelled
            // operation completes, so it still shows "Cancelled".
            _cancelledProgressBarWindow = _progressBarWindow;
            _progressBarWindow = null;
        }

        [ServiceExceptionHandling]
        [OnWCFProxyCallTest]
        private void DoWCFCancelCurrentFileOperation(IclWebCommService currentChannel)
        {
            currentChannel.CancelCurrentFileOperation();
        }

        [CatchAllExceptionHandling]
        private void IclWebDuplexCallbacks_OperationCompleted(object sender, IOperationCompletedEventArgs e)
        {
            UnSubscribeProgressBarEventHandler();
            // Runs for every completed operation. The window closes itself through its own
            // OnOperationCompleted handler, which still runs for this completion, so this only
            // detaches the progress and completion handlers and forgets the window.
            if (_progressBarWindow != null)
                _iclWebDuplexCallbacks.OperationCompleted -= _progressBarWindow.OnOperationCompleted;
            if (_cancelledProgressBarWindow != null)
                _iclWebDuplexCallbacks.OperationCompleted -= _cancelledProgressBarWindow.OnOperationCompleted;
            _cancelledProgressBarWindow = null;
            _progressBarWindow = null;
        }

        /// <summary>
        /// Fills every label with zero placeholders; for Backup this gives "Backed up files: 0 of
        /// 0." and "Completed 0 %" on both bars. With no window it does nothing.
        /// </summary>
        private void ResetProgressBarLabels(ProgressBarEventHandlerTypeEnum progressBarEventHandlerTypeEnum)
        {
            if (_progressBarWindow == null)
                return;

            switch (progressBarEventHandlerTypeEnum)
            {
                case ProgressBarEventHandlerTypeEnum.BackupEventHandler:
                    {
                        _progressBarWindow.Title = "Backup Operation Progress Window";

                        _progressBarWindow.HeaderText = "Backup Starting...";

                        _progressBarWindow.ProgressBar1_MainDescription = string.Format("Backed up files: {0} of {1}.", 0, 0);
                        _progressBarWindow.ProgressBar1_DetailData = string.Format("Completed {0} %", 0);

                        _progressBarWindow.ProgressBar2_MainDescription = "Current File -";
                        _progressBarWindow.ProgressBar2_DetailData = string.Format("Completed {0} %", 0);

                        _progressBarWindow.OverallStatusText = string.Format("Backed up {0} of {1} ", 0, 0);
                    }
                    break;
                case ProgressBarEventHandlerTypeEnum.RestoreEventHandler:
                    {
                        _progressBarWindow.Title = "Restore Operation Progress Window";

                        _progressBarWindow.HeaderText = "Restore Starting...";

                        _progressBarWindow.ProgressBar1_MainDescription = string.Format("Restored files: {0} of {1}.", 0, 0);
                        _progressBarWindow.ProgressBar1_DetailData = string.Format("Completed {0} %", 0);

                        _progressBarWindow.ProgressBar2_MainDescription = "Current File -";
                        _progressBarWindow.ProgressBar2_DetailData = string.Format("Completed {0} %", 0);

                        _progressBarWindow.OverallStatusText = string.Format("Restored back {0} of {1} ", 0, 0);
                    }
                    break;
                case ProgressBarEventHandlerTypeEnum.DeleteEventHandler:
                    {
                        _progressBarWindow.Title = "Delete Operation Progress Window";

                        _progressBarWindow.HeaderText = "Delete Starting...";

                        _progressBarWindow.ProgressBar1_MainDescription = string.Format("Deleted files: {0} of {1}.", 0, 0);
                        _progressBarWindow.ProgressBar1_DetailData = string.Format("Completed {0} %", 0);

                        _progressBarWindow.ProgressBar2_MainDescription = "Current File -";
                        _progressBarWindow.ProgressBar2_DetailData = string.Format("Completed {0} %", 0);

                        _progressBarWindow.OverallStatusText = string.Format("Deleted {0} of {1} ", 0, 0);
                    }
                    break;

                // Any kind other than the three known ones throws, matching the subscribe step.
                default:
                    throw new ArgumentOutOfRangeException("progressBarEventHandlerTypeEnum");
            }
        }

        [CatchAllExceptionHandling]
        public void SubscribeProgressBarEventHandler(ProgressBarEventHandlerTypeEnum progressBarEventHandlerTypeEnum)
        {
            _progressBarEventHandlerTypeEnum = progressBarEventHandlerTypeEnum;
            switch (progressBarEventHandlerTypeEnum)
            {
                case ProgressBarEventHandlerTypeEnum.BackupEventHandler:
                    _iclWebDuplexCallbacks.OperationFileProgres += _iclWebDuplexCallbacks_BackupFileProgres;
                    break;
                case ProgressBarEventHandlerTypeEnum.RestoreEventHandler:
                    _iclWebDuplexCallbacks.OperationFileProgres += _iclWebDuplexCallbacks_RestoreFileProgres;
                    break;
                case ProgressBarEventHandlerTypeEnum.DeleteEventHandler:
                    _iclWebDuplexCallbacks.OperationFileProgres += _iclWebDuplexCallbacks_DeleteFileProgres;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("progressBarEventHandlerTypeEnum");
            }
        }

        [CatchAllExceptionHandling]
        public void UnSubscribeProgressBarEventHandler()
        {
            switch (_progressBarEventHandlerTypeEnum)
            {
                case ProgressBarEventHandlerTypeEnum.BackupEventHandler:
                    _iclWebDuplexCallbacks.OperationFileProgres -= _iclWebDuplexCallbacks_BackupFileProgres;
                    break;
                case ProgressBarEventHandlerTypeEnum.RestoreEventHandler:
                    _iclWebDuplexCallbacks.OperationFileProgres -= _iclWebDuplexCallbacks_RestoreFileProgres;
                    break;
                case ProgressBarEventHandlerTypeEnum.DeleteEventHandler:
                    _iclWebDuplexCallbacks.OperationFileProgres -= _iclWebDuplexCallbacks_DeleteFileProgres;
                    break;
            }
        }

        /// <summary>
        /// Called after the window is updated, so the bars already show the failing step.
        /// MessageBox.Show blocks the calling thread until closed, and every later event with
        /// ErrorOccured set shows another box.
        /// </summary>
        private static void CheckForErrorMessages(OperationProgress progressBarData)
        {
            if (progressBarData.ErrorOccured)
            {
                MessageBox.Show(
                    progressBarData.ErrorMessageToDisplay,
                    "Operation Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }
        }

        [CatchAllExceptionHandling]
        private void _iclWebDuplexCallbacks_BackupFileProgres(object sender, EventArgs e)
        {
            var progressBarData = _iclWebDuplexCallbacks.CurrentFileTransferProgress;
            if (progressBarData == null || _progressBarWindow == null)
                return;

            Console.WriteLine("File Progress = " + progressBarData.PercentDoneForFile);
            Console.WriteLine("Overall Progress = " + progressBarData.PercentDoneOverall);

            _progressBarWindow.HeaderText = progressBarData.CurrentFile;

            // Bar 1 tracks the whole operation: the file counter and the overall percent.
            _progressBarWindow.ProgressBar1_MainDescription = string.Format("Backed up files: {0} of {1}.", progressBarData.FileIteration, progressBarData.TotalFilesToTransfer);
            _progressBarWindow.ProgressBar1_DetailData = string.Format("Completed {0} %", progressBarData.PercentDoneOverall);

            // Part numbers are shown one-based by adding 1 to both values, so CurrentPart 0 and
            // TotalPartsToTransfer 3 read "Part 1 of 4 -". Without multi-part, the label is the
            // plain "Current File -".
            _progressBarWindow.ProgressBar2_MainDescription = !progressBarData.IsMultiPartOperation ? string.Format("Current File -") : string.Format("Part {0} of {1} -", (progressBarData.CurrentPart + 1), (progressBarData.TotalPartsToTransfer + 1));
            _progressBarWindow.ProgressBar2_DetailData = string.Format("Completed {0} %", progressBarData.PercentDoneForFile);

            // Byte counts go through FileSizeConverter for display, while the percent values reach
            // the bars unchanged.
            _progressBarWindow.OverallStatusText = string.Format("Backed up {0} of {1} ", progressBarData.CompletedBytes.FileSizeConverter(), progressBarData.TotalBytes.FileSizeConverter());

            // These calls move the bars themselves; the texts set above only label them.
            _progressBarWindow.UpdatePercentCompleteForProgressBar1(progressBarData.PercentDoneOverall);
            _progressBarWindow.UpdatePercentCompleteForProgressBar2(progressBarData.PercentDoneForFile);

            // Runs last, so a blocking error box never holds back the window update for this
            // event.
            CheckForErrorMessages(progressBarData);
        }

        [CatchAllExceptionHandling]
        private void _iclWebDuplexCallbacks_RestoreFileProgres(object sender, EventArgs e)
        {
            var progressBarData = _iclWebDuplexCallbacks.CurrentFileTransferProgress;
            if (progressBarData == null || _progressBarWindow == null)
                return;

            Console.WriteLine("File Progress = " + progressBarData.PercentDoneForFile);
            Console.WriteLine("Overall Progress = " + progressBarData.PercentDoneOverall);

            _progressBarWindow.HeaderText = progressBarData.CurrentFile;

            _progressBarWindow.ProgressBar1_MainDescription = string.Format("Restored files: {0} of {1}.", progressBarData.FileIteration, progressBarData.TotalFilesToTransfer);
            _progressBarWindow.ProgressBar1_DetailData = string.Format("Completed {0} %", progressBarData.PercentDoneOverall);

            _progressBarWindow.ProgressBar2_MainDescription = !progressBarData.IsMultiPartOperation ? string.Format("Current File -") : string.Format("Part {0} of {1} -", (progressBarData.CurrentPart + 1), (progressBarData.TotalPartsToTransfer + 1));
            _progressBarWindow.ProgressBar2_DetailData = string.Format("Completed {0} %", progressBarData.PercentDoneForFile);

            _progressBarWindow.OverallStatusText = string.Format("Restored back {0} of {1} ", progressBarData.CompletedBytes.FileSizeConverter(), progressBarData.TotalBytes.FileSizeConverter());

            _progressBarWindow.UpdatePercentCompleteForProgressBar1(progressBarData.PercentDoneOverall);
            _progressBarWindow.UpdatePercentCompleteForProgressBar2(progressBarData.PercentDoneForFile);

            CheckForErrorMessages(progressBarData);
        }

        [CatchAllExceptionHandling]
        private void _iclWebDuplexCallbacks_DeleteFileProgres(object sender, EventArgs e)
        {
            var progressBarData = _iclWebDuplexCallbacks.CurrentFileTransferProgress;
            if (progressBarData == null || _progressBarWindow == null)
                return;

            Console.WriteLine("File Progress = " + progressBarData.PercentDoneForFile);
            Console.WriteLine("Overall Progress = " + progressBarData.PercentDoneOverall);

            _progressBarWindow.HeaderText = progressBarData.CurrentFile;

            _progressBarWindow.ProgressBar1_MainDescription = string.Format("Deleted files: {0} of {1}.", progressBarData.FileIteration, progressBarData.TotalFilesToTransfer);
            _progressBarWindow.ProgressBar1_DetailData = string.Format("Completed {0} %", progressBarData.PercentDoneOverall);

            _progressBarWindow.ProgressBar2_MainDescription = !progressBarData.IsMultiPartOperation ? string.Format("Current File -") : string.Format("Part {0} of {1} -", (progressBarData.CurrentPart + 1), (progressBarData.TotalPartsToTransfer + 1));
            _progressBarWindow.ProgressBar2_DetailData = string.Format("Completed {0} %", progressBarData.PercentDoneForFile);

            // Delete progress shows no byte totals; this fixed text replaces the zero placeholder
            // set by the reset.
            _progressBarWindow.OverallStatusText = "Currently Deleting files...";

            _progressBarWindow.UpdatePercentCompleteForProgressBar1(progressBarData.PercentDoneOverall);
            _progressBarWindow.UpdatePercentCompleteForProgressBar2(progressBarData.PercentDoneForFile);

            CheckForErrorMessages(progressBarData);
        }
    }
}
