/*
 * Exercises the AzureTools storage operations through MSTest against real local folders and named
 * containers, so results depend on the machine and account state when the tests run. Each
 * AzureTools test follows the same order: construct a fresh instance, call Initialize(null), make
 * one proxy call, and assert its bool result. Nothing returned through out parameters is
 * inspected. Only the returned flags decide pass or fail. VerifyStorageContainerExist is the
 * exception: it goes through InternalTestDb and never calls Initialize.
 */
using System;
using Microsoft.WindowsAzure;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SelsaVel.CloudStorage.CloudAccountRegistry.Enums;
using SelsaVel.CloudStorage.Interfaces;
using StorageTools.CloudData;

namespace SelsaVel.CloudStorage.Azure
{
    /// <summary>
    ///This is a test class for AzureToolsTest and is intended
    ///to contain all AzureToolsTest Unit Tests
    ///</summary>
    [TestClass()]
    public class AzureToolsTest
    {
        /// <summary>
        /// MSTest assigns the TestContext property before the tests run; this field only stores
        /// that value, and no test here reads it.
        /// </summary>
        private TestContext testContextInstance;

        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }

        /// <summary>
        ///A test for TransferFileToCloudProxy
        ///</summary>
        [TestMethod()]
        public void TransferFileToCloudProxyTest()
        {
            AzureTools target = new AzureTools();

            // Initialize always runs right after construction and before any proxy call. The null
            // argument is passed through unchanged.
            target.Initialize(null);

            // The stream and the file info are both null, so the assertion requires the transfer
            // to report false instead of throwing.
            System.IO.FileStream localFileStream = null;
            System.IO.FileInfo localFileInfo = null;

            bool expected = false;
            bool actual;

            actual = target.TransferFileToCloudProxy(localFileStream, localFileInfo);
            Assert.AreEqual(expected, actual);

            // This line runs only when the AreEqual above passes, so the test can never succeed;
            // its best result is inconclusive.
            Assert.Inconclusive("Verify the correctness of this test method.");
        }

        [TestMethod()]
        public void VerifyStorageContainerExist()
        {
            // This test uses InternalTestDb instead of AzureTools and skips Initialize. The
            // container name is passed literally, and true is required.
            InternalTestDb.InternalTestDb target = new InternalTestDb.InternalTestDb();
            bool expected = true;
            var actual = target.VerifyStorageContainerExist("MyAssHurts");

            Assert.AreEqual(expected, actual);
        }

