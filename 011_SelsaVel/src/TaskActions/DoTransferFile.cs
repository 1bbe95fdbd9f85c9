using System.Threading;
using System.Threading.Tasks;
using SelsaVel.CloudStorage;
using SelsaVel.CloudStorage.Enums;

namespace SelsaVel.TaskActions
{
    /// <summary>
    /// Transfers exactly one local file per task, which is why the reported total is fixed at one.
    /// </summary>
    internal class DoTransferFile : DoTaskActionBase
    {
        /// <summary>
        /// Starts a new task to transfer a single local file to the remote (cloud) storage.
        /// </summary>
        /// <param name="filePath">Full path of the local file to transfer.</param>
        /// <param name="currentCloudService">Current object instance to the storage service being updated</param>
        /// <param name="token">CancellationToken object.</param>
        /// <returns>System.Threading.Tasks.Task object.</returns>
        public Task<ResultsOutput> TransferFileToCloudStorage(string filePath, CloudStorageBase currentCloudService, ref CancellationToken token)
        {
            // Setups the base task object for the factory
            _taskObjectState = new TaskObjectState
            {
                FilePath = filePath,
                CurrentCloudService = currentCloudService,
                Token = token
            };

            // Runs the task
            Task<ResultsOutput> task = Task<ResultsOutput>.Factory.StartNew(DoTaskActionCallback, _taskObjectState, token);

            // Attach completed delegate
            task.ContinueWith(OnCompleteCallback<ResultsOutput>, TaskContinuationOptions.OnlyOnRanToCompletion);

            // Attach cancel and fault delegate
            task.ContinueWith(OnCancelCallback<ResultsOutput>, TaskContinuationOptions.NotOnRanToCompletion);

            // Returns the task object to caller
            return task;
        }

        /// <summary>
        /// Runs the single file transfer on the current cloud storage service using the object
        /// state passed in by the task factory.
        /// </summary>
        /// <param name="arg">Object from the task factory.</param>
        /// <returns>Results of the Update object.</returns>
        private ResultsOutput DoTaskActionCallback(object arg)
        {
            TaskObjectState taskObject = (TaskObjectState)arg;

            // Pass the action to do and the file it works on; Update reads FilePath for it.
            taskObject.CurrentCloudService.CloudOperationAction = CloudOperationActions.TransferFile;
            taskObject.CurrentCloudService.FilePath = taskObject.FilePath;

            // Set the Cancellation token for the update method
            taskObject.CurrentCloudService.CancellationToken = taskObject.Token;

            // Set the do update event handler
            taskObject.CurrentCloudService.OperationFileProgress += OnOperationFileProgress;

            // Run the transfer method
            bool result = taskObject.CurrentCloudService.Update();
            taskObject.CurrentCloudService.OperationFileProgress -= OnOperationFileProgress;

            ResultsOutput results = new ResultsOutput
            {
                Result = result,
                FailureCount = taskObject.CurrentCloudService.FailureCount,
                TotalCount = 1
            };

            return results;
        }

        #region ResultsOutput
        /// <summary>
        /// Results of the single file transfer.
        /// </summary>
        public class ResultsOutput : ResultsOutputBase
        {
        }
        #endregion

        #region TaskObjectState
        /// <summary>
        /// Adds the local file path to the common service and token state.
        /// </summary>
        private class TaskObjectState : TaskObjectStateBase
        {
            /// <summary>
            /// File to transfer to the cloud storage
            /// </summary>
            public string FilePath;
        }
        #endregion
    }
}
