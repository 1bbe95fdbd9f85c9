using System;
using System.ServiceModel.Description;
using System.ServiceProcess;
using System.Threading;

namespace ICLWebService
{
    /// <summary>
    /// Runs the ICL Web Service as a Windows service, or in the console when started by hand.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Started by the service control manager it runs as the service; started by hand, or under
        /// Mono (no service control manager here), it runs in the console until Ctrl+C.
        /// </summary>
        public static void Main(string[] args)
        {
            var service = new IclWebServiceHost();

            if (!Environment.UserInteractive && Type.GetType("Mono.Runtime") == null)
            {
                ServiceBase.Run(service);
                return;
            }

            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
                                      {
                                          e.Cancel = true;
                                          stopped.Set();
                                      };

            var host = service.StartInConsole(args);
            foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
            {
                Console.WriteLine("ICLWebService listening on {0}", endpoint.Address);
            }
            Console.WriteLine("Press Ctrl+C to stop.");

            stopped.WaitOne();
            service.StopInConsole();
        }
    }
}
