using System;
using AttributesCodeInjector;
using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsThreading;
using ICLInterface;
using ICLProgressBarInterface;
using TalvaNix.Animation;
using TalvaNix.Enums;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

// ReSharper disable once CheckNamespace
namespace TalvaNix
{
    /// <summary>
    /// Interaction logic for ProgressBarWindow.xaml
    /// </summary>
    public partial class ProgressBarWindow
    {
        #region Fields


        private readonly ProgressBarRotation _syncArrowRotationTimer;

        #endregion 

        #region Events

        /// <summary>
        /// Occurs when [cancel operation].
        /// </summary>
        public event EventHandler CancelOperation;

        #endregion

        #region Properties

        /// <summary>
        /// This property has no getter. Assigning true or false passes the value to both bars and
        /// then starts (true) or stops (false) the sync arrow rotation.
        /// </summary>
        public bool StartProgressBars
        {
            set
            {
                // check if the controls are null
                if (wpfProgressBarUserControl1 != null)
                {
                    // set the property
                    wpfProgressBarUserControl1.StartProgressBar1 = value;
                    // Both bars always receive the same value. There is no way here to start only
                    // one bar.
                    wpfProgressBarUserControl1.StartProgressBar2 = value;

                    // check if the control is null
                    if (_syncArrowRotationTimer != null)
                    {
                        // start or stop the rotation timer
                        if (value)
                            _syncArrowRotationTimer.StartRotation();
                        else
                            _syncArrowRotationTimer.StopRotation();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the header text.
        /// </summary>
        /// <value>The header text.</value>
        public string HeaderText
        {
            set
            {
                // Before InitializeComponent the value is dropped silently rather than stored for
                // later.
                if (HeaderTextBlock != null)
                    HeaderTextBlock.Text = value;
            }
        }

        /// <summary>
        /// Sets the overall status text.
        /// </summary>
        /// <value>The overall status text.</value>
        public string OverallStatusText
        {
            // Any assignment replaces the whole status line. A null value gives an empty
            // TextBlock.
            set
            {
                // check for null
                if (txtStatus != null)
                    this.txtStatus.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the main description of progress bar1.
        /// </summary>
        /// <value>The progress bar1_ main description.</value>
        public string ProgressBar1_MainDescription
        {
            get
            {
                // Returns an empty string, never null, when the control does not exist yet.
                return wpfProgressBarUserControl1 != null ? wpfProgressBarUserControl1.ProgressBar1_MainDescription : string.Empty;
            }

            set
            {
                // The value is lost if it is set before the control exists.
                if (wpfProgressBarUserControl1 != null)
                    wpfProgressBarUserControl1.ProgressBar1_MainDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the main description of progress bar2.
        /// </summary>
        /// <value>The progress bar2_ main description.</value>
        public string ProgressBar2_MainDescription
        {
            // Same rule as bar 1: an empty string when the control is missing.
            get { return wpfProgressBarUserControl1 != null ? wpfProgressBarUserControl1.ProgressBar2_MainDescription : string.Empty; }
            set
            {
                // The value is lost if it is set before the control exists.
                if (wpfProgressBarUserControl1 != null)
                    wpfProgressBarUserControl1.ProgressBar2_MainDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the detail data of progress bar1.
        /// </summary>
        /// <value>The progress bar1_ detail data.</value>
        public string ProgressBar1_DetailData
        {
            // Returns an empty string when the user control has not been created.
            get { return wpfProgressBarUserControl1 != null ? wpfProgressBarUserControl1.ProgressBar1_DetailData : string.Empty; }
            set
            {
                // The value is lost if it is set before the control exists.
                if (wpfProgressBarUserControl1 != null)
                    wpfProgressBarUserControl1.ProgressBar1_DetailData = value;
            }
        }

        /// <summary>
        /// Gets or sets the detail data of progress bar2.
        /// </summary>
        /// <value>The progress bar2_ detail data.</value>
        public string ProgressBar2_DetailData
        {
            // Returns an empty string when the user control has not been created.
            get { return wpfProgressBarUserControl1 != null ? wpfProgressBarUserControl1.ProgressBar2_DetailData : string.Empty; }
            set
            {
                // The value is lost if it is set before the control exists.
                if (wpfProgressBarUserControl1 != null)
                    wpfProgressBarUserControl1.ProgressBar2_DetailData = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [application closing].
        /// </summary>
        /// <value><c>true</c> if [application closing]; otherwise, <c>false</c>.</value>
        public bool ApplicationClosing { get; set; } 

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressBarWindow"/> class.
        /// </summary>
        public ProgressBarWindow()
        {
            // The named fields (HeaderTextBlock, txtStatus, wpfProgressBarUserControl1) are null
            // until InitializeComponent has run. That is why the property setters check them for
            // null.
            InitializeComponent();

            // create the rotation timer 
            _syncArrowRotationTimer = new ProgressBarRotation(25) {RotationIncrement = 2};
            // 25 ms per tick and 2 degrees per tick give 180 ticks per full turn, about 4.5
            // seconds per revolution.
            _syncArrowRotationTimer.RotationAmountChanged += _syncArrowRotationTimer_RotationAmountChanged;
        }

        /// <summary>
        /// Handles the RotationAmountChanged event of the _syncArrowRotationTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ProgressBarRotationEventArgs"/> instance containing the event data.</param>
        private void _syncArrowRotationTimer_RotationAmountChanged(object sender, ProgressBarRotationEventArgs e)
        {
            // The rotation event carries a null sender, so this handler only uses the angle from
            // the event args.
            DoSyncArrowIconRotation(e.CurrentRotationAmount);
        }

        /// <summary>
        /// Does the sync arrow icon rotation.
        /// </summary>
        /// <param name="newRotationValue">The new rotation value.</param>
        /// 
        [OnGuiThread]
        private void DoSyncArrowIconRotation(int newRotationValue)
        {
            // rotate the image
            syncArrowsRotateTransform.Angle = newRotationValue;
        }


        #endregion

        #region Show/Hide Method

        /// <summary>
        /// Sets the top most window.
        /// </summary>
        /// <param name="topMost">if set to <c>true</c> [top most].</param>
        /// 
        [CatchAllExceptionHandling]
        public void SetTopMostWindow(bool topMost)
        {
            // Topmost can be switched at any time, including while the window is shown.
            Topmost = topMost;
        }

        #endregion
        /// <summary>
        /// Sets Progress Bar Type
        /// </summary>
        /// <param name="progressBarType">Type of the progress bar.</param>
        /// 
        [CatchAllExceptionHandling]
        public void SetProgressBarType(ProgressBarType progressBarType)
        {
            // set a resource string
            string progressBarUserControlResource, progressBarResource;

            // set the progress bar type
            switch (progressBarType)
            {
                // Each bar type needs two dictionaries: one merged into the user control and one
                // into this window. Both paths use the /Assembly;component/File.xaml pack form.
                case ProgressBarType.StandardDualBar:
                case ProgressBarType.StandAlone:
                case ProgressBarType.ImageUploading:
                case ProgressBarType.ProgressDialog:
                case ProgressBarType.IndeterminateProgress:
                case ProgressBarType.Marquee:
                    
                    // Standard double progress bar
                    progressBarUserControlResource = "/ProgressBarUserControl;component/StdDoubleProgressBarDictionary.xaml";
                    
                    // set the other resource
                    progressBarResource = "/TalvaNix;component/StandardProgressBarStyle.xaml";
                    break;

                // The mini layout pairs its user control dictionary with the window style of the
                // same size.
                case ProgressBarType.MiniSingleBar:
                case ProgressBarType.Small:
                    
                    // Mini Single progress bar
                    progressBarUserControlResource = "/ProgressBarUserControl;component/MiniSingleProgressBarDictionary.xaml";
                    
                    // set the other resource
                    progressBarResource = "/TalvaNix;component/MiniProgressBarStyle.xaml";
                    break;

                default:
                    // Any other enum value stops here, before either dictionary is touched, so the
                    // current styles stay as they are.
                    throw new ArgumentOutOfRangeException("progressBarType");
            }

            // add the resource to the user control
            SetResourceToUse(progressBarUserControlResource, wpfProgressBarUserControl1.Resources);

            // set the other resource (for this window)
            SetResourceToUse(progressBarResource, this.Resources);
        }

        /// <summary>
        /// Sets the resource to use by looking at the path provided and
        /// loading the ComponentLoaded component.
        /// 
        /// Also, calls the Clear() method on merged dictionaries (prior to adding new ProgressBarUserControl component).
        /// This was added because when running the app in FullScreenModalMode we were getting ProgressBarUserControl components. This was to resolve
        /// the issue.
        /// </summary>
        /// <param name="progressBarControlDict">The progress bar control dict.</param>
        /// <param name="resourceDictionary">The resource dictionary.</param>
        /// 
        [CatchAllExceptionHandling]
        private static void SetResourceToUse(string progressBarControlDict, ResourceDictionary resourceDictionary)
        {
            // From the documentation, the URI can refer to a resource with a different 
            // compiler evaluation (Page, ApplicationDefinition, Resource, EmbeddedResource, or None), 
            // which can impact what assembly must be specified in the path, or whether the 
            // path should begin with a slash. 
            // See Application Resource, Content, and Data Files Overview for additional 
            // discussion of use cases for this constructor.
            // e.g. /[AssemblyShortName];component/[Path]/FileName.xaml 

            // load the resource
            var uri = new Uri(@progressBarControlDict, UriKind.Relative);

            // The "as" cast gives null when the loaded XAML is not a ResourceDictionary. In that
            // case Clear still runs first, and null is added.
            var resource = Application.LoadComponent(uri) as ResourceDictionary;

            // clear the merged dictionaries
            resourceDictionary.MergedDictionaries.Clear();

            // assign to the resourceDictionary
            resourceDictionary.MergedDictionaries.Add(resource);
        }

        #region Progress Bar Update Methods

        /// <summary>
        /// Updates the progress bar1.  Note: previously called "IncrementProgressBar1"
        /// Renamed this one to match the function names that
        /// </summary>
        /// <param name="percentDone">The percent done.</param>
        /// 
        [CatchAllExceptionHandling]
        public void UpdatePercentCompleteForProgressBar1(int percentDone)
        {
            // open the form if it is closed
            if (Visibility == Visibility.Collapsed || Visibility == Visibility.Hidden)
                Show();

            // set the percent complete of progress bar
            wpfProgressBarUserControl1.UpdatePercentCompleteForProgressBar1(percentDone);
        }

        /// <summary>
        /// Updates the progress bar2.  Note: previously called "IncrementProgressBar2"
        /// Renamed this one to match the function names that
        /// </summary>
        /// <param name="percentDone">The percent done.</param>
        /// 
        [CatchAllExceptionHandling]
        public void UpdatePercentCompleteForProgressBar2(int percentDone)
        {
            // open the form if it is closed
            if (Visibility == Visibility.Collapsed || Visibility == Visibility.Hidden)
                Show();

            // set the percent complete of progress bar
            wpfProgressBarUserControl1.UpdatePercentCompleteForProgressBar2(percentDone);
        }

        #endregion

        #region Operation Completed

        /// <summary>
        /// Called when [operation completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="IOperationCompletedEventArgs"/> instance containing the event data.</param>
        /// 
        // Description: Previously we had our operation sending an OperationResult of either false
        // (fail) or true (success). Now we are sending an overall enumeration to determine
        // if the operation was cancelled
        [CatchAllExceptionHandling]
        public void OnOperationCompleted(object sender, IOperationCompletedEventArgs e)
        {
            // Stops both bars and the sync arrow rotation.
            StartProgressBars=false;

            // Test to see if the sync rotation timer is null.
            if (_syncArrowRotationTimer != null)
            {
                // Stop the sync arrow rotation 
                _syncArrowRotationTimer.StopRotation();
            }

            // check if operation was cancelled
            if (e.OperationCancelled)
            {
                // The cancelled flag is checked before OperationResult, so a cancelled operation
                // always reports "Cancelled", whatever its result value.
                OverallStatusText = "Cancelled";
            }
            else
            {
                // store the bool result of the operation
                var success = e.OperationResult;

                // check for status to display in GUI 
                OverallStatusText = !success ? "Failed" : "Success";

                // Window_Closing cancels this close and hides the window unless ApplicationClosing
                // is true, so the window stays reusable. In the cancelled branch the window is not
                // closed, so "Cancelled" stays on screen.
                this.Close();
            }
        }
        #endregion Operation Completed

        #region Window Closing Event Handler
        /// <summary>
        /// Handles the Closing event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        [CatchAllExceptionHandling]
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // check if the application is closing or not
            if (ApplicationClosing)
                return;

            // suppress close so it can be reused.
            e.Cancel = true;

            // hide the window
            this.Hide();
        }
        #endregion

        #region Cancel Operation

        /// <summary>
        /// Handles the Click event of the button control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        [CatchAllExceptionHandling]
        private void btnCancelOperation_Click(object sender, RoutedEventArgs e)
        {
            // send a cancel operation
            DoCancelOperation();
        }

        /// <summary>
        /// DO the cancel operation.
        /// </summary>
        [CatchAllExceptionHandling]
        public void DoCancelOperation()
        {
            // check if the event is null
            var v = CancelOperation;
            // The sender is this window, so subscribers can tell which progress window asked to
            // cancel. With no subscribers the click does nothing.
            if (v != null)
                v(this, EventArgs.Empty);
        }
        #endregion CancelOperation
    }
}
