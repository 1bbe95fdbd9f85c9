/*
 * Presents a cloud metadata store as a dictionary from item key to a sorted list of metadata
 * pairs, scoped to one main storage container. Lookups and deletes call the ISimpleDbMetaData
 * service with that container name, while adds and the indexer setter all pass through AddItem.
 * Every key-based member rejects null or empty keys before touching the store, and adds also
 * reject a null value.
 */
using System.Collections;
using System.Collections.Generic;
using AttributesCodeInjector.AttsException;
using System;

namespace SelsaVel.CloudStorage.MetaData
{
    internal partial class CloudMetaDataDictionary<TMetaData> : IDictionary<string, SortedList<string, string>>
    {
        private readonly CloudStorage.Interfaces.ISimpleDbMetaData<TMetaData> _simpleDbMetaData;
        /// <summary>
        /// These start empty and are exposed with private setters, so outside code can read the
        /// results but not replace the lists.
        /// </summary>
        private SortedList<string, bool> _addMetaDataResults = new SortedList<string, bool>();
        private SortedList<string, bool> _deleteMetaDataResults = new SortedList<string, bool>();
        private readonly string _mainStorageContainerName;

        public SortedList<string, bool> AddMetaDataResults
        {
            get { return _addMetaDataResults; }
            private set { _addMetaDataResults = value; }
        }

        public SortedList<string, bool> DeleteMetaDataResults
        {
            get { return _deleteMetaDataResults; }
            private set { _deleteMetaDataResults = value; }
        }

        /// <summary>
        /// Both arguments are stored as given; no null check is made here.
        /// </summary>
        public CloudMetaDataDictionary(string mainStorageContainerName, CloudStorage.Interfaces.ISimpleDbMetaData<TMetaData> simpleDbMetaData)
        {
            _mainStorageContainerName = mainStorageContainerName;
            _simpleDbMetaData = simpleDbMetaData;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(KeyValuePair<string, SortedList<string, string>> item)
        {
            // The pair overload throws ArgumentException for both a bad key and a null value,
            // unlike the two-argument Add.
            if (string.IsNullOrEmpty(item.Key)) throw new System.ArgumentException("Key is Null in the given KeyValuePair.");
            if (item.Value == null) throw new System.ArgumentException("Value is Null, which is not allowed!");

            AddItem(item);
        }

        /// <summary>
        /// Checks only the key; the value of the pair is not compared.
        /// </summary>
        public bool Contains(KeyValuePair<string, SortedList<string, string>> item)
        {
            if (string.IsNullOrEmpty(item.Key)) throw new System.ArgumentException("Key is Null in the given KeyValuePair.");

            var result = (List<TMetaData>)null;
            // The retrieved list is discarded; only the found flag is returned.
            return _simpleDbMetaData.RetrieveMetaDataItem(_mainStorageContainerName, item.Key, out result);
        }

        public bool Remove(KeyValuePair<string, SortedList<string, string>> item)
        {
            if (string.IsNullOrEmpty(item.Key)) throw new System.ArgumentException("Key is Null in the given KeyValuePair.");
            // The value must be non-null even though removal here goes through RemoveItem, while
            // Remove(string) deletes directly via DeleteItem.
            if (item.Value == null) throw new System.ArgumentException("Value is Null, which is not allowed!");

            return RemoveItem(item);
        }

        public bool ContainsKey(string key)
        {
            if (string.IsNullOrEmpty(key)) throw new System.ArgumentNullException("Key");

            var result = (List<TMetaData>)null;
            return _simpleDbMetaData.RetrieveMetaDataItem(_mainStorageContainerName, key, out result);
        }

        public void Add(String key, SortedList<string, string> value)
        {
            var k = key;
            // Empty keys raise ArgumentNullException here, the same type as for null.
            if (string.IsNullOrEmpty(k)) throw new System.ArgumentNullException("Key");
            if (value == null) throw new System.ArgumentNullException("value");

            AddItem(new System.Collections.Generic.KeyValuePair<string, SortedList<string, string>>(k, value));
        }

        public bool Remove(string key)
        {
            var k = key;
            if (string.IsNullOrEmpty(k)) throw new System.ArgumentException("Key is Null in the given KeyValuePair.");

            return _simpleDbMetaData.DeleteItem(_mainStorageContainerName, k);
        }

        public bool TryGetValue(string key, out SortedList<string, string> value)
        {
            var k = key;
            value = null;

            if (string.IsNullOrEmpty(k)) throw new System.ArgumentException("Key is Null in the given KeyValuePair.");

            return RetrieveMetaDataItem(k, out value);
        }

        public SortedList<string, string> this[string key]
        {
            get
            {
                var k = key;
                if (string.IsNullOrEmpty(k)) throw new System.ArgumentNullException("Key");
                SortedList<string, string> value;
                // The found flag is ignored, so a missing key yields whatever RetrieveMetaDataItem
                // leaves in value instead of a KeyNotFoundException.
                RetrieveMetaDataItem(k, out value);
                return value;
            }
            set
            {
                var k = key;
                if (string.IsNullOrEmpty(k)) throw new System.ArgumentNullException("Key");
                if (value == null) throw new System.ArgumentNullException("value");
                // Setting through the indexer takes the same AddItem path as both Add overloads.
                AddItem(new System.Collections.Generic.KeyValuePair<string, SortedList<string, string>>(k, value));
            }
        }
    }
}
