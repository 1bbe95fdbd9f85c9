/*
 * Drives a WPF ProgressBar through a BackgroundWorker whose DoWork only idles until cancelled, so
 * the worker carries progress events and does no work of its own. Setting PercentCompleted starts
 * that worker on first use and sends each value with the bar as user state, and the
 * ProgressChanged handler writes the value into the bar. StopProgressBarThread cancels the worker,
 * and the completion handler then fills the bar. The _worker field is the only state these calls
 * share.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Controls;
using PostSharp.Aspects;



namespace ProgressBarUserControl
{
    using AttributesCodeInjector.AttsException;

    [CatchAllExceptionHandling]
    internal class UpdateProgressBar
    {
        private BackgroundWorker _worker;
        private readonly ProgressBar _progressBar;
        private int _percentCompleted;

        public BackgroundWorker Worker
        {
            get { return _worker; }
            set { _worker = value; }
        }

        public int PercentCompleted
        {
            get { return _percentCompleted; }
            set
            {
                _percentCompleted = value;
                // A first update, such as 40, starts the worker here, so the report below already
                // has a worker to go through.
                if (Worker == null)
                {
                    StartProgressBarThread();
                }

                // An InvalidOperationException from ReportProgress is swallowed, so the setter
                // does not throw for that reason.
                try
                {
                    if (Worker != null)
                    {
                        Worker.ReportProgress(value, _progressBar);
                    }
                }
                catch (InvalidOperationException)
                {
                }
              
            }
        }

        public UpdateProgressBar(ProgressBar progressBar)
        {
            _progressBar = progressBar;
        }

        public void StartProgressBarThread()
        {
            // A running worker keeps tracking; replacing it would leave it polling with no way to
            // cancel it.
            if (_worker != null)
            {
                return;
            }

            _worker = new BackgroundWorker
                          {
                              WorkerReportsProgress = true,
                              WorkerSupportsCancellation = true
                          };

            Worker.DoWork += new DoWorkEventHandler(_worker_DoWork);
            Worker.ProgressChanged += new ProgressChangedEventHandler
                (OnProgressChangedEventHandler);
            Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler
                (OnRunWorkerCompletedEventHandler);

            Worker.RunWorkerAsync(_progressBar);
        }

        private void OnRunWorkerCompletedEventHandler(object sender1,
            RunWorkerCompletedEventArgs args)
        {
            // RunWorkerCompleted carries no UserState, so the bar this monitor drives is used.
            var progressBarParam = _progressBar;

            if (progressBarParam != null)
            {
                // This runs after a stop ends the idle loop, so a stopped bar shows 100 rather
                // than its last percentage.
                progressBarParam.Value = 100;
            }
        }

        private static void OnProgressChangedEventHandler(object s,
            ProgressChangedEventArgs args)
        {

            // UserState is the bar passed to ReportProgress; a null state leaves every bar
            // untouched.
            var myProgressBar = (ProgressBar) args.UserState;


            if (myProgressBar != null) myProgressBar.Value = args.ProgressPercentage;
        }

        public void StopProgressBarThread()
        {
            // stop progress bar
            if (Worker != null)
            {
                Worker.CancelAsync();
                Worker.Dispose();
                // Clearing the field lets a later start or percentage update build a new worker
                // instead of returning early.
                Worker = null;
            }
        }

        private void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;

            if (worker != null)
            {
                // The loop sleeps 10 ms per pass and ends only once CancelAsync sets
                // CancellationPending, which in turn raises RunWorkerCompleted.
                while (worker.CancellationPending == false)
                {
                    Thread.Sleep(10);
                }
            }
        }
    }
}
