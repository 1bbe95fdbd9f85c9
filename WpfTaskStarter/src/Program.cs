using System;
using System.ServiceModel;
using RalteDor.IclWebCommServiceRef;

namespace WpfTaskStarter
{
    /// <summary>
    /// Started by the Task Scheduler as "WpfTaskStarter.exe &lt;scheduleId&gt;" (ICLTaskScheduler); asks
    /// the ICL Web Service to run that scheduled task.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Calls DoScheduledTask with the schedule id ("Schedule1".."Schedule3" or "All"); returns 0 on
        /// success, 1 on a missing id and 2 when the service cannot be reached or fails.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: WpfTaskStarter.exe <scheduleId>");
                return 1;
            }

            // Duplex over named pipes does not work under Mono; there the loopback TCP endpoint is used.
            string endpointName = Type.GetType("Mono.Runtime") == null
                                      ? "NetNamedPipeBinding_IclWebCommService"
                                      : "NetTcpBinding_IclWebCommService";

            var client = new IclWebCommServiceClient(new InstanceContext(new TaskStarterCallbacks()), endpointName);
            try
            {
                client.DoScheduledTask(args[0]);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("The scheduled task '{0}' could not be started: {1}", args[0], ex.Message);
                return 2;
            }
            finally
            {
                // The call has been answered; the session is dropped rather than closed, because closing
                // a duplex TCP session waits out its timeout under Mono.
                client.Abort();
            }
            return 0;
        }
    }
}
