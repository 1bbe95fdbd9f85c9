// Stand-in for Microsoft.WindowsAzure.StorageClient.StorageClientException, StorageErrorCode and
// StorageExtendedErrorInformation of the Windows Azure StorageClient 1.x.
using System;
using System.Net;

namespace Microsoft.WindowsAzure.StorageClient
{
    /// <summary>
    /// The kind of a storage error; the stand-in raises only missing containers and blobs.
    /// </summary>
    public enum StorageErrorCode
    {
        ResourceNotFound
    }

    /// <summary>
    /// The service's own error code (for example BlobNotFound) and message.
    /// </summary>
    public class StorageExtendedErrorInformation
    {
        public string ErrorCode { get; internal set; }

        public string ErrorMessage { get; internal set; }
    }

    /// <summary>
    /// Raised when the storage service refuses a request.
    /// </summary>
    public class StorageClientException : Exception
    {
        internal StorageClientException(StorageErrorCode errorCode, string message, HttpStatusCode statusCode, StorageExtendedErrorInformation extendedErrorInformation)
            : base(message)
        {
            ErrorCode = errorCode;
            StatusCode = statusCode;
            ExtendedErrorInformation = extendedErrorInformation;
        }

        public StorageErrorCode ErrorCode { get; private set; }

        public HttpStatusCode StatusCode { get; private set; }

        public StorageExtendedErrorInformation ExtendedErrorInformation { get; private set; }

        internal static StorageClientException NotFound(string serviceErrorCode, string message)
        {
            return new StorageClientException(StorageErrorCode.ResourceNotFound, message, HttpStatusCode.NotFound,
                                              new StorageExtendedErrorInformation { ErrorCode = serviceErrorCode, ErrorMessage = message });
        }
    }
}
