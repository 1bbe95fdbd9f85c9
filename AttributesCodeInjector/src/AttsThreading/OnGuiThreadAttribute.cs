using System;
using System.Windows.Threading;
using PostSharp.Aspects;

namespace AttributesCodeInjector.AttsThreading
{
    /// <summary>
    /// Runs the decorated method on the dispatcher thread of the object it belongs to, since WPF
    /// objects may only be updated on their own thread.
    /// </summary>
    [Serializable]
    public class OnGuiThreadAttribute : MethodInterceptionAspect
    {
        public override void OnInvoke(MethodInterceptionArgs args)
        {
            var dispatcherObject = args.Instance as DispatcherObject;
            if (dispatcherObject == null || dispatcherObject.CheckAccess())
            {
                args.Proceed();
            }
            else
            {
                dispatcherObject.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(args.Proceed));
            }
        }
    }
}
