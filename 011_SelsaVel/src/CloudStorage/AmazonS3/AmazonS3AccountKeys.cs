/*
 * Holds the Amazon access key and secret access key for one storage object. PopulateAccountKeys
 * fills both from that object's account registry, asking ThisCloudStorageBase for each entry by
 * its enum name and keeping the value as a string.
 */
#region

using System;
using SelsaVel.CloudStorage.CloudAccountRegistry;
using SelsaVel.CloudStorage.CloudAccountRegistry.Enums;

#endregion

namespace SelsaVel.CloudStorage.AmazonS3
{
    internal class AmazonS3AccountKeys : CloudAccountKeys
    {
        private string _accountName;
        private string _secretAccessKey;

        public AmazonS3AccountKeys(CloudStorageBase cloudStorageBase) : base(cloudStorageBase)
        {
        }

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

        /// <summary>
        /// A failure on either lookup, including a null RegistryValue, is only written to the
        /// console. If the second lookup fails, AccountName keeps its new value while
        /// SecretAccessKey keeps its old one.
        /// </summary>
        protected override void PopulateAccountKeys()
        {
            try
            {
                AccountName =
                    ThisCloudStorageBase.GetAccountRegistryKeyValue(
                        new CloudAccountRegistryKeys {RegistryName = CloudAcctRegistryEnums.AmazonAccessKey}).
                        RegistryValue.ToString();

                SecretAccessKey =
                    ThisCloudStorageBase.GetAccountRegistryKeyValue(
                        new CloudAccountRegistryKeys {RegistryName = CloudAcctRegistryEnums.AmazonSecretAccessKey}).
                        RegistryValue.ToString();
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("AmazonS3 Populate Account Keys failed. {0}", e.Message));
            }
        }
    }
}
