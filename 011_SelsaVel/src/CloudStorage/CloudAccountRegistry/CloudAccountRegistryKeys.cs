/*
 * Carries one account registry entry as a name from CloudAcctRegistryEnums and an untyped value.
 * Callers set RegistryName, pass the object to a lookup, then read RegistryValue from the result.
 */
using AttsInjectorHelper;
using SelsaVel.CloudStorage.CloudAccountRegistry.Enums;
using SelsaVel.CloudStorage.Interfaces;

namespace SelsaVel.CloudStorage.CloudAccountRegistry
{
    [MefLogger]
    public class CloudAccountRegistryKeys : ICloudAccountRegistryKeys<CloudAcctRegistryEnums>
    {
        private CloudAcctRegistryEnums _cloudRegistryName;
        private object _registryValue;

        public CloudAcctRegistryEnums RegistryName
        {
            get { return _cloudRegistryName; }
            set { _cloudRegistryName = value; } 
        }

        public object RegistryValue
        {
            get { return _registryValue; }
            set { _registryValue = value; }
        }
    }
}
