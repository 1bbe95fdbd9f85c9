using System;
using System.Collections.Generic;
using AttsInjectorHelper;
using SelsaVel.CloudStorage.Interfaces;
using SelsaVel.CloudStorage.MetaData.Enums;
using MEFLoggerInterfaces.Enums;

namespace SelsaVel.CloudStorage.MetaData
{
    /// <summary>
    /// Keeps the backup detection attributes of each cloud item, addressed by the item's final key
    /// name, in the provider's metadata store. Between StartLogger and EndLogger the outcome of every
    /// add and delete is kept and then written to the logger.
    /// </summary>
    internal class CloudMetaData<TMetaData>
    {
        private readonly CloudMetaDataDictionary<TMetaData> _metaDataDictionary;
        /// <summary>
        /// Null while no logger section is open; the per-key outcomes are then dropped at once.
        /// </summary>
        private string _loggerOperationName;

        public CloudMetaData(string containerName, ISimpleDbMetaData<TMetaData> simpleDbMetaData)
        {
            _metaDataDictionary = new CloudMetaDataDictionary<TMetaData>(containerName, simpleDbMetaData);
        }

        /// <summary>
        /// Writes one attribute of the item; an attribute already stored under that name is handled
        /// as the store handles a repeated add.
        /// </summary>
        public bool AddMetaDataAttribute(string key, CloudMetaDataAttributesEnum attribute, string value)
        {
            _metaDataDictionary.Add(key, new SortedList<string, string> { { attribute.ToString(), value } });
            return TakeResult(_metaDataDictionary.AddMetaDataResults, key);
        }

        /// <summary>
        /// Deletes one attribute of the item and leaves its other attributes in place.
        /// </summary>
        public bool DeleteMetaDataAttribute(string key, CloudMetaDataAttributesEnum attribute)
        {
            _metaDataDictionary.Remove(new KeyValuePair<string, SortedList<string, string>>(key,
                new SortedList<string, string> { { attribute.ToString(), null } }));
            return TakeResult(_metaDataDictionary.DeleteMetaDataResults, key);
        }

        /// <summary>
        /// Reads every attribute of the item, keyed by attribute name; false when the item is not in
        /// the store.
        /// </summary>
        public bool RetrieveMetaDataAttribute(string key, out SortedList<string, string> metaDataAttributes)
        {
            return _metaDataDictionary.TryGetValue(key, out metaDataAttributes);
        }

        /// <summary>
        /// Opens a logger section named after the operation; outcomes from an earlier section that
        /// was never ended are dropped.
        /// </summary>
        public void StartLogger(string operationName)
        {
            _metaDataDictionary.AddMetaDataResults.Clear();
            _metaDataDictionary.DeleteMetaDataResults.Clear();
            _loggerOperationName = operationName;
        }

        /// <summary>
        /// Writes the outcome of every add and delete made since StartLogger and closes the section.
        /// </summary>
        public void EndLogger()
        {
            foreach (KeyValuePair<string, bool> addResult in _metaDataDictionary.AddMetaDataResults)
            {
                MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.Cloud, addResult.Value ? MessageTypeEnum.Informational : MessageTypeEnum.Error,
                    String.Format("{0}: MetaData added -> {1}; result {2}", _loggerOperationName, addResult.Key, addResult.Value), null);
            }
            foreach (KeyValuePair<string, bool> deleteResult in _metaDataDictionary.DeleteMetaDataResults)
            {
                MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.Cloud, deleteResult.Value ? MessageTypeEnum.Informational : MessageTypeEnum.Error,
                    String.Format("{0}: MetaData deleted -> {1}; result {2}", _loggerOperationName, deleteResult.Key, deleteResult.Value), null);
            }
            _metaDataDictionary.AddMetaDataResults.Clear();
            _metaDataDictionary.DeleteMetaDataResults.Clear();
            _loggerOperationName = null;
        }

        /// <summary>
        /// Returns the outcome kept for the key, and drops it unless a logger section is open.
        /// </summary>
        private bool TakeResult(SortedList<string, bool> results, string key)
        {
            bool result = results[key];
            if (_loggerOperationName == null)
            {
                results.Remove(key);
            }
            return result;
        }
    }
}
