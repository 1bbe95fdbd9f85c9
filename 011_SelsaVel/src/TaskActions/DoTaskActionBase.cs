using System;
using System.Threading;
using System.Threading.Tasks;
using PostSharp;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using SelsaVel.CloudStorage;
using SelsaVel.CloudStorage.Enums;
using StorageTools.CloudData;
using SelsaVel.Delegates;
using SelsaVel.CloudStorage.AmazonS3;
using LogWinEvents;
using AttributesCodeInjector.AttsException;

namespace SelsaVel.TaskActions
{
    /// <summary>
    /// Base action class used by all do action task operations
    /// </summary>
    internal class DoTaskActionBase
    {
        /// <summary>
        /// Stores the task object arguments used by the task callback.
        /// </summary>
        protected TaskObjectStateBase _taskObjectState;

        /// <summary>
        /// Occurs when operation is completed.
        /// </summary>
        public event OperationCompletedEventHandler OperationCompleted;

        /// <summary>
        /// Occurs to notify task if a file is being uploaded, deleted, or restored
        /// </summary>
        public event OperationFileProgress OperationFileProgress;

        /// <summary>
        /// Handle what happens when the task is complete
        /// </summary>
        /// <param name="obj">ContinueWith - Task object</param>
        protected virtual void OnCompleteCallback<TResults>(Task<TResults> obj) where TResults : ResultsOutputBase
        {
            // Reached only through the OnlyOnRanToCompletion continuation, so reading Result here
            // does not block and does not throw.
            TResults results = obj.Result;
            // The completed event reports the task's own success flag and counts. The storage
            // services stop on the token and return, so a cancelled operation also ends here; the
            // token tells it apart, and a cancelled operation reports failure.
            OperationCompletedEventArgs e = new OperationCompletedEventArgs();

            e.Cancelled = _taskObjectState.Token.IsCancellationRequested;
            e.Result = results.Result && !e.Cancelled;
            e.FailedCount = results.FailureCount;
            e.TotalCount = results.TotalCount;

            // Fire the async operation completed event
            OnOperationCompleted(sender: null, e: e);
        }

        /// <summary>
        /// Handle what happens when the task is cancelled or faulted
        /// </summary>
        /// <param name="obj">ContinueWith - Task object</param>
        protected virtual void OnCancelCallback<TResults>(Task<TResults> obj) where TResults : ResultsOutputBase
        {
            // On a cancelled or faulted task, reading Result throws an AggregateException, so no
            // results object exists here.
            TResults results = null;
            OperationCompletedEventArgs e = new OperationCompletedEventArgs();
            
            // A cancelled or faulted operation always reports failure, whatever the storage call
            // managed before it stopped.
            e.Result = false;
            e.Cancelled = obj.IsCanceled || _taskObjectState.Token.IsCancellationRequested;
            // Counts fall back to zero when no results object exists, so listeners always get
            // numbers rather than a null reference.
            e.FailedCount = (results != null ? results.FailureCount : 0);
            e.TotalCount = (results != null ? results.TotalCount : 0);

            // Raise the completed event
            OnOperationCompleted(sender: null, e: e);
        }

        /// <summary>
        /// Raises the OperationCompleted event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An OperationCompletedEventArgs that contains the event data.</param>
        [CatchAllExceptionHandling]
        internal void OnOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            // The shared wait handle is signalled before any listener runs, so code waiting on
            // TaskCompleted is released even when the event is suppressed.
            if (CloudServicesAPI.TaskCompleted != null)
                CloudServicesAPI.TaskCompleted.Set();

            // While additional tasks are queued, the completed event is withheld, and the handle
            // above is the only signal that this step ended.
            if (!CloudServicesAPI._doAdditionalTasks && OperationCompleted != null)
                OperationCompleted(sender: sender, args: e);
        }

        /// <summary>
        /// Raises the OperationFileProgress event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An OperationProgressEventArgs that contains the event data.</param>
        [CatchAllExceptionHandling]
        internal void OnOperationFileProgress(object sender, OperationProgressEventArgs e)
        {
            // Progress is forwarded only when a handler is attached; with none, reports from the
            // storage service are dropped.
            if (OperationFileProgress != null)
                OperationFileProgress(sender: sender, e: e);
        }

        #region ResultsOutputBase
        /// <summary>
        /// Base Class System.Threading.Tasks.Task.Result object.
        /// </summary>
        public class ResultsOutputBase
        {
            /// <summary>
            /// Shared shape of every task result, read by the completion and cancel callbacks
            /// through the generic constraint.
            /// </summary>
            public bool Result;
            public int FailureCount;
            public int TotalCount;
        }
        #endregion

        #region TaskObjectStateBase
        /// <summary>
        /// Object argument that is passed into Task's factory object.
        /// </summary>
        protected class TaskObjectStateBase
        {
            /// <summary>
            /// State object handed to the task factory, so the callback gets its service and token
            /// without capturing fields.
            /// </summary>
            public CloudStorageBase CurrentCloudService;
            public CancellationToken Token;
        }
        #endregion
    }
}
