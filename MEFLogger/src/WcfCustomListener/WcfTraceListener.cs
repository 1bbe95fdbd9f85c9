using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace MEFLogger.WcfCustomListener
{
    /// <summary>
    /// Collects every trace message written to it until LogWindowCtl takes them as a batch.
    /// </summary>
    public class WcfTraceListener : TraceListener
    {
        private static int _lastDocumentId;
        private readonly object _syncRoot = new object();
        private List<string> _messages = new List<string>();

        public WcfTraceListener()
        {
            DocumentId = Interlocked.Increment(ref _lastDocumentId);
        }

        /// <summary>
        /// Tells this listener's messages apart from another listener's in the log window.
        /// </summary>
        public int DocumentId { get; private set; }

        public override void Write(string message)
        {
            lock (_syncRoot)
            {
                _messages.Add(message);
            }
        }

        public override void WriteLine(string message)
        {
            Write(message);
        }

        /// <summary>
        /// Returns the messages collected so far and starts a new collection; null when there are none.
        /// </summary>
        internal WcfTraceListenerMessage TakeMessages()
        {
            lock (_syncRoot)
            {
                if (_messages.Count == 0)
                {
                    return null;
                }

                var wcfTraceListenerMessage = new WcfTraceListenerMessage { DocumentId = DocumentId, Messages = _messages };
                _messages = new List<string>();
                return wcfTraceListenerMessage;
            }
        }
    }
}
