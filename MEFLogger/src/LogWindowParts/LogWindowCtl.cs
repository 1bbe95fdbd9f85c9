using System;
using System.Diagnostics;
using System.Linq;
using MEFLogger.WcfCustomListener;
using MEFLoggerInterfaces.Enums;

namespace MEFLogger.LogWindowParts
{
    /// <summary>
    /// The log window's plumbing, free of WPF so the service can load it: the service takes the
    /// collected trace messages as a batch, and the client passes each message it receives on to
    /// the log window through WcfMessageWritten.
    /// </summary>
    public static class LogWindowCtl
    {
        /// <summary>
        /// Raised for each message from the service, with its type, text and document id.
        /// </summary>
        public static event Action<MessageTypeEnum, string, int> WcfMessageWritten;

        /// <summary>
        /// Takes the messages every WcfTraceListener collected since the last batch; an empty array
        /// when there are none.
        /// </summary>
        public static void GetBatchOfWcfMessages(out WcfTraceListenerMessage[] wcfMessages)
        {
            wcfMessages = Trace.Listeners.OfType<WcfTraceListener>()
                               .Select(listener => listener.TakeMessages())
                               .Where(message => message != null)
                               .ToArray();
        }

        public static void WriteMessageFromWcf(MessageTypeEnum messageType, string message, int documentId)
        {
            var handler = WcfMessageWritten;
            if (handler != null)
            {
                handler(messageType, message, documentId);
            }
        }
    }
}
