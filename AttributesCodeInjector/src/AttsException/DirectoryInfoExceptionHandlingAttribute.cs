using System;
using System.IO;
using System.Security;
using PostSharp.Aspects;

namespace AttributesCodeInjector.AttsException
{
    /// <summary>
    /// A folder that cannot be read (access denied, security, I/O) makes the decorated member
    /// return null instead of throwing; any other exception is passed on.
    /// </summary>
    [Serializable]
    public class DirectoryInfoExceptionHandlingAttribute : OnExceptionAspect
    {
        public override void OnException(MethodExecutionArgs args)
        {
            if (args.Exception is UnauthorizedAccessException || args.Exception is SecurityException ||
                args.Exception is IOException)
            {
                args.ReturnValue = null;
                args.FlowBehavior = FlowBehavior.Return;
            }
            else
            {
                args.FlowBehavior = FlowBehavior.RethrowException;
            }
        }
    }
}