        [TestMethod()]
        public void TransferAllFilesProxy()
        {
            AzureTools target = new AzureTools();
            target.Initialize(null);
            // The same instance transfers the same folder twice, and each pass must return true. A
            // second upload of files the first pass already sent must therefore also count as
            // success.
            for (int count = 0; count < 2; count++)
            {
                bool expected = true;
                bool actual = target.TransferAllFilesProxy(@"C:\BlendThemes\");
                Assert.AreEqual(expected, actual);
            }
        }

        [TestMethod()]
        public void RetrieveDirectoriesProxy()
        {
            AzureTools target = new AzureTools();
            target.Initialize(null);
            bool expected = true;
            ICloudRetrieveDirectories actual;
            // Only the bool is asserted; the listing returned through out is discarded. The "/"
            // separator matches the forward slashes used in the restore keys below.
            bool isSuccessful = target.RetrieveDirectoriesProxy(@"C:\WAB\R219002\", 99, String.Empty, out actual, "/");
            Assert.AreEqual(expected, isSuccessful);
        }

        [TestMethod()]
        public void RetrieveRootDirectoriesProxy()
        {
            AzureTools target = new AzureTools();

            target.Initialize(null);
            bool expected = true;
            ICloudRetrieveDirectories list2;
            // The root listing comes back through list2, but only the success flag is checked.
            bool isSuccessful = target.RetrieveRootDirectoriesProxy(out list2);

            Assert.AreEqual(expected, isSuccessful);
        }

        [TestMethod()]
        public void RetrieveFilesProxy()
        {
            AzureTools target = new AzureTools();
            target.Initialize(null);
            bool expected = true;
            ICloudRetrieveFiles actual;
            // This checks the file listing for the same folder as RetrieveDirectoriesProxy, and
            // again only the bool is asserted.
            bool isSuccessful = target.RetrieveFilesProxy(@"C:\WAB\R219002\", out actual, "/");
            Assert.AreEqual(expected, isSuccessful);
        }

        [TestMethod()]
        public void RestoreFilesProxy()
        {
            AzureTools target = new AzureTools();
            target.Initialize(null);
            List<GetFileCloudItem> getFileList = new List<GetFileCloudItem>()
            {
                new GetFileCloudItem()
                {
                    // Each Key is built from the FullName: the drive prefix is dropped,
                    // backslashes become forward slashes, and ";" plus the drive letter is
                    // appended. For example, C:\A\b.zip becomes A/b.zip;C. DirectoryName holds
                    // that same relative path up to its last slash, and FileSize is zero for every
                    // item.
                    Key = @"Users/SampleUser/Downloads/AS SSD Benchmark.zip;C" , 
                    Name = "AS SSD Benchmark.zip", 
                    DirectoryName = @"Users/SampleUser/Downloads/",
                    FileSize = 0,
                    FullName = @"C:\Users\SampleUser\Downloads\AS SSD Benchmark.zip"
                }, 
                new GetFileCloudItem()
                {
                    Key = @"Users/SampleUser/Downloads/XM2goMusicManager.exe;C" , 
                    Name = "XM2goMusicManager.exe", 
                    DirectoryName = @"Users/SampleUser/Downloads/",
                    FileSize = 0,
                    FullName = @"C:\Users\SampleUser\Downloads\XM2goMusicManager.exe"
                }, 
                new GetFileCloudItem()
                {
                    Key = @"Users/SampleUser/Downloads/aso3setup.exe;C" , 
                    Name = "aso3setup.exe", 
                    DirectoryName = @"Users/SampleUser/Downloads/",
                    FileSize = 0,
                    FullName = @"C:\Users\SampleUser\Downloads\aso3setup.exe"
                },
                new GetFileCloudItem()
                {
                    Key = @"Users/SampleUser/Downloads/ironkey-personal-s200.pdf;C" , 
                    Name = "desktop.ini", 
                    DirectoryName = @"Users/SampleUser/Downloads/",
                    FileSize = 0,
                    FullName = @"C:\Users\SampleUser\Downloads\ironkey-personal-s200.pdf"
                }, 
                 new GetFileCloudItem()
                {
                    Key = @"Users/SampleUser/Downloads/dnnAzureIxroTor-Production-DNNAzure_IN_0.rdp;C" , 
                    Name = "dnnAzureIxroTor-Production-DNNAzure_IN_0.rdp", 
                    DirectoryName = @"Users/SampleUser/Downloads/",
                    FileSize = 0,
                    FullName = @"C:\Users\SampleUser\Downloads\dnnAzureIxroTor-Production-DNNAzure_IN_0.rdp"
                }
            };

            bool expected = true;
            // All five items are restored in one call, and a single true covers the whole list.
            bool actual = target.RestoreFilesProxy(getFileList);
            Assert.AreEqual(expected, actual);
        }

        [TestMethod()]
        public void DeleteContainerProxy()
        {
            AzureTools target = new AzureTools();
            target.Initialize(null);
            bool expected = true;
            string containerName = "blobtestcontainername";
            bool actual;
            // This calls the single-string delete, which removes the named container; the test
            // requires it to return true.
            actual = target.DeleteContainerProxy(containerName);
            Assert.AreEqual(expected, actual);
        }

        [TestMethod()]
        public void DeleteAllFilesProxy()
        {
            AzureTools target = new AzureTools();

            target.Initialize(null);
            bool expected = true;
            string containerName = "testContainerName";
            bool actual;
            // Despite this test's name, it calls the string overload of DeleteFilesProxy with a
            // container name. The DeleteFilesProxy test below passes an item list instead.
            actual = target.DeleteFilesProxy(containerName);
            Assert.AreEqual(expected, actual);
        }

        [TestMethod()]
        public void DeleteFilesProxy()
        {
            AzureTools target = new AzureTools();
            target.Initialize(null);
            List<GetFileCloudItem> getFileList = new List<GetFileCloudItem>()
            {
                new GetFileCloudItem()
                {
                    // These keys are bare file names with empty DirectoryName and FullName, so
                    // each item is identified only by its Key and Name, not by a local path.
                    Key = @"_Setup.dll" , 
                    Name = "_Setup.dll", 
                    DirectoryName = @"",
                    FileSize = 0,
                    FullName = @""
                }, 
                new GetFileCloudItem()
                {
                    Key = @"data1.cab" , 
                    Name = "data1.cab", 
                    DirectoryName = @"",
                    FileSize = 0,
                    FullName = @""
                }, 
                new GetFileCloudItem()
                {
                    Key = @"data1.hdr" , 
                    Name = "data1.hdr", 
                    DirectoryName = @"",
                    FileSize = 0,
                    FullName = @""
                },
                new GetFileCloudItem()
                {
                    Key = @"data2.cab" , 
                    Name = "data2.cab", 
                    DirectoryName = @"",
                    FileSize = 0,
                    FullName = @""
                }, 
                 new GetFileCloudItem()
                {
                    Key = @"ISSetup.dll" , 
                    Name = "ISSetup.dll", 
                    DirectoryName = @"",
                    FileSize = 0,
                    FullName = @""
                }
            };

            bool expected = true;
            List<DeleteFileCloudItem> errorsFromServer;
            bool actual;
            // The errorsFromServer list filled through out is never examined; only the overall
            // bool decides the test.
            actual = target.DeleteFilesProxy(getFileList, out errorsFromServer);
            Assert.AreEqual(expected, actual);
        }
    }
}
