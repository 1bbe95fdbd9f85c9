using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsThreading;
using ICLProgressBarInterface;



namespace TalvaNix
    {
    /// <summary>
    /// Interaction logic for MiniProgressBar.xaml
    /// This is a small progress bar used with multi-threaded API updating. It has a text box,
    /// and two progress bars as well. The text box can be used to log messages during extra-long
    /// movements and can be used as overview.
    /// </summary>
    public partial class MiniProgressBar : Window, IMiniProgressBar
        {
        /// <summary>
        /// Set by CloseWindow, so Window_Closing lets that close through.
        /// </summary>
        private bool _closeRequested;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MiniProgressBar()
            {
            this.InitializeComponent();
            }

        // *******************************************************************************
        // Interface functions.
        // We can use this textbox to give updates on the movements.
        // WPF requires on-thread updating, so that's why we have the "OnGuiThread" attribute.
        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void SetHeaderText(string text) => textBox1.Text = text;


        /// <summary>
        /// WPF coerces the value into the bar's Minimum..Maximum range, so out-of-range input is
        /// clamped rather than rejected.
        /// </summary>
        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void SetProgressBar1_Value(double value) => progressBar1.Value = value;


        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void SetProgressBar1_Increment()
            {
            // Only a bar below its Maximum is stepped. A step past it is still capped, because
            // RangeBase coerces Value into Minimum..Maximum. For example, 9.5 + 1 with Maximum 10
            // shows 10.
            if (progressBar1.Value < progressBar1.Maximum)
                progressBar1.Value += 1;
            }


        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void SetProgressBar1_Increment(double value)
            {
            // A step that would reach or pass the Maximum sets the bar to exactly the Maximum. For
            // example, Value 8, step 5 and Maximum 10 give 10. A negative value moves the bar
            // back.
            if (progressBar1.Value + value < progressBar1.Maximum)
                progressBar1.Value += value;
            else
                progressBar1.Value = progressBar1.Maximum;
            }


        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void SetProgressBar1_HeaderText(string text) => lblProgressBar1_Header.Content = text;


        /// <summary>
        /// If the new Maximum is below the current Value, WPF coerces the Value down to it.
        /// </summary>
        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void SetProgressBar1_MaxValue(double maxValue) => progressBar1.Maximum = maxValue;


        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void SetProgressBar2_Value(double value) => progressBar2.Value = value;


        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void SetProgressBar2_Increment()
            {
            // Same rule as bar 1: a bar already at its Maximum is left unchanged.
            if (progressBar2.Value < progressBar2.Maximum)
                progressBar2.Value += 1;
            }


        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void SetProgressBar2_Increment(double value)
            {
            // Same capping as bar 1. Value 8, step 5 and Maximum 10 give 10.
            if (progressBar2.Value + value < progressBar2.Maximum)
                progressBar2.Value += value;
            else
                progressBar2.Value = progressBar2.Maximum;
            }


        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void SetProgressBar2_HeaderText(string text) => lblProgressBar2_Header.Content = text;


        /// <summary>
        /// As with bar 1, a lower Maximum pulls the current Value down with it.
        /// </summary>
        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void SetProgressBar2_MaxValue(double maxValue) => progressBar2.Maximum = maxValue;


        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void CloseWindow()
            {
            _closeRequested = true;
            Close();
            }


        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void ShowWindow() => Show();


        [CatchAllExceptionHandling]
        [OnGuiThread]
        public void HideWindow() => Hide();

        // *******************************************************************************
        // Internal events.


        /// <summary>
        /// This event is used to shutdown the dispatcher. 
        /// If we do not shut down the dispatcher, the main interface
        /// of this window will not close the progress bar window properly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CatchAllExceptionHandling]
        void Window_Closed(object sender, EventArgs e) => this.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);


        /// <summary>
        /// If the X (Close Window) is clicked, just hide it instead.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CatchAllExceptionHandling]
        void Window_Closing(object sender, CancelEventArgs e)
            {
            // CloseWindow really closes, so Window_Closed shuts the dispatcher down.
            if (_closeRequested)
                return;

            // Close... but not really.
            e.Cancel = true;
            // Any other close request only hides the window, so it can be shown again later.
            this.Hide();
            }
        }
    }
