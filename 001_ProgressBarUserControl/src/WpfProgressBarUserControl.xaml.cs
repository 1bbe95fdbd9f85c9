/*
 * Hosts two progress bars, each driven by its own UpdateProgressBar monitor, and exposes the text
 * of two labels per bar. The StartProgressBar properties start or cancel a monitor's idle worker.
 * The Update methods pass a percentage to the monitor, which starts the worker itself if none is
 * running. The description and detail properties read and write label Content directly and never
 * touch the monitors.
 */
using System.Windows;
using System.Windows.Controls;
using PostSharp.Aspects;

namespace ProgressBarUserControl
{
    using AttributesCodeInjector.AttsException;

    /// <summary>
    /// Interaction logic for WpfProgressBarUserControl.xaml
    /// </summary>
    [CatchAllExceptionHandling]
    public partial class WpfProgressBarUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Each monitor is built once in the constructor and never replaced, so start, stop and
        /// update calls for a bar always reach the same monitor.
        /// </summary>
        private readonly UpdateProgressBar _monitorProgressBar1;
        private readonly UpdateProgressBar _monitorProgressBar2;
        /// <summary>
        /// After StartProgressBar1 is set to false, an update call still starts a new worker while
        /// this flag stays false.
        /// </summary>
        private bool _startProgressBar1;
        private bool _startProgressBar2;

        /// <summary>
        /// True starts a tracking worker unless one is running, and false cancels and drops it. The
        /// getter returns the last value assigned, not whether a worker is running.
        /// </summary>
        [CatchAllExceptionHandling]
        public bool StartProgressBar1
        {
            get { return _startProgressBar1; }
            set
            {
                _startProgressBar1 = value;
                if(value)
                {
                    if (_monitorProgressBar1 != null) _monitorProgressBar1.StartProgressBarThread();
                }
                else
                {
                    if (_monitorProgressBar1 != null) _monitorProgressBar1.StopProgressBarThread();
                }
            }
        }

        /// <summary>
        /// Works like StartProgressBar1 for the second bar: setting it to true twice leaves the one
        /// running worker in place, and setting it to false when no worker runs does nothing.
        /// </summary>
        [CatchAllExceptionHandling]
        public bool StartProgressBar2
        {
            get { return _startProgressBar2; }
            set
            {
                _startProgressBar2 = value;
                if (value)
                {
                    if (_monitorProgressBar2 != null) _monitorProgressBar2.StartProgressBarThread();
                }
                else
                {
                    if (_monitorProgressBar2 != null) _monitorProgressBar2.StopProgressBarThread();
                }
            }
        }

        public string ProgressBar1_MainDescription
        {
            get
            {
                // A missing label and a null Content both read as an empty string; any other
                // content comes back through ToString, so a non-string value set elsewhere is
                // returned as text.
                return lblProgressBar1_MainDescription == null
                           ? string.Empty
                           : lblProgressBar1_MainDescription.Content == null
                                 ? string.Empty
                                 : lblProgressBar1_MainDescription.Content.ToString();
            }
            set
            {
                // With no label, the value is dropped and the getter keeps returning an empty
                // string.
                if (lblProgressBar1_MainDescription != null) lblProgressBar1_MainDescription.Content =value;
            }
        }

        public string ProgressBar2_MainDescription
        {
            get
            {
                return lblProgressBar2_MainDescription == null
                           ? string.Empty
                           : lblProgressBar2_MainDescription.Content == null
                                 ? string.Empty
                                 : lblProgressBar2_MainDescription.Content.ToString();
            }
            set
            {
                if (lblProgressBar2_MainDescription != null) lblProgressBar2_MainDescription.Content = value;
            }
        }

        public string ProgressBar1_DetailData
        {
            get
            {
                return lblProgressBar1_DetailData == null
                           ? string.Empty
                           : lblProgressBar1_DetailData.Content == null
                                 ? string.Empty
                                 : lblProgressBar1_DetailData.Content.ToString();
            }
            set
            {
                if (lblProgressBar1_DetailData != null) lblProgressBar1_DetailData.Content = value;
            }
        }

        public string ProgressBar2_DetailData
        {
            get
            {
                return lblProgressBar2_DetailData == null
                           ? string.Empty
                           : lblProgressBar2_DetailData.Content == null
                                 ? string.Empty
                                 : lblProgressBar2_DetailData.Content.ToString();
            }
            set
            {
                if (lblProgressBar2_DetailData != null) lblProgressBar2_DetailData.Content = value;
            }
        }

        public WpfProgressBarUserControl()
        {
            // InitializeComponent must run first because it assigns progressBar1 and progressBar2
            // from the XAML; a monitor built earlier would hold a null bar, and its handlers would
            // skip every update.
            InitializeComponent();
            _monitorProgressBar1 = new UpdateProgressBar(progressBar1);
            _monitorProgressBar2 = new UpdateProgressBar(progressBar2);
        }

        /// <summary>
        /// A value such as 75 is not written to progressBar1 here; the monitor starts its worker if
        /// none runs, and the bar takes 75 when the ProgressChanged handler runs.
        /// </summary>
        public void UpdatePercentCompleteForProgressBar1(int percentDone)
        {
            if (_monitorProgressBar1 != null) _monitorProgressBar1.PercentCompleted=percentDone;
        }

        /// <summary>
        /// Takes the same path for progressBar2 through its own monitor and worker, so the two bars
        /// update independently.
        /// </summary>
        public void UpdatePercentCompleteForProgressBar2(int percentDone)
        {
            if(_monitorProgressBar2!=null) _monitorProgressBar2.PercentCompleted = percentDone;
        }
    }
}
