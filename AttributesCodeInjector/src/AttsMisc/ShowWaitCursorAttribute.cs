using System;
using System.Windows.Input;
using PostSharp.Aspects;

namespace AttributesCodeInjector.AttsMisc
{
    /// <summary>
    /// Shows the wait cursor while the decorated method runs.
    /// </summary>
    [Serializable]
    public class ShowWaitCursorAttribute : OnMethodBoundaryAspect
    {
        public override void OnEntry(MethodExecutionArgs args)
        {
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public override void OnExit(MethodExecutionArgs args)
        {
            Mouse.OverrideCursor = null;
        }
    }
}
