using System.Net;
using Amazon.S3;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;
using PostSharp.Aspects;
using Xunit;

namespace Helpers.Tests
{
    /// <summary>
    /// The Amazon transfer exception aspect called directly, as 011 AmazonS3ToolsDevPay calls it.
    /// </summary>
    public class AspectTests
    {
        [Fact]
        public void TransferErrorsReachTheHandlerWithAMessage()
        {
            string shown = null;
            var aspect = new AmazonTransferFileExceptionHandlingAttribute(LoggingLevel.Disabled);
            aspect.TransferToAmazonS3Error = (sender, e) => shown = e.ErrorMessageToDisplay;

            var args = new MethodExecutionArgs(null, null) { Exception = new WebException("connection reset") };
            aspect.OnException(args);
            Assert.Contains("connection reset", shown);
            Assert.Equal(FlowBehavior.Continue, args.FlowBehavior);
            Assert.Equal(false, args.ReturnValue);

            aspect.OnException(new MethodExecutionArgs(null, null) { Exception = new AmazonS3Exception("The bucket is gone", "NoSuchBucket") });
            Assert.Contains("NoSuchBucket", shown);
        }
    }
}
