using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaVel.CloudStorage;
using SelsaVel.CloudStorage.Enums;
using AttributesCodeInjector.AttsException;
using StorageTools.CloudData;
using SelsaVel.Delegates;
using SelsaVel.CloudStorage.AmazonS3;

namespace SelsaVel.TaskActions
{
    /// <summary>
    /// Restores exactly one cloud item per task, which is why the reported total is fixed at one.
    /// </summary>
    internal class DoRestoreFile : DoTaskActionBase
    {
        /// <summary>
        /// Starts a new task to restore a file from the remote (cloud) storage.
        /// </summary>
        /// <param name="fileCloudItem">Item to restore from the cloud storage.</param>
        /// <param name="currentStorageBase">Current object instance to the storage service being updated</param>
        /// <param name="token">CancellationToken object.</param>
        /// <returns>System.Threading.Tasks.Task object.</returns>
        public Task<ResultsOutput> RestoreFileFromCloudStorage(GetFileCloudItem fileCloudItem, CloudStorageBase currentStorageBase, 
                        ref CancellationToken token )
        {
            // Setups the base task object for the factory
            _taskObjectState = new TaskObjectState()
            {
                GetFileCloudItem = fileCloudItem,
                CurrentCloudService = currentStorageBase,
                Token = token
            };

            // Runs the task
            Task<ResultsOutput> task = Task<ResultsOutput>.Factory.StartNew(DoTaskActionCallback, state: _taskObjectState, cancellationToken: token);

            // Attach completed delegate
            task.ContinueWith(OnCompleteCallback<ResultsOutput>, TaskContinuationOptions.OnlyOnRanToCompletion);

            // Attach cancel and fault delegate
            task.ContinueWith(OnCancelCallback<ResultsOutput>, TaskContinuationOptions.NotOnRanToCompletion);

            // Returns the task object to caller
            return task;
        }

        /// <summary>
        /// Runs the restore on the current cloud storage service using the object state
        /// passed in by the task factory.
        /// </summary>
        /// <param name="arg">Object from the task factory.</param>
        /// <returns>Results of the Upadte object.</returns>
        private ResultsOutput DoTaskActionCallback(object arg)
        {
            // The cast needs the state built by RestoreFileFromCloudStorage, and any other object
            // type throws InvalidCastException inside the task.
            TaskObjectState taskObject = (TaskObjectState)arg;

            // Pass the action to do
            taskObject.CurrentCloudService.CloudOperationAction = CloudOperationActions.RestoreFiles;

            // Pass file cloud item
            taskObject.CurrentCloudService.FileCloudItem = taskObject.GetFileCloudItem;
            
            // Set the Cancellation token for the update method
            taskObject.CurrentCloudService.CancellationToken = taskObject.Token;

            // Set the do update event handler
            taskObject.CurrentCloudService.OperationFileProgress += OnOperationFileProgress;

            // Run the restore method
            bool result = taskObject.CurrentCloudService.Update();
            taskObject.CurrentCloudService.OperationFileProgress -= OnOperationFileProgress;
            
            // Set the results output object
            ResultsOutput results = new ResultsOutput()
            {
                Result = result,
                FailureCount = taskObject.CurrentCloudService.FailureCount,
                TotalCount = 1
            };

            // Returns the results of the restore to the OnComplete or OnCancel task continue delegate.
            return results;
        }


        #region ResultsOutput
        /// <summary>
        /// Marked so the exception-handling aspect leaves this result type alone.
        /// </summary>
        [DoNotCatchException]
        public class ResultsOutput : ResultsOutputBase
        {
        }
        #endregion

        #region TaskObjectState
        /// <summary>
        /// Adds the single item to restore to the common service and token state.
        /// </summary>
        private class TaskObjectState : TaskObjectStateBase
        {
            /// <summary>
            /// Items to restore from the cloud storage
            /// </summary>
            public GetFileCloudItem GetFileCloudItem;
        }
        #endregion
    }
}
