/*
 * Holds the Azure account name and secret key for one cloud storage service, read from that
 * service's account registry values during construction.
 */
using System;
using SelsaVel.CloudStorage.CloudAccountRegistry.Enums;

namespace SelsaVel.CloudStorage.Azure
{
    internal class AzureAccountKeys : CloudAccountKeys
    {
        private string _accountName;
        private string _secretAccessKey;

        public override string AccountName
        {
            get { return _accountName; }
            set { _accountName = value; }
        }

        public override string SecretAccessKey
        {
            get { return _secretAccessKey; }
            set { _secretAccessKey = value; }
        }

        public AzureAccountKeys(CloudStorageBase cloudStorageBase)
            : base(cloudStorageBase)
        {
        }

        /// <summary>
        /// Called by the base constructor before this class's own constructor body; if the name
        /// lookup fails, neither property is set, and if the secret lookup fails, only the name is
        /// set.
        /// </summary>
        protected override void PopulateAccountKeys()
        {
            try
            {
                AccountName = ThisCloudStorageBase.GetAccountRegistryKeyValue<CloudAcctRegistryEnums>(new CloudAccountRegistry.CloudAccountRegistryKeys
                {
                    RegistryName = CloudAcctRegistryEnums.AzureAccountName
                }).RegistryValue.ToString();

                SecretAccessKey = ThisCloudStorageBase.GetAccountRegistryKeyValue<CloudAcctRegistryEnums>(new CloudAccountRegistry.CloudAccountRegistryKeys
                {
                    RegistryName = CloudAcctRegistryEnums.AzureSecretAccessKey
                }).RegistryValue.ToString();
            }
            catch(Exception e)
            {
                // The error is printed and swallowed, so a failed read yields an object with null
                // keys rather than an exception.
                Console.WriteLine(string.Format("Azure Populate Account Keys failed. {0}", e.Message));  
            }

        }
    }
}
