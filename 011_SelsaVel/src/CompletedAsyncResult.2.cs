using System;
using System.Threading;

namespace SelsaVel
{
    public partial class CompletedAsyncResult<T>
    {
        private ManualResetEvent _asyncWaitHandle;
        private bool _isCompleted;

        /// <summary>
        /// The result handed back to the End call of the operation.
        /// </summary>
        public T Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// The state object the caller passed to the Begin call.
        /// </summary>
        public object AsyncState
        {
            get { return _State; }
        }

        /// <summary>
        /// Created on first use; it is already signalled when the operation has completed.
        /// </summary>
        public WaitHandle AsyncWaitHandle
        {
            get
            {
                if (_asyncWaitHandle == null)
                {
                    _asyncWaitHandle = new ManualResetEvent(_isCompleted);
                }
                return _asyncWaitHandle;
            }
        }

        /// <summary>
        /// The operations complete before their Begin call returns, so this is always true.
        /// </summary>
        public bool CompletedSynchronously
        {
            get { return true; }
        }

        public bool IsCompleted
        {
            get { return _isCompleted; }
        }

        /// <summary>
        /// Marks the operation completed, signals the wait handle and then invokes the callback kept
        /// by the constructor.
        /// </summary>
        public void OnCompleted()
        {
            _isCompleted = true;

            if (_asyncWaitHandle != null)
            {
                _asyncWaitHandle.Set();
            }

            if (_asyncCallback != null)
            {
                _asyncCallback(this);
            }
        }
    }
}
