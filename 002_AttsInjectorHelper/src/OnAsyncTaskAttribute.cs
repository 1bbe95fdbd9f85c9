using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
namespace AttsInjectorHelper
{
    /// <summary>
    /// This method will execute on a non-ui thread and wait for the Task to complete if so directed beacuse
    /// the method could be waiting for a long-running .Net operation.
    /// 
    /// NOTE: The method this is decorating must have a 'ManualResetEvent' param.  This param
    /// is signalled when the work of the method has finished.
    /// </summary>
    [Serializable]
    public class OnAsyncTaskAttribute : MethodInterceptionAspect, IInstanceScopedAspect
    {
        private readonly bool _waitToComplete;
        [ImportMember("TaskCompleted", IsRequired = true, Order = ImportMemberOrder.BeforeIntroductions)]
        public Property<ManualResetEvent> TaskCompleted;

        /// <summary>
        /// This is set at build time and carried to runtime with the serialized aspect.
        /// </summary>
        private int _manualResetEventParamIndex; //holds the index of the ManualResetEvent type's position within the method's arg list

        /// <summary>
        /// Starts the method's task and returns without waiting for it.
        /// </summary>
        public OnAsyncTaskAttribute()
            : this(false)
        {
        }

        public OnAsyncTaskAttribute(bool waitToComplete)
        {
            this._waitToComplete = waitToComplete;
        }

        /// <summary>
        /// Runs at weave time, so a missing ManualResetEvent parameter fails the build instead of a
        /// call.
        /// </summary>
        public override bool CompileTimeValidate(MethodBase method)
        {
            //check the method's parameters and iterate through 
            var parameters = method.GetParameters();
            var haveType = false;
            var i = 0;
            foreach (var parameterInfo in parameters)
            {
                //check the current methods
                if (parameterInfo.ParameterType == typeof(ManualResetEvent))
                {
                    haveType = true; //init for the validation to exit successfully
                    // If several ManualResetEvent parameters exist, the last one wins.
                    this._manualResetEventParamIndex = i;

                }
                //incremenet the index
                i++;
            }

            if (haveType == false)
            {
                //throw exception at compile time - this should never happen
                throw new InvalidOperationException(string.Format("Method '{0}' being decorated MUST have a 'ManualResetEvent' parameter type!", method.Name));
            }

            return base.CompileTimeValidate(method);
        }


        public override void OnInvoke(MethodInterceptionArgs methodInterceptionArgs)
        {
            // The event must be non-null at call time, or Reset inside the task throws and the
            // fault surfaces only through task.Wait.
            var localManualEvent = (ManualResetEvent)methodInterceptionArgs.Arguments[_manualResetEventParamIndex];
            var task = Task.Factory.StartNew(() =>
                                                 {

                                                     // Reset before Proceed so that a signal left over
                                                     // from an earlier call is not mistaken for this
                                                     // call's completion.
                                                     localManualEvent.Reset();
                                                     methodInterceptionArgs.Proceed();

                                                     if (_waitToComplete)
                                                     {

                                                         // The task polls in 10 ms waits with 250 ms sleeps,
                                                         // so completion is seen up to about 260 ms late.
                                                         while (!localManualEvent.WaitOne(10))
                                                         {
                                                             Thread.Sleep(250);
                                                         }
                                                     }
                                                 });

            // Without waiting, the intercepted call returns at once, and any return value or
            // exception from the task is not observed.
            if (_waitToComplete)
            {
                task.Wait();
            }
        }

        public object CreateInstance(AdviceArgs adviceArgs)
        {
            return this.MemberwiseClone();
        }

        public void RuntimeInitializeInstance()
        {
        }
    }
}
