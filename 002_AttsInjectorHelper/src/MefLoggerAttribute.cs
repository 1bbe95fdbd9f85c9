using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using AttsInjectorHelper.Enums;
using MEFLogger;
using MEFLoggerInterfaces.Enums;
using MEFLoggerInterfaces.Interfaces;
using PostSharp.Aspects;
using PostSharp.Extensibility;
namespace AttsInjectorHelper
{
    [Serializable]
    [MulticastAttributeUsage(MulticastTargets.Method)]
    public class MefLoggerAttribute : OnMethodBoundaryAspect
    {
        /// <summary>
        /// This is the default whenever LoggerVerbosity is not set on the attribute.
        /// </summary>
        private LoggerVerbosityEnum _loggerVerbosity = LoggerVerbosityEnum.LogEntry | LoggerVerbosityEnum.LogExceptions; //default

        private readonly LoggerTypeEnum _loggerType;
        private ILoggerCompositionContainer _miniLoggerComposition;
        /// <summary>
        /// These static fields are shared by every aspect instance in the AppDomain.
        /// </summary>
        private static bool _wcfIsServiceChecked;
        private static bool _nonWcfIsFileDeleteChecked;
        private string _entireMethodName;

        private static string _assemblyQualifiedName;
        private static bool _getAssemblyNameChecked;
        /// <summary>
        /// This event is raised by the WindowsEvent logger (currently) if something happened that
        /// required the windows service to restart entirely, but (unknown to the Logger) the user
        /// wants the service to restart and continue working.
        /// 
        /// You should be able to subscribe to the event from the wrapping framework if you are using
        /// the MEFLogManager (which is the logger that exposes this event to the framework user)...
        /// </summary>
        private static event Action _resetTraceListenerIds;
        private readonly string _attributeKeyName;

        public static ILogger Logger
        {
            get;
            private set;
        }


        public LoggerVerbosityEnum LoggerVerbosity
        {
            get
            {
                return _loggerVerbosity;
            }
            set
            {
                _loggerVerbosity = value;
            }
        }

        public bool LogPropertyCalls { get; set; }

        public string TraceLoggerOutputPath { get; set; }

        public int WpfLogWindowInstanceId { get; set; }

        public static bool IsRunningInWcfService { get; private set; }
        /// <summary>
        /// The callers use Logger directly, outside any advice, so it is composed here.
        /// </summary>
        static MefLoggerAttribute()
        {
            Logger = new LoggerCompositionContainer().Logger;
        }

        /// <summary>
        /// Logs to the MiroVel logger with the default verbosity.
        /// </summary>
        public MefLoggerAttribute()
                        : this(LoggerTypeEnum.MiroVel, typeof(MefLoggerAttribute).Name)
        {
        }

        /// <summary>
        /// Logs to the MiroVel logger with the verbosity of the category.
        /// </summary>
        public MefLoggerAttribute(Category category)
                        : this()
        {
            _loggerVerbosity = LoggerVerbosityEnum.LogEntry | LoggerVerbosityEnum.LogExit | LoggerVerbosityEnum.LogSuccess | LoggerVerbosityEnum.LogExceptions;
        }

        /// <summary>
        /// Initializes the logger instance
        /// 
        /// </summary>
        public MefLoggerAttribute(LoggerTypeEnum loggerType, string attributeKeyName)
                        : base()
        {
            if (string.IsNullOrEmpty(attributeKeyName))
            {
                throw new ArgumentNullException("attributeKeyName");
            }

            this._loggerType = loggerType;
            this._attributeKeyName = attributeKeyName;

        }

        /// <summary>
        /// Need the destructor to release the composition engines resources when the logger is garbage collected.
        /// </summary>
        ~MefLoggerAttribute()
        {
            // The finalizer runs on the finalizer thread, so Dispose here must not depend on any
            // other thread.
            if (_miniLoggerComposition != null)
            {
                ((IDisposable)_miniLoggerComposition).Dispose();
            }
        }

        /// <summary>
        /// Composes this aspect's own logger; the finalizer releases it.
        /// </summary>
        public override void RuntimeInitialize(MethodBase method)
        {
            base.RuntimeInitialize(method);
            _miniLoggerComposition = new LoggerCompositionContainer();
        }

        /// <summary>
        /// Perform an action to take place when the method is entered.
        /// </summary>
        /// <param name="args">Advice arguments provided by PostSharp using the underlying joinpoint.</param>
        public override void OnEntry(MethodExecutionArgs args)
        {
            // The flag is tested bitwise, so each hook is controlled on its own.
            if ((LoggerVerbosity & LoggerVerbosityEnum.LogEntry) == 0)
            {
                return;
            }

            var message = string.Format("{0} :On Entry to {1}", _assemblyQualifiedName, _entireMethodName);
            // Each message goes both to the configured logger type and to the debug listeners.
            _miniLoggerComposition.Logger.WriteItem(_loggerType, MessageTypeEnum.Information, message, this.TraceLoggerOutputPath);
            _miniLoggerComposition.Logger.WriteItem(LoggerTypeEnum.LogTraceCategoryToDebugListeners, MessageTypeEnum.Information, message, this.TraceLoggerOutputPath);
        }

