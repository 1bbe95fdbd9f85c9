// Stand-in for Amazon.SimpleDB.AmazonSimpleDBException of the Amazon SDK for .NET 1.x.
using System;

namespace Amazon.SimpleDB
{
    /// <summary>
    /// Raised when SimpleDB refuses a request; ErrorCode names the reason (for example NoSuchDomain).
    /// </summary>
    public class AmazonSimpleDBException : Exception
    {
        public AmazonSimpleDBException(string message, string errorCode)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public string ErrorCode { get; private set; }
    }
}
