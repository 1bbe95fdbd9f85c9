using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MEFLogger.WcfCustomListener
{
    /// <summary>
    /// The trace messages one WcfTraceListener collected since the last batch; the service hands
    /// an array of these to the client.
    /// </summary>
    [DataContract]
    public class WcfTraceListenerMessage
    {
        [DataMember]
        public int DocumentId { get; set; }

        [DataMember]
        public List<string> Messages { get; set; }
    }
}
