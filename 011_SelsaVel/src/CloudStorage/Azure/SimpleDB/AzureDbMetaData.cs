/*
 * Stores attribute-value pairs for items as the metadata of Azure blobs, one blob per item key
 * inside a given container. Each operation resolves a container and blob reference through the
 * shared blob client and fetches the blob's current attributes. It then reads the metadata
 * collection, or changes it and sends it back with SetMetadata. A missing container or blob
 * surfaces as a StorageClientException with ResourceNotFound and becomes a false return, while any
 * other storage error propagates to the caller. Argument checks run before any storage call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using SelsaVel.CloudStorage.Interfaces;
using Microsoft.WindowsAzure;
using Microsoft.WindowsAzure.StorageClient;
using System.Threading;

namespace SelsaVel.CloudStorage.Azure.SimpleDB
{
    /// <summary>
    /// Implements the metadata interface with NameValueCollection as the record type, which is the
    /// type the blob client exposes as Metadata.
    /// </summary>
    internal class AzureDbMetaData : ISimpleDbMetaData<NameValueCollection>
    {
        private readonly string _domainName;
        /// <summary>
        /// Shared by every operation and created once from the storage account handed to the
        /// constructor.
        /// </summary>
        private readonly CloudBlobClient _blobClient;

        public AzureDbMetaData(AzureTools cloudStorageBase, string domainName)
        {
            _domainName = domainName;
            
            // With no storage base, the constructor keeps only the domain name and leaves
            // _blobClient unset.
            if(cloudStorageBase == null)
            { return; }

            CloudStorageAccount storageAccount = cloudStorageBase.GetCloudStorageAccount();
            _blobClient = storageAccount.CreateCloudBlobClient();
        }

        /// <summary>
        /// The blob's metadata is loaded first, so SetMetadata writes this pair together with the
        /// attributes already on the blob.
        /// </summary>
        public bool AddMetaDataItem(string containerName, string itemNameKey, string attributeName, string value)
        {
            // String.IsNullOrEmpty also rejects empty strings, so an empty key raises
            // ArgumentNullException too; containerName is passed on unchecked.
            if (String.IsNullOrEmpty(itemNameKey))
            { throw new ArgumentNullException("itemNameKey"); }

            if (String.IsNullOrEmpty(attributeName))
            { throw new ArgumentNullException("attributeName"); }

            if (String.IsNullOrEmpty(value))
            { throw new ArgumentNullException("value"); }

            try
            {
                CloudBlobContainer cloudBlobContainer = _blobClient.GetContainerReference(containerName);
                CloudBlob cloudBlob = cloudBlobContainer.GetBlobReference(itemNameKey);
                // If the container or blob does not exist, this call raises the ResourceNotFound
                // error handled below, so the pair is written only to a blob that is already
                // there.
                cloudBlob.FetchAttributes();

                // The indexer replaces a value already stored under the name, as the SimpleDB store
                // replaces it, rather than joining the two with a comma as Add would.
                cloudBlob.Metadata[attributeName] = value;
                // SetMetadata sends the whole collection, so every pair loaded by FetchAttributes
                // must still be in it, or that pair would be dropped from the blob.
                cloudBlob.SetMetadata();
            }
            catch (StorageClientException exc)
            {
                // Only a missing resource counts as a plain failure; throw without an operand
                // rethrows any other error and keeps its stack trace.
                if (exc.ErrorCode == StorageErrorCode.ResourceNotFound)
                {
                    return false;
                }
                throw;
            }
            return true;
        }

        public bool DeleteMetaDataItem(string containerName, string itemNameKey, string attributeName)
        {
            if (String.IsNullOrEmpty(itemNameKey))
            { throw new ArgumentNullException("itemNameKey"); }

            if (String.IsNullOrEmpty(attributeName))
            { throw new ArgumentNullException("attributeName"); }

            try
            {
                CloudBlobContainer cloudBlobContainer = _blobClient.GetContainerReference(containerName);
                CloudBlob cloudBlob = cloudBlobContainer.GetBlobReference(itemNameKey);
                cloudBlob.FetchAttributes();
                // Remove does nothing when the name is absent, so deleting an attribute the blob
                // lacks still rewrites the metadata and returns true.
                cloudBlob.Metadata.Remove(attributeName);
                cloudBlob.SetMetadata();
            }
            catch (StorageClientException exc)
            {
                if (exc.ErrorCode == StorageErrorCode.ResourceNotFound)
                {
                    return false;
                }
                throw;
            }
            return true;
        }

        public bool DeleteItem(string containerName, string itemNameKey)
        {
            if (String.IsNullOrEmpty(itemNameKey))
            { throw new ArgumentNullException("itemNameKey"); }

            try
            {
                CloudBlobContainer cloudBlobContainer = _blobClient.GetContainerReference(containerName);
                CloudBlob cloudBlob = cloudBlobContainer.GetBlobReference(itemNameKey);
                cloudBlob.FetchAttributes();
                // Clearing the collection and saving it strips every attribute, while the blob
                // itself and its content stay in place.
                cloudBlob.Metadata.Clear();
                cloudBlob.SetMetadata();
            }
            catch (StorageClientException exc)
            {
                if (exc.ErrorCode == StorageErrorCode.ResourceNotFound)
                {
                    return false;
                }
                throw;
            }
            return true;
        }

        public bool RetrieveMetaDataItem(string containerName, string itemNameKey, out List<NameValueCollection> metaDataList)
        {
            // Assigned first so that callers see null whenever false is returned, because the
            // catch block leaves without setting it.
            metaDataList = null;

            if (String.IsNullOrEmpty(itemNameKey))
            { throw new ArgumentNullException("itemNameKey"); }

            try
            {
                CloudBlobContainer cloudBlobContainer = _blobClient.GetContainerReference(containerName);
                CloudBlob cloudBlob = cloudBlobContainer.GetBlobReference(itemNameKey);
                cloudBlob.FetchAttributes();
                // On success the list always holds exactly one collection, the blob's metadata,
                // which may be empty.
                metaDataList = new List<NameValueCollection> {cloudBlob.Metadata};
            }
            catch (StorageClientException exc)
            {
                if (exc.ErrorCode == StorageErrorCode.ResourceNotFound)
                {
                    return false;
                }
                throw;
            }
            return true;
        }

        public bool RetrieveMetaDataItem(string containerName, string itemNameKey, out SortedList<string, string> metaDataList)
        {
            metaDataList = null;
            if (String.IsNullOrEmpty(itemNameKey))
            { throw new ArgumentNullException("itemNameKey"); }

            try
            {
                CloudBlobContainer cloudBlobContainer = _blobClient.GetContainerReference(containerName);
                CloudBlob cloudBlob = cloudBlobContainer.GetBlobReference(itemNameKey);
                // The fetch uses the asynchronous pair: it waits up to 25 ms for completion and,
                // if the fetch is not done, Thread.Sleep(0) yields the rest of the time slice
                // once. EndFetchAttributes then blocks until the fetch finishes and raises any
                // storage error, so the outcome matches FetchAttributes.
                IAsyncResult results = cloudBlob.BeginFetchAttributes(null, null);
                if (!results.AsyncWaitHandle.WaitOne(25))
                {
                    Thread.Sleep(0);
                }
                cloudBlob.EndFetchAttributes(results);
                // Capacity is preset to the number of names, so the list does not grow while it is
                // filled.
                metaDataList = new SortedList<string, string>(cloudBlob.Metadata.Keys.Count);
                foreach (string itemKey in cloudBlob.Metadata.Keys)
                {
                    // The collection's indexer joins several values of one name with commas, so
                    // the values 1 and 2 give "1,2"; the SortedList keeps the names in key order.
                    metaDataList.Add(itemKey, cloudBlob.Metadata[itemKey]);
                }
            }
            catch (StorageClientException exc)
            {
                if (exc.ErrorCode == StorageErrorCode.ResourceNotFound)
                {
                    return false;
                }
                throw;
            }
            return true;
        }
    }
}
