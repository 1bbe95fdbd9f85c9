/*
 * Wraps an already-finished result as an IAsyncResult carrying the callback, caller state and
 * result data.
 */
using System;
using AttsInjectorHelper;

namespace SelsaVel
{
    public partial class CompletedAsyncResult<T> : IAsyncResult
    {
        private readonly AsyncCallback _asyncCallback;
        private Object _State;
        private T _data;

        public CompletedAsyncResult(AsyncCallback callback, Object state, T data)
        {
            _asyncCallback = callback;
            _State = state;
            // Goes through the Data property, not _data.
            Data = data;
        }
    }
}
