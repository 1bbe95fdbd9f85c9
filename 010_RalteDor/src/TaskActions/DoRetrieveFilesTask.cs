/*
 * Reads a directory's file list from a WCF service on a background task, and separately watches
 * the local Windows service named ICLWebService and colours the main window's status ellipse from
 * its state. DoGetCloudFilesforDirectory packs its arguments into a private state object, starts
 * DoTaskActionCallback, and that callback turns the returned entries into FileCloudItem objects
 * while driving an optional RestoreCloudWindow footer and progress bar. DoPollWcfServiceTask
 * checks the endpoint at construction, starting or resuming the service if the endpoint is not
 * found. StartAsyncPollWcfService then runs a loop that refreshes the status every five seconds
 * until Cancel is called. All instances share one static ServiceController and one static
 * Stopwatch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;
using DirectoryTreeInterfaces.Interfaces;
using DirectoryTreeViewModel.CloudDataModel.DirectoryDataModel;
using RalteDor.IclWebCommServiceRef;
using RalteDor.WcfCallbacks;

namespace RalteDor.TaskActions
{

    public class DoRetrieveFilesTask
    {
       

        /// <summary>
        /// Spins on the calling thread until 10000 ms have elapsed, then returns an empty list; its
        /// Object argument matches the Task callback shape of DoTaskActionCallback.
        /// </summary>
        private List<IFileItem> DoGetCloudFilesForDirectoryTest(Object arg)
        {
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            while (sw.ElapsedMilliseconds < 10000)
            {
            }

            return new List<IFileItem>();
        }

        /// <summary>
        /// When this is null, IclDuplexChannelFactory reads as null and assignments to it are
        /// dropped.
        /// </summary>
        public MainWindow MainWindowParent { get; set; }

        /// <summary>
        /// Has no backing field of its own; reads and writes pass straight through to
        /// MainWindowParent.
        /// </summary>
        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get
            {
                return MainWindowParent?.IclDuplexChannelFactory;
            }
            set
            {
                if (MainWindowParent != null)
                    MainWindowParent.IclDuplexChannelFactory = value;
            }
        }

        /// <summary>
        /// Allow access to the channel's CommunicationObject functionality
        /// </summary>
        [CatchAllExceptionHandling]
        public ICommunicationObject CommunicationObject
        {
            get
            {
                // DuplexChannelFactory implements ICommunicationObject, so the factory itself is
                // handed out.
                return IclDuplexChannelFactory;
            }

            private set
            {
                // Any assignment from inside the class throws, so the property is read-only in
                // practice.
                throw new InvalidOperationException();
            }

        }

        /// <summary>
        /// Starts DoTaskActionCallback on the default scheduler. paramName1 is the directory to
        /// list, and paramName2 is the optional window whose footer shows progress.
        /// </summary>
        public Task<List<IFileItem>> DoGetCloudFilesforDirectory(string paramName1, RestoreCloudWindow paramName2 = null, object paramName3 = null)
        {
            var task = Task.Factory.StartNew(DoTaskActionCallback,
                new TaskObjectState { DirectoryName = paramName1,  RestoreCloudWindow = paramName2, ObjectStateName3 = paramName3 } );

            return task;
        }




        private List<IFileItem> DoTaskActionCallback(Object arg)
        {
            // The cast relies on the state always being built by DoGetCloudFilesforDirectory.
            var objectState = (TaskObjectState)arg;

            
            var cloudRetrieveFiles = DoWCFCloudRetrieveFiles(null, objectState);


            var files = cloudRetrieveFiles.Files;

            // A null or empty file array returns an empty list before the window footer or
            // progress bar is touched.
            if (files == null)
                return new List<IFileItem>();

            var fileCount = files.Length;

            if (fileCount == 0)
                return new List<IFileItem>();


            var footerMessage = $"Retrieving {fileCount} files for directory {objectState.DirectoryName}";

            objectState.RestoreCloudWindow?.SetFooterMessage(footerMessage);
            // The maximum is fileCount - 1 because progress starts at 0 and is reported before it
            // is incremented. For 3 files the maximum is 2, and the values sent are 0, 1 and 2.
            objectState.RestoreCloudWindow?._footerProgressBarFiles.ResetFooterProgressBar(fileCount - 1);


            // Capacity is only a hint. Null entries are skipped, so the list can end up shorter
            // than fileCount.
            var results = new List<IFileItem>(fileCount);

            var progress = (float)0.0;

            foreach (var file in files)
            {
                if (file == null)
                {
                    continue;
                }

                // The extension is passed as an empty string, and the other fields are copied from
                // the service entry.
                results.Add(new FileCloudItem(file.Key, file.Name, file.FullName, file.DirectoryName, fileExtension: "", fileSize: file.FileSize, fileLastModified: file.LastModified));

                // The first file reports 0. Skipped null entries do not advance progress.
                objectState.RestoreCloudWindow?._footerProgressBarFiles.SetFooterProgress(progress);
                progress++;


                // Adds at least 10 ms per file; for example, 500 files add at least 5 seconds to
                // the task.
                Thread.Sleep(10);
            }


            return results;
        }

        /// <summary>
        /// Get Clound File Task
        /// </summary>
        /// <param name="currentChannel"></param>
        /// <param name="objectState"></param>
        /// <returns></returns>
        [Attributes.OnWCFProxyCallTest]
        [ServiceExceptionHandling] //// Do Not Remove - Custom Attribute
        private CloudRetrieveFiles DoWCFCloudRetrieveFiles( IclWebCommService currentChannel, TaskObjectState objectState )
        {
            // Sends the directory name with "/" as the second argument.
            return currentChannel.CloudRetrieveFiles( objectState.DirectoryName, "/" );
        }


        /// <summary>
        /// TaskObjectState is used for passing parameter to the Task using the new{ } override...
        /// </summary>
        private class TaskObjectState
        {
            /// <summary>
            /// Set by the object initializer in DoGetCloudFilesforDirectory and read back by the
            /// cast in DoTaskActionCallback.
            /// </summary>
            public string DirectoryName;
            public RestoreCloudWindow RestoreCloudWindow;
            public object ObjectStateName3;
        };

    }


    /// <summary>
    /// Poll WCF Service and update the Window message queue
    /// </summary>
    public class DoPollWcfServiceTask
    {

        /// <summary>
        /// This field and _task stay null until StartAsyncPollWcfService runs, so Cancel needs that
        /// call first.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private CancellationToken _cancellationToken;
        private Task _task;

        public MainWindow MainWindowParent { get; private set; }

        /// <summary>
        /// Both arguments are required. The final call may start the service and wait for it, so
        /// construction can block.
        /// </summary>
        public DoPollWcfServiceTask(MainWindow mainWindow, WcfCallbacks.IclWebDuplexCallbacks iclWebDuplexCallbacks)
        {
            if (mainWindow == null)
            {
                throw new ArgumentNullException("mainWindow");
            }

            if (iclWebDuplexCallbacks == null)
            {
                throw new ArgumentNullException("iclWebDuplexCallbacks");
            }

            MainWindowParent = mainWindow;
            _iclWebDuplexCallbacks = iclWebDuplexCallbacks;

            VerifyWCFServiceRunning();
        }


        private readonly WcfCallbacks.IclWebDuplexCallbacks _iclWebDuplexCallbacks;

        /// <summary>
        /// One static controller for the local machine (".") is shared by every instance.
        /// </summary>
        private static readonly ServiceController _controller = new ServiceController()
        {
            MachineName = ".",
            ServiceName = "ICLWebService"

        };

        /// <summary>
        /// Shared static timer for the 5000 ms pause between status polls in OnWcfPollCallback.
        /// </summary>
        private static readonly Stopwatch TimerToSleep2 = new Stopwatch();
        private static readonly TimeSpan TimerSleepMax2 = new TimeSpan(0, 0, 0, 0, 5000);

        public void StartWcfService()
        {
            // Refresh clears the cached status first. WaitForStatus has no timeout and blocks
            // until the service reports Running.
            _controller.Refresh();
            _controller.Start();
            _controller.WaitForStatus(ServiceControllerStatus.Running);
        }


        public void StopWcfService()
        {
            _controller.Refresh();
            _controller.Stop();
            // Blocks without a timeout until the service reports Stopped.
            _controller.WaitForStatus(ServiceControllerStatus.Stopped);
        }


        public void Cancel()
        {
            _cancellationTokenSource.Cancel();
            // The loop checks the token only between five-second pauses, so the task is usually
            // still running when Cancel returns after at most about 35 ms.
            if (!_task.Wait(25)) // Wait 25 milliseconds
            {
                System.Threading.Thread.Sleep(10); // Task might be stuck in while loop
            }
        }



        //// Do NOT remove - custom attribute
        [DoNotUseLogger]
        [CatchAllExceptionHandling]
        public void StartAsyncPollWcfService()
        {
            // _task is never reset in this class, so a second call throws even after Cancel.
            if (_task != null)
            {
                throw new InvalidOperationException("This task is already running!");
            }

            _cancellationTokenSource = new CancellationTokenSource();
            _cancellationToken = _cancellationTokenSource.Token;

            // The token goes both into the state and to StartNew. If cancellation comes before the
            // task is scheduled, the callback does not run.
            _task = Task.Factory.StartNew(OnWcfPollCallback,
                new TaskObjectState
                {
                    Controller = _controller,
                    MainWindowParent = MainWindowParent,
                    ThisTask = this,
                    CancellationToken = _cancellationToken
                }, _cancellationToken);

            
            // Runs on any completion. Cancellation is caught inside the callback, so a cancelled
            // poll also reaches this message box.
            _task.ContinueWith(task =>
            {
                System.Windows.Forms.MessageBox.Show("Wcf poll controller task exit correctly!", "WCF Poll");
            });
        }

        // Do NOT remove - Custom Attribute
        [CatchAllExceptionHandling]
        private void VerifyWCFServiceRunning()
        {
            try
            {
                // Opening a client confirms that the endpoint answers. Only
                // EndpointNotFoundException leads to the service being resumed or started.
                var iclWebCommService =
                    new IclWebCommServiceClient(new InstanceContext(_iclWebDuplexCallbacks));

                iclWebCommService.Open();
                // The client only shows that the endpoint answers, so it is closed again.
                iclWebCommService.Close();
            }
            catch (EndpointNotFoundException)
            {
                MainWindowParent.wcfServiceStatusEllipse.Fill = new System.Windows.Media.SolidColorBrush()
                {
                    Color = System.Windows.Media.Colors.Red
                };

                // A paused service is resumed and shown yellow until it runs. Any other status
                // takes the Start branch.
                if (_controller.Status.Equals(ServiceControllerStatus.Paused))
                {
                    MainWindowParent.wcfServiceStatusEllipse.Fill = new System.Windows.Media.SolidColorBrush()
                    {
                        Color = System.Windows.Media.Colors.Yellow
                    };


                    _controller.Continue();
                    _controller.WaitForStatus(ServiceControllerStatus.Running);

                    MainWindowParent.wcfServiceStatusEllipse.Fill = new System.Windows.Media.SolidColorBrush()
                    {
                        Color = System.Windows.Media.Colors.Green
                    };
                }
                else
                {
                    _controller.Start();
                    _controller.WaitForStatus(ServiceControllerStatus.Running);

                    MainWindowParent.wcfServiceStatusEllipse.Fill = new System.Windows.Media.SolidColorBrush()
                    {
                        Color = System.Windows.Media.Colors.Green
                    };
                }
            }
        }


        // Do NOT remove - Custom Attribute
        [DoNotUseLogger]
        private static void OnTimerCallback(Object state)
        {
            // Called synchronously from OnWcfPollCallback on the poll task's thread, once per
            // cycle.
            try
            {
                var objectState = (TaskObjectState) state;
                var mainWindowParent = objectState.MainWindowParent;

                var controller = objectState.Controller;


                // ServiceController caches its status, so without Refresh the colour would never
                // change.
                controller.Refresh();

                // Only Paused, Stopped and Running change the colour. Pending states keep the
                // previous colour.
                if (controller.Status.Equals(ServiceControllerStatus.Paused))
                {
                    mainWindowParent.SetStatusEllipseColor(System.Windows.Media.Colors.Yellow);
                }
                else if (controller.Status.Equals(ServiceControllerStatus.Stopped))
                {
                    mainWindowParent.SetStatusEllipseColor(System.Windows.Media.Colors.Red);
                }
                else if (controller.Status.Equals(ServiceControllerStatus.Running))
                {
                    mainWindowParent.SetStatusEllipseColor(System.Windows.Media.Colors.Green);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("StartAsyncPollWCFService method threw the exception - {0}", e.Message);

                // Rethrowing leaves OnWcfPollCallback and ends the polling loop.
                throw;
            }

        }



        // Do NOT remove - Custom Attribute
        [CatchAllExceptionHandling]
        private void OnWcfPollCallback(Object arg)
        {

            try
            {
                var objectState = (TaskObjectState)arg;

                while (true)
                    {
                        // The token is checked once per cycle. The throw is caught at the bottom
                        // of this method and logged.
                        var ct = objectState.CancellationToken;

                        if (ct.IsCancellationRequested)
                        {
                            ct.ThrowIfCancellationRequested();
                        }
                        

                    /*
                         * TIMER CALLBACK
                         */

                    OnTimerCallback(objectState);

                    // Restarting the shared stopwatch measures a fresh five-second wait after each
                    // status check.
                    TimerToSleep2.Reset();
                    TimerToSleep2.Start();

                    // Sleeps in 10 ms steps until 5000 ms have passed, without checking the token,
                    // so a cancel can wait up to about five seconds.
                    while (TimerToSleep2.Elapsed.TotalMilliseconds < TimerSleepMax2.TotalMilliseconds)
                    {
                        System.Threading.Thread.Sleep(10);
                    }

                }
                
            }
            catch (OperationCanceledException)
            {
                // After this warning the method returns normally, so the task ends as completed
                // rather than cancelled.
                LogWinEvents.LogWinEventsHelper.LogWarningMessage(
                    $"Task 'DoPollWcfServiceTask' method received the cancel request.  Operation Aborted.");
            }
        }






        /// <summary>
        /// TaskObjectState is needed for passing parameter to the Task using the new{ } override...
        /// </summary>
        private class TaskObjectState
        {
            /// <summary>
            /// Filled in StartAsyncPollWcfService. The poll loop reads MainWindowParent, Controller
            /// and CancellationToken.
            /// </summary>
            public MainWindow MainWindowParent;
            public DoPollWcfServiceTask ThisTask;
            public ServiceController Controller;
            public CancellationToken CancellationToken;
        };

    }

}
