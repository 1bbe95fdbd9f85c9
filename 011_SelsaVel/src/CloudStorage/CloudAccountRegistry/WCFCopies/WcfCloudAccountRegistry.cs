using System.Runtime.Serialization;

namespace SelsaVel.CloudStorage.CloudAccountRegistry.WCFCopies
{
    /// <summary>
    ///     A wcf type object to act as a proxy for the actual
    /// </summary>
    [DataContract]
    public class WcfCloudAccountRegistry
    {
        /// <summary>
        /// The array is stored and returned as given, so a caller holding it sees later changes
        /// made through the property.
        /// </summary>
        private WcfCloudAccountRegistryKeys[] _wcfCloudAccountRegistryKeys;

        /// <summary>
        ///     bound cloud arccount registry keys collection
        /// </summary>
        [DataMember]
        public WcfCloudAccountRegistryKeys[] WcfCloudAccountRegistryKeys
        {
            get
            {
                WcfCloudAccountRegistryKeys[] retVal = _wcfCloudAccountRegistryKeys;
                return retVal;
            }
            set
            {
                _wcfCloudAccountRegistryKeys = value;
            }
        }

    }
}
