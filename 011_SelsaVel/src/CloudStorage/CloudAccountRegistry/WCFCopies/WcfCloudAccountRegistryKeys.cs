/*
 * Carries one cloud account registry entry as a WCF data contract. The key is a
 * CloudAcctRegistryEnums value and the value is untyped, and both travel through their DataMember
 * properties.
 */
using System.Runtime.Serialization;
using SelsaVel.CloudStorage.CloudAccountRegistry.Enums;

namespace SelsaVel.CloudStorage.CloudAccountRegistry.WCFCopies
{
    [DataContract]
    public class WcfCloudAccountRegistryKeys
    {
        private CloudAcctRegistryEnums _registryName;
        /// <summary>
        /// Because this member is typed object, DataContractSerializer can handle only runtime
        /// types it already knows.
        /// </summary>
        private object _registryValue;

        [DataMember]
        public CloudAcctRegistryEnums RegistryName
        {
            get { return _registryName; }
            set { _registryName = value; }
        }

        [DataMember]
        public object RegistryValue
        {
            get { return _registryValue; }
            set { _registryValue = value; }
        }
    }
}