        /// <summary>
        /// Perform an action to take place when the method is exited with success.
        /// </summary>
        /// <param name="args">Advice arguments provided by PostSharp using the underlying joinpoint.</param>
        public override void OnExit(MethodExecutionArgs args)
        {
            if ((LoggerVerbosity & LoggerVerbosityEnum.LogExit) == 0)
            {
                return;
            }

            var message = string.Format("{0} :On Exit from {1}", _assemblyQualifiedName, _entireMethodName);
            _miniLoggerComposition.Logger.WriteItem(_loggerType, MessageTypeEnum.Information, message, this.TraceLoggerOutputPath);
            _miniLoggerComposition.Logger.WriteItem(LoggerTypeEnum.LogTraceCategoryToDebugListeners, MessageTypeEnum.Information, message, this.TraceLoggerOutputPath);
        }

        /// <summary>
        /// Perform an action to take place when the method successfully completes
        /// </summary>
        /// <param name="args">Advice arguments provided by PostSharp using the underlying joinpoint.</param>
        public override void OnSuccess(MethodExecutionArgs args)
        {
            base.OnSuccess(args);

            if ((LoggerVerbosity & LoggerVerbosityEnum.LogSuccess) == 0)
            {
                return;
            }

            var message = string.Format("{0} :Result: Success for {1}", _assemblyQualifiedName, _entireMethodName);
            _miniLoggerComposition.Logger.WriteItem(_loggerType, MessageTypeEnum.Information, message, this.TraceLoggerOutputPath);
            _miniLoggerComposition.Logger.WriteItem(LoggerTypeEnum.LogTraceCategoryToDebugListeners, MessageTypeEnum.Information, message, this.TraceLoggerOutputPath);
        }


        public override void OnException(MethodExecutionArgs args)
        {
            base.OnException(args);

            if ((LoggerVerbosity & LoggerVerbosityEnum.LogExceptions) == 0)
            {
                return;
            }

            // The whole exception, stack trace included, is formatted, not just its Message.
            var message = string.Format("{0} :Result: Error for {1} with exception = {2}", _assemblyQualifiedName, _entireMethodName, args.Exception);
            _miniLoggerComposition.Logger.WriteItem(_loggerType, MessageTypeEnum.Error, message, this.TraceLoggerOutputPath);
            _miniLoggerComposition.Logger.WriteItem(LoggerTypeEnum.LogTraceCategoryToDebugListeners, MessageTypeEnum.Error, message, this.TraceLoggerOutputPath);
        }

        /// <summary>
        /// Performs custom compile-time validation of methods, if validation beyond the one provided by the aspect framework
        /// is required. If the method is an instance constructor, the validation is executed after the base constructor call.
        /// This method is guaranteed to run within a ReflectionContext.
        /// </summary>
        /// <param name="method">Method to which the current instance of method boundary aspect is applied.</param>
        /// <returns>True if validation succeeds, otherwise False.</returns>
        public override bool CompileTimeValidate(MethodBase method)
        {
            // Returning false quietly leaves the method unwoven rather than failing the build.
            if (method.IsDefined(typeof(DoNotUseLoggerAttribute), false))
            {
                return false;
            }

            //if they do not wish to log property calls (i.e. get and set props - then don't build this method with the Interceter)
            if (!LogPropertyCalls && method.IsSpecialName)
                return false;

            return base.CompileTimeValidate(method);
        }

        /// <summary>
        /// Method executed at build time. Initializes the interceptor instance. In conjunction with PostSharp AOP to ensure
        /// the "Constructor" has already been ran on this instance (i.e. one time thing) --- 
        /// </summary>
        /// <param name="method">Method to which the current instance of method boundary aspect is applied.</param>
        /// <param name="aspectInfo">Not used.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "No validations required.")]
        public override void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo)
        {
            base.CompileTimeInitialize(method, aspectInfo);
            // This is computed at build time and serialized, so it is available at runtime without
            // reflection.
            this._entireMethodName = method.DeclaringType.Name + "." + method.Name;


        }

        /// <summary>
        /// This explicitly calls the event hanlder, so the caller of the AOP attrribute does not have to 
        /// </summary>
        public static void OnResetTraceListenerIds()
        {
            // The handler is checked for null because invoking an event with no subscribers would
            // throw.
            if (_resetTraceListenerIds != null)
            {

                _resetTraceListenerIds();
            }
        }

        /// <summary>
        /// What LogOptionsAtributeMethod asks of the logging of a type's methods.
        /// </summary>
        [Flags]
        public enum LogOptions
        {
            LogAfter = 0x00000001,
            LogOriginalName = 0x00000002
        }

        /// <summary>
        /// Sets the LogOptions for the methods of the type it decorates.
        /// </summary>
        [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
        public sealed class LogOptionsAtributeMethod : Attribute
        {
            public LogOptionsAtributeMethod(LogOptions options)
            {
                Options = options;
            }

            public LogOptions Options { get; private set; }
        }
    }
}
