using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;
using Attributes;
using RalteDor.IclWebCommServiceRef;
using PostSharp.Aspects;
using StorageTools.BackupData;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace RalteDor.TaskActions
{
    public class DoBackupFilesTask
    {
        //Member Objects
        MainWindow _MainWindowParent;

        private class TaskObjectState
        {
            public MainWindow MainWindow;
            public DoBackupFilesTask ThisTask;
            public string LocationPath;
            public string DriveName;
            public List<FileBackupItem> FilesToBackup;
        };
        #region Public Properties
        public MainWindow MainWindowParent
        {
            get { return _MainWindowParent; }
            set { _MainWindowParent = value; }
        }
        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get { return MainWindowParent == null ? null : MainWindowParent.IclDuplexChannelFactory; }
            set { if (MainWindowParent != null) MainWindowParent.IclDuplexChannelFactory = value; }
        }
        /// <summary>
        /// Exposes the window's channel factory as its communication object, and is null when no
        /// window is set.
        /// </summary>
        public ICommunicationObject CommunicationObject
        {
            [CatchAllExceptionHandling]
            get 
            {
                return IclDuplexChannelFactory;
            }
            [CatchAllExceptionHandling]
            private set
            {
                throw new InvalidOperationException();
            }
        }

        #endregion

        #region Public event accessors
        public event Action<Task> TaskCompleted;
        #endregion

        #region Public Methods
        public Task DoBackupfilesRoutine(MainWindow mainWindow, string locationPath, string driveName, List<FileBackupItem> filesToBackup)
        {
            this.MainWindowParent = mainWindow;

            // The returned task is the continuation, so callers see completion only after
            // TaskCompleted has been raised, and a fault in the batch loop reaches handlers
            // through the task passed to them rather than being thrown here.
            var task = Task.Factory.StartNew(DoTaskActionCallback, new TaskObjectState() 
            { 
                DriveName = driveName,
                FilesToBackup = filesToBackup,
                LocationPath = locationPath,
                MainWindow = mainWindow,
                ThisTask = this
            }).ContinueWith(TaskIsCompletedCallback);
            return task;
        }
        #endregion

        #region Private methods
        private void TaskIsCompletedCallback(Task obj)
        {
            // Raised on a thread pool thread, so handlers that touch the window must marshal back
            // to its dispatcher.
            if (TaskCompleted != null)
            {
                TaskCompleted(obj);
            }
        }
        #endregion

        #region WCF Callback methods

        /// <summary>
        /// WCF Interface object call from client side.
        /// </summary>
        [ServiceExceptionHandling]
        [OnWCFProxyCallTest]
        private void DoWcfSetFilesToBackupByBatch(IclWebCommService currentChannel, string driveName, string locationPath, FileBackupItem[] currentBatch)
        {
            currentChannel.SetFilesToBackupByBatch(driveName, locationPath, currentBatch);
        }
        #endregion

        #region Main Process methods
        /*************************************************************************************
        *************************       TASK ACTION CALLBACK        *************************
        *************************************************************************************/
        /// <summary>
        /// Resolves all files to backup on the server. Phase II processing.
        /// </summary>
        private void DoTaskActionCallback(object arg)
        {
            // The state object is built by DoBackupfilesRoutine, so this cast holds for every task
            // it starts.
            var argToTaskObjectState = (TaskObjectState)arg;

            //Start calling the file processor.
            //NOTE: Because of WCF communication channel message length constraints we break up requested files into batches and send them.
            var numFilesToBackup = argToTaskObjectState.FilesToBackup.Count;
            var fileBatchSizeDefault = 40;
            var currentBatch = new FileBackupItem[fileBatchSizeDefault];
            // Batches start at 0, 40, 80 and so on; with 95 files the third batch holds the last
            // 15. An empty list sends no call at all.
            for (int i = 0; i < numFilesToBackup; i += fileBatchSizeDefault)
            {
                //Perform the check
                var lastBatchBeyondLimit = i + fileBatchSizeDefault >= numFilesToBackup;

                //Calculate batch size for the last batch (if negative then just set it to the leftover batch)
                var currentBatchSize = (i + fileBatchSizeDefault < numFilesToBackup ?
                    fileBatchSizeDefault : numFilesToBackup - i);

                //Resize the current batch if it's the last to avoid uninitialized results in memory.
                if (lastBatchBeyondLimit) Array.Resize(ref currentBatch, currentBatchSize);

                //Fill out the current batch with the files to be processed
                argToTaskObjectState.FilesToBackup.CopyTo(i, currentBatch, 0, currentBatchSize);

                //Perform the service call
                DoWcfSetFilesToBackupByBatch(null, argToTaskObjectState.DriveName, argToTaskObjectState.LocationPath, currentBatch);

                //Clear the contents of the current batch
                Array.Clear(currentBatch, 0, currentBatchSize);
            }
        }
        #endregion
    }
}
