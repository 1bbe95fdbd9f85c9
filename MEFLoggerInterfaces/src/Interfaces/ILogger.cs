using MEFLoggerInterfaces.Enums;

namespace MEFLoggerInterfaces.Interfaces
{
    /// <summary>
    /// The logger that MEF composes; the aspects and the cloud library write through it.
    /// </summary>
    public interface ILogger
    {
        void WriteItem(LoggerTypeEnum loggerType, MessageTypeEnum messageType, string message);

        /// <param name="path">A file the item is also appended to; null for none.</param>
        void WriteItem(LoggerTypeEnum loggerType, MessageTypeEnum messageType, string message, string path);

        /// <summary>
        /// Logs the outcome of one file of the count set by SetNumberOfFilesToProcess; a false
        /// result is logged as an error.
        /// </summary>
        /// <param name="path">A file the item is also appended to; null for none.</param>
        void WriteItem(LoggerTypeEnum loggerType, string message, bool result, string path);

        void SetNumberOfFilesToProcess(LoggerTypeEnum loggerType, int numberOfFiles);

        void FlushAndCloseAllTraceListeners();
    }
}
