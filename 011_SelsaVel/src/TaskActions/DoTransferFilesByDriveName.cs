using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SelsaVel.CloudStorage;
using SelsaVel.CloudStorage.Enums;
using StorageTools.BackupData;

namespace SelsaVel.TaskActions
{
    internal class DoTransferFilesByDriveName : DoTaskActionBase
    {
        public class ResultsOutput : ResultsOutputBase
        {
        }

        private class TaskObjectState : TaskObjectStateBase
        {
            public string DriveName;
            public List<FileBackupItem> FileBackupItems;
        }

        /// <summary>
        /// Transfer the backup list of one drive to the Cloud Storage Service
        /// </summary>
        public Task<ResultsOutput> TransferAllFilesToCloudStorage(string driveName, List<FileBackupItem> fileBackupItems, CloudStorageBase currentCloudService, ref CancellationToken token)
        {
            // As in the directory transfer, a second transfer on the same instance replaces the
            // state held by the first.
            _taskObjectState = new TaskObjectState
            {
                DriveName = driveName,
                FileBackupItems = fileBackupItems,
                CurrentCloudService = currentCloudService,
                Token = token
            };

            var task = Task<ResultsOutput>.Factory.StartNew(DoTaskActionCallback, _taskObjectState, token);

            task.ContinueWith(OnCompleteCallback<ResultsOutput>, TaskContinuationOptions.OnlyOnRanToCompletion);

            task.ContinueWith(OnCancelCallback<ResultsOutput>, TaskContinuationOptions.NotOnRanToCompletion);

            return task;
        }

        private ResultsOutput DoTaskActionCallback(object arg)
        {
            var taskObjectArg = (TaskObjectState)arg;

            // One task is started per drive on the same service object, whose action, drive, items
            // and key prefix are shared; the drives therefore run one after another.
            lock (taskObjectArg.CurrentCloudService)
            {
                // Update reads DriveName and FileBackupItems for this action, so both are set first.
                taskObjectArg.CurrentCloudService.CloudOperationAction = CloudOperationActions.TransferFilesByDriveName;
                taskObjectArg.CurrentCloudService.DriveName = taskObjectArg.DriveName;
                taskObjectArg.CurrentCloudService.FileBackupItems = taskObjectArg.FileBackupItems;
                taskObjectArg.CurrentCloudService.CancellationToken = taskObjectArg.Token;
                taskObjectArg.CurrentCloudService.OperationFileProgress += OnOperationFileProgress;

                var result = taskObjectArg.CurrentCloudService.Update();
                taskObjectArg.CurrentCloudService.OperationFileProgress -= OnOperationFileProgress;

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
}
