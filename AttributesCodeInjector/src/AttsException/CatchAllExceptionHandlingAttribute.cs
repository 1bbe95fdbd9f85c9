using System;
using System.IO;
using LogWinEvents;
using PostSharp.Aspects;

namespace AttributesCodeInjector.AttsException
{
    /// <summary>
    /// Catches every exception of the decorated member, logs it, and by default swallows it so the
    /// member returns its type's default value. Constructed with false (or a log file with false),
    /// the exception is logged and passed on instead.
    /// </summary>
    [Serializable]
    public class CatchAllExceptionHandlingAttribute : OnExceptionAspect
    {
        private readonly string _message;
        private readonly bool _swallowException = true;
        private readonly LoggingLevel _loggingLevel = LoggingLevel.Enabled;
        private readonly string _logFile;
        private readonly LogLevel _exceptionLogLevel = LogLevel.ErrorLevel;
        private string _entireMethodName;

        public CatchAllExceptionHandlingAttribute()
        {
        }

        /// <param name="message">Written before the exception's own message.</param>
        public CatchAllExceptionHandlingAttribute(string message)
        {
            _message = message;
        }

        /// <param name="swallowException">False passes the exception on after logging it.</param>
        public CatchAllExceptionHandlingAttribute(bool swallowException)
        {
            _swallowException = swallowException;
        }

        public CatchAllExceptionHandlingAttribute(LoggingLevel loggingLevel)
        {
            _loggingLevel = loggingLevel;
        }

        /// <summary>
        /// Logs to a text file instead of the event log.
        /// </summary>
        public CatchAllExceptionHandlingAttribute(string logFile, LogMode logMode, LogLevel logLevel,
                                                  bool swallowException, LogLevel exceptionLogLevel)
        {
            _logFile = logFile;
            _swallowException = swallowException;
            _exceptionLogLevel = exceptionLogLevel;
        }

        public override void RuntimeInitialize(System.Reflection.MethodBase method)
        {
            base.RuntimeInitialize(method);
            _entireMethodName = method.DeclaringType.Name + "." + method.Name;
        }

        public override void OnException(MethodExecutionArgs args)
        {
            var message = string.Format("{0}The {1} threw the exception - {2}",
                                        string.IsNullOrEmpty(_message) ? string.Empty : _message + " ",
                                        _entireMethodName ?? args.Exception.TargetSite?.Name,
                                        args.Exception);

            if (_logFile != null)
            {
                File.AppendAllText(_logFile, string.Format("{0:u} {1}: {2}{3}", DateTime.Now, _exceptionLogLevel,
                                                           message, Environment.NewLine));
            }
            else if (_loggingLevel != LoggingLevel.Disabled)
            {
                LogWinEventsHelper.LogErrorMessage(message);
            }

            args.FlowBehavior = _swallowException ? FlowBehavior.Continue : FlowBehavior.RethrowException;
        }
    }
}
