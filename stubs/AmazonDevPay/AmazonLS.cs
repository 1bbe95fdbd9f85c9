// Stand-in for the Amazon DevPay License Service client (Amazon.LS): the configuration the client
// passes and the exception the service answers with. There is no licence server here, so every
// activation is refused.
using System;

namespace Amazon.LS
{
    /// <summary>
    /// Settings for calls to the licence service; the client uses the defaults.
    /// </summary>
    public class AmazonLSConfig
    {
    }

    /// <summary>
    /// The licence service's answer when it refuses a request.
    /// </summary>
    [Serializable]
    public class AmazonLSException : Exception
    {
        public AmazonLSException(string message)
            : base(message)
        {
        }
    }
}
