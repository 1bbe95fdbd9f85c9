/*
 * Holds a cloud account's registry name/value keys as a list of interface-typed entries, and
 * converts them to and from arrays of WCF copy objects. The list property hands out and stores the
 * backing list by reference. The array property builds a fresh array on every read and refills
 * that same list on every write, so both views share one store.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaVel.CloudStorage.CloudAccountRegistry.Enums;
using SelsaVel.CloudStorage.CloudAccountRegistry.WCFCopies;
using SelsaVel.CloudStorage.Interfaces;
using PostSharp.Reflection;

namespace SelsaVel.CloudStorage.CloudAccountRegistry
{
    /// <summary>
    ///     A cloud account registry
    /// </summary>
    public class CloudAccountRegistry : ICloudAccountRegistryCollection<CloudAcctRegistryEnums>
    {
        /// <summary>
        /// Backing store shared by both properties. It stays null until one of the setters runs,
        /// and until then the array getter returns null.
        /// </summary>
        private List<ICloudAccountRegistryKeys<CloudAcctRegistryEnums>> _cloudAccountRegistryCollection;

        /// <summary>
        ///     A counted integer collection on the Registry Enum values
        /// </summary>
        public List<ICloudAccountRegistryKeys<CloudAcctRegistryEnums>> ICloudAccountRegistryKeys
        {
            get
            {
                // Returns the live list, not a copy, so callers that add or remove entries change
                // the registry directly.
                List<ICloudAccountRegistryKeys<CloudAcctRegistryEnums>> retVal = _cloudAccountRegistryCollection;
                return retVal;
            }
            set
            {
                _cloudAccountRegistryCollection = value;
            }
        }


        /// <summary>
        ///     bound cloud arccount registry keys collection
        /// </summary>
        public WcfCloudAccountRegistryKeys[] CloudAccountRegistryKeys
        {
            get
            {
                List<WcfCloudAccountRegistryKeys> tempList = null;
                // A null list yields a null array, while an empty list yields an empty array, so
                // callers can tell an unset registry from one with no keys.
                if (ICloudAccountRegistryKeys != null)
                {
                    tempList = new List<WcfCloudAccountRegistryKeys>(ICloudAccountRegistryKeys.Count);

                    foreach (ICloudAccountRegistryKeys<CloudAcctRegistryEnums> item in ICloudAccountRegistryKeys)
                    {
                        // Each read builds new WCF objects holding only the name and value, so
                        // edits to the returned array do not reach the stored list.
                        tempList.Add(new WcfCloudAccountRegistryKeys
                        {
                            RegistryName = item.RegistryName,
                            RegistryValue = item.RegistryValue
                        });
                    }
                }
                WcfCloudAccountRegistryKeys[] retVal = null;
                if (tempList != null)
                    retVal = tempList.ToArray();
                return retVal;
            }
            set
            {
                // Replaces the contents in place so anyone holding the list sees the new keys; a
                // null value (a message without keys) leaves the keys as they are.
                if (value == null)
                    return;
                // Creates the list on the first write so that Clear and Add below always have a
                // target.
                if (_cloudAccountRegistryCollection == null)
                    _cloudAccountRegistryCollection = new List<ICloudAccountRegistryKeys<CloudAcctRegistryEnums>>();
                _cloudAccountRegistryCollection.Clear();
                foreach (WcfCloudAccountRegistryKeys item in value)
                {
                    // Entries are stored as concrete CloudAccountRegistryKeys built from the name
                    // and value only; for example, an array of three WCF items leaves exactly
                    // three entries.
                    _cloudAccountRegistryCollection.Add(new CloudAccountRegistryKeys
                    {
                        RegistryName = item.RegistryName,
                        RegistryValue = item.RegistryValue
                    });
                }
            }
        }
    }
}
