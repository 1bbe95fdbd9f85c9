/*
 * Runs a fixed sequence of start-up steps against a MainWindow as a background task and reports
 * the outcome through the TaskCompleted event. DoStartUpInitializeRoutines packs its arguments
 * into a TaskObjectState, starts DoTaskActionCallback with it, and chains TaskIsCompletedCallback
 * to raise the event when the work ends. The worker calls eight MainWindow methods in order,
 * updating the wait message before each one. It stops at the first step that returns false and
 * reports that step through a TaskObjectResult. The IclDuplexChannelFactory and
 * CommunicationObject properties forward to the factory held by MainWindowParent.
 */
using PostSharp.Aspects;
using System;
using AttributesCodeInjector.AttsException;
using System.ServiceModel;
using System.Windows;
using System.Threading.Tasks;

namespace RalteDor.TaskActions
{
  public  class DoIclStartUpRoutinesTask
    {
        #region EventHandler
        /// <summary>
        /// Subscribers receive the finished task itself, so they must check whether it faulted
        /// before reading Result.
        /// </summary>
        public event Action<Task<TaskObjectResult>> TaskCompleted;
        #endregion EventHandler


        #region Properties
     
        /// <summary>
        /// DoStartUpInitializeRoutines does not set this property; its mainWindow argument goes
        /// only into the task state, so callers assign this separately.
        /// </summary>
        public MainWindow MainWindowParent { get; set; }
        #endregion Properties


        #region IclDuplex Event
        /// <summary>
        /// With no MainWindowParent, the getter returns null and the setter discards the value.
        /// </summary>
        public DuplexChannelFactory<RalteDor.IclWebCommServiceRef.IclWebCommService> IclDuplexChannelFactory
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
        #endregion IclDuplex Event


        #region CommunicationObject Event bucket
        [CatchAllExceptionHandling(true)]
        public ICommunicationObject CommunicationObject
        {
            // Exposes the parent's duplex factory as its ICommunicationObject view, so it is null
            // whenever IclDuplexChannelFactory is null.
            get { return IclDuplexChannelFactory; }
            // Any assignment throws, so the value can only change through MainWindowParent.
            private set { throw new InvalidOperationException(); }
        }

        #endregion CommunicationObject Event bucket

        #region Public Methods
        /// <summary>
        /// Public method Method used to Start the Initialization on a new Thread
        /// </summary>
        /// <param name="mainWindow"></param>
        /// <param name="appCurrent"></param>
        /// <param name="paramName3"></param>
        /// <returns></returns>
        public Task<TaskObjectResult> DoStartUpInitializeRoutines(MainWindow mainWindow, Application appCurrent, object paramName3 = null)
        {
            // The state object is the only way the worker receives the window;
            // DoTaskActionCallback casts it back to TaskObjectState.
            var task = Task.Factory.StartNew(DoTaskActionCallback, new TaskObjectState()
            {
                MainWindow = mainWindow,
                Application = appCurrent,
                ObjectStateName3 = paramName3
            }
            );
            // The continuation runs however the task ends, including on an exception, so
            // TaskCompleted fires for faulted tasks too.
            task.ContinueWith(TaskIsCompletedCallback);

            // The caller gets the work task, not the continuation, so waiting on it does not wait
            // for TaskCompleted handlers to finish.
            return task;
        }
        #endregion Public Methods


        #region TaskObjectState
        /// <summary>
        /// Private class to Handle our Task ObjectState 
        /// </summary>
        private class TaskObjectState
        {

            public MainWindow MainWindow;
            public Application Application;
            public Object ObjectStateName3;

        }
        #endregion TaskObjectState


        #region TaskObectResult
        /// <summary>
        /// Public Class to Contain our Task ObjectState Result 
        /// </summary>
        public class TaskObjectResult
        {

            public Boolean Result;
            public string Message;
            public InitComponentEnum InitComponent;
        }
        #endregion TaskObjectResult

        #region TaskIsCompletedCallback
        /// <summary>
        /// Class Instance Method to Handle the Task Completed Callback 
        /// </summary>
        /// <param name="obj"></param>
        private void TaskIsCompletedCallback(Task<TaskObjectResult> obj)
        {
            // With no handlers attached, the completion is not reported anywhere.
            if (TaskCompleted != null)
            {
                TaskCompleted(obj);
            }
        }
        #endregion TaskIsCompletedCallback

        #region DoTaskActionCallback`


