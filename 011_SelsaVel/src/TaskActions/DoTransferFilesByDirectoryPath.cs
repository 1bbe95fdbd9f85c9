using System.Threading;
using System.Threading.Tasks;
using SelsaVel.CloudStorage;
using SelsaVel.CloudStorage.AmazonS3;
using SelsaVel.CloudStorage.Enums;

namespace SelsaVel.TaskActions
{
    internal class DoTransferFilesByDirectoryPath : DoTaskActionBase
    {
        public class ResultsOutput : ResultsOutputBase
        {
        }

        private class TaskObjectState : TaskObjectStateBase
        {
            public string DirectoryPath;
        }

        /// <summary>
        /// Transfer all files in a Local Directory to the Cloud Storage Service
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public Task<ResultsOutput> TransferAllFilesToCloudStorage(string directoryPath, CloudStorageBase currentCloudService, ref CancellationToken token)
        {
            // This is stored in a field, so starting another transfer on the same instance
            // replaces the state held by the first.
            _taskObjectState = new TaskObjectState
            {
                DirectoryPath = directoryPath,
                CurrentCloudService = currentCloudService,
                Token = token
            };

            var task = Task<ResultsOutput>.Factory.StartNew(DoTaskActionCallback, _taskObjectState, token);

            // A cancelled or faulted task goes to the cancel continuation, so the caller is told
            // either way.
            task.ContinueWith(OnCompleteCallback<ResultsOutput>, TaskContinuationOptions.OnlyOnRanToCompletion);

            task.ContinueWith(OnCancelCallback<ResultsOutput>, TaskContinuationOptions.NotOnRanToCompletion);

            return task;
        }

        private ResultsOutput DoTaskActionCallback(object arg)
        {
            var taskObjectArg = (TaskObjectState)arg;

            // These properties must be set before Update, because Update performs whichever action
            // and directory are set on the service.
            taskObjectArg.CurrentCloudService.CloudOperationAction = CloudOperationActions.TransferFilesByDirectoryPath;
            taskObjectArg.CurrentCloudService.DirectoryPath = taskObjectArg.DirectoryPath;
            taskObjectArg.CurrentCloudService.CancellationToken = taskObjectArg.Token;            
            // The handler is added for this run and removed after it, so reusing one service object
            // does not repeat progress events.
            taskObjectArg.CurrentCloudService.OperationFileProgress += OnOperationFileProgress; 
           
            var result = taskObjectArg.CurrentCloudService.Update();
            taskObjectArg.CurrentCloudService.OperationFileProgress -= OnOperationFileProgress;

            // The counts are read after Update returns, so they cover the whole run.
            var aResultsOutput = new ResultsOutput
                {
                    Result = result,
                    FailureCount = taskObjectArg.CurrentCloudService.FailureCount,
                    TotalCount = taskObjectArg.CurrentCloudService.TotalCount
                };

            return aResultsOutput;
        }       
    }
}
