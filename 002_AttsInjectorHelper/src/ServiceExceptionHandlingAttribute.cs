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
        [ImportMember("CommunicationObject", IsRequired = true, Order = ImportMemberOrder.BeforeIntroductions)]
        public Property<ICommunicationObject> CommunicationObject;

        private string _entireMethodName;
        private readonly string _linkTitle;
        private readonly string _linkurl;

        public ServiceExceptionHandlingAttribute()
        {
        }

        /// <param name="linkTitle">What failed, logged with the exception.</param>
        /// <param name="linkurl">Where the user finds help, logged with the exception.</param>
        public ServiceExceptionHandlingAttribute(string linkTitle, string linkurl)
        {
            _linkTitle = linkTitle;
            _linkurl = linkurl;
        }

        /// <summary>
        /// Also writes the logged message to the console.
        /// </summary>
        public bool PostMessageToConsole { get; set; }

        /// <summary>
        /// The target member that holds the communication object; the import above is fixed to
        /// "CommunicationObject", the name every user gives.
        /// </summary>
        public string Property { get; set; }

        /// <summary>
        /// A second target member name, as Property.
        /// </summary>
        public string Property1 { get; set; }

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
            if (!string.IsNullOrEmpty(_linkTitle))
            {
                message += string.Format("- {0} {1}", _linkTitle, _linkurl);
            }

            LogWinEventsHelper.LogErrorMessage(message);
            if (PostMessageToConsole)
            {
                Console.WriteLine(message);
            }

            // A null channel is tolerated, and Abort is simply skipped below.
            var iCommunicationObject = this.CommunicationObject.Get();

            // Swallowed unless a branch below rethrows.
            args.FlowBehavior = FlowBehavior.Continue;

            //Check the type of exception 
            //Communication and timeout failures abort the service channel as the application would need to be launched again
            //(their subclasses too, such as a faulted channel; a missing endpoint has its own branch below)
            if (args.Exception is CommunicationException && args.Exception.GetType() != typeof(EndpointNotFoundException))
            {
                if (iCommunicationObject != null)
                {
                    iCommunicationObject.Abort();
                }

            }
            else if (args.Exception is TimeoutException)
            {
                //Exception was thrown
                if (iCommunicationObject != null)
                {
                    iCommunicationObject.Abort();
                }

            }
            else if ((args.Exception.GetType() == typeof(Exception)))
            {
                //Exception was thrown
                args.FlowBehavior = FlowBehavior.RethrowException;
            }
            else if ((args.Exception.GetType() == typeof(EndpointNotFoundException)))
            {
                System.Windows.MessageBox.Show("The ICL Service was not found!  Verify the ICLWebService is installed in the 'Services' collection.", "Service Exception", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                args.FlowBehavior = FlowBehavior.RethrowException;

            }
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
