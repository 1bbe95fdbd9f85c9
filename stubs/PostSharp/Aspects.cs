// Stand-in for PostSharp's aspect types (PostSharp.Aspects, .Advices, .Extensibility, .Reflection).
// The weaver in Fody/ (PostSharp.Fody) rewrites every method that carries aspects at build time so
// that it calls AspectRuntime.Invoke (AspectRuntime.cs), which runs the aspects' advice around the
// method's body. Code may still call an advice directly with a hand-built MethodExecutionArgs.
using System;
using System.Reflection;
using PostSharp.Extensibility;

namespace PostSharp.Aspects
{
    /// <summary>What the woven code does after an advice returns.</summary>
    public enum FlowBehavior
    {
        Default,
        Continue,
        RethrowException,
        Return,
        ThrowException
    }

    /// <summary>The arguments of the intercepted call; a write reaches the method's body.</summary>
    public class Arguments
    {
        private readonly object[] _values;

        public Arguments(params object[] values)
        {
            _values = values ?? new object[0];
        }

        public int Count
        {
            get { return _values.Length; }
        }

        /// <summary>The array the body is invoked with (ref and out values are written back into it).</summary>
        internal object[] Values
        {
            get { return _values; }
        }

        public object this[int index]
        {
            get { return _values[index]; }
            set { _values[index] = value; }
        }
    }

    public class AdviceArgs
    {
        public AdviceArgs(object instance)
        {
            Instance = instance;
        }

        public object Instance { get; set; }
    }

    public class MethodExecutionArgs : AdviceArgs
    {
        public MethodExecutionArgs(object instance, Arguments arguments) : base(instance)
        {
            Arguments = arguments;
        }

        public Arguments Arguments { get; private set; }
        public MethodBase Method { get; set; }
        public Exception Exception { get; set; }
        public object ReturnValue { get; set; }
        public FlowBehavior FlowBehavior { get; set; }
    }

    public class MethodInterceptionArgs : AdviceArgs
    {
        private readonly Func<Arguments, object> _proceed;

        /// <param name="proceed">Runs the next aspect or the body with the (possibly changed) arguments.</param>
        public MethodInterceptionArgs(object instance, Arguments arguments, Func<Arguments, object> proceed)
            : base(instance)
        {
            Arguments = arguments;
            _proceed = proceed;
        }

        public Arguments Arguments { get; private set; }
        public MethodBase Method { get; set; }
        public object ReturnValue { get; set; }

        /// <summary>Runs the next aspect or the body with the current Arguments and keeps its result.</summary>
        public void Proceed()
        {
            ReturnValue = _proceed(Arguments);
        }
    }

    public class AspectInfo
    {
    }

    public interface IInstanceScopedAspect
    {
        object CreateInstance(AdviceArgs adviceArgs);
        void RuntimeInitializeInstance();
    }

    [Serializable]
    public abstract class MethodLevelAspect : MulticastAttribute
    {
        public virtual bool CompileTimeValidate(MethodBase method)
        {
            return true;
        }

        public virtual void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo)
        {
        }

        public virtual void RuntimeInitialize(MethodBase method)
        {
        }
    }

    [Serializable]
    public abstract class OnExceptionAspect : MethodLevelAspect
    {
        public virtual void OnException(MethodExecutionArgs args)
        {
        }
    }

    [Serializable]
    public abstract class OnMethodBoundaryAspect : MethodLevelAspect
    {
        public virtual void OnEntry(MethodExecutionArgs args)
        {
        }

        public virtual void OnExit(MethodExecutionArgs args)
        {
        }

        public virtual void OnSuccess(MethodExecutionArgs args)
        {
        }

        public virtual void OnException(MethodExecutionArgs args)
        {
        }
    }

    [Serializable]
    public abstract class MethodInterceptionAspect : MethodLevelAspect
    {
        public virtual void OnInvoke(MethodInterceptionArgs args)
        {
            args.Proceed();
        }
    }
}

namespace PostSharp.Aspects.Advices
{
    public enum ImportMemberOrder
    {
        BeforeIntroductions
    }

    public enum MemberOverrideAction
    {
        Ignore
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class ImportMemberAttribute : Attribute
    {
        public ImportMemberAttribute(string memberName)
        {
            MemberName = memberName;
        }

        public string MemberName { get; private set; }
        public bool IsRequired { get; set; }
        public ImportMemberOrder Order { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class IntroduceMemberAttribute : Attribute
    {
        public PostSharp.Reflection.Visibility Visibility { get; set; }
        public bool IsVirtual { get; set; }
        public bool IsSealed { get; set; }
        public bool CanDecorateDeclaringType { get; set; }
        public MemberOverrideAction OverrideAction { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class OnMethodInvokeAdviceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CreateInstanceAdviceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeInstanceAdviceAttribute : Attribute
    {
        public bool IsGuarded { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MulticastPointcutAttribute : Attribute
    {
        public MulticastTargets Targets { get; set; }
        public MulticastAttributes Attributes { get; set; }
    }

    /// <summary>A property of the aspect's target, read and written through delegates.</summary>
    public class Property<T>
    {
        public Func<T> Get;
        public Action<T> Set;
    }
}

namespace PostSharp.Extensibility
{
    [Flags]
    public enum MulticastTargets
    {
        Method = 64
    }

    [Flags]
    public enum MulticastAttributes
    {
        Public = 32,
        Instance = 128
    }

    public enum MulticastInheritance
    {
        Multicast
    }

    /// <summary>An attribute that may be multicast to many targets; AttributeExclude removes a target.</summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public abstract class MulticastAttribute : Attribute
    {
        public bool AttributeExclude { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class MulticastAttributeUsageAttribute : Attribute
    {
        public MulticastAttributeUsageAttribute(MulticastTargets validOn)
        {
        }

        public MulticastAttributes TargetMemberAttributes { get; set; }
        public MulticastInheritance Inheritance { get; set; }
    }
}

namespace PostSharp.Reflection
{
    public enum Visibility
    {
        Private
    }
}
