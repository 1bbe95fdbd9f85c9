using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SelsaVel.CloudStorage;
using SelsaVel.CloudStorage.Enums;
using AttributesCodeInjector.AttsException;
using StorageTools.CloudData;

namespace SelsaVel.TaskActions
{
    /// <summary>
    /// Deletes a list of cloud items in one task and hands back the items that were deleted.
    /// </summary>
    internal class DoDeleteFiles : DoTaskActionBase
    {
        /// <summary>
        /// Starts a new task to delete files from the remote (cloud) storage.
        /// </summary>
        /// <param name="fileCloudItems">Items to delete from the cloud storage.</param>
        /// <param name="currentStorageBase">Current object instance to the storage service being updated</param>
        /// <param name="token">CancellationToken object.</param>
        /// <returns>System.Threading.Tasks.Task object.</returns>
        public Task<ResultsOutput> DeleteFilesFromCloudStorage(List<GetFileCloudItem> fileCloudItems, CloudStorageBase currentStorageBase,
                        ref CancellationToken token)
        {
            // Setups the base task object for the factory
            _taskObjectState = new TaskObjectState()
            {
                GetFileCloudItems = fileCloudItems,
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
        /// Runs the delete on the current cloud storage service using the object state
        /// passed in by the task factory.
        /// </summary>
        /// <param name="arg">Object from the task factory.</param>
        /// <returns>Results of the Update object.</returns>
        private ResultsOutput DoTaskActionCallback(object arg)
        {
            TaskObjectState taskObject = (TaskObjectState)arg;

            // Pass the action to do
            taskObject.CurrentCloudService.CloudOperationAction = CloudOperationActions.DeleteFiles;

            // Pass the file cloud items; Update reads FileCloudItems for this action.
            taskObject.CurrentCloudService.FileCloudItems = taskObject.GetFileCloudItems;

            // Set the Cancellation token for the update method
            taskObject.CurrentCloudService.CancellationToken = taskObject.Token;

            // Set the do update event handler
            taskObject.CurrentCloudService.OperationFileProgress += OnOperationFileProgress;

            // Run the delete method
            bool result = taskObject.CurrentCloudService.Update();
            taskObject.CurrentCloudService.OperationFileProgress -= OnOperationFileProgress;

            // Set the results output object
            ResultsOutput results = new ResultsOutput()
            {
                Result = result,
                FailureCount = taskObject.CurrentCloudService.FailureCount,
                TotalCount = taskObject.GetFileCloudItems.Count,
                SuccessfulDeletedCloudItemResults = taskObject.CurrentCloudService.SuccessfulOperationCloudItems
            };

            // Returns the results of the delete to the OnComplete or OnCancel task continue delegate.
            return results;
        }


        #region ResultsOutput
        /// <summary>
        /// Marked so the exception-handling aspect leaves this result type alone.
        /// </summary>
        [DoNotCatchException]
        public class ResultsOutput : ResultsOutputBase
        {
            /// <summary>
            /// Items deleted by this task.
            /// </summary>
            public List<DeleteFileCloudItem> SuccessfulDeletedCloudItemResults;
        }
        #endregion

        #region TaskObjectState
        /// <summary>
        /// Adds the items to delete to the common service and token state.
        /// </summary>
        private class TaskObjectState : TaskObjectStateBase
        {
            /// <summary>
            /// Items to delete from the cloud storage
            /// </summary>
            public List<GetFileCloudItem> GetFileCloudItems;
        }
        #endregion
    }
}
