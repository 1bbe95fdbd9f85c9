// Stand-in for Amazon.AWSClientFactory of the Amazon SDK for .NET 1.x: creates the S3 and SimpleDB
// clients of this stand-in, which work on the local folder store.
using Amazon.S3;
using Amazon.SimpleDB;

namespace Amazon
{
    /// <summary>
    /// Creates service clients from an access key id and a secret access key.
    /// </summary>
    public static class AWSClientFactory
    {
        public static AmazonS3 CreateAmazonS3Client(string awsAccessKey, string awsSecretAccessKey)
        {
            return new AmazonS3Client(awsAccessKey, awsSecretAccessKey);
        }

        public static AmazonSimpleDB CreateAmazonSimpleDBClient(string awsAccessKey, string awsSecretAccessKey)
        {
            return new AmazonSimpleDBClient(awsAccessKey, awsSecretAccessKey);
        }
    }
}
