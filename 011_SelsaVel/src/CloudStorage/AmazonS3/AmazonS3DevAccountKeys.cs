/*
 * Holds the Amazon access key, secret key and user token for one cloud storage service, read from
 * that service's account registry values when the object is built.
 */
using System;
using SelsaVel.CloudStorage.CloudAccountRegistry.Enums;

namespace SelsaVel.CloudStorage.AmazonS3
{
    internal class AmazonS3DevAccountKeys : CloudAccountKeys
    {
        private string _accountName;
        private string _secretAccessKey;
        private string _userToken;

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
        /// Has no abstract counterpart in the base class, so it is reachable only through this
        /// type.
        /// </summary>
        public string UserToken
        {
            get { return _userToken; }
            set { _userToken = value; }
        }

        public AmazonS3DevAccountKeys(CloudStorageBase cloudStorageBase)
            : base(cloudStorageBase)
        {
        }

        /// <summary>
        /// Runs from the base constructor; the three lookups go in order, and a failure in one
        /// leaves it and every later property null while earlier ones keep their values.
        /// </summary>
        protected override void PopulateAccountKeys()
        {
            try
            {
                AccountName = ThisCloudStorageBase.GetAccountRegistryKeyValue<CloudAcctRegistryEnums>(new CloudAccountRegistry.CloudAccountRegistryKeys
                {
                    RegistryName = CloudAcctRegistryEnums.AmazonAccessKey
                }).RegistryValue.ToString();

                SecretAccessKey = ThisCloudStorageBase.GetAccountRegistryKeyValue<CloudAcctRegistryEnums>(new CloudAccountRegistry.CloudAccountRegistryKeys
                {
                    RegistryName = CloudAcctRegistryEnums.AmazonSecretAccessKey
                }).RegistryValue.ToString();

                UserToken = ThisCloudStorageBase.GetAccountRegistryKeyValue<CloudAcctRegistryEnums>(new CloudAccountRegistry.CloudAccountRegistryKeys
                {
                    RegistryName = CloudAcctRegistryEnums.AmazonUserToken
                }).RegistryValue.ToString();
            }
            catch(Exception e)
            {
                // Failures are only written to the console, so construction still succeeds and
                // callers must check the properties for null.
                Console.WriteLine(string.Format("AmazonS3Dev Populate Account Keys failed. {0}", e.Message));
            }
        }
    }
}
