using System;
using System.Collections.Generic;

namespace SelsaVel.CloudStorage.MetaData
{
    internal partial class CloudMetaDataDictionary<TMetaData>
    {
        /// <summary>
        /// The metadata store is addressed by item key only and has no listing call, so the members
        /// that would walk every item are not supported.
        /// </summary>
        private const string NoListingMessage = "The metadata store cannot list its items; address them by key.";

        public ICollection<string> Keys
        {
            get { throw new NotSupportedException(NoListingMessage); }
        }

        public ICollection<SortedList<string, string>> Values
        {
            get { throw new NotSupportedException(NoListingMessage); }
        }

        public int Count
        {
            get { throw new NotSupportedException(NoListingMessage); }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public IEnumerator<KeyValuePair<string, SortedList<string, string>>> GetEnumerator()
        {
            throw new NotSupportedException(NoListingMessage);
        }

        public void Clear()
        {
            throw new NotSupportedException(NoListingMessage);
        }

        public void CopyTo(KeyValuePair<string, SortedList<string, string>>[] array, int arrayIndex)
        {
            throw new NotSupportedException(NoListingMessage);
        }

        /// <summary>
        /// Writes every attribute of the value to the item named by the key. The item succeeds only
        /// if every attribute was written, and that flag is kept in AddMetaDataResults.
        /// </summary>
        private bool AddItem(KeyValuePair<string, SortedList<string, string>> item)
        {
            bool result = true;
            foreach (KeyValuePair<string, string> attribute in item.Value)
            {
                result &= _simpleDbMetaData.AddMetaDataItem(_mainStorageContainerName, item.Key, attribute.Key, attribute.Value);
            }
            _addMetaDataResults[item.Key] = result;
            return result;
        }

        /// <summary>
        /// Deletes the attributes named by the keys of the value from the item; their values are not
        /// read. The flag kept in DeleteMetaDataResults is true only if every delete succeeded.
        /// </summary>
        private bool RemoveItem(KeyValuePair<string, SortedList<string, string>> item)
        {
            bool result = true;
            foreach (string attributeName in item.Value.Keys)
            {
                result &= _simpleDbMetaData.DeleteMetaDataItem(_mainStorageContainerName, item.Key, attributeName);
            }
            _deleteMetaDataResults[item.Key] = result;
            return result;
        }

        /// <summary>
        /// Reads every attribute of the item, sorted by name; value stays null when the item is
        /// missing.
        /// </summary>
        private bool RetrieveMetaDataItem(string key, out SortedList<string, string> value)
        {
            return _simpleDbMetaData.RetrieveMetaDataItem(_mainStorageContainerName, key, out value);
        }
    }
}
