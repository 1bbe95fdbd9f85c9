using System;
using System.ServiceModel;
using LogWinEvents;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
namespace AttsInjectorHelper
{
    /// <summary>
    /// Instance-scoped so that each instance of the target class gets its own aspect copy and so
    /// its own imported CommunicationObject.
    /// </summary>
    [Serializable]
    public class ServiceExceptionHandlingAttribute : OnExceptionAspect, IInstanceScopedAspect
    {
        /// <summary>
        /// The target class must expose a CommunicationObject property, since IsRequired makes
        /// weaving fail without it.
        /// </summary>
        [ImportMember("CommunicationObject", IsRequired = true, Order = 1)]
        public Property<ICommunicationObject> CommunicationObject;

        private string _entireMethodName;

        public override void RuntimeInitialize(System.Reflection.MethodBase method)
        {
            base.RuntimeInitialize(method);

            // Built once at runtime start so that OnException only formats a cached string.
            this._entireMethodName = method.DeclaringType.Name + "." + method.Name;
        }

        public override void OnException(MethodExecutionArgs args)
        {
            // Only the exception's Message is logged here, not its stack trace.
            var message = string.Format("The {0} threw the exception - {1} ", this._entireMethodName,
                                        args.Exception.Message);

            LogWinEventsHelper.LogErrorMessage(message);

            // A null channel is tolerated, and Abort is simply skipped below.
            var iCommunicationObject = this.CommunicationObject.Get();

            //Check the type of exception 
            //Communication and timeout failures abort the service channel as the application would need to be launched again
            if ((args.Exception.GetType() == typeof(CommunicationException)))
            {
                LogWinEventsHelper.LogErrorMessage(message);
                if (iCommunicationObject != null)
                {
                    iCommunicationObject.Abort();
                }

            }
            else if ((args.Exception.GetType() == typeof(TimeoutException)))
            {
                //Exception was thrown
                LogWinEventsHelper.LogErrorMessage(message);
                if (iCommunicationObject != null)
                {
                    iCommunicationObject.Abort();
                }

            }
            else if ((args.Exception.GetType() == typeof(Exception)))
            {
                //Exception was thrown
                LogWinEventsHelper.LogErrorMessage(message);
                args.FlowBehavior = FlowBehavior.RethrowException;
            }
            else if ((args.Exception.GetType() == typeof(EndpointNotFoundException)))
            {
                System.Windows.MessageBox.Show("The ICL Service was not found!  Verify the ICLWebService is installed in the 'Services' collection.", "Service Exception", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                LogWinEventsHelper.LogErrorMessage(message);
                args.FlowBehavior = FlowBehavior.RethrowException;

            }

            // This runs after every branch, so it overrides any RethrowException set above and the
            // exception is always swallowed.
            args.FlowBehavior = FlowBehavior.Continue;
        }

        public object CreateInstance(AdviceArgs adviceArgs)
        {
            // A shallow copy shares the cached method name, which is the same for every instance
            // of one method.
            return this.MemberwiseClone();
        }

        public void RuntimeInitializeInstance()
        {
        }
    }
}
