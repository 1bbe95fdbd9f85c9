using System;
using System.Windows.Threading;
using PostSharp.Aspects;

namespace AttributesCodeInjector.AttsThreading
{
    /// <summary>
    /// Like OnGuiThread, for event handlers: queues the call on the object's dispatcher at the
    /// DispatcherPriority named by Priority.
    /// </summary>
    [Serializable]
    public class OnGuiThreadWithOneParamAttribute : MethodInterceptionAspect
    {
        public string Priority { get; set; }

        public override void OnInvoke(MethodInterceptionArgs args)
        {
            var dispatcherObject = args.Instance as DispatcherObject;
            if (dispatcherObject == null || dispatcherObject.CheckAccess())
            {
                args.Proceed();
            }
            else
            {
                var priority = (DispatcherPriority)Enum.Parse(typeof(DispatcherPriority), Priority ?? "Normal");
                dispatcherObject.Dispatcher.BeginInvoke(priority, new Action(args.Proceed));
            }
        }
    }
}
