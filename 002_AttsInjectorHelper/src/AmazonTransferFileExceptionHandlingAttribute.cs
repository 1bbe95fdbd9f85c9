using System;
using System.IO;
using System.Net;
using System.Security;
using LogWinEvents;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
namespace AttsInjectorHelper
{
    [Serializable]
    public class AmazonTransferFileExceptionHandlingAttribute : OnExceptionAspect, IInstanceScopedAspect
    {
        /// <summary>
        /// IsRequired is false, so target classes without this member still weave, and the handler
        /// then stays null.
        /// </summary>
        [ImportMember("TransferToAmazonS3Error", IsRequired = false, Order = 1)]
        public Action<object, AmazonS3ExceptionEventArgs> TransferToAmazonS3Error;
        private string _entireMethodName;

        public override void RuntimeInitialize(System.Reflection.MethodBase method)
        {
            // Unlike the WCF aspect, this does not call base.RuntimeInitialize.
            this._entireMethodName = method.DeclaringType.Name + "." + method.Name;
        }

        public override void OnException(MethodExecutionArgs args)
        {
            var message = string.Format("The {0} threw the exception - {1} ", this._entireMethodName,
                                        args.Exception.Message);

            // Exact type matching means a subclass of these exceptions falls through to the final
            // lines and is swallowed.
            if ((args.Exception.GetType() == typeof(Amazon.S3.AmazonS3Exception)))
            {
                Console.WriteLine(message);
                var amazonS3Exception = (Amazon.S3.AmazonS3Exception)args.Exception;
                this.LogAmazonS3Exception(amazonS3Exception);

            }
            else if ((args.Exception.GetType() == typeof(WebException)))
            {
                Console.WriteLine(message);
                // A WebException is never an AmazonS3Exception, so this cast always yields null
                // and nothing is logged here.
                var amazonS3Exception = args.Exception as Amazon.S3.AmazonS3Exception;
                if (amazonS3Exception != null)
                {
                    this.LogAmazonS3Exception(amazonS3Exception);
                }
            }
            else if ((args.Exception.GetType() == typeof(SecurityException)))
            {
                Console.WriteLine(message);
            }
            else if ((args.Exception.GetType() == typeof(IOException)))
            {
                Console.WriteLine(message);
            }
            else if ((args.Exception.GetType() == typeof(Exception)))
            {
                // Only a plain System.Exception escapes, and it escapes as a new exception
                // carrying only the message.
                throw new Exception(message);
            }

            // The decorated method must return bool, and false tells the caller that the transfer
            // failed.
            args.ReturnValue = false; //!!important for reporting process to know if an error ocurred and display, etc..
            args.FlowBehavior = FlowBehavior.Continue;
        }

        private void LogAmazonS3Exception(Amazon.S3.AmazonS3Exception amazonS3Exception)
        {
            var amazonS3ExceptionEventArgs = new AmazonS3ExceptionEventArgs();

            // ErrorCode can be null, so it is checked before matching the known codes.
            if (amazonS3Exception.ErrorCode != null && (amazonS3Exception.ErrorCode.Equals("InvalidAccessKeyId") || amazonS3Exception.ErrorCode.Equals("InvalidSecurity")))
            {
                Console.WriteLine("Please check the provided AWS Credentials.");
                Console.WriteLine("If you haven't signed up for Amazon S3, please visit http://aws.amazon.com/s3");

                amazonS3ExceptionEventArgs.ErrorMessageToDisplay = "Please check the provided AWS Credentials.";
                amazonS3ExceptionEventArgs.ErrorMessageToDisplay += "If you haven't signed up for Amazon S3, please visit http://aws.amazon.com/s3";
            }
            else if (amazonS3Exception.ErrorCode != null && amazonS3Exception.ErrorCode.Equals("NoSuchBucket"))
            {
                // For a missing bucket, ErrorMessageToDisplay stays null, and the line below logs
                // that null.
                LogWinEventsHelper.LogErrorMessage("BucketName request does not exist on Amazon service; " + amazonS3Exception.ErrorCode + " - " + amazonS3Exception.Message);
            }
            else
            {
                Console.WriteLine(
                     "An error occurred with the message '{0}' when writing an object",
                     amazonS3Exception.Message);

                amazonS3ExceptionEventArgs.ErrorMessageToDisplay = "An error occurred with the message '" + amazonS3Exception.Message + "' when writing an object";
            }


            LogWinEventsHelper.LogErrorMessage(amazonS3ExceptionEventArgs.ErrorMessageToDisplay);


            //fire the event
            OnAmazonTransferErrors(amazonS3ExceptionEventArgs);
        }

        private void OnAmazonTransferErrors(AmazonS3ExceptionEventArgs amazonS3ExceptionEventArgs)
        {
            if (this.TransferToAmazonS3Error != null)
            {
                // Subscribers receive a null sender, and the AmazonS3Exception field of the args
                // is never filled.
                this.TransferToAmazonS3Error(null, amazonS3ExceptionEventArgs);
            }
        }

        public object CreateInstance(AdviceArgs adviceArgs)
        {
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
