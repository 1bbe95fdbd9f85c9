/*
 * Tests that ReflectionHelperTool sets and reads a public property by its name, and that
 * DoesPropertyNameExist is case-sensitive: "BucketName" is found, but "bucketName" is not.
 */
using ReflectionHelper;
using Xunit;

namespace Helpers.Tests
{
    public class ReflectionHelperTests
    {
        public class Settings
        {
            public string BucketName { get; set; }
        }

        [Fact]
        public void PropertyIsSetAndReadByName()
        {
            var settings = new Settings();

            ReflectionHelperTool.SetPropertyValue(settings, "BucketName", "backups");

            Assert.Equal("backups", ReflectionHelperTool.GetPropertyValue(settings, "BucketName"));
            Assert.True(ReflectionHelperTool.DoesPropertyNameExist(settings, "BucketName"));
            Assert.False(ReflectionHelperTool.DoesPropertyNameExist(settings, "bucketName"));
        }
    }
}
