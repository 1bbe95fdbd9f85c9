/*
 * Retrieves the cloud root directories on a background task and reports completion through
 * TaskCompleted. The WCF channel factory is not held here; it is read from and written to
 * MainWindowParent, so that property must be set before the factory is useful.
 * DoGetCloudRootDirectories starts the task, chains a continuation that raises the event, and
 * returns the task to the caller for awaiting.
 */
using RalteDor.IclWebCommServiceRef;
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using Attributes;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;

namespace RalteDor.TaskActions
{
    public class DoRetrieveRootDirectoriesTask
    {
        #region Events

        public event Action<Task<CloudRetrieveDirectories>> TaskCompleted;

        #endregion

        #region Properties

        public MainWindow MainWindowParent { get; set; }

        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get
            {
                // Returns null while no parent window is assigned.
                return MainWindowParent?.IclDuplexChannelFactory;
            }
            set
            {
                // Without a parent window the assigned value is discarded.
                if (MainWindowParent != null)
                    MainWindowParent.IclDuplexChannelFactory = value;
            }
        }

        [CatchAllExceptionHandling]
        public ICommunicationObject CommunicationObject
        {
            get
            {
                // Exposes the shared channel factory through its ICommunicationObject interface.
                var communicationObject = IclDuplexChannelFactory;
                return communicationObject;
            }
            private set
            {
// ReSharper disable NotResolvedInText
                throw new InvalidOperationException();
// ReSharper restore NotResolvedInText
            }
        }

        #endregion

        #region Methods


        public Task<CloudRetrieveDirectories> DoGetCloudRootDirectories(RestoreCloudWindow restoreCloudWindow,
                                                                        object paramName2 = null, object paramName3 = null)
        {
            // The window and the two extra values travel to the worker as a single state object.
            var task = Task.Factory.StartNew(DoTaskActionCallback, new TaskObjectState { RestoreCloudWindow = restoreCloudWindow, ObjectStateName2 = paramName2, ObjectStateName3 = paramName3 });
            // The continuation runs whether the task succeeds or faults, so handlers must check
            // the task's status themselves. They may also run on a thread other than the caller's.
            task.ContinueWith(TaskIsCompletedCallback);
            return task;
        }

        private void TaskIsCompletedCallback(Task<CloudRetrieveDirectories> obj)
        {
            if (TaskCompleted != null)
            {
                TaskCompleted(obj);
            }
        }

        private CloudRetrieveDirectories DoTaskActionCallback(object arg)
        {
            var cloudRetrieveDirectories = DoWCFCloudRetrieveRootDirectories(null);
            return cloudRetrieveDirectories;
        }

        [OnWCFProxyCallTest]
        [ServiceExceptionHandling]
        CloudRetrieveDirectories DoWCFCloudRetrieveRootDirectories(IclWebCommService currentChannel)
        {
            try
            {
                var result = currentChannel.CloudRetrieveRootDirectories();

                return result;
            }
            catch (Exception)
            {
                // After the message box the exception is rethrown, so the task faults and the
                // completion event receives the error.
                System.Windows.Forms.MessageBox.Show("Test");
                throw;
            }
        }
        #endregion

        #region Inner Classes

        /// <summary>
        /// Carries the caller's arguments across the task boundary as a single state object,
        /// because StartNew accepts only one state parameter.
        /// </summary>
        private class TaskObjectState
        {
            public RestoreCloudWindow RestoreCloudWindow;
            public object ObjectStateName2;
            public object ObjectStateName3;
        }
        #endregion
    }
}
