/*
 * A PostSharp exception aspect that turns exceptions thrown by a decorated method into console
 * output, an optional Windows event log entry and an event raised on the target object.
 * OnException builds a message from the method name cached by RuntimeInitialize and picks a branch
 * by exception type. Amazon S3 and web errors are packed into AmazonS3ExceptionEventArgs and
 * passed to LogTransferError, which logs and then invokes the imported TransferToAmazonS3Error
 * delegate. Apart from a plain System.Exception, which is thrown again as a new Exception, the
 * method returns false and execution continues.
 */
using System;
using System.IO;
using System.Net;
using System.Security;
using AttributesCodeInjector.AttsException;
using LogWinEvents;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
namespace AttsInjectorHelper
{
    [Serializable]
    public class AmazonTransferFileExceptionHandlingAttribute : OnExceptionAspect, IInstanceScopedAspect
    {
        /// <summary>
        /// The target's member is imported. It is optional, so the field can be null, which is why
        /// OnAmazonTransferErrors checks it before invoking.
        /// </summary>
        [ImportMember("TransferToAmazonS3Error", IsRequired = false, Order = ImportMemberOrder.BeforeIntroductions)]
        public Action<object, AmazonS3ExceptionEventArgs> TransferToAmazonS3Error;
        private string _entireMethodName;
        private readonly LoggingLevel _loggingLevel = LoggingLevel.Enabled;

        public AmazonTransferFileExceptionHandlingAttribute()
        {
        }

        /// <param name="loggingLevel">Disabled leaves the event log out; the error event still fires.</param>
        public AmazonTransferFileExceptionHandlingAttribute(LoggingLevel loggingLevel)
        {
            _loggingLevel = loggingLevel;
        }

        public override void RuntimeInitialize(System.Reflection.MethodBase method)
        {
            // The name runs once per aspect at runtime initialization and holds only the type
            // name, not the namespace; method Upload on class Uploader gives "Uploader.Upload".
            this._entireMethodName = method.DeclaringType.Name + "." + method.Name;
        }

        public override void OnException(MethodExecutionArgs args)
        {
            var message = string.Format("The {0} threw the exception - {1} ", this._entireMethodName,
                                        args.Exception.Message);

            // Subclasses are matched too; only a plain System.Exception is matched exactly.
            if (args.Exception is Amazon.S3.AmazonS3Exception)
            {
                Console.WriteLine(message);
                var amazonS3Exception = (Amazon.S3.AmazonS3Exception)args.Exception;
                this.LogAmazonS3Exception(amazonS3Exception);

            }
            else if (args.Exception is WebException)
            {
                Console.WriteLine(message);
                this.LogTransferError(new AmazonS3ExceptionEventArgs { ErrorMessageToDisplay = message });
            }
            else if (args.Exception is SecurityException)
            {
                Console.WriteLine(message);
            }
            else if (args.Exception is IOException)
            {
                Console.WriteLine(message);
            }
            else if ((args.Exception.GetType() == typeof(Exception)))
            {
                // The new exception keeps only the message text, not the original as an inner
                // exception, and the two lines below are not reached.
                throw new Exception(message);
            }

            // Exception types matched by no branch, such as ArgumentException, also end here and
            // are swallowed the same way.
            args.ReturnValue = false; //!!important for reporting process to know if an error ocurred and display, etc..
            args.FlowBehavior = FlowBehavior.Continue;
        }

        private void LogAmazonS3Exception(Amazon.S3.AmazonS3Exception amazonS3Exception)
        {
            var amazonS3ExceptionEventArgs = new AmazonS3ExceptionEventArgs();

            // ErrorCode is checked for null before each Equals call, so a missing code falls
            // through to the generic branch.
            if (amazonS3Exception.ErrorCode != null && (amazonS3Exception.ErrorCode.Equals("InvalidAccessKeyId") || amazonS3Exception.ErrorCode.Equals("InvalidSecurity")))
            {
                Console.WriteLine("Please check the provided AWS Credentials.");
                Console.WriteLine("If you haven't signed up for Amazon S3, please visit http://aws.amazon.com/s3");

                amazonS3ExceptionEventArgs.ErrorMessageToDisplay = "Please check the provided AWS Credentials.";
                amazonS3ExceptionEventArgs.ErrorMessageToDisplay += "If you haven't signed up for Amazon S3, please visit http://aws.amazon.com/s3";
            }
            else if (amazonS3Exception.ErrorCode != null && amazonS3Exception.ErrorCode.Equals("NoSuchBucket"))
            {
                // Unlike the other branches, this one writes nothing to the console; the message
                // reaches only the log and the event.
                amazonS3ExceptionEventArgs.ErrorMessageToDisplay = "BucketName request does not exist on Amazon service; " + amazonS3Exception.ErrorCode + " - " + amazonS3Exception.Message;
            }
            else
            {
                Console.WriteLine(
                     "An error occurred with the message '{0}' when writing an object",
                     amazonS3Exception.Message);

                amazonS3ExceptionEventArgs.ErrorMessageToDisplay = "An error occurred with the message '" + amazonS3Exception.Message + "' when writing an object";
            }

            this.LogTransferError(amazonS3ExceptionEventArgs);
        }

        private void LogTransferError(AmazonS3ExceptionEventArgs amazonS3ExceptionEventArgs)
        {
            if (_loggingLevel != LoggingLevel.Disabled)
            {
                LogWinEventsHelper.LogErrorMessage(amazonS3ExceptionEventArgs.ErrorMessageToDisplay);
            }

            //fire the event
            OnAmazonTransferErrors(amazonS3ExceptionEventArgs);
        }

        private void OnAmazonTransferErrors(AmazonS3ExceptionEventArgs amazonS3ExceptionEventArgs)
        {
            if (this.TransferToAmazonS3Error != null)
            {
                // The sender is passed as null, so handlers get only the event args.
                this.TransferToAmazonS3Error(null, amazonS3ExceptionEventArgs);
            }
        }

        public object CreateInstance(AdviceArgs adviceArgs)
        {
            // MemberwiseClone is a shallow copy, so each target object's aspect starts with the
            // method name and logging level of the prototype.
            return this.MemberwiseClone();
        }

        public void RuntimeInitializeInstance()
        {
        }

        public class AmazonS3ExceptionEventArgs : EventArgs
        {
            public Amazon.S3.AmazonS3Exception AmazonS3Exception;
            public string ErrorMessageToDisplay;
        }
    }
}
