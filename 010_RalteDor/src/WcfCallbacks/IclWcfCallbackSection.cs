using System;
using System.ServiceModel;
using AttsException = AttributesCodeInjector.AttsException;
using ICLInterface;
using RalteDor.IclWebCommServiceRef;

namespace RalteDor.WcfCallbacks
{
    /// <summary>
    /// Carries a completion notice to subscribers. Failure and total counts exist only here,
    /// because the callback object keeps the flags but not the counts.
    /// </summary>
    public class OperationCompletedEventArgs : EventArgs, IOperationCompletedEventArgs
    {
        public bool OperationResult { get; set; }
        public bool OperationCancelled { get; set; }
        public int FailedCount { get; set; }
        public int TotalCount { get; set; }

    }



    [AttsException.CatchAllExceptionHandling]
    public class IclWebDuplexCallbacks : IclWebCommServiceCallback
    {
        // Declare the event. Using the contract and returning a customized type.
        public event OperationCompletedEventHandler OperationCompleted;

        /// <summary>
        /// delegate Event for copying and retrieving Files
        /// </summary>
        public event EventHandler RetrieveFilesCompleted;

        public event EventHandler OperationFileProgres;

        /// <summary>
        /// Result of the most recent completion notice. It stays false until the first notice
        /// arrives.
        /// </summary>
        public bool OperationResult { get; private set; }


        public bool OperationCancelled { get; private set; }


        /// <summary>
        /// Latest progress notice from the service. It stays null until the first progress
        /// callback.
        /// </summary>
        public OperationProgress CurrentFileTransferProgress { get; private set; }


        /// <summary>
        /// Web service asynchronous operation completed
        /// </summary>
        public void OperationCompletedEventHandler(bool result, bool cancelled, int failedCount, int totalCount)
        {
            // The flags are stored before the event is raised and even when nobody subscribes, so
            // pollers and handlers reading the sender see the current values.
            OperationResult = result;
            OperationCancelled = cancelled;
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot leave a null to invoke.
            OperationCompletedEventHandler handler = OperationCompleted;
            if (handler != null)
            {
                // Invoke the event handler and pass the args if not null.
                var args = new OperationCompletedEventArgs()
                {
                    OperationCancelled = cancelled,
                    OperationResult = result,
                    FailedCount = failedCount,
                    TotalCount = totalCount
                };
                // Handlers run synchronously on the thread delivering the callback, so a slow
                // handler delays the service's reply.
                handler(this, args);
            }
        }


        /// <summary>
        /// Begin asynchronous Service operation completed callback
        /// </summary>
        public IAsyncResult BeginOperationCompletedEventHandler(bool result, bool cancelled, int failedCount, int totalCount, AsyncCallback callback, object asyncState)
        {
            return null;
        }


        /// <summary>
        /// Begin asynchronous service operation completed callback
        /// </summary>
        public IAsyncResult BeginOperationCompletedEventHandler(bool result, bool cancelled, AsyncCallback callback, object asyncState)
        {
            return null;
        }


        /// <summary>
        /// End asynchronous service operation completed callback
        /// </summary>
        public void EndOperationCompletedEventHandler(IAsyncResult result)
        {
        }


        /// <summary>
        /// Web service file transfer event handler
        /// </summary>
        public void OperationFileProgress(OperationProgress operationProgress)
        {
            // The progress is stored before raising the event because the event passes
            // EventArgs.Empty. Subscribers must read CurrentFileTransferProgress from the sender.
            CurrentFileTransferProgress = operationProgress;

            if (OperationFileProgres != null)
                OperationFileProgres(this, EventArgs.Empty);
        }


        /// <summary>
        /// Begin asynchronous file transfer event callback
        /// </summary>
        public IAsyncResult BeginOperationFileProgress(OperationProgress operationProgress, AsyncCallback callback, object asyncState)
        {
            return null;
        }


        /// <summary>
        /// End asynchronous file transfer event callback
        /// </summary>
        public void EndOperationFileProgress(IAsyncResult result)
        {
        }


        /// <summary>
        /// Web service end of operation callback
        /// </summary>
        public void OnEndRetrieveFiles()
        {
            // This event carries no data. It only signals that retrieval finished; completion
            // counts arrive through OperationCompleted.
            if (RetrieveFilesCompleted != null)
                RetrieveFilesCompleted(this, EventArgs.Empty);
            
        }


        /// <summary>
        /// Begin asynchronous event callback service end of operation
        /// </summary>
        public IAsyncResult BeginOnEndRetrieveFiles(AsyncCallback callback, object asyncState)
        {
            return null;
        }


        /// <summary>
        /// End asynchronous service end of operation callback
        /// </summary>
        public void EndOnEndRetrieveFiles(IAsyncResult result)
        {
        }
    }
}
