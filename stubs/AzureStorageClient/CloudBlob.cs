// Stand-in for Microsoft.WindowsAzure.StorageClient.CloudBlob and CloudBlockBlob of the Windows
// Azure StorageClient 1.x.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LocalCloudStore;

namespace Microsoft.WindowsAzure.StorageClient
{
    /// <summary>
    /// A reference to a blob. Metadata holds what FetchAttributes (or a listing with metadata)
    /// last read, plus local changes; SetMetadata and uploads store exactly that collection.
    /// </summary>
    public class CloudBlob : IListBlobItem
    {
        private readonly string _name;
        private readonly CloudBlobContainer _container;

        internal CloudBlob(string name, CloudBlobContainer container, NameValueCollection metadata)
        {
            _name = name;
            _container = container;
            Metadata = metadata;
        }

        public Uri Uri
        {
            get { return _container.BlobUri(_name); }
        }

        public NameValueCollection Metadata { get; private set; }

        /// <summary>
        /// This blob as a block blob, sharing its metadata collection.
        /// </summary>
        public CloudBlockBlob ToBlockBlob
        {
            get { return new CloudBlockBlob(_name, _container, Metadata); }
        }

        internal string Name
        {
            get { return _name; }
        }

        internal CloudBlobContainer Container
        {
            get { return _container; }
        }

        /// <summary>
        /// Reads the stored metadata into Metadata, replacing what it held.
        /// </summary>
        public void FetchAttributes()
        {
            LoadMetadata(ReadExisting());
        }

        public IAsyncResult BeginFetchAttributes(AsyncCallback callback, object state)
        {
            var task = Task.Factory.StartNew(s => FetchAttributes(), state);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }
            return task;
        }

        /// <summary>
        /// Waits for the fetch and raises the error it met, if any.
        /// </summary>
        public void EndFetchAttributes(IAsyncResult asyncResult)
        {
            ((Task)asyncResult).GetAwaiter().GetResult();
        }

        public void SetMetadata()
        {
            _container.VerifyExists();
            if (!_container.Client.Store.WriteMetadata(_container.Name, _name, MetadataPairs()))
            {
                throw BlobNotFound();
            }
        }

        /// <summary>
        /// Writes the content to the file, replacing a file already there.
        /// </summary>
        public void DownloadToFile(string fileName)
        {
            ReadExisting().WriteToFile(fileName, null);
        }

        public void Delete()
        {
            _container.VerifyExists();
            if (!_container.Client.Store.DeleteObject(_container.Name, _name))
            {
                throw BlobNotFound();
            }
        }

        /// <summary>
        /// The options select snapshots and the like, which the local store does not keep.
        /// </summary>
        public void Delete(BlobRequestOptions options)
        {
            Delete();
        }

        internal void LoadMetadata(StoredObject storedObject)
        {
            Metadata.Clear();
            foreach (var pair in storedObject.Metadata)
            {
                Metadata.Add(pair.Key, pair.Value);
            }
        }

        internal List<KeyValuePair<string, string>> MetadataPairs()
        {
            return Metadata.AllKeys.Select(k => new KeyValuePair<string, string>(k, Metadata[k])).ToList();
        }

        private StoredObject ReadExisting()
        {
            _container.VerifyExists();
            var storedObject = _container.Client.Store.ReadObject(_container.Name, _name);
            if (storedObject == null)
            {
                throw BlobNotFound();
            }
            return storedObject;
        }

        private static StorageClientException BlobNotFound()
        {
            return StorageClientException.NotFound("BlobNotFound", "The specified blob does not exist.");
        }
    }

    /// <summary>
    /// A blob written in one piece from a stream.
    /// </summary>
    public class CloudBlockBlob : CloudBlob
    {
        internal CloudBlockBlob(string name, CloudBlobContainer container, NameValueCollection metadata)
            : base(name, container, metadata)
        {
        }

        /// <summary>
        /// Writes the stream, from its current position to its end, as the blob's content, with
        /// the blob's Metadata as its metadata.
        /// </summary>
        public void UploadFromStream(Stream source)
        {
            Container.VerifyExists();
            Container.Client.Store.WriteObject(Container.Name, Name, source, MetadataPairs(), null);
        }
    }
}
