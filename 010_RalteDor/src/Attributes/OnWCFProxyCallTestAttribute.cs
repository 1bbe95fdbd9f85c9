using System;
using System.ServiceModel;

using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using PostSharp.Extensibility;
using PostSharp.Reflection;
using AttributesCodeInjector;
using RalteDor.IclWebCommServiceRef;
using AttsInjectorHelper;

namespace Attributes
{
    /// <summary>
    /// Intercepts public instance methods: each call gets a fresh channel from the imported factory
    /// as argument 0, and that channel is closed after the call returns.
    /// </summary>
    [Serializable]
    public class OnWCFProxyCallTestAttribute : MethodInterceptionAspect, IInstanceScopedAspect
    {
        // define the duplexchannel
        [ImportMember("IclDuplexChannelFactory", IsRequired = true, Order = ImportMemberOrder.BeforeIntroductions)]
        public Property<DuplexChannelFactory<IclWebCommService>> IclDuplexChannelFactory;

        // define the current servicechannel
        [ImportMember("CurrentChannel", IsRequired = false, Order = ImportMemberOrder.BeforeIntroductions)]
        public Property<IclWebCommService> Channel;

        /// <summary>
        /// None injects and closes; BeginCall only injects, leaving the channel open for the
        /// pending call in CurrentChannel; EndCall only closes that channel.
        /// </summary>
        public enum AsynchronousCallEnum
        {
            None,
            BeginCall,
            EndCall,
        }

        // initialize with default value
        public AsynchronousCallEnum AsynchronousCallType = AsynchronousCallEnum.None;

        public OnWCFProxyCallTestAttribute()
        {
        }

        /// <summary>
        /// The text only describes the marked call; it does not change how the call is made.
        /// </summary>
        public OnWCFProxyCallTestAttribute(string description)
        {
        }

        #region OnInvoke

        [DoNotUseLogger] // do not access a logger here because this aspect is valided for multiple classes
        [OnMethodInvokeAdvice, MulticastPointcut(
            Targets = MulticastTargets.Method,
            Attributes = MulticastAttributes.Instance | MulticastAttributes.Public)]
        public override void OnInvoke(MethodInterceptionArgs methodInterceptionArgs)
        {
            // is there a duplex channelfactory available?
            DuplexChannelFactory<IclWebCommService> duplexChannelFactory = IclDuplexChannelFactory.Get();
            // Here and for null args, the call returns without Proceed, so the target body never
            // runs and its return value stays at the type default.
            if (duplexChannelFactory == null)
                return;

            if (methodInterceptionArgs == null)
                return;

            // Create a new ServiceChannel; an EndCall takes instead the channel its BeginCall left in
            // CurrentChannel, so the close below ends that call's channel.
            // -> we do not have to dispose of this object.CommunicationObject after CreateChannel call (http://msdn.microsoft.com/en-us/library/ms379551.aspx)
            IclWebCommService channel = AsynchronousCallType == AsynchronousCallEnum.EndCall
                ? Channel?.Get()
                : duplexChannelFactory.CreateChannel();

            // do sofware developer wants to inject the the current channel as first parameter of the method call?
            if (AsynchronousCallType == AsynchronousCallEnum.None ||
                AsynchronousCallType == AsynchronousCallEnum.BeginCall)
            {
                // Set new ServiceChannel for method call
                methodInterceptionArgs.Arguments[0] = channel;
            }

            // The pending call's channel is kept for its EndCall.
            if (AsynchronousCallType == AsynchronousCallEnum.BeginCall)
                Channel?.Set(channel);

            // Invoke orginal method call; a call that throws aborts its channel
            try
            {
                methodInterceptionArgs.Proceed();
            }
            catch (Exception)
            {
                (channel as ICommunicationObject)?.Abort();
                throw;
            }

            // Close the IclWebCommService ServiceChannel channel (to make sure the inner transport channel connection is also closed and does not block the physical channel)
            if (AsynchronousCallType == AsynchronousCallEnum.None ||
                AsynchronousCallType == AsynchronousCallEnum.EndCall)
            {
                var commObject = channel as ICommunicationObject;
                if (commObject != null)
                    commObject.Close();

                Console.WriteLine("WCF Channel closed successfully.");
            }
        }
        #endregion

        #region CreateInstance

        [DoNotUseLogger] // do not access a logger here because this aspect is valided for multiple classes
        // this makes a copy of the attribute for each instance
        [IntroduceMember(Visibility = Visibility.Private, IsVirtual = false, IsSealed = false, CanDecorateDeclaringType = false, OverrideAction = MemberOverrideAction.Ignore)]
        [CreateInstanceAdvice]
        public object CreateInstance(AdviceArgs adviceArgs)
        {
            // Shallow copy per target instance, so the AsynchronousCallType set on the attribute
            // carries over to every copy.
            return MemberwiseClone();
        }
        #endregion

        [DoNotUseLogger]
        public override bool CompileTimeValidate(System.Reflection.MethodBase method)
        {
            // Throws on a bad signature, which fails the build before the base check runs.
            ValidateCurrentChannelParameterExist(method);

            return base.CompileTimeValidate(method);
        }

        /// <summary>
        /// Matches by simple type name only, so any type named IclWebCommService counts. Every
        /// match must be at position 0, and a method with none throws; this keeps the Arguments[0]
        /// write in OnInvoke on a parameter of that type.
        /// </summary>
        private static void ValidateCurrentChannelParameterExist(System.Reflection.MethodBase method)
        {
            System.Reflection.ParameterInfo[] parameters = method.GetParameters();

            bool hasIclWebCommServiceParameter = false;
            bool currentChannelParameterPositionIsNull = true; // occurs always!
            
            foreach (var parameter in parameters)
            {
                // has parameter type of IclWebCommService                
                if (parameter.ParameterType.Name.Equals("IclWebCommService"))
                {
                    hasIclWebCommServiceParameter = true;
                    // if position is not equal to zero -> throw error
                    if (parameter.Position != 0)
                        throw new System.InvalidOperationException(String.Format("The parameter type 'IclWebCommService' for currentChannel MUST be at position 0 for method {0}", method.Name));
                }
            }
            // validate

            if ((!hasIclWebCommServiceParameter ) || (!currentChannelParameterPositionIsNull))
                throw new System.InvalidOperationException(String.Format("At least on parameter MUST be of the type 'IclWebCommService' and named currentChannel for method {0}", method.Name));
        }

        [DoNotUseLogger] // do not access a logger here because this aspect is valided for multiple classes
        [RuntimeInitializeInstanceAdvice(IsGuarded = true)]
        public void RuntimeInitializeInstance()
        {
        }
 
    }
}
