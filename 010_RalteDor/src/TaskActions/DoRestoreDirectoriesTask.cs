/*
 * Fetches the list of directories for a drive from a WCF duplex service on a background task and
 * reports it through an event. The work follows a fixed protocol. A start call returns the total
 * count, and batch calls of 40 items follow until that count is covered. An end call always runs
 * in a finally block. The channel factory lives on the MainWindow passed in, and the
 * CommunicationObject property exposes it to the exception-handling attributes on the three call
 * wrappers.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Attributes;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;
using RalteDor.IclWebCommServiceRef;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using StorageTools.BackupData;

namespace RalteDor.TaskActions
{
    public class DoRestoreDirectoriesTask
    {
        /// <summary>
        /// Carries the window, the owning instance and the drive into the task as its single state
        /// argument.
        /// </summary>
        private class TaskObjectState
        {
            public MainWindow MainWindow;
            public DoRestoreDirectoriesTask ThisTask;
            public string DriveName;
        }

        /// <summary>
        /// Raised from a continuation after the task finishes, whether it succeeded, faulted or was
        /// cancelled.
        /// </summary>
        public event Action<Task<List<DirectoryBackupItem>>> TaskCompleted;

        [OnWCFProxyCallTest]
        [ServiceExceptionHandling(Property = "CommunicationObject", Property1 = "CommunicationObject")]
        private bool DoWcfStartGetDirectoriesforBackup(
            IclWebCommService currentChannel, string driveName, out int totalCount)
        {
            var returnValue = currentChannel.StartGetDirectoriesforBackup(out totalCount, driveName);

            return returnValue;
        }
        [OnWCFProxyCallTest]
        [ServiceExceptionHandling(Property = "CommunicationObject", Property1 = "CommunicationObject")]
        private DirectoryBackupItem[] DoWcfGetDirectoriesforBackupByBatch(
           IclWebCommService currentChannel, int quantityToBatch)
        {
            var returnValue = currentChannel.GetDirectoriesforBackupByBatch(quantityToBatch);

            return returnValue;
        }
        [OnWCFProxyCallTest]
        [ServiceExceptionHandling(Property = "CommunicationObject")]
        private void DoWcfEndGetDirectoriesForBackup(
           IclWebCommService currentChannel )
        {
            currentChannel.EndGetDirectoriesForBackup();
        }

        /// <summary>
        /// The ServiceExceptionHandling attributes name this property by string, so renaming it
        /// means changing those strings too.
        /// </summary>
        [CatchAllExceptionHandling]
        public ICommunicationObject CommunicationObject
        {
            get
            {
                ICommunicationObject communicationObject = IclDuplexChannelFactory;
                return communicationObject;
            }

            private set
            {
                // Any assignment through the private setter throws, so the value always comes from
                // the window's factory.
                throw new InvalidOperationException();
            }
        }

        public MainWindow MainWindowParent { get => _MainWindowParent; set => _MainWindowParent = value; }

        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get
            {
                // Null when no window is attached, which makes CommunicationObject null too.
                return MainWindowParent?.IclDuplexChannelFactory;
            }
            set
            {
                // Without a window the assigned factory is dropped.
                if (MainWindowParent != null)
                    MainWindowParent.IclDuplexChannelFactory = value;
            }
        }

        private MainWindow _MainWindowParent;

        public Task<List<DirectoryBackupItem>> DoRestoreDirectoriesRoutine(MainWindow mainWindow, string driveName)
        {
            // Set before the task starts so CommunicationObject resolves to this window's factory
            // during the WCF calls.
            MainWindowParent = mainWindow;

            var task = Task.Factory.StartNew(DoTaskActionCallback,
                new TaskObjectState { MainWindow = mainWindow, ThisTask = this, DriveName = driveName });

            // The continuation is not returned, so callers awaiting the returned task may resume
            // before TaskCompleted has fired.
            task.ContinueWith(TaskIsCompletedCallback);
            return task;

        }

        private void TaskIsCompletedCallback(Task obj)
        {
            // Copying the delegate first keeps a subscriber removed between the check and the call
            // from causing a null invocation.
            var taskCompleted = TaskCompleted;
            if (null != taskCompleted)
            {
                // The cast holds because the continuation is attached to the
                // Task<List<DirectoryBackupItem>> created in DoRestoreDirectoriesRoutine.
                taskCompleted((Task<List<DirectoryBackupItem>>)obj);
            }
        }

        private List<DirectoryBackupItem> DoTaskActionCallback(object arg)
        {
            int quantityToBatch = 40;

            var taskObjectState = (TaskObjectState)arg;
            

            try
            {
                int totalCount;
                // A false start result yields null instead of a list, yet the finally block still
                // sends the end call.
                if (false == taskObjectState.ThisTask.DoWcfStartGetDirectoriesforBackup(null, // Proxy call test is performed in method
                        taskObjectState.DriveName, out totalCount))
                {
                    return null;
                }

                List<DirectoryBackupItem> returnValues = new List<DirectoryBackupItem>(totalCount);

                float progressValue = 0;

                
                // The loop counts by batch size, not by items received. With totalCount 100 it
                // calls the batch method three times (at 0, 40 and 80). A null batch is skipped
                // but still uses up its turn.
                for (int countIndex = 0; countIndex < totalCount; countIndex += quantityToBatch)
                {
                    DirectoryBackupItem[] batchValues = taskObjectState.ThisTask.DoWcfGetDirectoriesforBackupByBatch(null,
                        quantityToBatch);

                    if (batchValues == null)
                    {
                        continue;
                    }

                    returnValues.AddRange(batchValues);
                }

                return returnValues;

            }
            finally
            {
                // Runs on success, on the early return and on exception, so the service is told to
                // end the listing in every case.
                taskObjectState.ThisTask.DoWcfEndGetDirectoriesForBackup(null);
            }
        }
    }

}
