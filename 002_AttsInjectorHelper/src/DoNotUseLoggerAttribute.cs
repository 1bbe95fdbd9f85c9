/*
 * A marker attribute with no members. MefLoggerAttribute's CompileTimeValidate skips weaving into
 * any method that carries it.
 */
using System;
using PostSharp.Extensibility;
namespace AttsInjectorHelper
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property)]
    [MulticastAttributeUsage(MulticastTargets.Method)]
    public sealed class DoNotUseLoggerAttribute : Attribute
    {
        public DoNotUseLoggerAttribute()
            : base()
        {
        }
    }
}
