using System.IO;
using SelsaVel.CloudStorage;
using SelsaVel.CloudStorage.Enums;
using SelsaVel.CloudStorage.InternalTestDb;
using SelsaVel.CloudStorage.Interfaces;
using SelsaVel.CloudStorage.MetaData;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StorageTools;
using StorageTools.BackupData;
using StorageTools.CloudData;

namespace InternalTestDbUnitTests
{
    /// <summary>
    ///This is a test class for InternalTestDbTest and is intended
    ///to contain all InternalTestDbTest Unit Tests
    ///</summary>
    [TestClass]
    public class InternalTestDbTest
    {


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
            // Each test builds a new instance, but all instances share the static context. Rows
            // saved by one test stay in the database for the others and for later runs.
            var target = new InternalTestDb();
            FileStream fileStream = null;
            FileInfo fileInfo = null;
            bool expected = false;
            bool actual;
            // Assert.Inconclusive marks the test inconclusive even when the comparison above
            // passes.
            actual = target.TransferFileToCloudProxy(fileStream, fileInfo);
            Assert.AreEqual(expected, actual);
            Assert.Inconclusive("Verify the correctness of this test method.");
        }



        /// <summary>
        ///A test for VerifyStorageContainerExist
        ///</summary>
        [TestMethod()]
        public void VerifyStorageContainerExist()
        {
            var target = new InternalTestDb();
            bool expected = true;
            // This passes on the first run and on every later one, because the method returns true
            // whether or not it inserts.
            bool actual = target.VerifyStorageContainerExist("MyAssHurts");
            Assert.AreEqual(expected, actual);
        }


        /// <summary>
        ///A test for TransferAllFilesProxy
        ///</summary>
        [TestMethod()]
        public void TransferAllFilesProxy()
        {
            var target = new InternalTestDb();
            const bool expected = true;
            bool actual;
            // Whatever this path is, the files are stored under the "ManualBackups/" root.
            actual = target.TransferAllFilesProxy(@"D:\Users\testuser\Documents\StarCraft II\");
            Assert.AreEqual(expected, actual);
        }

        /// <summary>
        ///A test for RetrieveDirectoriesProxy
        ///</summary>
        [TestMethod()]
        public void RetrieveDirectoriesProxy()
        {
            var target = new InternalTestDb();
            const bool expected = true;
            ICloudRetrieveDirectories directories;
            // "/" cuts each key at its first-level folder below the prefix.
            bool actual = target.RetrieveDirectoriesProxy(@"D:\Users\testuser\Documents\StarCraft II\", 99, string.Empty, out directories, "/");
            Assert.AreEqual(expected, actual);
        }

        /// <summary>
        ///A test for RetrieveRootDirectoriesProxy
        ///</summary>
        [TestMethod()]
        public void RetrieveRootDirectoriesProxy()
        {
            var target = new InternalTestDb();
            const bool expected = true;
            ICloudRetrieveDirectories directories;
            // Only the return value is checked, and RetrieveRootDirectories always returns true.
            // The listed directories are not asserted.
            bool actual = target.RetrieveRootDirectoriesProxy(out directories);
            Assert.AreEqual(expected, actual);
        }

    }
}
