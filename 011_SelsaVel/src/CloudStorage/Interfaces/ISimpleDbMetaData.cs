/*
 * Stores and reads named attribute values for items, each item picked by container name and item
 * key. Every method reports success as a bool, and reads return their data through out parameters.
 */
using System.Collections.Generic;

namespace SelsaVel.CloudStorage.Interfaces
{
    public interface ISimpleDbMetaData<TMetaData>
    {
        bool AddMetaDataItem(string containerName, string itemNameKey, string attributeName, string value);

        bool DeleteMetaDataItem(string containerName, string itemNameKey, string attributeName);

        bool DeleteItem(string containerName, string itemNameKey);

        bool RetrieveMetaDataItem(string containerName, string itemNameKey,
            out List<TMetaData> metaDataList);

        /// <summary>
        /// This overload returns attributes in a SortedList, which keeps keys ordered and cannot
        /// hold the same key twice.
        /// </summary>
        bool RetrieveMetaDataItem(string containerName, string itemNameKey,
            out SortedList<string, string> metaDataList);
    }
}
