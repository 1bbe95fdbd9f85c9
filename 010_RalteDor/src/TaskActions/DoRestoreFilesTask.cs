/*
 * Fetches the list of files available for a backup restore from a WCF service on a background task
 * and then raises an event with the finished task. DoRestoreFilesRoutine stores the window, starts
 * DoTaskActionCallback with a state object and attaches a continuation that raises TaskCompleted.
 * The callback opens a listing session for one drive, pulls the items in batches of 40 until the
 * reported total is covered, and always closes the session. The duplex channel factory is held by
 * the parent window and shared through it.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Attributes;
using RalteDor.IclWebCommServiceRef;
using StorageTools.BackupData;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;

namespace RalteDor.TaskActions
{
    public class DoRestoreFilesTask
    {
        public MainWindow MainWindowParent { get; set; }

        /// <summary>
        /// Reads and writes go through MainWindowParent; with no parent set, the getter returns
        /// null and the setter drops the value.
        /// </summary>
        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get { return this.MainWindowParent != null ? this.MainWindowParent.IclDuplexChannelFactory : null; }
            set
            {
                if (this.MainWindowParent != null)
                {
                    this.MainWindowParent.IclDuplexChannelFactory = value;
                }
            }
        }

        [CatchAllExceptionHandling]
        public ICommunicationObject CommunicationObject
        {
            get
            {
                return this.IclDuplexChannelFactory;
            }
            // Any assignment throws InvalidOperationException, so the value can only come from
            // IclDuplexChannelFactory.
            private set
            {
                throw new InvalidOperationException();
            }
        }

        public event Action<Task<List<FileBackupItem>>> TaskCompleted;

        public Task<List<FileBackupItem>> DoRestoreFilesRoutine(MainWindow mainWindow, string driveName)
        {
            this.MainWindowParent = mainWindow;
            Task<List<FileBackupItem>> task = Task.Factory.StartNew<List<FileBackupItem>>(
                new Func<object, List<FileBackupItem>>(
                    this.DoTaskActionCallback
                ),
                new DoRestoreFilesTask.TaskObjectState()
                {
                    MainWindow = mainWindow,
                    ThisTask = this,
                    DriveName = driveName
                });
            // A continuation with default options runs whether the task succeeds, faults or is
            // cancelled, so subscribers get every outcome and must check the task's state.
            task.ContinueWith(new Action<Task<List<FileBackupItem>>>(this.TaskIsCompletedCallback));
            return task;
        }

        private void TaskIsCompletedCallback(Task<List<FileBackupItem>> obj)
        {
            // The handler is copied to a local first so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            Action<Task<List<FileBackupItem>>> handler = this.TaskCompleted;
            if (handler != null)
            {
                handler(obj);
            }
            return;
        }

        private List<FileBackupItem> DoTaskActionCallback(object arg)
        {
            DoRestoreFilesTask.TaskObjectState taskState =
                (DoRestoreFilesTask.TaskObjectState)arg;
            List<FileBackupItem> fileBackupItems;
            int num2;

            try
            {
                // If the session cannot start, the method returns null, but the finally block
                // still ends the session.
                if (!taskState.ThisTask.DoWcfStartGetFilesforBackup(null, taskState.DriveName, out num2))
                {
                    List<FileBackupItem> fileBackupItems2 = null;
                    return fileBackupItems2;
                }
                else
                {
                    List<FileBackupItem> fileBackupItems1 = new List<FileBackupItem>(num2);
                    // The loop asks for as many batches as the total needs. For example, a total
                    // of 95 gives i = 0, 40 and 80, so three requests of 40 are made.
                    for (int i = 0; i < num2; i = i + 40)
                    {
                        FileBackupItem[] getFilesforBackupByBatch = 
                            taskState.ThisTask.DoWcfGetFilesforBackupByBatch(
                                null, 
                                40
                            );
                        // A null batch is skipped and the loop still advances, so the returned
                        // list can hold fewer items than the reported total.
                        if (getFilesforBackupByBatch == null)
                        {
                            continue;
                        }
                        fileBackupItems1.AddRange(getFilesforBackupByBatch);
                    }
                    fileBackupItems = fileBackupItems1;
                }
            }
            finally
            {
                // The session is ended on every path, including when starting or batching throws.
                taskState.ThisTask.DoWcfEndGetFilesForBackup(null);
            }

            return fileBackupItems;
        }

        [OnWCFProxyCallTest]
        [ServiceExceptionHandling]
        private bool DoWcfStartGetFilesforBackup(IclWebCommService currentChannel, string driveName, out int totalCount)
        {
            bool result = currentChannel.StartGetFilesForBackup(out totalCount, driveName);
            return result;
        }

        [OnWCFProxyCallTest]
        [ServiceExceptionHandling]
        private FileBackupItem[] DoWcfGetFilesforBackupByBatch(IclWebCommService currentChannel, int quantityToBatch)
        {
            FileBackupItem[] fileBackupItemArray;
            fileBackupItemArray = currentChannel.GetFilesforBackupByBatch(quantityToBatch);
            return fileBackupItemArray;
        }

        [OnWCFProxyCallTest]
        [ServiceExceptionHandling]
        private void DoWcfEndGetFilesForBackup(IclWebCommService currentChannel)
        {
            currentChannel.EndGetFilesForBackup();
            return;
        }

        private class TaskObjectState
        {
            public MainWindow MainWindow;

            public DoRestoreFilesTask ThisTask;

            public string DriveName;
        }
    }
}
