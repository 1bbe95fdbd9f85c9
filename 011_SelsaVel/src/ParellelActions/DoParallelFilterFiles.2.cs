namespace SelsaVel.ParellelActions
{
    internal partial class DoParallelFilterFiles<TMetaData>
    {
        private partial class ObjectState
        {
            /// <summary>
            /// Drops the references to the storage service, the metadata and the callback once the
            /// filtered list has been copied out of the bag.
            /// </summary>
            public void Dispose()
            {
                CloudStorageBase = null;
                CloudMetaData = null;
                ProgressCallback = null;
            }
        }
    }
}
