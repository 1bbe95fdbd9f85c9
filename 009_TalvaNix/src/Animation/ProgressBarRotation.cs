using System;
using System.Linq;
using System.Windows.Threading;

namespace TalvaNix.Animation
{
    /// <summary>
    /// This class is responsible for rotating the Sync Arrow Icon
    /// </summary>
    public class ProgressBarRotation
    {
        #region Fields

        private int _rotationAmount;
        private DispatcherTimer _rotationTimer;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the rotation increment.  The amount that the image will rotate every tick (amount of milliseconds between the steps of the rotation)
        /// </summary>
        /// <value>The rotation increment.</value>
        public int RotationIncrement { get; set; }

        /// <summary>
        /// Gets the current rate the images are rotating from (specified between 1 and 360)
        /// </summary>
        /// <value>The current rate.</value>
        public int CurrentRate { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressBarRotation"/> class.
        /// </summary>
        /// <param name="rate">The rate.</param>
        public ProgressBarRotation(int rate)
        {
            // set the current rotation amount to zero
            _rotationAmount = 0;
            // The rate is the tick interval in milliseconds. It is only applied to a timer when
            // StartRotation runs.
            CurrentRate = rate;
        }

        #endregion

        #region Start/Stop Rotation Methods

        /// <summary>
        /// Adjusts the rotation speed (rate), by creating a new timer.
        /// </summary>
        /// <param name="newRate">The new rate in milliseconds.</param>
        public bool AdjustRotationSpeed(int newRate)
        {
            // Returns false, and changes nothing, when StartRotation has never been called. The
            // old timer is stopped and replaced rather than having its Interval changed.
            if (_rotationTimer != null)
            {
                // stop the timer
                _rotationTimer.Stop();

                // create a new timer
                _rotationTimer = new DispatcherTimer();
                _rotationTimer.Tick += new EventHandler(OnRotationTimerTick);
                _rotationTimer.Interval = new TimeSpan(0, 0, 0, 0, newRate);
                _rotationTimer.Start();

                // update the current rate
                CurrentRate = (int)_rotationTimer.Interval.TotalMilliseconds;

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Starts the rotation.
        /// </summary>
        public void StartRotation()
        {
            // A restart replaces the timer, so the previous one is stopped rather than left ticking
            // beside the new one.
            if (_rotationTimer != null)
                _rotationTimer.Stop();

            // create the rotation timer and start it
            _rotationTimer = new DispatcherTimer();
            // A DispatcherTimer raises Tick on the dispatcher of the thread that created it, so
            // StartRotation decides which thread the rotation events arrive on.
            _rotationTimer.Tick += new EventHandler(OnRotationTimerTick);


            // set the interval to the current rate (can be changed via the Rate parameter in the constructor)
            _rotationTimer.Interval = TimeSpan.FromMilliseconds(CurrentRate);

            // update the current rate
            CurrentRate = (int)_rotationTimer.Interval.TotalMilliseconds;

            // Start the timer
            _rotationTimer.Start();
        }

        /// <summary>
        /// Stops the rotation.
        /// </summary>
        public bool StopRotation()
        {
            if (_rotationTimer != null)
            {
                // The timer is kept after stopping, so a later AdjustRotationSpeed still finds it
                // and returns true.
                _rotationTimer.Stop();
                return true;
            }
            else
                return false;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Rotation Timer tick events
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnRotationTimerTick(object sender, EventArgs e)
        {
            // rotate the image
            if (_rotationAmount == 360)
            {
                // The reset only happens when the amount equals 360 exactly, so RotationIncrement
                // must divide 360 for the angle to wrap. With increment 2 the sequence is 0, 2, …,
                // 358, 360, 0, and 360 and 0 draw the same angle.
                _rotationAmount = 0; // reset back to zero 
            }
            else
            {
                // increment the _rotationAmount by the RotationIncrement (still not at 360 degrees)
                this._rotationAmount = _rotationAmount + RotationIncrement;
            }


            // raise the event
            RaiseRotationAmountChangedEvent(_rotationAmount);
        }

        /// <summary>
        /// Occurs when [rotation amount changed].
        /// </summary>
        public event EventHandler<ProgressBarRotationEventArgs> RotationAmountChanged;

        /// <summary>
        /// Raises the rotation amount changed event.
        /// </summary>
        /// <param name="rotationAmount">The rotation amount.</param>
        private void RaiseRotationAmountChangedEvent(int rotationAmount)
        {
            // creat the ProgressBarRotationEventArgs object
            var e =new ProgressBarRotationEventArgs(rotationAmount);

            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null invocation. The sender is
            // always null, so handlers cannot use it to find this instance.
            var v = RotationAmountChanged;

            if (v != null)
                v(null, e);
        }

        #endregion
    }

    // Description: This class is for passing the Rotation amount for the spin of the Sync Arrow Icon
    public class ProgressBarRotationEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets the current amount that the element is rotated
        /// </summary>
        /// <value>The current rotation amount.</value>
        public int CurrentRotationAmount { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressBarRotationEventArgs"/> class.
        /// </summary>
        /// <param name="rotationAmount">The current rotation amount.</param>
        public ProgressBarRotationEventArgs(int rotationAmount)
        {
            // The value is passed through unchanged and is in degrees. RotateTransform.Angle
            // accepts values of 360 or more.
            CurrentRotationAmount = rotationAmount;
        }

        #endregion
    }
}
