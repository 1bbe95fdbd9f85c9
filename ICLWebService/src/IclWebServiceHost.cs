using System.ServiceModel;
using System.ServiceProcess;
using WcfRalteDorWebCommService;

namespace ICLWebService
{
    /// <summary>
    /// The Windows service "ICLWebService" that hosts the ICL Web Communications Service; the
    /// endpoints come from the App.config.
    /// </summary>
    public class IclWebServiceHost : ServiceBase
    {
        #region Member Variables and Objects

        private ServiceHost _serviceHost;
        #endregion //Member Variables and Objects

        #region Constructors

        /// <summary>
        /// ICL Web Service host
        /// </summary>
        public IclWebServiceHost()
        {
            ServiceName = "ICLWebService";
        }
        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Opens the service host on every endpoint of the configuration.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            _serviceHost = new ServiceHost(typeof(IclWebCommService));
            _serviceHost.Open();
        }

        /// <summary>
        /// Closes the service host.
        /// </summary>
        protected override void OnStop()
        {
            if (_serviceHost != null)
            {
                _serviceHost.Close();
                _serviceHost = null;
            }
        }

        /// <summary>
        /// Starts the service in the console, as OnStart does for the service control manager.
        /// </summary>
        public ServiceHost StartInConsole(string[] args)
        {
            OnStart(args);
            return _serviceHost;
        }

        /// <summary>
        /// Stops the service in the console.
        /// </summary>
        public void StopInConsole()
        {
            OnStop();
        }
        #endregion //Methods
    }
}
