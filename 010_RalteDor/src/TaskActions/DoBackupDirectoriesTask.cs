/*
 * Sends a list of directory backup items to the service in batches of at most 40 on a background
 * task, then notifies subscribers when the work ends. DoBackupDirectoriesRoutine records the main
 * window, packs its arguments into a TaskObjectState and starts DoTaskActionCallback. That
 * callback slices the list and passes each slice to DoWcfSetDirectoriesToBackupByBatch, and a
 * continuation then raises TaskCompleted. The channel factory is read from and written to the
 * parent window, so MainWindowParent has to be set first, which the routine does itself.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using AttsInjectorHelper;
using Attributes;
using System.ServiceModel;
using AttributesCodeInjector.AttsException;
using ICLInterface;
using RalteDor.Interfaces;
using RalteDor.IclWebCommServiceRef;
using StorageTools;
using StorageTools.BackupData;

namespace RalteDor.TaskActions
{
    public class DoBackupDirectoriesTask
    {
        #region -- Task Object State Holder

        class TaskObjectState
        {
            public MainWindow MainWindow;
            public DoBackupDirectoriesTask ThisTask;
            public string LocationPath;
            public string DriveName;
            public List<DirectoryBackupItem> DirectoriesToBackup;
        }

        #endregion

        /// <summary>
        /// Raised from the continuation with the antecedent work task, so handlers can read its
        /// status or exception. It fires whether that task completed, faulted or was cancelled,
        /// because the continuation is created with no options.
        /// </summary>
        public event Action<Task> TaskCompleted;

        public MainWindow MainWindowParent { get; set; }
        
        /// <summary>
        /// Delegates to the parent window's factory. With no parent the getter returns null and the
        /// setter does nothing.
        /// </summary>
        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get
            {
                if (MainWindowParent != null)
                {
                    return MainWindowParent.IclDuplexChannelFactory;
                }
                return null;
            }
            set
            {
                if (MainWindowParent != null)
                {
                    MainWindowParent.IclDuplexChannelFactory = value;
                }
            }
        }

        /// <summary>
        /// Exposes the shared factory through its ICommunicationObject interface. The private
        /// setter throws, so the value can only change through IclDuplexChannelFactory.
        /// </summary>
        [CatchAllExceptionHandling]
        public ICommunicationObject CommunicationObject
        {
            get
            {
                return IclDuplexChannelFactory;
            }
            private set
            {
                throw new InvalidOperationException();
            }
        }

        public Task DoBackupDirectoriesRoutine(
            MainWindow mainWindow,
            string locationPath,
            string driveName,
            List<DirectoryBackupItem> directoriesToBackup)
        {
            // Set before the task starts so the factory properties resolve to this window while
            // the batches run.
            MainWindowParent = mainWindow;

            // The returned task is the continuation, not the work task. It completes after the
            // TaskCompleted handlers run, and it faults only if a handler throws; a failure inside
            // DoTaskActionCallback is visible only on the task handed to those handlers.
            Task dirBackupTask =
                Task.Factory.StartNew(DoTaskActionCallback,
                          new TaskObjectState
                          {
                              MainWindow = mainWindow,
                              ThisTask = this,
                              LocationPath = locationPath,
                              DriveName = driveName,
                              DirectoriesToBackup = directoriesToBackup
                          }).ContinueWith(TaskIsCompletedCallback);

            return dirBackupTask;
        }

        void TaskIsCompletedCallback(Task obj)
        {
            if(TaskCompleted != null)
            {
                TaskCompleted(obj);
            }
        }

        void DoTaskActionCallback(Object arg)
        {
            var objectState = (TaskObjectState)arg;
            const int maxDirectoriesPerBatch = 40;
            int totalCount = objectState.DirectoriesToBackup.Count;

            // One buffer is reused for every batch. Only the final batch replaces it with a
            // shorter array, so the last call carries no trailing null slots.
            var BatchSize = new DirectoryBackupItem[maxDirectoriesPerBatch];

            // With 95 items, batches start at 0, 40 and 80, and the first two copy 40 items each.
            // At 80 the sum 120 reaches 95, so the array is shrunk to 15 and items 80 to 94 are
            // sent. An empty list sends nothing.
            for (int batchCnt = 0; batchCnt < totalCount; batchCnt += maxDirectoriesPerBatch)
            {
                bool lastBatch = (batchCnt + maxDirectoriesPerBatch) >= totalCount;
                // When totalCount is an exact multiple of 40, the last batch keeps size 40 and the
                // resize leaves the length unchanged.
                int resizedLastBatch = (batchCnt + maxDirectoriesPerBatch) < totalCount ?
                    maxDirectoriesPerBatch : totalCount - batchCnt;

                if (lastBatch)
                    Array.Resize(ref BatchSize, resizedLastBatch);
                objectState.DirectoriesToBackup.CopyTo(batchCnt, BatchSize, 0, resizedLastBatch);

                // Batches go out one after another on this task's thread, in list order.
                objectState.ThisTask.DoWcfSetDirectoriesToBackupByBatch(
                    null, objectState.DriveName, objectState.LocationPath, BatchSize);

                // Clears the copied slots after each call so the reused buffer holds no items from
                // the previous batch.
                Array.Clear(BatchSize, 0, resizedLastBatch);
            }
        }

        [OnWCFProxyCallTest]
        [ServiceExceptionHandling]
        void DoWcfSetDirectoriesToBackupByBatch(
            IclWebCommService currentChannel,
            string driveName,
            string locationPath, 
            DirectoryBackupItem[] currentBatch)
        {
            currentChannel.SetDirectoriesToBackupByBatch(driveName, locationPath, currentBatch);
        }
    }
}
