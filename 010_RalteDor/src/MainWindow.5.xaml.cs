using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ComponentModel;
using System.Windows.Threading;
using System.IO;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Diagnostics.Eventing;
using System.Configuration;
using System.Xml.XPath;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Security.Principal;
using System.Resources;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using MEFLogger;
using MEFLoggerInterfaces;
using DirectoryViewModelBase;
using DirectoryViewModelBase.BaseClasses;
using RalteDor.IclWebCommServiceRef;
using RalteDor.TaskActions;
using ICLProgressBarInterface;
using AttsInjectorHelper;
using AttributesCodeInjector;
using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsThreading;
using AttributesCodeInjector.AttsMisc;
using CredentialStore;


namespace RalteDor
{
    public partial class MainWindow : Window, TreeViewInterface.ILockUnlockUI, ICLInterface.IMainWindow
    {
        #region Private Fields

        /// <summary>
        /// This is a reference to the cloud provider object, which will provide the cloud provider calls.
        /// </summary>
        IclWebCommServiceRef.CloudService amazonS3;

        /// <summary>
        /// This is the flag to tell us that the hosted service is the destination.  Need to capture and this static
        /// in OnMainWindow of every AppDomain.
        /// </summary>
        private static bool _destinationIsIN;

        /// <summary>
        /// This is the channel factory that produces the IclWebCommService channels. It stays null
        /// until a factory is created.
        /// </summary>
        IChannelFactory<RalteDor.IclWebCommServiceRef.IclWebCommService> factory = null;

        /// <summary>
        /// This holds the service proxy separately from CurrentChannel. The WCF helper
        /// methods below take their channel as a parameter, so they do not depend on either field
        /// being set.
        /// </summary>
        RalteDor.IclWebCommServiceRef.IclWebCommService amazonS3Service = null;
        /// <summary>
        /// This binding is used for the WCF connection to the web service.
        /// </summary>
        WSHttpBinding binding;


        /// <summary>
        /// This is to fix a bug here, where going from one credential scheme to another, there is a need to 
        /// dispose of the _pollLoggerMessages and set them to null.  (Ideally, would have done this years ago!)
        /// </summary>
        private DispatcherTimer _pollLoggerMessages;

        /// <summary>
        /// This is the progressbar window, which is used during the FileSyncTask and the BackupFilesTask.
        /// </summary>
        TalvaNix.MiniProgressBar _ic_minibar_window = null;
        
        /// <summary>
        /// This is the thread handle for _ic_minibar_window.  
        /// </summary>
        Thread _ic_minibar_window_thread = null;

        delegate void action();
        /// <summary>
        /// This is control for the TreeViewEnumerationTask.  We are setting this to 1 so that only one thread is at a time enumerating Directory and Backup data.
        /// </summary>
        SemaphoreSlim TreeViewEnumerationTaskSemaphore = new SemaphoreSlim(1);

        /// <summary>
        /// This is the flag that the ProcessWindow class needs.  It's done here on the main window (instead of the MainWindowViewModel) 
        /// because when the TreeViewEntity  are processed, this may close as the tree is enumerated.  The ProcessWindow class looks 
        /// for the EndTask event which is raised on the MainWindowViewModel.  This secondary variable is a pseudo work-around.
        /// </summary>
        bool _shutdownIsRequested = false;


        /// <summary>
        /// True when the window runs inside the client application itself; LockUI and UnLockUI then
        /// also write and remove the activation file.
        /// </summary>
        internal bool InAppMode => Application.Current is App;

        #endregion

        #region Public Static Fields

        /// <summary>
        /// This is the static _rsm reference, which we need across AppDomains.  If null, we need to
        /// instantiate a new RootStorageManager in LockUnlockControl.  All else, we should be able
        /// to just reference this static ResourceManager.  This will avoid us from calling
        /// RootStorageManager.CreateRootStorageManagerICLResourcesResources multiple times.
        /// </summary>
        public static ResourceManager static_rsm;


        #endregion

        #region Event Handlers

        /// <summary>
        ///  You must close the form in the new thread in which it was opened.
        ///  This doesn't mean that the form can't close itself when the new thread
        ///  exits, or that you can't marshal back a Close call from another thread.
        ///  This is what we have to do.  Otherwise, we will get a exception here:
        ///  (1) CalledOnNoCreationThread - We can reach this error by calling Close from the creation
        ///  thread, but no Thread.Run method has been defined for the form.
        /// </summary>
        public void ClosePollWcfServiceWindow()
        {
        }

        #endregion
      

        #region Public Functions

        [OnGuiThread]
        [CatchAllExceptionHandling("Problem with LockUI.  ICL May Terminate.")]
        public void LockUI()
        {
            Trace.TraceInformation("Sending Message to Message Queue: MainWindow::LockUI()");
            treeViewUserControl1.LockUnLockDrivesUi(false);
            treeViewUserControl1.LockUnLockTreeViewUi(false);

            // The activation file is written only in app mode. Otherwise LockUI only locks the tree.
            if (InAppMode)
                SolveDor.LockActivation.DoLockActivationFile();
        }

        [OnGuiThread]
        [CatchAllExceptionHandling("")]
        public void UnLockUI()
        {
            Trace.TraceInformation("Sending Message to Message Queue: MainWindow::UnLockUI()");
            treeViewUserControl1.LockUnLockDrivesUi(true);
            treeViewUserControl1.LockUnLockTreeViewUi(true);
            // This mirrors LockUI: the unlock of the activation file happens only in app mode. The
            // called method's name indicates it acts only if an active lock exists, so repeated
            // unlocks are expected to be harmless.
            if (InAppMode)
                SolveDor.LockActivation.DoUnlockActivationFileIfActiveExists();
        }

        #endregion

        #region ICL MainWindow Members
        /// <summary>
        /// Raised from NullPointerRefs at the end of shutdown. Listeners should not expect this
        /// window's state to be usable once they receive it.
        /// </summary>
        public event EventHandler ShutdownCompleted;
        #endregion

    }
}