/*
 * Checks that a cache entry written by CloudCacheCreator is then listed by CloudCacheRetriever and
 * removed by CloudCacheDeleter, on disk under a private root. xUnit builds a new instance for each
 * test, so every test gets its own folder, and Dispose removes that folder afterwards.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using RalteDor.CloudCache;
using SelsaVel.CloudCache;
using StorageTools.CloudData;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The cache the service writes, listed and pruned by the client. The three classes keep the
    /// cache root in a static field taken from %ProgramData%; each test points it at its own temp
    /// folder.
    /// </summary>
    public class CloudCacheTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance gets a distinct
        /// folder name.
        /// </summary>
        private readonly string _tempFolder = Path.Combine(Path.GetTempPath(), "ClientTests_" + Guid.NewGuid().ToString("N"));
        private readonly string _cacheRoot;

        public CloudCacheTests()
        {
            _cacheRoot = _tempFolder + @"\IxroTor\CloudCache\";
            foreach (var type in new[] { typeof(CloudCacheCreator), typeof(CloudCacheRetriever), typeof(CloudCacheDeleter) })
            {
                // This runs the static constructor first, so it cannot run later and overwrite the
                // root that the next line sets through reflection.
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                type.GetField("CloudCacheLocationPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, _cacheRoot);
            }
        }

        public void Dispose()
        {
            if (Directory.Exists(_tempFolder))
            {
                Directory.Delete(_tempFolder, true);
            }
        }

        private static void Cache(string keyName)
        {
            var metaData = new SelsaVel.CloudCache.CloudCacheMetaData { FinalKeyName = keyName };
            CloudCacheCreator.AddCloudItemsFromCache(ref metaData);
        }

        private static void Deleted(string keyName)
        {
            CloudCacheDeleter.DeleteCloudCacheItems(new[] { new DeleteFileCloudItem { Key = keyName, WasDeleted = true } });
        }

        [Fact]
        public void ACachedFileIsListedUnderItsRootAndPrunedWithItsFolderButNotTheRoot()
        {
            // The tests expect the text from the first ';' on to be dropped and ".txt" to be
            // added: "photos/a.jpg;1" is written as photos\a.jpg.txt under the root.
            Cache("photos/a.jpg;1");
            Assert.True(File.Exists(_cacheRoot + @"photos\a.jpg.txt"));

            string[] roots;
            Assert.True(CloudCacheRetriever.GetCloudRootDirectories(out roots));
            // Mono lists the folder as root + "/photos", so the name keeps a leading '/' there.
            Assert.Equal("photos/", Assert.Single(roots).TrimStart('/'));

            Deleted("photos/a.jpg;1");

            // Deleting the only file in the folder also removes the emptied folder, but the cache
            // root itself must survive.
            Assert.False(Directory.Exists(_cacheRoot + "photos"));
            Assert.True(Directory.Exists(_cacheRoot));
        }

        [Fact]
        public void AKeyWithSeveralSemicolonsPrunesTheFileTheCreatorWrote()
        {
            // Only the part before the first ';' names the file, so "docs/b.txt;v1;x" is written
            // as docs\b.txt.txt, and the deleter must find that same file.
            Cache("docs/b.txt;v1;x");
            Assert.True(File.Exists(_cacheRoot + @"docs\b.txt.txt"));

            Deleted("docs/b.txt;v1;x");

            Assert.False(File.Exists(_cacheRoot + @"docs\b.txt.txt"));
        }
    }
}
