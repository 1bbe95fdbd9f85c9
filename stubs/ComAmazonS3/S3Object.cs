// Stand-in for com.amazon.s3.S3Object of the S3 REST sample library: the content and metadata of
// one object to put, with its put-progress event. Compiled into the SelsaVel assembly, whose
// S3Sample.PutObjectProgressArgs the event carries.
using System;
using System.Collections;
using SelsaVel.CloudStorage.AmazonS3.S3Sample;

namespace com.amazon.s3
{
    /// <summary>
    /// Metadata maps names (without the x-amz-meta- header prefix) to values; values are kept as
    /// their invariant text.
    /// </summary>
    public class S3Object
    {
        public S3Object(byte[] data, SortedList metadata)
        {
            Data = data;
            Metadata = metadata;
        }

        public event EventHandler<PutObjectProgressArgs> PutObjectProgressEvent;

        public SortedList Metadata { get; private set; }

        /// <summary>
        /// The content to put; objects that Get returns leave it null, since their content is
        /// read by GetResponse.WriteResponseStreamToFile.
        /// </summary>
        internal byte[] Data { get; private set; }

        internal void OnPutObjectProgress(long transferredBytes, long totalBytes)
        {
            if (PutObjectProgressEvent != null)
            {
                PutObjectProgressEvent(this, new PutObjectProgressArgs(transferredBytes, totalBytes));
            }
        }
    }
}
