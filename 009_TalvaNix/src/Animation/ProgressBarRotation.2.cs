using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace TalvaNix.Animation
{
    /// <summary>
    /// Owns one rotation task; angles reach subscribers through RotationAmountChanged on the task's
    /// thread, not the caller's.
    /// </summary>
    public class ProgressBarRotation
    {
        private readonly DoUpdateRotationTask _doUpdateRotationTask = new DoUpdateRotationTask();
        private readonly int _period = 0x19;
        private int _rotationIncrement = 1;

        public int RotationIncrement
        {
            get { return this._rotationIncrement; }
            // Negative values become 1, so the angle only ever moves forward; zero is kept and
            // leaves the angle unchanged.
            set { _rotationIncrement = (value < 0 ? 1 : value); }
        }

        public event EventHandler<ProgressBarRotationEventArgs> RotationAmountChanged;

        /// <summary>
        /// The period in milliseconds replaces the field default of 0x19.
        /// </summary>
        public ProgressBarRotation(int period)
        {
            _period = period;
        }

        public void StartRotation()
        {
            if (this._doUpdateRotationTask != null)
                {
                // The increment is read once here, so later changes to RotationIncrement apply
                // only from the next start.
                this._doUpdateRotationTask.DoRotationTask(this, this._rotationIncrement, _period);
            }
        }

        public void StopRotation()
        {
            if (this._doUpdateRotationTask != null)
            {
                this._doUpdateRotationTask.StopRotationTask();
                }
            }

        internal void DoRotationAmountChangedEvent(int rotationAmount)
        {
            if (this.RotationAmountChanged != null)
            {
                RotationAmountChanged(this, new ProgressBarRotationEventArgs(rotationAmount));
            }
        }
        }
    

    public class DoUpdateRotationTask
    {
        private CancellationTokenSource _tokenSource;


        /// <summary>
        /// Each call replaces the token source, so StopRotationTask can only cancel the most recent
        /// task.
        /// </summary>
        public Task<bool> DoRotationTask(ProgressBarRotation progressBarRotation, int rotationIncrement = 1, int period = 25,
            int rotationAmount = 0)
        {
                this._tokenSource = new CancellationTokenSource();

                var cancellationToken = this._tokenSource.Token;

                Task<bool> task =
                Task.Factory.StartNew<bool>(DoTaskActionCallback,
                    new TaskObjectState
                            {
                        ProgressBarRotationObject = progressBarRotation,
                        RotationIncrement = rotationIncrement,
                        RotationAmount = rotationAmount,
                        CancellationToken = cancellationToken,
                        Period = period
                        });

                return task;
            }

        public void StopRotationTask()
        {
            if (this._tokenSource != null)
                {
                this._tokenSource.Cancel();
                }
            }

        private bool DoTaskActionCallback(object arg)
        {
            var state = (TaskObjectState) arg;

            // Runs until cancelled; the returned task then completes with true.
            while (true)
            {
                state.Stopwatch.Start();

                if (state.CancellationToken.IsCancellationRequested == true)
                {
                    try
                    {
                        state.CancellationToken.ThrowIfCancellationRequested();
                    }
                    catch (OperationCanceledException)
                    {
                    }

                    return true;
                }

                state.RotationAmount += state.RotationIncrement;

                // The angle runs up to 360 inclusive before wrapping to 0, e.g. 359 + 1 = 360 is
                // reported, then 361 becomes 0.
                if (state.RotationAmount > 360)
                    state.RotationAmount = 0;
                if (state.RotationAmount < 0)
                    state.RotationAmount = 360;

                state.ProgressBarRotationObject.DoRotationAmountChangedEvent(state.RotationAmount);

                // Sleeps in 1 ms steps so each iteration lasts at least Period, counted from the
                // top of the loop; the handler's run time is included, e.g. a 10 ms handler leaves
                // about 15 ms of waiting for a period of 25.
                while (state.Stopwatch.ElapsedMilliseconds < state.Period)
                {
                    Thread.Sleep(1);
                    }

                state.Stopwatch.Reset();
                }
            }

        private class TaskObjectState
        {
            public readonly Stopwatch Stopwatch = new Stopwatch();
            public CancellationToken CancellationToken;
            public int Period = 25;
            public ProgressBarRotation ProgressBarRotationObject;
            public int RotationIncrement = 1;
            public volatile int RotationAmount;
        }
        }
}