        /// <summary>
        /// Class Instance Method to Do the Initialization of the Task Command This Methods Runs on another Thread No UI Operations can be done here
        /// UI Operations are Processed on the Task Completed Callback 
        /// </summary>
        /// <param name="arg"></param>
        private TaskObjectResult DoTaskActionCallback(Object arg)
        {
            var state = (TaskObjectState)arg;
            var mainWindow = state.MainWindow;
            // This success value is returned only when all eight steps pass, and it still carries
            // CheckForXpOs, so Result alone distinguishes success from a failure at the first
            // step.
            var taskObjectResult = new TaskObjectResult() { InitComponent = InitComponentEnum.CheckForXpOs, Message = "", Result = true };

            // The wait message is set before each call, so it names the step that is running or
            // that failed. These calls run on the task's thread, not the caller's.
            mainWindow.WaitMessage.SetMessageToDiplay("Checking OS Type...");
            if (!mainWindow.CheckIfWindowsXp())
            {
                // Each failure returns immediately, so later steps never run. For example, if
                // StartDirectoryTreeViewTasks returns false, the result is
                // StartDirectoryTreeViewTask with Result false, and no callbacks or channels are
                // created.
                return new TaskObjectResult() { InitComponent = InitComponentEnum.CheckForXpOs, Message = "Failed on Checking Os Type", Result = false };
            }
            
            // This is set only after the OS check passes, so it stays unchanged when start-up
            // stops at the first step.
            LogWinEvents.LogWinEventsHelper.LogSourceName = "ICLWebService";

            //Do Start Treeview Directory Tasks 
            mainWindow.WaitMessage.SetMessageToDiplay("Starting Directory Tasks...");
            if (!mainWindow.StartDirectoryTreeViewTasks())
            {
                return new TaskObjectResult() { InitComponent = InitComponentEnum.StartDirectoryTreeViewTask, Message = "Failed on Starting Directory Tasks", Result = false };
            }

            //Attach Function Callbacks
            mainWindow.WaitMessage.SetMessageToDiplay("Setting EventHandlers...");
            if (!mainWindow.SetEventHandlerForCancelOrder())
            {
                return new TaskObjectResult() { InitComponent = InitComponentEnum.SetEventHandlersForCallback, Message = "Failed on Setting EventHandlers", Result = false };
            }

            //Create or Update Our Service Callback Calls
            mainWindow.WaitMessage.SetMessageToDiplay("Creating Service Callbacks...");
            // Callbacks are created before the polling task and the channel factory, which come in
            // the next two steps.
            if (!mainWindow.CreateIclWebDuplexCallbacks()) //Note: Create Our WCF Callbacks
            {
                return new TaskObjectResult() { InitComponent = InitComponentEnum.CreateServiceCallbacks, Message = "Failed on Creating Service Callbacks", Result = false };
            }

            mainWindow.WaitMessage.SetMessageToDiplay("Creating WCF Polling Task...");
            if (!mainWindow.CreateDoPollWcfServiceTask())
            {
                return new TaskObjectResult() { InitComponent = InitComponentEnum.CreateWcfPoller, Message = "Failed on Creating WCF Polling Task", Result = false };
            }

            mainWindow.WaitMessage.SetMessageToDiplay("Creating Service Channel...");
            if (!mainWindow.CreateChannelFactoryAndSetDefaultValues())
            {
                return new TaskObjectResult() { InitComponent = InitComponentEnum.CreateServiceChannels, Message = "Failed on Creating Service Channel", Result = false };    
            }

            mainWindow.WaitMessage.SetMessageToDiplay("Creating Backup TreeView...");
            if (!mainWindow.CreateBackupTreeViewItems())
            {
                return new TaskObjectResult() { InitComponent = InitComponentEnum.CreateBackupTreeView, Message = "Failed on Creating Backup TreeView", Result = false };    
            }
           
           mainWindow.WaitMessage.SetMessageToDiplay("Setting Item Template Type...");
            if (!mainWindow.SetItemTemplatesType())
            {
                return new TaskObjectResult() { InitComponent = InitComponentEnum.CreateItemTemplate, Message = "Failed on Setting Item Template Type", Result = false };    
            }
            
            return taskObjectResult;
        }
        #endregion DoTaskActionCallback`

        /// <summary>
        /// The values 0 to 7 follow the order in which DoTaskActionCallback runs the steps, so a
        /// failed result's value shows how far start-up progressed.
        /// </summary>
        public enum InitComponentEnum 
        { 
            CheckForXpOs = 0x00,
            StartDirectoryTreeViewTask = 0x001,
            SetEventHandlersForCallback = 0x002, 
            CreateServiceCallbacks = 0x003,
            CreateWcfPoller = 0x004,
            CreateServiceChannels = 0x005,
            CreateBackupTreeView = 0x006,
            CreateItemTemplate =0x007
        }
    }
}
