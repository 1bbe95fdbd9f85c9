using System;

namespace AttributesCodeInjector.AttsException
{
    /// <summary>
    /// Marks a type or member that the catch-all exception aspect must leave alone.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property)]
    public class DoNotCatchExceptionAttribute : Attribute
    {
    }
}
