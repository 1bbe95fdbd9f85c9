using System;
using System.Reflection;
using System.Threading;
using ICLProgressBarInterface;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
namespace AttsInjectorHelper
{
    [Serializable]

    public class MiniProgressBarAttribute : OnMethodBoundaryAspect, IInstanceScopedAspect
    {
        private readonly Type _typeToCreate;
        [NonSerialized]
        private static Thread _threadedUiMiniProgressBar;
        private static readonly object _threadLock = new object();
        private static IMiniProgressBar _miniProgressBar;
        private readonly string _headerText;
        [ImportMember("MiniProgressBar", IsRequired = true, Order = ImportMemberOrder.BeforeIntroductions)]
        public Property<IMiniProgressBar> MiniProgressBar;

        /// <summary>
        /// Creates the TalvaNix MiniProgressBar window, found by name so that this library does
        /// not reference the window's assembly.
        /// </summary>
        public MiniProgressBarAttribute()
            : this(string.Empty, Type.GetType("TalvaNix.MiniProgressBar, TalvaNix"))
        {
        }

        public MiniProgressBarAttribute(string headerText, Type typeToCreate)
        {
            this._headerText = headerText;
            this._typeToCreate = typeToCreate;
        }


        public override void RuntimeInitialize(MethodBase method)
        {
            base.RuntimeInitialize(method);

            // Only the first aspect to initialize creates the thread; the lock keeps it to one.
            lock (_threadLock)
            {
                if (_threadedUiMiniProgressBar == null)
                {
                    CreateUiThreadedMiniProgressBar();
                }
            }

        }

        private void CreateUiThreadedMiniProgressBar()
        {
            _threadedUiMiniProgressBar = new Thread(() =>
                                           {
                                               //create the "busy" window that will stand in for the main window while the main thread is off blocked for false...
                                               _miniProgressBar = (IMiniProgressBar)Activator.CreateInstance(_typeToCreate);
                                               _miniProgressBar.HideWindow();//hide the progress bar at first
                                               // Dispatcher.Run blocks for the thread's lifetime so
                                               // that the window keeps processing messages.
                                               System.Windows.Threading.Dispatcher.Run(); //Pump the threaded messages thru?  Neeeded if we are to see the shuffling dots in the MiniProgressBar XAML
                                           });


            // As a background thread it does not keep the process alive after the foreground
            // threads exit.
            _threadedUiMiniProgressBar.IsBackground = true; //THIS is absolutely CRUCIAL - Will kill this thread if your parent program closes/exits at any time

            // WPF windows require an STA thread, and the apartment must be set before Start.
            _threadedUiMiniProgressBar.SetApartmentState(ApartmentState.STA); //need to set this ApartmentState or else the window will not run

            _threadedUiMiniProgressBar.Start();

            //we need to pause here (i.e. block) until the _miniProgressBar is created    
            while (_miniProgressBar == null)
            {
                Thread.Sleep(10); //spin threads until it gets created 
                Thread.SpinWait(50);
            }

        }
        public override void OnEntry(MethodExecutionArgs args)
        {
            // The window is created on another thread, so the IMiniProgressBar implementation must
            // marshal these calls to that thread itself.
            MiniProgressBar.Get().ShowWindow();
            MiniProgressBar.Get().SetHeaderText(_headerText);
        }


        public override void OnExit(MethodExecutionArgs args)
        {
            // OnExit runs on both success and exception, so the window is always hidden.
            MiniProgressBar.Get().HideWindow();
        }

        public object CreateInstance(AdviceArgs adviceArgs)
        {
            return this.MemberwiseClone();
        }

        public void RuntimeInitializeInstance()
        {
            // The window is shared by every aspect instance, whichever one created the thread.
            MiniProgressBar.Set(_miniProgressBar);
        }
    }
}
