/*
 * Serves as the callback object for the task starter's duplex service proxy. Its synchronous
 * handlers have empty bodies, so completion results, per-file progress and the end of file
 * retrieval are all discarded. Each asynchronous Begin/End pair throws NotSupportedException
 * instead, so callbacks are only handled without error through the synchronous methods.
 */
using System;
using RalteDor.IclWebCommServiceRef;

namespace WpfTaskStarter
{
    /// <summary>
    /// The callback object the duplex proxy needs; the task starter does not follow the progress of
    /// the task it starts.
    /// </summary>
    public class TaskStarterCallbacks : IclWebCommServiceCallback
    {
        #region Methods

        /// <summary>
        /// The result, the cancelled flag and the failed/total counts are dropped. The starter's
        /// exit code reflects only whether DoScheduledTask was answered, not how the task ended.
        /// </summary>
        public void OperationCompletedEventHandler(bool result, bool cancelled, int failedCount, int totalCount)
        {
        }

        public IAsyncResult BeginOperationCompletedEventHandler(bool result, bool cancelled, int failedCount, int totalCount, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndOperationCompletedEventHandler(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void OperationFileProgress(OperationProgress operationProgress)
        {
        }

        public IAsyncResult BeginOperationFileProgress(OperationProgress operationProgress, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndOperationFileProgress(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void OnEndRetrieveFiles()
        {
        }

        public IAsyncResult BeginOnEndRetrieveFiles(AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndOnEndRetrieveFiles(IAsyncResult result)
        {
            throw new NotSupportedException();
        }
        #endregion //Methods
    }
}
