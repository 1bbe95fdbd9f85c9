using System;
using System.Collections.Generic;
using Amazon;
using Amazon.SimpleDB;
using Amazon.SimpleDB.Model;
using SelsaVel.CloudStorage.CloudAccountRegistry.Enums;
using SelsaVel.CloudStorage.Interfaces;
using RegistryManipulator;
using Attribute = Amazon.SimpleDB.Model.Attribute;

namespace SelsaVel.CloudStorage.AmazonS3.SimpleDB
{
    /// <summary>
    /// Keeps the metadata of each cloud item as the attributes of a SimpleDB item of the same name;
    /// every operation returns false when the domain does not exist and rethrows any other
    /// SimpleDB error.
    /// </summary>
    internal class AmazonDbMetaData : ISimpleDbMetaData<Attribute>
    {
        private const string NoSuchDomain = "NoSuchDomain";

        /// <summary>
        /// The domain created by the constructor; each call still takes its own container name.
        /// </summary>
        private readonly string _domainName;
        private readonly AmazonSimpleDB _simpleDbClient;

        /// <summary>
        /// Builds the client from the Amazon keys kept in the registry and creates the domain, which
        /// leaves a domain that exists already as it is.
        /// </summary>
        public AmazonDbMetaData(string domainName)
        {
            _domainName = domainName;

            _simpleDbClient = AWSClientFactory.CreateAmazonSimpleDBClient(
                GetAccountRegistryKeyValue(CloudAcctRegistryEnums.AmazonAccessKey),
                GetAccountRegistryKeyValue(CloudAcctRegistryEnums.AmazonSecretAccessKey));
            _simpleDbClient.CreateDomain(new CreateDomainRequest().WithDomainName(_domainName));
        }

        /// <summary>
        /// The value replaces every value the attribute held, so an item keeps one value per name.
        /// </summary>
        public bool AddMetaDataItem(string containerName, string itemNameKey, string attributeName, string value)
        {
            if (String.IsNullOrEmpty(itemNameKey))
            { throw new ArgumentNullException("itemNameKey"); }

            if (String.IsNullOrEmpty(attributeName))
            { throw new ArgumentNullException("attributeName"); }

            if (String.IsNullOrEmpty(value))
            { throw new ArgumentNullException("value"); }

            try
            {
                _simpleDbClient.PutAttributes(new PutAttributesRequest()
                    .WithDomainName(containerName)
                    .WithItemName(itemNameKey)
                    .WithAttribute(new ReplaceableAttribute().WithName(attributeName).WithValue(value).WithReplace(true)));
            }
            catch (AmazonSimpleDBException exc)
            {
                if (exc.ErrorCode == NoSuchDomain)
                {
                    return false;
                }
                throw;
            }
            return true;
        }

        /// <summary>
        /// Deletes every value of the attribute; deleting an attribute that is not present still
        /// returns true.
        /// </summary>
        public bool DeleteMetaDataItem(string containerName, string itemNameKey, string attributeName)
        {
            if (String.IsNullOrEmpty(itemNameKey))
            { throw new ArgumentNullException("itemNameKey"); }

            if (String.IsNullOrEmpty(attributeName))
            { throw new ArgumentNullException("attributeName"); }

            try
            {
                _simpleDbClient.DeleteAttributes(new DeleteAttributesRequest()
                    .WithDomainName(containerName)
                    .WithItemName(itemNameKey)
                    .WithAttribute(new Attribute().WithName(attributeName)));
            }
            catch (AmazonSimpleDBException exc)
            {
                if (exc.ErrorCode == NoSuchDomain)
                {
                    return false;
                }
                throw;
            }
            return true;
        }

        /// <summary>
        /// A request without attributes deletes the whole item.
        /// </summary>
        public bool DeleteItem(string containerName, string itemNameKey)
        {
            if (String.IsNullOrEmpty(itemNameKey))
            { throw new ArgumentNullException("itemNameKey"); }

            try
            {
                _simpleDbClient.DeleteAttributes(new DeleteAttributesRequest()
                    .WithDomainName(containerName)
                    .WithItemName(itemNameKey));
            }
            catch (AmazonSimpleDBException exc)
            {
                if (exc.ErrorCode == NoSuchDomain)
                {
                    return false;
                }
                throw;
            }
            return true;
        }

        /// <summary>
        /// An item without attributes does not exist in SimpleDB, so false is returned and the list
        /// stays null.
        /// </summary>
        public bool RetrieveMetaDataItem(string containerName, string itemNameKey, out List<Attribute> metaDataList)
        {
            metaDataList = null;

            if (String.IsNullOrEmpty(itemNameKey))
            { throw new ArgumentNullException("itemNameKey"); }

            List<Attribute> attributes;
            if (!GetAttributes(containerName, itemNameKey, out attributes))
            {
                return false;
            }
            metaDataList = attributes;
            return true;
        }

        /// <summary>
        /// Keys come back sorted ordinally by name; on a missing item the out value stays null.
        /// </summary>
        public bool RetrieveMetaDataItem(string containerName, string itemNameKey, out SortedList<string, string> metaDataList)
        {
            metaDataList = null;

            if (String.IsNullOrEmpty(itemNameKey))
            { throw new ArgumentNullException("itemNameKey"); }

            List<Attribute> attributes;
            if (!GetAttributes(containerName, itemNameKey, out attributes))
            {
                return false;
            }
            metaDataList = new SortedList<string, string>(attributes.Count);
            foreach (Attribute attribute in attributes)
            {
                metaDataList[attribute.Name] = attribute.Value;
            }
            return true;
        }

        /// <summary>
        /// True when the item holds at least one attribute.
        /// </summary>
        private bool GetAttributes(string containerName, string itemNameKey, out List<Attribute> attributes)
        {
            attributes = null;
            try
            {
                GetAttributesResponse response = _simpleDbClient.GetAttributes(new GetAttributesRequest()
                    .WithDomainName(containerName)
                    .WithItemName(itemNameKey));
                attributes = response.GetAttributesResult.Attribute;
            }
            catch (AmazonSimpleDBException exc)
            {
                if (exc.ErrorCode == NoSuchDomain)
                {
                    return false;
                }
                throw;
            }
            return attributes != null && attributes.Count > 0;
        }

        /// <summary>
        /// Reads one Amazon key from the registry values that SetCloudAccountRegistryKeys writes; a
        /// missing value gives an empty string.
        /// </summary>
        private static string GetAccountRegistryKeyValue(CloudAcctRegistryEnums registryName)
        {
            object registryValue;
            RegistryAPI.GetRegistryKeyValue(CloudServicesAPI.RegistryRootHiveToUse, @"Software\RalteDor\", registryName.ToString(), out registryValue);
            return Convert.ToString(registryValue);
        }
    }
}
