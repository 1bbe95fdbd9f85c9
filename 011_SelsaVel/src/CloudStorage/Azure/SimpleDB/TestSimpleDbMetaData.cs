/*
 * MSTest tests that drive AzureDbMetaData against one fixed blob path in the main storage
 * container, each building its own instance with no storage base. The add, retrieve and delete
 * tests all need that blob to exist already, because a missing blob makes each method return false
 * rather than create it. The tests also share the blob's metadata: after TestDeleteItem empties
 * it, retrieval still succeeds but yields an empty collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using SelsaVel.CloudStorage.Azure.SimpleDB;
using SelsaVel.CloudStorage.Interfaces;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace SelsaVel.CloudStorage.Azure.SimpleDB
{
    [TestClass]
    public class TestSimpleDbMetaData
    {
        [TestMethod]
        public void TestDomainCreate()
        {
            // Checks only that construction with a null storage base does not throw.
            var azureDb = new AzureDbMetaData(null, CloudServicesAPI.MainStorageContainerName);
        }

        [TestMethod]
        public void TestAddMetaDataItem()
        {
            var azureDb = new AzureDbMetaData(null, CloudServicesAPI.MainStorageContainerName);

            bool isSuccessfull = azureDb.AddMetaDataItem(CloudServicesAPI.MainStorageContainerName,
                               "c/program files (x86)/ixrotor/icl/web/shit/crap/isthere/homie/", "CreationTime", DateTime.Now.ToString());
            Assert.AreEqual(true, isSuccessfull);

        }

        [TestMethod]
        public void TestAdd2ndMetaDataItem()
        {
            var azureDb = new AzureDbMetaData(null, CloudServicesAPI.MainStorageContainerName);

            // Because AddMetaDataItem loads the existing metadata first, WriteTime is stored next
            // to CreationTime instead of replacing it.
            bool isSuccessfull = azureDb.AddMetaDataItem(CloudServicesAPI.MainStorageContainerName,
                               "c/program files (x86)/ixrotor/icl/web/shit/crap/isthere/homie/", "WriteTime", DateTime.Now.ToString());
            Assert.AreEqual(true, isSuccessfull);

        }


        [TestMethod]
        public void TestRetrieveMetaDataItem()
        {
            var azureDb = new AzureDbMetaData(null, CloudServicesAPI.MainStorageContainerName);

            List<NameValueCollection> metaDataNameValue;
            // Returns true even when the blob holds no attributes, in which case the list has one
            // empty collection.
            bool isSuccessfull = azureDb.RetrieveMetaDataItem(CloudServicesAPI.MainStorageContainerName,
                               "c/program files (x86)/ixrotor/icl/web/shit/crap/isthere/homie/", out metaDataNameValue);
            Assert.AreEqual(true, isSuccessfull);
            if (!isSuccessfull)
            { return; }

            foreach (var collection in metaDataNameValue)
            {
            }
        }

        [TestMethod]
        public void TestDeleteMetaDataItem()
        {
            var azureDb = new AzureDbMetaData(null, CloudServicesAPI.MainStorageContainerName);

            // Passes whether or not WriteTime is still present, since removing an absent name also
            // returns true.
            bool isSuccessfull = azureDb.DeleteMetaDataItem(CloudServicesAPI.MainStorageContainerName,
                               "c/program files (x86)/ixrotor/icl/web/shit/crap/isthere/homie/", "WriteTime");
            Assert.AreEqual(true, isSuccessfull);

        }

        [TestMethod]
        public void TestDeleteItem()
        {
            var azureDb = new AzureDbMetaData(null, CloudServicesAPI.MainStorageContainerName);

            // Succeeds as long as the blob exists, leaving the blob in place with no attributes.
            bool isSuccessfull = azureDb.DeleteItem(CloudServicesAPI.MainStorageContainerName,
                               "c/program files (x86)/ixrotor/icl/web/shit/crap/isthere/homie/");
            Assert.AreEqual(true, isSuccessfull);
        }
    }
}
