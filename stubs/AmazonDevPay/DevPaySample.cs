// Stand-in for the activation helper of the DevPay C# sample (CSharpDevPaySample.UI): Services
// trades a product activation key for DevPay credentials at the licence service. This stand-in has
// no licence server behind it, so the activation is always refused.
using Amazon.LS;

namespace CSharpDevPaySample.UI
{
    /// <summary>
    /// The DevPay user token and access key pair an activated product receives.
    /// </summary>
    public class Credentials
    {
        public string UserToken { get; set; }

        public string AccessKeyId { get; set; }

        public string SecretAccessKey { get; set; }
    }

    /// <summary>
    /// Calls to the licence service.
    /// </summary>
    public static class Services
    {
        /// <summary>
        /// Always refuses: no activation key is accepted, so no credentials are ever issued.
        /// </summary>
        /// <exception cref="AmazonLSException">Always.</exception>
        public static Credentials ActivateDesktopProduct(string activationKey, string productToken, AmazonLSConfig config)
        {
            throw new AmazonLSException("The licence service refused the activation key.");
        }
    }
}
