/*
 * Base for per-provider credential holders that load their keys once, at construction.
 */
using SelsaVel.CloudStorage.CloudAccountRegistry;
using SelsaVel.CloudStorage.CloudAccountRegistry.Enums;

namespace SelsaVel.CloudStorage
{
    abstract internal class CloudAccountKeys
    {
        protected CloudStorageBase ThisCloudStorageBase;
        public abstract string AccountName { get; set; }
        public abstract string SecretAccessKey { get; set; }

        protected CloudAccountKeys(CloudStorageBase cloudStorageBase)
        {
            ThisCloudStorageBase = cloudStorageBase;
            // The override runs before the derived constructor body, so it may use only
            // ThisCloudStorageBase.
            PopulateAccountKeys();
        }

        protected abstract void PopulateAccountKeys();
    }
}
